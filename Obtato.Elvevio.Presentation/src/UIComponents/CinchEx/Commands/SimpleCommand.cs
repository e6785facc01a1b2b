/*
 * Wraps a predicate and an action as an ICommand, converts the untyped parameter to TCan or TExec,
 * and fires CommandCompleted after each Execute.
 */
using System;
using System.Windows.Input;
using Elvevio.Presentaion.UIComponents.CinchEx.Events.WeakEvents;

namespace Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands
{
    /// <summary>
    /// Delegate command: TCan is the CanExecute parameter type, TExec the Execute parameter type.
    /// CommandCompleted is raised after each execution.
    /// </summary>
    public class SimpleCommand<TCan, TExec> : ICommand, ICompletionAwareCommand
    {
        private readonly Func<TCan, bool> _canExecuteMethod;
        private readonly Action<TExec> _executeMethod;

        public SimpleCommand(Func<TCan, bool> canExecuteMethod, Action<TExec> executeMethod)
        {
            _canExecuteMethod = canExecuteMethod;
            _executeMethod = executeMethod;
            CommandCompleted = new WeakActionEvent<object>();
        }

        public SimpleCommand(Action<TExec> executeMethod)
            : this(null, executeMethod)
        {
        }

        public WeakActionEvent<object> CommandCompleted { get; set; }

        /// <summary>
        /// Hooks into CommandManager.RequerySuggested only when a predicate exists; without one
        /// CanExecute is constant, so there is nothing to requery.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                if (_canExecuteMethod != null)
                {
                    CommandManager.RequerySuggested += value;
                }
            }
            remove
            {
                if (_canExecuteMethod != null)
                {
                    CommandManager.RequerySuggested -= value;
                }
            }
        }

        public bool CanExecute(object parameter)
        {
            // A parameter of another type becomes default(TCan); e.g. with TCan int, the string
            // "3" is passed as 0.
            return _canExecuteMethod == null || _canExecuteMethod(parameter is TCan p ? p : default(TCan));
        }

        /// <summary>
        /// Execute does not consult CanExecute.
        /// </summary>
        public void Execute(object parameter)
        {
            if (_executeMethod != null)
            {
                // Same conversion as CanExecute: a mismatched parameter becomes default(TExec).
                _executeMethod(parameter is TExec p ? p : default(TExec));
            }
            if (CommandCompleted != null)
            {
                // Raised with the raw parameter, even when no execute action was given.
                CommandCompleted.Invoke(parameter);
            }
        }
    }
}
