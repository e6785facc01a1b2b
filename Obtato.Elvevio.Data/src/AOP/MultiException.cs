/*
 * A DataReadException that also holds a list of further DataReadExceptions, so several read
 * failures can be raised as one.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;

namespace Obtato.Elvevio.Data.AOP
{
    [Serializable]
    public class MultiException : DataReadException
    {
        // 標準的な例外
        public MultiException()
            : this(null, null)
        {
        }

        public MultiException(string message, Exception exception)
            : base(message, exception)
        {
            // Both constructors end here, so the list always starts empty and never null.
            Exceptions = new List<DataReadException>();
        }

        public List<DataReadException> Exceptions { get; private set; }
    }
}
