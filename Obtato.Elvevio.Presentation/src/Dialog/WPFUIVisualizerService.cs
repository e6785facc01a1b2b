/*
 * Keeps a map from key to window type and opens windows from it. Register and Unregister change
 * the map under a lock. Show and ShowDialog both go through CreateWindow, which looks up the type
 * and hands it, the state and the main window's DataContext to DialogService.CreateWindow. A key
 * must be registered before it can be shown; an unknown key makes Show return false and ShowDialog
 * return false rather than null.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Obtato.Elvevio.Presentation.Dialog
{
    /// <summary>
    /// Shows the window registered under a key with the given state as its DataContext; the main
    /// window is the owner.
    /// </summary>
    public class WPFUIVisualizerService : IUIVisualizerService
    {
        /// <summary>
        /// Every read and write of this map takes a lock on the map itself.
        /// </summary>
        private readonly Dictionary<string, Type> _registeredWindows = new Dictionary<string, Type>();

        public void Register(string key, Type winType)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }
            if (winType == null)
            {
                throw new ArgumentNullException("winType");
            }
            // Rejects a type not derived from Window when it is registered, so every mapped type
            // is a Window or a subclass of it.
            if (!typeof(Window).IsAssignableFrom(winType))
            {
                throw new ArgumentException("winType must be of type Window");
            }

            lock (_registeredWindows)
            {
                // Indexer assignment, so registering a key that already exists replaces its type
                // instead of throwing.
                _registeredWindows[key] = winType;
            }
        }

        public bool Unregister(string key)
        {
            lock (_registeredWindows)
            {
                return _registeredWindows.Remove(key);
            }
        }

        public bool Show(string key, object state, bool setOwner, EventHandler<UICompletedEventArgs> completedProc)
        {
            Window win = CreateWindow(key, state, setOwner, false);
            if (win == null)
            {
                return false;
            }

            if (completedProc != null)
            {
                // Reads DialogResult only when the window closes, and passes the original state
                // object back with it.
                win.Closed += (s, e) => completedProc(this, new UICompletedEventArgs { State = state, Result = win.DialogResult });
            }

            win.Show();
            return true;
        }

        public bool? ShowDialog(string key, object state)
        {
            Window win = CreateWindow(key, state, true, true);
            if (win == null)
            {
                return false;
            }
            return win.ShowDialog();
        }

        private Window CreateWindow(string key, object state, bool setOwner, bool isModal)
        {
            Type winType;
            lock (_registeredWindows)
            {
                if (!_registeredWindows.TryGetValue(key, out winType))
                {
                    return null;
                }
            }

            object ownerDataContext = null;
            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                ownerDataContext = Application.Current.MainWindow.DataContext;
            }

            return DialogService.CreateWindow(winType, state, setOwner, ownerDataContext, isModal);
        }
    }
}
