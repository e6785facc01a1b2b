/*
 * A menu category with a type and a name, overriding the matching members and events of its
 * IMenuCategory base. Each setter updates the field and raises PropertyChanged and then
 * ValueChanged, only on an actual change. For XML, CategoryType itself is ignored and
 * CategoryTypeForStore writes and reads it as the enum member name under the element CategoryType.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Logic;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// 任意メニューのカテゴリ
    /// </summary>
    [Serializable]
    public class FreeMenuCategory : IMenuCategory, INotifyPropertyChanged, INotifyValueChanged
    {
        /// <summary>
        /// メニューカテゴリタイプ
        /// </summary>
        private MenuCategoryType _categoryType;

        //
        // プロパティ
        //
        #region "プロパティ"

        /// <summary>
        /// メニューカテゴリタイプ
        /// </summary>
        [XmlIgnore]
        public override MenuCategoryType CategoryType
        {
            get
            {
                return _categoryType;
            }
            set
            {
                // Equal assignments, such as loading a value that is already held, raise nothing.
                if (_categoryType != value)
                {
                    _categoryType = value;
                    OnPropertyChanged(nameof(CategoryType));
                    OnValueChanged(nameof(CategoryType));
                }
            }
        }

        /// <summary>
        /// シリアライズはIntじゃなくてNameなのでListのほうが使う
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(CategoryType))]
        public String CategoryTypeForStore
        {
            get
            {
                // Stores the member name, so renumbering MenuCategoryType values leaves stored
                // data readable while renaming a member does not.
                return this.CategoryType.ToString();
            }
            set
            {
                // Enum.Parse is case-sensitive, throws on a null or unknown name and also accepts
                // a numeric string; going through the CategoryType setter means loading raises the
                // change events.
                this.CategoryType = (MenuCategoryType)Enum.Parse(typeof(MenuCategoryType), value);
            }
        }

        /// <summary>
        /// メニューのカテゴリ名
        /// </summary>
        private String _name = String.Empty;
/// <summary>
        /// メニューのカテゴリ名
        /// </summary>
        public override String Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Strings compare by value; null is accepted and replaces the empty default.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                    OnValueChanged(nameof(Name));
                }
            }
        }

        #endregion

        //
        // プロパティ変更
        //
        #region "プロパティ変更"
        /// <summary>
        /// プロパティ通知
        /// </summary>
        [field: NonSerialized]
        public override event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ通知
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        private void OnPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 値の変更を通知する
        /// </summary>
        [field: NonSerialized]
        public override event EventHandler<ValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// 値の変更を通知する
        /// </summary>
        /// <param name="propertyName">The name of the property which value is changed.</param>
        private void OnValueChanged(String propertyName)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, new ValueChangedEventArgs(propertyName));
            };
        }
        #endregion
    }
}
