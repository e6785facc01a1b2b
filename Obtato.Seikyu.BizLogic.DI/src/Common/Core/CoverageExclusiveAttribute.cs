/*
 * Marks an enum or class with an optional reason string, readable through Reason; the
 * parameterless constructor leaves Reason null.
 */
using System;

namespace Obtato.Common.Core
{
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Class)]
    public class CoverageExclusiveAttribute : Attribute
    {
        private string _reason;

        public CoverageExclusiveAttribute()
        { }

        public CoverageExclusiveAttribute(string reason)
        {
            this._reason = reason;
        }

        public string Reason
        {
            get { return this._reason; }
        }
    }
}
