using System;

namespace Obtato.Elvevio.Data
{
    /// <summary>
    /// 0か1の値を持ちうる型、nullを使わない
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Maybe<T>
    {
        /// <summary>
        /// Exception and IsOk are set independently; nothing here keeps them consistent, so callers
        /// must set both.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Exceptionを持たないことを示す。
        /// </summary>
        public bool IsOk { get; set; }

        /// <summary>
        /// Object may hold default(T) when IsOk is false, so check IsOk before reading it.
        /// </summary>
        public T Object { get; set; }
    }
}
