using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Elvevio.Presentaion.UIComponents.CinchEx.Events.WeakEvents
{
    /// <summary>
    /// Represents the information to call an Action.
    /// The Action is hold as a WeakReference
    /// </summary>
    public class WeakEventAction
    {
        /// <summary>
        /// Only the method and target are stored; the target is held weakly, so a registered
        /// handler never keeps its owner alive.
        /// </summary>
        private readonly MethodInfo _method;
        private readonly Type _delegateType;
        public WeakReference TargetObject { get; private set; }
        internal bool IsStatic { get { return _method.IsStatic; } }

        public WeakEventAction(object target, MethodInfo method, Type parameterType)
        {
            this.TargetObject = new WeakReference(target);
            _method = method;
            // A null parameter type means a parameterless handler, so the delegate is rebuilt as
            // Action rather than Action<T>.
            _delegateType = parameterType == null ? typeof(Action) :
                typeof(Action<>).MakeGenericType(parameterType);
        }

        /// <summary>
        /// Create the action from the weak reference
        /// </summary>
        /// <returns></returns>
        internal Delegate CreateAction()
        {
            // Target is read twice, so a collection between the check and the bind can still pass
            // null to CreateDelegate.
            if (_method.IsStatic)
                return Delegate.CreateDelegate(_delegateType, _method);
            if (this.TargetObject.Target != null)
            {
                return Delegate.CreateDelegate(_delegateType, this.TargetObject.Target, _method);
            }
            return null;
        }
    }

    /// <summary>
    /// Represents an Action event containning WeakReferences.
    /// The events are not hold by strong references.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class WeakActionEvent<T>
    {
        /// <summary>
        /// Entries are matched by handler target only, so one object can hold at most one
        /// registration here.
        /// </summary>
        private readonly List<WeakEventAction> _delegates = new List<WeakEventAction>();

        /// <summary>
        /// Register an event
        /// </summary>
        /// <param name="wre"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static WeakActionEvent<T> operator +(WeakActionEvent<T> wre, Action<T> handler)
        {
            wre.Add(handler);
            return wre;
        }

        //register a method
        private void Add(Action<T> handler)
        {
            var parameters = handler.Method.GetParameters();
            if (parameters != null && parameters.Length > 1)
                throw new InvalidOperationException("Action should have only 0 or 1 parameter");
            // A second handler from the same target object is silently ignored, even if it is a
            // different method; static handlers all share a null target, so only the first is
            // kept.
            if (_delegates.Any(del => del.TargetObject.Target == handler.Target))
                return;

            var firstParameterType = parameters == null || parameters.Length == 0 ?
                null : parameters[0].ParameterType;

            _delegates.Add(new WeakEventAction(handler.Target, handler.Method, firstParameterType));
        }

        /// <summary>
        /// Unregister an event
        /// </summary>
        /// <param name="wre"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public static WeakActionEvent<T> operator -(WeakActionEvent<T> wre, Action<T> handler)
        {
            wre.Remove(handler);
            return wre;
        }

        //Unregister a method
        private void Remove(Action<T> handler)
        {
            // Removing inside the foreach is allowed only because the loop breaks at once;
            // dropping the break would throw on the next MoveNext.
            foreach (WeakEventAction item in this._delegates)
            {
                if (item.TargetObject.Target == handler.Target)
                {
                    this._delegates.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Execute events in reverse order
        /// </summary>
        /// <param name="arg"></param>
        internal void Invoke(T arg)
        {
            // Walking backwards lets RemoveAt drop dead entries without skipping the next one, and
            // makes handlers run newest first.
            for (int i = this._delegates.Count - 1; i > -1; i--)
            {
                WeakEventAction item = this._delegates[i];
                if (!item.IsStatic && !item.TargetObject.IsAlive)
                    this._delegates.RemoveAt(i); //remove the method info
                else
                {
                    // The target can be collected after the IsAlive check, in which case
                    // CreateAction returns null and this call throws.
                    item.CreateAction().DynamicInvoke(arg);
                }
            }
        }
    }
}
