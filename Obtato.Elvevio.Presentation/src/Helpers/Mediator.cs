/*
 * Keeps one shared registry of handlers for each message name. Both NotifyColleagues overloads
 * take a locked snapshot through GetHandlers and then call each handler outside the lock by
 * reflection. Which handlers run depends on each handler's own Action parameter type, not on the T
 * at the call site. An exception from a handler is rethrown unwrapped and stops the handlers after
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Obtato.Elvevio.Presentation.Helpers
{
    /// <summary>
    /// Message broker between view models: handlers are registered under a message name and
    /// called synchronously, in registration order, by NotifyColleagues.
    /// </summary>
    public sealed class Mediator
    {
        private static readonly Mediator _instance = new Mediator();

        private readonly Dictionary<string, List<Delegate>> _handlers = new Dictionary<string, List<Delegate>>();
        private readonly object _sync = new object();

        private Mediator()
        {
        }

        public static Mediator Instance
        {
            get { return _instance; }
        }

        public void RegisterHandler<T>(string message, Action<T> handler)
        {
            if (message == null) throw new ArgumentNullException("message");
            if (handler == null) throw new ArgumentNullException("handler");

            lock (_sync)
            {
                // The first registration for a message creates its list; a handler registered
                // twice is kept twice and runs twice.
                if (!_handlers.TryGetValue(message, out List<Delegate> list))
                {
                    list = new List<Delegate>();
                    _handlers.Add(message, list);
                }
                list.Add(handler);
            }
        }

        /// <summary>Removes every handler whose target is the given object.</summary>
        public void Unregister(object target)
        {
            lock (_sync)
            {
                foreach (var list in _handlers.Values)
                {
                    // Matches the delegate's Target, so handlers made from static methods have a
                    // null target and are removed only by Unregister(null).
                    list.RemoveAll(d => ReferenceEquals(d.Target, target));
                }
            }
        }

        public void NotifyColleagues<T>(string message, T parameter)
        {
            foreach (var handler in GetHandlers(message))
            {
                // Handlers are matched by message; one whose parameter type does not fit is skipped.
                if (parameter == null || ParameterType(handler).IsInstanceOfType(parameter))
                {
                    Invoke(handler, parameter);
                }
            }
        }

        /// <summary>Notifies without a parameter: handlers receive their parameter type's default.</summary>
        public void NotifyColleagues<T>(string message)
        {
            foreach (var handler in GetHandlers(message))
            {
                var type = ParameterType(handler);
                // The call site's T is unused here; e.g. a handler of Action<int> gets 0 and one
                // of Action<string> gets null.
                Invoke(handler, type.IsValueType ? Activator.CreateInstance(type) : null);
            }
        }

        private static Type ParameterType(Delegate handler)
        {
            // Reads the T of the stored Action<T>, since RegisterHandler stores only Action<T>
            // delegates.
            return handler.GetType().GetGenericArguments()[0];
        }

        private static void Invoke(Delegate handler, object parameter)
        {
            try
            {
                handler.DynamicInvoke(parameter);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                // Rethrows the handler's own exception with its original stack instead of the
                // reflection wrapper.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        private List<Delegate> GetHandlers(string message)
        {
            lock (_sync)
            {
                // Copies the list so a handler may register or unregister during a notification
                // without changing the loop in progress.
                return _handlers.TryGetValue(message, out List<Delegate> list) ? list.ToList() : new List<Delegate>();
            }
        }
    }
}
