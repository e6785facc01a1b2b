using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Obtato.Invoice.Proxy.Util
{
    internal static class CollectionExtension
    {
        //
        // 概要:
        //     指定したシーケンスが null であるか空かを判断します。
        //
        // パラメーター:
        //   target:
        //     テストするシーケンス。
        //
        // 戻り値:
        //     シーケンスが null であるか空の場合は true。それ以外の場合は false
        // 
        // 型パラメーター:
        //   T:
        //     source 内の要素の型。
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> target)
        {
            if(target == null) return true;
            return !target.Any();
        }

        /// <summary>
        /// The non-generic overload wraps the sequence as objects so it can reuse the generic Any()
        /// check.
        /// </summary>
        public static bool IsNullOrEmpty(this IEnumerable target)
        {
            if (target == null) return true;

            return target.Cast<object>().IsNullOrEmpty();
        }


    }
}
