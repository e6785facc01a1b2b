/*
 * Holds the menu as an ordered list of categories and reports changes through PropertyChanged and
 * ValueChanged. A new Menu starts with an empty list, and RestoreDefault replaces it with a fresh
 * list of default categories. Changes to the list, and later edits inside categories added to it,
 * surface as ValueChanged named MenuCategories, so one subscription to the Menu follows the whole
 * structure.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Helpers;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class Menu : IRestoreable, INotifyPropertyChanged, INotifyValueChanged
    {
        #region フィールド

        private ObservableCollection<IMenuCategory> _menuCategories;

        /// <summary>
        /// Kept out of the serialized state; subscribers must attach again after binary
        /// deserialization.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        #endregion

        #region コンストラクタ

        public Menu()
        {
            this.MenuCategories = new ObservableCollection<IMenuCategory>();
        }

        #endregion


        #region インターフェイスの実装(IRestoreable)

        /// <summary>
        /// Builds six categories through MenuCategoryTypeHelper in a fixed order, from Normal first
        /// to SupportAndService last, and assigns them as a new collection. That assignment raises
        /// both events once and discards any categories held before.
        /// </summary>
        public void RestoreDefault()
        {
            // タブ初期化
            this.MenuCategories = new ObservableCollection<IMenuCategory>(new IMenuCategory[]
            {
                MenuCategoryTypeHelper.RestoreDefaultMenuCategory(MenuCategoryType.Normal),
                MenuCategoryTypeHelper.RestoreDefaultMenuCategory(MenuCategoryType.Control),
                MenuCategoryTypeHelper.RestoreDefaultMenuCategory(MenuCategoryType.FormTemplate),
                MenuCategoryTypeHelper.RestoreDefaultMenuCategory(MenuCategoryType.FavoriteSearch),
                MenuCategoryTypeHelper.RestoreDefaultMenuCategory(MenuCategoryType.DataManagement),
                MenuCategoryTypeHelper.RestoreDefaultMenuCategory(MenuCategoryType.SupportAndService),
            });
        }


        #endregion


        #region プロパティ

        /// <summary>
        /// Hooks CollectionChanged on each assigned collection, so adds and removals raise
        /// ValueChanged. Only items that this event reports as new get their own forwarding
        /// handler; items already present when the collection is assigned do not.
        /// </summary>
        public ObservableCollection<IMenuCategory> MenuCategories
        {
            get { return _menuCategories; }
            set
            {
                if (_menuCategories != value)
                {
                    _menuCategories = value;
                    if (_menuCategories != null)
                    {
                        _menuCategories.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged(nameof(this.MenuCategories));
                            ModelHelper.ForEachNewItems<IMenuCategory>(e, o =>
                            {
                                o.ValueChanged += (ss, ee) => { this.OnValueChanged(nameof(this.MenuCategories)); };
                            });
                        };
                    }
                    this.OnPropertyChanged(nameof(this.MenuCategories));
                    this.OnValueChanged(nameof(this.MenuCategories));
                }
            }
        }

        #endregion


        #region イベント

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        private void OnValueChanged(string propertyName)
        {
            _valueChanged?.Invoke(this, new ValueChangedEventArgs(propertyName));
        }

        #endregion
    }
}
