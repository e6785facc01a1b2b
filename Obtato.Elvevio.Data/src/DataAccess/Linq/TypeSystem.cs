/*
 * Finds the element type of a sequence type by looking for the IEnumerable<T> it implements. It
 * checks arrays directly, then each generic argument, then each interface, then the base classes,
 * recursing through the last two. Types that are not sequences come back unchanged.
 */
using System;
using System.Collections.Generic;

namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    internal static class TypeSystem
    {
        internal static Type GetElementType(Type seqType)
        {
            Type ienum = FindIEnumerable(seqType);
            // A non-sequence type is its own element type, so int gives int. String also ends
            // here, because the search below excludes it.
            if (ienum == null) return seqType;
            return ienum.GetGenericArguments()[0];
        }

        private static Type FindIEnumerable(Type seqType)
        {
            // String is excluded so that it counts as a scalar rather than a sequence of char.
            if (seqType == null || seqType == typeof(string))
                return null;
            if (seqType.IsArray)
                return typeof(IEnumerable<>).MakeGenericType(seqType.GetElementType());
            if (seqType.IsGenericType)
            {
                foreach (Type arg in seqType.GetGenericArguments())
                {
                    Type ienum = typeof(IEnumerable<>).MakeGenericType(arg);
                    // Each generic argument is tried as T. Dictionary<K,V> fails for K and V,
                    // falls through to its interfaces, and ends with
                    // IEnumerable<KeyValuePair<K,V>>.
                    if (ienum.IsAssignableFrom(seqType))
                    {
                        return ienum;
                    }
                }
            }
            Type[] ifaces = seqType.GetInterfaces();
            if (ifaces != null && ifaces.Length > 0)
            {
                foreach (Type iface in ifaces)
                {
                    Type ienum = FindIEnumerable(iface);
                    if (ienum != null) return ienum;
                }
            }
            // The walk stops at object, which implements no enumerable interface.
            if (seqType.BaseType != null && seqType.BaseType != typeof(object))
            {
                return FindIEnumerable(seqType.BaseType);
            }
            return null;
        }
    }
}
