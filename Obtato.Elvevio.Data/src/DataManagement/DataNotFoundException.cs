/*
 * Serializable DataException subtype, thrown by TryFirstImpl when a query yields null.
 */
using System;

namespace Obtato.Elvevio.Data.DataManagement
{
    [Serializable]
    public class DataNotFoundException : DataException
    {
        public DataNotFoundException() : base(){}
    }
}
