/*
 * Defines a serializable DataException for write failures that carries lists of deleted, updated
 * and added objects; both constructors leave them empty, and callers fill them after construction.
 */
using System;
using System.Collections.Generic;

namespace Obtato.Elvevio.Data
{
    [Serializable]
    public class DataWriteException : DataException
    {
        public DataWriteException(string message, Exception inner)
            : base(message, inner) 
        {
            this.UncommitedDeleting = new List<Object>();
            this.UncommitedUpdating = new List<Object>();
            this.UncommitedAdding   = new List<Object>();
        }

        /// <summary>
        /// Chains with a null inner exception, so the three lists are still created.
        /// </summary>
        public DataWriteException(string message) 
            : this(message, null) { }

        public List<Object> UncommitedDeleting { get; private set; }
        
        public List<Object> UncommitedUpdating { get; private set; }
        
        public List<Object> UncommitedAdding { get; private set; }
    }
}
