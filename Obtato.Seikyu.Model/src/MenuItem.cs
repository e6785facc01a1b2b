/*
 * Holds one menu entry: its display name, its item, icon and action kinds, and the argument object
 * that goes with the action. It serves data binding through PropertyChanged, binary serialization
 * through [Serializable], and XmlSerializer, which relies on the public parameterless constructor
 * and public read-write properties.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// A single menu entry. Its enum-typed settings are stored in XML by member name through the
    /// ...ForStore surrogates. Setters raise PropertyChanged only when the value changes.
    /// </summary>
    [Serializable]  // シリアライズ指定
    public class MenuItem : INotifyPropertyChanged
    {
        #region フィールド

        private string _name = string.Empty;
        private MenuItemType _itemType;
        private MenuIconType _iconType;
        private MenuActionType _actionType;
        /// <summary>
        /// Starts as null until an argument is assigned.
        /// </summary>
        private ActionArgument _args;

        /// <summary>
        /// Not serialized, so subscribers are not written out with the item.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create items while reading.
        /// </summary>
        public MenuItem()
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 表示名
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    this.OnPropertyChanged(nameof(this.Name));
                }
            }
        }

        /// <summary>
        /// アイテム種別
        /// </summary>
        [XmlIgnore]
        public MenuItemType ItemType
        {
            get => _itemType;
            set
            {
                if (_itemType != value)
                {
                    _itemType = value;
                    this.OnPropertyChanged(nameof(this.ItemType));
                }
            }
        }

        /// <summary>
        /// The element keeps the name ItemType, so the XML shows the enum member name under the
        /// same name as the ignored property; EditorBrowsable hides the surrogate from
        /// IntelliSense.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(ItemType))]
        /// <summary>
        /// アイテム種別(ストア用)
        /// </summary>
        public string ItemTypeForStore
        {
            get { return this.ItemType.ToString(); }
            // Assigning through ItemType means loading raises PropertyChanged when the parsed
            // value differs from the default; Enum.Parse is case-sensitive and throws
            // ArgumentException on a name that is not a member.
            set { this.ItemType = (MenuItemType)Enum.Parse(typeof(MenuItemType), value); }
        }


        /// <summary>
        /// アイコン種別
        /// </summary>
        [XmlIgnore]
        public MenuIconType IconType
        {
            get => _iconType;
            set
            {
                if (_iconType != value)
                {
                    _iconType = value;
                    this.OnPropertyChanged(nameof(IconType));
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(IconType))]
        /// <summary>
        /// アイコン種別(ストア用)
        /// </summary>
        public string IconTypeForStore
        {
            get { return this.IconType.ToString(); }
            // Same parsing rule as ItemTypeForStore: the stored text must match a MenuIconType
            // member name exactly.
            set { this.IconType = (MenuIconType)Enum.Parse(typeof(MenuIconType), value); }
        }


        /// <summary>
        /// 動作種別
        /// </summary>
        [XmlIgnore]
        public MenuActionType ActionType
        {
            get => _actionType;
            set
            {
                if (_actionType != value)
                {
                    _actionType = value;
                    this.OnPropertyChanged(nameof(this.ActionType));
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(ActionType))]
        /// <summary>
        /// 動作種別(ストア用)
        /// </summary>
        public string ActionTypeForStore
        {
            get { return this.ActionType.ToString(); }
            // Same parsing rule: an unknown action name makes the load fail with
            // ArgumentException.
            set { this.ActionType = (MenuActionType)Enum.Parse(typeof(MenuActionType), value); }
        }

        /// <summary>
        /// 引数
        /// </summary>
        public ActionArgument Args
        {
            get => _args;
            set
            {
                if (_args != value)
                {
                    _args = value;
                    this.OnPropertyChanged(nameof(this.Args));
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
            // Null-conditional because the field is null with no subscribers, including after
            // deserialization.
            _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
