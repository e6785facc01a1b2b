/*
 * Lets an event hold an instance handler without keeping the handler's target object alive.
 * MakeWeak checks the handler and builds a WeakEventHandler<T, E> by reflection, with T set to the
 * method's declaring type. It returns that wrapper's Handler, which points at Invoke. Invoke looks
 * up the target through a weak reference and, while the target is alive, calls the method on it.
 * Once the target has been collected, Invoke calls the unregister callback with the same wrapper
 * delegate so the caller can remove it from the event.
 */
using System.Reflection;

namespace Obtato.Elvevio.Presentation.Core.AttachedBehaviours.Commands
{
    public interface IWeakEventHandler<E> where E : System.EventArgs
    {
        System.EventHandler<E> Handler { get; }
    }

    public delegate void UnregisterCallback<E>(
        System.EventHandler<E> eventHandler)
        where E : System.EventArgs;

    public class WeakEventHandler<T, E> : IWeakEventHandler<E>
        where T : class
        where E : System.EventArgs
    {
        private delegate void OpenEventHandler(
            T @this,
            object sender,
            E e);

        private System.WeakReference m_TargetRef;
        private OpenEventHandler m_OpenHandler;
        private System.EventHandler<E> m_Handler;
        private UnregisterCallback<E> m_Unregister;

        public WeakEventHandler(
            System.EventHandler<E> eventHandler,
            UnregisterCallback<E> unregister)
        {
            m_TargetRef = new System.WeakReference(eventHandler.Target);

            // A null target makes an open delegate. The instance is passed as the first argument
            // on each call, so no strong reference to it is stored here.
            m_OpenHandler = (OpenEventHandler)
            System.Delegate.CreateDelegate(
                typeof(OpenEventHandler),
                null, eventHandler.Method);

            // Cached once so that Handler, the implicit conversion and the unregister call all
            // hand out the same delegate instance, which lets removal from the event match it.
            m_Handler = Invoke;
            m_Unregister = unregister;
        }

        public void Invoke(object sender, E e)
        {
            T target = (T)this.m_TargetRef.Target;

            if (target != null)
                m_OpenHandler.Invoke(target, sender, e);
            else if (m_Unregister != null)
            {
                m_Unregister(m_Handler);
                // Cleared so that later events arriving after collection do nothing instead of
                // calling unregister again.
                m_Unregister = null;
            }
        }

        public System.EventHandler<E> Handler
        {
            get { return m_Handler; }
        }

        public static implicit operator System.EventHandler<E>(
            WeakEventHandler<T, E> weh)
        {
            return weh.m_Handler;
        }
    }

    public static class EventHandlerUtils
    {
        public static System.EventHandler<E> MakeWeak<E>(
            this System.EventHandler<E> eventHandler,
            UnregisterCallback<E> unregister)
            where E : System.EventArgs
        {
            if (eventHandler == null)
                throw new System.ArgumentNullException("eventHandler");

            // Without an instance there is nothing to hold weakly and no first argument to pass to
            // the open delegate.
            if (eventHandler.Method.IsStatic || eventHandler.Target == null)
                throw new System.ArgumentException(
                    "Only instance methods are supported.",
                    "eventHandler");

            System.Type wehType = typeof(WeakEventHandler<,>)
            .MakeGenericType(
                eventHandler.Method.DeclaringType,
                typeof(E));

            System.Reflection.ConstructorInfo wehConstructor =
            wehType.GetConstructor(new System.Type[]
            {
                typeof(System.EventHandler<E>),
                typeof(UnregisterCallback<E>)
            });

            IWeakEventHandler<E> wehInstance =
                (IWeakEventHandler<E>)wehConstructor.Invoke(
                    new object[] { eventHandler, unregister });

            return wehInstance.Handler;
        }
    }
}
