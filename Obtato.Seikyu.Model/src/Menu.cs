/*
 * Holds the menu as an observable collection of menu categories. The constructor starts the
 * collection empty. RestoreDefault swaps in a new collection holding three default categories,
 * built by MenuCategoryTypeHelper in the order Normal, Control, DataManagement. Replacing the
 * collection raises PropertyChanged; adding or removing items inside it is reported only by the
 * collection's own events.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    using Helpers;

    [Serializable]
    public class Menu : IRestoreable, INotifyPropertyChanged
    {
        private ObservableCollection<MenuCategoryBase> _MenuCategories;



        public void RestoreDefault()
        {
            // Assigning a new collection, instead of clearing the current one, raises
            // PropertyChanged for MenuCategories; code still holding the old collection keeps the
            // old items.
            this.MenuCategories = new ObservableCollection<MenuCategoryBase>(new[] {
                MenuCategoryTypeHelper.RestoreDefaultMenuCategory(MenuCategoryType.Normal),
                MenuCategoryTypeHelper.RestoreDefaultMenuCategory(MenuCategoryType.Control),
                MenuCategoryTypeHelper.RestoreDefaultMenuCategory(MenuCategoryType.DataManagement)
            });
        }

        public Menu()
        {
            this.MenuCategories = new ObservableCollection<MenuCategoryBase>();
        }

        public ObservableCollection<MenuCategoryBase> MenuCategories {
            get {
                return this._MenuCategories;
            }
            set {
                // Assigning the instance already held raises no event.
                if (this._MenuCategories != value) {
                    this._MenuCategories = value;
                    this.OnPropertyChanged("MenuCategories");
                }
            }
        }




        /// <summary>
        /// Subscribers stay out of the serialized graph, so a deserialized Menu starts with no
        /// handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
