/*
 * Holds the selected item of a list and raises PropertyChanged for SelectedItem whenever it is
 * set.
 */
using System.ComponentModel;

namespace Obtato.MessageCenter.Client.ViewModel.Selector
{
    /// <summary>
    /// The item selected in a list (the selected product tab).
    /// </summary>
    internal class ItemsSelector : INotifyPropertyChanged
    {
        private object selectedItem;

        public event PropertyChangedEventHandler PropertyChanged;

        public object SelectedItem
        {
            get
            {
                return this.selectedItem;
            }

            set
            {
                // There is no equality check, so setting the same item again still raises the
                // notification.
                this.selectedItem = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SelectedItem"));
                }
            }
        }
    }
}
