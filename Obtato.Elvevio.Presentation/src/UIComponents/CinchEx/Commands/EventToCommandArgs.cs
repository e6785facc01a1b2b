using System;
using System.Windows.Input;

namespace Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands
{
    /// <summary>
    /// What a command bound to an event receives: the sender, the command, its parameter and the event's args.
    /// </summary>
    public class EventToCommandArgs
    {
        public EventToCommandArgs(object sender, ICommand commandRan, object commandParameter, EventArgs eventArgs)
        {
            Sender = sender;
            CommandRan = commandRan;
            CommandParameter = commandParameter;
            EventArgs = eventArgs;
        }

        public object Sender { get; private set; }

        public ICommand CommandRan { get; private set; }

        public object CommandParameter { get; private set; }

        public EventArgs EventArgs { get; private set; }
    }
}
