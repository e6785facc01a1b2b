using System;
using System.Windows.Threading;

namespace Obtato.Elvevio.Presentation.Helpers
{
    public static class ExtensionHelper
    {
        /// <summary>Runs the action on the object and returns the object.</summary>
        public static T Also<T>(this T self, Action<T> action)
        {
            action(self);
            return self;
        }

        /// <summary>Runs the action at once on the dispatcher's thread, else invokes it there.</summary>
        public static void InvokeIfRequired(this Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}
