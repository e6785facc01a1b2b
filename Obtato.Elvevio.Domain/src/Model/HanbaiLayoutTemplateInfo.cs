/*
 * Describes one layout template: an ID, a name, the form type, whether a user added it, the
 * IsNewLayouter flag and a note. Every setter follows one rule: write the field, then raise
 * PropertyChanged and then ValueChanged, only when the new value differs. Unlike
 * HanbaiExportLayoutInfo, FormType has no string store property, so XmlSerializer writes this enum
 * directly, by member name.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Logic;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// 販売拡張レイアウトテンプレート情報
    /// </summary>
    [Serializable]
    public class HanbaiLayoutTemplateInfo : INotifyPropertyChanged, INotifyValueChanged
    {
        /// <summary>
        /// レイアウトID
        /// </summary>
        private int _serialID;

        /// <summary>
        /// レイアウト名
        /// </summary>

        private string _layoutName = string.Empty;

        /// <summary>
        /// 帳票の種類
        /// </summary>
        private FormType _formType;

        /// <summary>
        /// ユーザが追加したレイアウトか？
        /// </summary>
        private bool _isUserForm;

        /// <summary>
        /// 新レイアウター向けの定義か？
        /// </summary>
        private bool _isNewLayouter;

        /// <summary>
        /// 備考
        /// </summary>
        private string _comment = string.Empty;

        /// <summary>
        /// レイアウトID
        /// </summary>
        public int SerialID
        {
            get
            {
                return _serialID;
            }
            set
            {
                // An unchanged ID raises nothing; uniqueness and sign of the ID are not checked
                // here.
                if (_serialID != value)
                {
                    _serialID = value;
                    OnPropertyChanged(nameof(SerialID));
                    OnValueChanged(nameof(SerialID));
                }
            }
        }


        /// <summary>
        /// レイアウト名
        /// </summary>
        public string LayoutName
        {
            get
            {
                return _layoutName;
            }
            set
            {
                // Comparison is by string value; assigning null is allowed and replaces the empty
                // default.
                if (_layoutName != value)
                {
                    _layoutName = value;
                    OnPropertyChanged(nameof(LayoutName));
                    OnValueChanged(nameof(LayoutName));
                }
            }
        }

        /// <summary>
        /// 帳票の種類
        /// </summary>
        public FormType FormType
        {
            get
            {
                return _formType;
            }
            set
            {
                // Enum values compare directly, so an undefined numeric value is stored without
                // checks.
                if (_formType != value)
                {
                    _formType = value;
                    OnPropertyChanged(nameof(FormType));
                    OnValueChanged(nameof(FormType));
                }
            }
        }

        /// <summary>
        /// ユーザが追加したレイアウトか？
        /// </summary>
        public bool IsUserForm
        {
            get
            {
                return _isUserForm;
            }
            set
            {
                // The two bool flags are independent; nothing here ties IsUserForm to
                // IsNewLayouter.
                if (_isUserForm != value)
                {
                    _isUserForm = value;
                    OnPropertyChanged(nameof(IsUserForm));
                    OnValueChanged(nameof(IsUserForm));
                }
            }
        }

        /// <summary>
        /// 新レイアウター向けの定義か？
        /// </summary>
        public bool IsNewLayouter
        {
            get
            {
                return _isNewLayouter;
            }
            set
            {
                // A flag set to its current value, for example true to true, raises no event.
                if (_isNewLayouter != value)
                {
                    _isNewLayouter = value;
                    OnPropertyChanged(nameof(IsNewLayouter));
                    OnValueChanged(nameof(IsNewLayouter));
                }
            }
        }

        /// <summary>
        /// 説明・備考
        /// </summary>
        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                // Same rule as LayoutName: equal text raises nothing and null is stored as given.
                if (_comment != value)
                {
                    _comment = value;
                    OnPropertyChanged(nameof(Comment));
                    OnValueChanged(nameof(Comment));
                }
            }
        }

        #region "プロパティ変更"
        /// <summary>
        /// プロパティ通知
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ通知
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        private void OnPropertyChanged(String propertyName)
        {
            // Because the field is written before either event, handlers of both events read the
            // new value.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 値の変更を通知する
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// 値の変更を通知する
        /// </summary>
        /// <param name="propertyName">The name of the property which value is changed.</param>
        private void OnValueChanged(String propertyName)
        {
            // With no subscriber nothing is raised, so changes made before anyone subscribes are
            // not reported later.
            if (ValueChanged != null)
            {
                ValueChanged(this, new ValueChangedEventArgs(propertyName));
            };
        }
        #endregion
    }
}
