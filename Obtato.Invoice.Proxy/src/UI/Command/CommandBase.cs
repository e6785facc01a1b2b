using System;
using System.Windows.Input;

namespace Obtato.Invoice.Proxy.UI.Command
{
    /// <summary>
    /// Base of the commands that take their parameter from the view.
    /// </summary>
    public abstract class CommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);
    }
}
