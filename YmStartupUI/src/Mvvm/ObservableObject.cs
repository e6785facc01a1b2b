/*
 * Base class that raises PropertyChanged with a given property name so WPF bindings reread that
 * property.
 */
using System.ComponentModel;

namespace Obtato.YmActivate.Mvvm
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps a handler removed on another thread, between the null check and
            // the call, from turning into a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
