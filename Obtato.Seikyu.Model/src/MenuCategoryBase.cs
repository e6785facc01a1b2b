/*
 * Base for menu categories holding a category type and a name, each raising PropertyChanged when
 * changed; the type goes to XML as its member name through CategoryTypeForStore.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// メニューカテゴリの基底クラス。Both subclasses stay listed so XmlSerializer can round-trip it.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(CommandMenuCategory))]
    [XmlInclude(typeof(FreeMenuCategory))]
    public abstract class MenuCategoryBase : INotifyPropertyChanged
    {
        private MenuCategoryType _CategoryType;
        /// <summary>
        /// メニューカテゴリタイプ
        /// </summary>
        [XmlIgnore]
        public MenuCategoryType CategoryType
        {
            get { return _CategoryType; }
            set
            {
                if (_CategoryType != value)
                {
                    _CategoryType = value;
                    this.OnPropertyChanged("CategoryType");
                }
            }
        }

        /// <summary>
        /// CategoryType stored by member name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("CategoryType")]
        public string CategoryTypeForStore
        {
            get { return this.CategoryType.ToString(); }
            // Enum.Parse here is case-sensitive and throws ArgumentException for a name that is
            // not a member, so a stored file with an unknown category type fails to load.
            set { this.CategoryType = (MenuCategoryType)Enum.Parse(typeof(MenuCategoryType), value); }
        }

        private string _Name = string.Empty;
        /// <summary>
        /// メニューのカテゴリ名
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// The field: target puts NonSerialized on the event's compiler-generated delegate field,
        /// so subscribers are not binary-serialized with the category.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The null check is needed because the delegate is null with no subscribers, including
            // after deserialization.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
