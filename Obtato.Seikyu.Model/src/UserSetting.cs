/*
 * Holds the user's Menu. The constructor creates it empty, and replacing it raises
 * PropertyChanged.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.ComponentModel;

    [Serializable]
    public class UserSetting : INotifyPropertyChanged
    {
        private Menu _Menu;

        public UserSetting()
        {
            // The new Menu has no categories; defaults appear only after Menu.RestoreDefault runs,
            // for example through Setting.RestoreDefault.
            this.Menu = new Menu();
        }

        public Menu Menu
        {
            get
            {
                return this._Menu;
            }
            set
            {
                // Assigning the Menu already held raises nothing; null is accepted.
                if (this._Menu != value)
                {
                    this._Menu = value;
                    this.OnPropertyChanged("Menu");
                }
            }
        }





        /// <summary>
        /// Subscribers are excluded from serialization.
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
