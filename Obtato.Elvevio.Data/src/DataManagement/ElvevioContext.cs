/*
 * Collects save and cache-clear callbacks from repositories and runs each list in registration
 * order when SaveChanges or ClearCache is called.
 */
using System;
using System.Collections.Generic;

namespace Obtato.Elvevio.Data.DataManagement
{
    /// <summary>
    /// Runs the actions the repositories registered, in the order they were added.
    /// </summary>
    internal class ElvevioContext : IElvevioContext
    {
        private readonly List<Action> _saveChangesActions = new List<Action>();
        private readonly List<Action> _clearCacheActions = new List<Action>();

        public void SaveChanges()
        {
            // An exception from one action stops the loop, so later actions do not run; a callback
            // added twice runs twice.
            foreach (var action in _saveChangesActions)
            {
                action();
            }
        }

        public void ClearCache()
        {
            foreach (var action in _clearCacheActions)
            {
                action();
            }
        }

        public void AddSaveChangesAction(Action action)
        {
            _saveChangesActions.Add(action);
        }

        public void AddClearCacheAction(Action action)
        {
            _clearCacheActions.Add(action);
        }
    }
}
