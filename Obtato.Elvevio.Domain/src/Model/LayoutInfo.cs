/*
 * Models an export layout and the images it uses. HanbaiExportLayoutInfo holds the template name,
 * note, output file name, form type and an observable image list, and HanbaiExportImage holds an
 * image file name and an Id. Each setter raises PropertyChanged and then ValueChanged, only on a
 * real change. Changes inside the image list are forwarded upward, so one ValueChanged
 * subscription on the layout reports edits to the list and to any image in it as a change of
 * Images. FormType is stored in XML by enum name through FormTypeForStore.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Logic;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// 販売エクスポートの出力レイアウト情報
    /// </summary>
    [Serializable]
    public class HanbaiExportLayoutInfo : INotifyPropertyChanged, INotifyValueChanged
    {
        #region "定数・変数"
        /// <summary>
        /// レイアウトテンプレート名
        /// </summary>
        private string _layoutTemplateName = string.Empty;

        /// <summary>
        /// 説明・備考
        /// </summary>
        private string _comment = string.Empty;

        /// <summary>
        /// 出力ファイル名
        /// </summary>
        private string _fileName = string.Empty;

        /// <summary>
        /// 帳票の種類
        /// </summary>
        private FormType _formType;

        /// <summary>
        /// 画像ファイルリスト
        /// </summary>
        private ObservableCollection<HanbaiExportImage> _images;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// レイアウトテンプレート名
        /// </summary>
        public string LayoutTemplateName
        {
            get
            {
                return _layoutTemplateName;
            }
            set
            {
                // Equal text raises nothing; null is accepted and replaces the empty default, as
                // it also does for Comment and FileName.
                if (_layoutTemplateName != value)
                {
                    _layoutTemplateName = value;
                    OnPropertyChanged(nameof(LayoutTemplateName));
                    OnValueChanged(nameof(LayoutTemplateName));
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
                if (_comment != value)
                {
                    _comment = value;
                    OnPropertyChanged(nameof(Comment));
                    OnValueChanged(nameof(Comment));
                }
            }
        }

        /// <summary>
        /// 出力ファイル名
        /// </summary>
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                if (_fileName != value)
                {
                    _fileName = value;
                    OnPropertyChanged(nameof(FileName));
                    OnValueChanged(nameof(FileName));
                }
            }
        }

        /// <summary>
        /// 帳票の種類
        /// </summary>
        [XmlIgnore]
        public FormType FormType
        {
            // XmlIgnore keeps the serializer from writing this property; FormTypeForStore carries
            // it instead under the element name FormType.
            get
            {
                return _formType;
            }
            set
            {
                if (_formType != value)
                {
                    _formType = value;
                    OnPropertyChanged(nameof(FormType));
                    OnValueChanged(nameof(FormType));
                }
            }
        }

        /// <summary>
        /// シリアライズはIntじゃなくてNameなのでListのほうが使う
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(FormType))]
        public String FormTypeForStore
        {
            get
            {
                // Writes the member name, so stored files stay readable if members are renumbered
                // but not if one is renamed.
                return this.FormType.ToString();
            }
            set
            {
                // Enum.Parse throws for null or an unknown name and accepts numeric strings; the
                // value passes through the FormType setter, raising its events.
                this.FormType = (FormType)Enum.Parse(typeof(FormType), value);
            }
        }
        
        /// <summary>
        /// 画像ファイルリスト
        /// </summary>
        public ObservableCollection<HanbaiExportImage> Images
        {
            get
            {
                return _images;
            }
            set
            {
                // Compares references: assigning the same collection does nothing, while a
                // different collection with equal contents counts as new.
                if (this._images != value)
                {
                    this._images = value;
                    // Images starts out null, as the field has no initializer, and null may be
                    // assigned; then no handlers are attached but the events still fire.
                    if (_images != null)
                    {
                        // Any change to the collection, including a removal or a clear, raises
                        // ValueChanged for Images.
                        _images.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged(nameof(Images));
                            // Images added after the collection is assigned get a handler here.
                            // Images already in the collection when it is assigned are hooked
                            // below.
                            e.ForEachNewItems<HanbaiExportImage>(o =>
                            {
                                o.ValueChanged += (ss, ee) => OnValueChanged(nameof(Images));
                            });
                        };
                        foreach (var image in _images)
                        {
                            // Each handler captures this layout, so the image keeps a reference to
                            // it while subscribed.
                            image.ValueChanged += (ss, ee) => OnValueChanged(nameof(Images));
                        }
                    }

                    // Raised after the handlers are attached, once for the new collection itself.
                    OnPropertyChanged(nameof(Images));
                    OnValueChanged(nameof(Images));
                }
            }
        }
        #endregion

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
        private void OnPropertyChanged(string propertyName)
        {
            // Null when nobody has subscribed; then the call does nothing.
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
        private void OnValueChanged(string propertyName)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, new ValueChangedEventArgs(propertyName));
            };
        }
        #endregion
    }

    /// <summary>
    /// 販売エクスポートの出力画像情報
    /// </summary>
    [Serializable]
    public class HanbaiExportImage : INotifyPropertyChanged, INotifyValueChanged
    {
        /// <summary>
        /// 画像ファイル名
        /// </summary>
        private string _imageFileName = string.Empty;

        /// <summary>
        /// ID
        /// </summary>
        private Guid _id;

        /// <summary>
        /// 画像ファイル名
        /// </summary>
        public string ImageFileName
        {
            get
            {
                return _imageFileName;
            }
            set
            {
                // A change here reaches a layout holding this image as a ValueChanged for its
                // Images, through the handler the layout attached.
                if (_imageFileName != value)
                {
                    _imageFileName = value;
                    OnPropertyChanged(nameof(ImageFileName));
                    OnValueChanged(nameof(ImageFileName));
                }
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                // Guid compares by value, so an equal Id raises nothing; no Id is generated here,
                // so it keeps its default until assigned.
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged(nameof(Id));
                    OnValueChanged(nameof(Id));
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
        private void OnPropertyChanged(string propertyName)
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
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// 値の変更を通知する
        /// </summary>
        /// <param name="propertyName">The name of the property which value is changed.</param>
        private void OnValueChanged(string propertyName)
        {
            // A containing HanbaiExportLayoutInfo subscribes to this event to forward image
            // changes.
            if (ValueChanged != null)
            {
                ValueChanged(this, new ValueChangedEventArgs(propertyName));
            };
        }
        #endregion
    }
}
