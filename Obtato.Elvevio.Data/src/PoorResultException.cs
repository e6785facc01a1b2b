/*
 * Derives from DataReadException and carries a result of type T plus a MultiException.
 */
using System;

namespace Obtato.Elvevio.Data
{
    /// <summary>
    /// Rollback時、結果達成していない旨のException
    /// </summary>
    [Serializable]
    public class PoorResultException<T> : DataReadException
    {
        public T Result { get; set; }

        public Data.AOP.MultiException Exceptions { get; set; }
    }
}
