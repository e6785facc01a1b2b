/*
 * Converts strings to enum values and checks whether values are defined. Both methods first reject
 * a non-enum type argument with InvalidCastException and then hand off to System.Enum. Parse
 * checks with Enum.IsDefined before it parses.
 */
using System;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// Enumに対する処理のヘルパクラスです。
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// 文字列からEnumの値に変換するヘルパメソッドです。
        /// <para>Enum.Parseと比べceckedException(InvalidCastException)を返す点が異なる。</para>
        /// </summary>
        /// <typeparam name="T">EnumType。</typeparam>
        /// <param name="value">変換対象文字列。</param>
        /// <returns>EnumType。</returns>
        public static T Parse<T>(string value)
        {
            var t = typeof(T);
            if (!t.IsEnum)
            {
                // Thrown before any Enum call, so a non-enum T never reaches Enum.IsDefined or
                // Enum.Parse.
                throw new InvalidCastException("value");
            }

            // For a string, IsDefined accepts only an exact declared name, so "3" or "A, B" is
            // rejected here even though Enum.Parse alone would accept it.
            if (!Enum.IsDefined(t, value))
            {
                throw new ArgumentException(null, "value");
            }

            return (T)Enum.Parse(t, value);
        }

        /// <summary>
        /// IsDefinedのヘルパメソッドです。
        /// <para>IsDefinedがcheckedExceptionを返却しないため、作成しました。（パフォーマンスの都合で利用しないことを推奨する）</para>
        /// </summary>
        /// <typeparam name="T">Enumの型。</typeparam>
        /// <param name="value">判定対象の値。</param>
        /// <returns>Enumで定義されている値の場合はtrue。</returns>
        public static bool IsDefined<T>(object value)
        {
            var t = typeof(T);
            if (!t.IsEnum)
            {
                throw new InvalidCastException("value");
            }

            // Enum.IsDefined throws ArgumentException unless value is a string, a member of the
            // enum type, or a value of its underlying integer type.
            return Enum.IsDefined(t, value);
        }
    }
}
