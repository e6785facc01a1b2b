/*
 * Finds the element type of a sequence type; QueryProvider uses it to choose which Query<> to
 * build. FindIEnumerable looks for the IEnumerable<> a type implements. It checks arrays, then the
 * type's own generic arguments, then its interfaces, then its base types, recursing as it goes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq
{
    /// <summary>
    /// 型システムクラスを提供します。
    /// </summary>
    internal static class TypeSystem
    {
        //---------------------------------------------------------------------
        /// <summary>
        /// 引数の型を評価,分解して列挙可能型で取得できる型を返します。
        /// </summary>
        /// <remarks>
        /// 基本的に第0型引数を返します。
        /// </remarks>
        /// <param name="instanceType">指定する型</param>
        /// <returns>
        /// 指定した型が列挙可能型だった場合は第0型引数。
        /// 列挙可能型で無かった場合は指定した型を返します。
        /// </returns>
        internal static Type GetElementType(Type instanceType)
        {
            // This is null when no IEnumerable<> was found.
            Type ienum = FindIEnumerable(instanceType);
            if(ienum == null)
            {
                return instanceType;
            }
            else
            {
                // For example, List<int> gives IEnumerable<int> and therefore int.
                return ienum.GetGenericArguments()[0];
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 列挙可能型かを検査します。
        /// </summary>
        /// <param name="instanceType">対象の型</param>
        /// <returns>対象の型が列挙可能型で IEnumerable&lt;T&gt; を継承していなかった場合はそのまま返却します。
        /// 第 n 型引数が列挙可能型だった場合は、第 n 型引数を取得し、IEnumerable&lt;第n型引数&gt;を返却します。
        /// 列挙可能型で無かった場合は指定した型か null を返します</returns>
        private static Type FindIEnumerable(Type instanceType)
        {
            // string is excluded so it counts as a single value rather than a sequence of char.
            if (instanceType == null || instanceType == typeof(string))
            {
                return null;
            }

            if (instanceType.IsArray)
            {
                // For example, int[] gives IEnumerable<int>.
                return typeof(IEnumerable<>).MakeGenericType(instanceType.GetElementType());
            }

            if (instanceType.IsGenericType)
            {
                // Each type argument is tried in turn. For Dictionary<string,int>, neither string
                // nor int matches, so the search moves on to the interfaces and ends with
                // IEnumerable<KeyValuePair<string,int>>.
                foreach (Type type in instanceType.GetGenericArguments())
                {
                    Type ienum = typeof(IEnumerable<>).MakeGenericType(type);
                    if (ienum.IsAssignableFrom(instanceType))
                    {
                        return ienum;
                    }
                }
            }

            // The first interface that leads to an IEnumerable<> wins.
            Type[] interfaces = instanceType.GetInterfaces();
            if (interfaces != null)
            {
                foreach (Type t in interfaces)
                {
                    Type ienum = FindIEnumerable(t);
                    if (ienum != null)
                    {
                        return ienum;
                    }
                }
            }

            // object is skipped because it implements no IEnumerable<>.
            if (instanceType.BaseType != null && instanceType.BaseType != typeof(object))
            {
                return FindIEnumerable(instanceType.BaseType);
            }

            // Non-sequence types end here, and GetElementType then returns the type itself.
            return null;
        }
    }
}
