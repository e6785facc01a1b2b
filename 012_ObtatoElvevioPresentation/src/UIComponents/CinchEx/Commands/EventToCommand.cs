using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands
{
    /// <summary>
    /// Attached behaviour: when the named event of the element fires, runs Command with an
    /// EventToCommandArgs (sender, command, CommandParameter, event args).
    /// </summary>
    public static class EventToCommand
    {
        public static readonly DependencyProperty EventProperty = DependencyProperty.RegisterAttached(
            "Event", typeof(string), typeof(EventToCommand), new PropertyMetadata(null, OnEventChanged));

        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached(
            "Command", typeof(ICommand), typeof(EventToCommand), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached(
            "CommandParameter", typeof(object), typeof(EventToCommand), new PropertyMetadata(null));

        private static readonly DependencyProperty HookProperty = DependencyProperty.RegisterAttached(
            "Hook", typeof(Hook), typeof(EventToCommand), new PropertyMetadata(null));

        public static string GetEvent(DependencyObject obj) { return (string)obj.GetValue(EventProperty); }
        public static void SetEvent(DependencyObject obj, string value) { obj.SetValue(EventProperty, value); }
        public static ICommand GetCommand(DependencyObject obj) { return (ICommand)obj.GetValue(CommandProperty); }
        public static void SetCommand(DependencyObject obj, ICommand value) { obj.SetValue(CommandProperty, value); }
        public static object GetCommandParameter(DependencyObject obj) { return obj.GetValue(CommandParameterProperty); }
        public static void SetCommandParameter(DependencyObject obj, object value) { obj.SetValue(CommandParameterProperty, value); }

        private static void OnEventChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var old = (Hook)d.GetValue(HookProperty);
            if (old != null)
            {
                old.Detach();
                d.ClearValue(HookProperty);
            }

            var name = e.NewValue as string;
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            EventInfo eventInfo = d.GetType().GetEvent(name);
            if (eventInfo == null)
            {
                throw new ArgumentException(string.Format("{0} has no event {1}", d.GetType().Name, name));
            }
            d.SetValue(HookProperty, new Hook(d, eventInfo));
        }

        private sealed class Hook
        {
            private static readonly MethodInfo OnEventMethod = typeof(Hook).GetMethod("OnEvent", BindingFlags.Instance | BindingFlags.NonPublic);

            private readonly DependencyObject _target;
            private readonly EventInfo _eventInfo;
            private readonly Delegate _handler;

            public Hook(DependencyObject target, EventInfo eventInfo)
            {
                _target = target;
                _eventInfo = eventInfo;
                _handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, OnEventMethod);
                _eventInfo.AddEventHandler(_target, _handler);
            }

            public void Detach()
            {
                _eventInfo.RemoveEventHandler(_target, _handler);
            }

            private void OnEvent(object sender, EventArgs e)
            {
                ICommand command = GetCommand(_target);
                if (command == null)
                {
                    return;
                }
                var args = new EventToCommandArgs(sender, command, GetCommandParameter(_target), e);
                if (command.CanExecute(args))
                {
                    command.Execute(args);
                }
            }
        }
    }
}
