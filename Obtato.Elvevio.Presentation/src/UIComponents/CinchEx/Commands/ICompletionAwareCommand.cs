/*
 * Lets a command carry a settable WeakActionEvent<object> named for completion notification.
 */
using Elvevio.Presentaion.UIComponents.CinchEx.Events.WeakEvents;

namespace Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands
{
    public interface ICompletionAwareCommand
    {
        WeakActionEvent<object> CommandCompleted { get; set; }
    }
}
