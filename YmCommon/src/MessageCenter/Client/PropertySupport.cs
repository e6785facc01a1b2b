namespace Obtato.MessageCenter.Client
{
    using System;
    using System.Linq.Expressions;
    using System.Reflection;

    /// <summary>
    /// プロパティ参照用のヘルパークラス
    /// </summary>
    public static class PropertySupport
    {
        /// <summary>
        /// Retrieve the name of a property.
        /// </summary>
        /// <typeparam name="T">The value type of lambda.</typeparam>
        /// <param name="propertyExpression">The lambda expression.</param>
        /// <returns>The name of a property.</returns>
        /// <exception cref="System.ArgumentNullException">propertyExpression</exception>
        public static string ExtractPropertyName<T>(Expression<System.Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            // The as-cast yields null when the body is not a member access, for example a method
            // call, and the private overload then throws ArgumentException.
            return ExtractPropertyName(propertyExpression.Body as MemberExpression);
        }

        /// <summary>
        /// 自クラスのプロパティ名を取得します
        /// </summary>
        /// <typeparam name="T">プロパティの型</typeparam>
        /// <typeparam name="U">プロパティの値型</typeparam>
        /// <param name="t">クラス情報</param>
        /// <param name="propertyExpression">プロパティを特定するラムダ式</param>
        /// <returns>プロパティ名</returns>
        /// <exception cref="System.ArgumentNullException">propertyExpression</exception> 
        public static string ExtractPropertyName<T, U>(this T t, Expression<System.Func<T, U>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            // Accepts lambdas of the form x => x.Prop. The same rules apply, and only the member
            // name is returned.
            return ExtractPropertyName(propertyExpression.Body as MemberExpression);
        }

        /// <summary>
        /// プロパティの名前を返却します
        /// </summary>
        /// <param name="memberExpression">メンバ情報</param>
        /// <returns>プロパティ名</returns>
        private static string ExtractPropertyName(MemberExpression memberExpression)
        {
            // The body was not a member access.
            if (memberExpression == null)
            {
                throw new ArgumentException("propertyExpressionを正しく指定してください。");
            }

            var property = memberExpression.Member as PropertyInfo;

            // Fields are member accesses too; they are rejected here because they are not
            // PropertyInfo.
            if (property == null)
            {
                throw new ArgumentException("propertyExpressionを正しく指定してください。");
            }

            // nonPublic is true so private getters are found as well; static properties are
            // rejected.
            var getMethod = property.GetGetMethod(true);
            if (getMethod.IsStatic)
            {
                throw new ArgumentException("propertyExpressionを正しく指定してください。");
            }

            // Only the simple name is returned, without the declaring type.
            return memberExpression.Member.Name;
        }
    }
}
