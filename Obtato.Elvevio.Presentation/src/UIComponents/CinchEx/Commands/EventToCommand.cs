/*
 * Turns element events into ICommand calls through attached properties. Setting Event builds an
 * EventHook that subscribes by reflection. Each time the event fires, the hook reads the current
 * Command and CommandParameter, wraps them in EventToCommandArgs and executes the command if
 * CanExecute accepts those args. Setting Commands attaches each EventCommand of the new
 * collection, each with its own hook, and detaches those of the old one. The hook made from Event
 * is kept in the private Hook property so it can be undone when Event changes.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands
{
    /// <summary>
    /// Attached behaviour: when a named event of the element fires, runs the command with an
    /// EventToCommandArgs (sender, command, parameter, event args). One event through
    /// Event/Command/CommandParameter, several through Commands (an EventCommandCollection).
    /// </summary>
    public static class EventToCommand
    {
        /// <summary>
        /// Its change callback does the subscribing; Command and CommandParameter have no callback
        /// because they are read only when the event fires.
        /// </summary>
        public static readonly DependencyProperty EventProperty = DependencyProperty.RegisterAttached(
            "Event", typeof(string), typeof(EventToCommand), new PropertyMetadata(null, OnEventChanged));

        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached(
            "Command", typeof(ICommand), typeof(EventToCommand), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached(
            "CommandParameter", typeof(object), typeof(EventToCommand), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandsProperty = DependencyProperty.RegisterAttached(
            "Commands", typeof(EventCommandCollection), typeof(EventToCommand), new PropertyMetadata(null, OnCommandsChanged));

        /// <summary>
        /// Private storage for the EventHook created from Event, one per element.
        /// </summary>
        private static readonly DependencyProperty HookProperty = DependencyProperty.RegisterAttached(
            "Hook", typeof(EventHook), typeof(EventToCommand), new PropertyMetadata(null));

        public static string GetEvent(DependencyObject obj) { return (string)obj.GetValue(EventProperty); }
        public static void SetEvent(DependencyObject obj, string value) { obj.SetValue(EventProperty, value); }
        public static ICommand GetCommand(DependencyObject obj) { return (ICommand)obj.GetValue(CommandProperty); }
        public static void SetCommand(DependencyObject obj, ICommand value) { obj.SetValue(CommandProperty, value); }
        public static object GetCommandParameter(DependencyObject obj) { return obj.GetValue(CommandParameterProperty); }
        public static void SetCommandParameter(DependencyObject obj, object value) { obj.SetValue(CommandParameterProperty, value); }
        public static EventCommandCollection GetCommands(DependencyObject obj) { return (EventCommandCollection)obj.GetValue(CommandsProperty); }
        public static void SetCommands(DependencyObject obj, EventCommandCollection value) { obj.SetValue(CommandsProperty, value); }

        private static void OnEventChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var old = (EventHook)d.GetValue(HookProperty);
            // Unsubscribes the previous event first, so changing Event never leaves two handlers
            // on the element.
            if (old != null)
            {
                old.Detach();
                d.ClearValue(HookProperty);
            }

            var name = e.NewValue as string;
            // A null or empty Event leaves the element with no hook, which lets a binding switch
            // the behaviour off.
            if (!string.IsNullOrEmpty(name))
            {
                // The lambdas defer reading Command and CommandParameter, so values bound or
                // changed after Event is set are still used.
                d.SetValue(HookProperty, new EventHook(d, name, () => GetCommand(d), () => GetCommandParameter(d)));
            }
        }

        private static void OnCommandsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var oldItems = e.OldValue as EventCommandCollection;
            if (oldItems != null)
            {
                // Old items are detached before new ones attach, so an item that is in both
                // collections ends with one subscription.
                foreach (EventCommand item in oldItems)
                {
                    item.Detach();
                }
            }

            var newItems = e.NewValue as EventCommandCollection;
            if (newItems != null)
            {
                foreach (EventCommand item in newItems)
                {
                    item.Attach(d);
                }
            }
        }

        /// <summary>Subscribes to an event by name and runs the command it is given.</summary>
        internal sealed class EventHook
        {
            /// <summary>
            /// OnEvent is private, so it is found with NonPublic instance binding flags, once for
            /// all hooks.
            /// </summary>
            private static readonly MethodInfo OnEventMethod = typeof(EventHook).GetMethod("OnEvent", BindingFlags.Instance | BindingFlags.NonPublic);

            private readonly DependencyObject _target;
            private readonly EventInfo _eventInfo;
            private readonly Delegate _handler;
            private readonly Func<ICommand> _command;
            private readonly Func<object> _parameter;

            public EventHook(DependencyObject target, string eventName, Func<ICommand> command, Func<object> parameter)
            {
                _target = target;
                _command = command;
                _parameter = parameter;
                // Looks up a public event on the target's runtime type; a missing name throws
                // here, at the moment the property is set.
                _eventInfo = target.GetType().GetEvent(eventName);
                if (_eventInfo == null)
                {
                    throw new ArgumentException(string.Format("{0} has no event {1}", target.GetType().Name, eventName));
                }
                // Binds this instance's OnEvent to the event's own delegate type; this needs the
                // event's args to be assignable to EventArgs, as with RoutedEventHandler.
                _handler = Delegate.CreateDelegate(_eventInfo.EventHandlerType, this, OnEventMethod);
                _eventInfo.AddEventHandler(_target, _handler);
            }

            public void Detach()
            {
                // Removes the exact delegate that was added, which is why it is kept in _handler.
                _eventInfo.RemoveEventHandler(_target, _handler);
            }

            private void OnEvent(object sender, EventArgs e)
            {
                // The command is read at each firing; with none bound, the event is ignored.
                ICommand command = _command();
                if (command == null)
                {
                    return;
                }
                // CanExecute and Execute both get the whole args object, not the bare
                // CommandParameter, which sits in args.CommandParameter.
                var args = new EventToCommandArgs(sender, command, _parameter(), e);
                if (command.CanExecute(args))
                {
                    command.Execute(args);
                }
            }
        }
    }

    /// <summary>One event-to-command pair of EventToCommand.Commands.</summary>
    public class EventCommand : Freezable
    {
        public static readonly DependencyProperty EventProperty = DependencyProperty.Register(
            "Event", typeof(string), typeof(EventCommand), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            "CommandParameter", typeof(object), typeof(EventCommand), new PropertyMetadata(null));

        private EventToCommand.EventHook _hook;

        public string Event
        {
            get { return (string)GetValue(EventProperty); }
            set { SetValue(EventProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        internal void Attach(DependencyObject target)
        {
            // Undoes any earlier hook first, so attaching the same item twice keeps one
            // subscription.
            Detach();
            // An item with no Event name stays detached.
            if (!string.IsNullOrEmpty(Event))
            {
                _hook = new EventToCommand.EventHook(target, Event, () => Command, () => CommandParameter);
            }
        }

        internal void Detach()
        {
            // Clearing _hook lets a later Attach or Detach see that nothing is subscribed.
            if (_hook != null)
            {
                _hook.Detach();
                _hook = null;
            }
        }

        /// <summary>
        /// Freezable requires this factory for copies and clones.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new EventCommand();
        }
    }

    /// <summary>The list set to EventToCommand.Commands.</summary>
    public class EventCommandCollection : FreezableCollection<EventCommand>
    {
        /// <summary>
        /// Required by Freezable so that copies of the collection keep its type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new EventCommandCollection();
        }
    }
}
