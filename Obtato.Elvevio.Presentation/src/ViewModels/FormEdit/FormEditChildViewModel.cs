/*
 * Base view model for items in a form pane's list. It holds a link to the owning FormEditViewModel
 * (Founder), an untyped Parent and a DisplayName, and each raises PropertyChanged only when its
 * value changes. InitializeChild lets a parent hand its Parent and Founder links to a child, and
 * subclasses extend it to pass on more state. Event arguments are created once per property in
 * static fields and reused on every notification.
 */
using System.ComponentModel;

using Unity;

using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit
{
    /// <summary>
    /// Form系のペイン上のリスト要素になるもののViewModel
    /// </summary>
    public class FormEditChildViewModel : INotifyPropertyChanged
    {
        #region フィールド

        private FormEditViewModel _founder;
        private object _parent;
        private string _displayName;
        /// <summary>
        /// This is resolved once, when the type is first initialized, so Slf.ILogger must be
        /// registered in UnitySingleton.Container before any FormEditChildViewModel is used. A
        /// failed resolve surfaces as a TypeInitializationException.
        /// </summary>
        private static readonly Slf.ILogger _logger = UnitySingleton.Container.Resolve<Slf.ILogger>();
        private static readonly PropertyChangedEventArgs _founderChangeArgs = ObservableHelper.CreateArgs<FormEditChildViewModel>(x => x.Founder);
        private static readonly PropertyChangedEventArgs _parentChangeArgs = ObservableHelper.CreateArgs<FormEditChildViewModel>(x => x.Parent);
        private static readonly PropertyChangedEventArgs _displayNameChangeArgs = ObservableHelper.CreateArgs<FormEditChildViewModel>(x => x.DisplayName);

        #endregion フィールド

        #region プロパティ

        /// <summary>
        /// Loggerはここで使えるようにしておく
        /// </summary>
        public static Slf.ILogger Logger
        {
            get
            {
                return _logger;
            }
        }

        /// <summary>
        /// FormEditViewModelの実体ViewModelを保持
        /// </summary>
        public FormEditViewModel Founder
        {
            get
            {
                return this._founder;
            }
            set
            {
                if (this._founder != value)
                {
                    // The field is assigned before OnFounderChanged runs, so an override that
                    // reads Founder sees the new value.
                    this._founder = value;
                    OnFounderChanged();
                    NotifyPropertyChanged(_founderChangeArgs);
                }
            }
        }

        /// <summary>
        /// 親要素
        /// </summary>
        public object Parent
        {
            get
            {
                return this._parent;
            }
            set
            {
                // Parent is typed as object, so != compares references. An equal but different
                // instance still counts as a change and raises a notification.
                if (this._parent != value)
                {
                    this._parent = value;
                    NotifyPropertyChanged(_parentChangeArgs);
                }
            }
        }

        /// <summary>
        /// 表示名
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                // Strings compare by value, so assigning an equal string raises nothing.
                if (this._displayName != value)
                {
                    this._displayName = value;
                    NotifyPropertyChanged(_displayNameChangeArgs);
                }
            }
        }

        /// <summary>
        /// Founderが変更されたときに呼ばれるメソッド
        /// </summary>
        protected virtual void OnFounderChanged()
        {
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="child"></param>
        protected virtual void InitializeChild(FormEditChildViewModel child)
        {
            // Parent is set before Founder, so a child's OnFounderChanged override can already
            // rely on Parent.
            child.Parent = this;
            child.Founder = this.Founder;
        }

        #endregion プロパティ

        #region INotifyPropertyChanged メンバ

        /// <summary>
        /// プロパティの通知
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティの変更通知メソッド
        /// </summary>
        /// <param name="args">プロパティ名</param>
        protected void NotifyPropertyChanged(PropertyChangedEventArgs args)
        {
            // The handler is copied to a local first. A subscriber removed between the null check
            // and the call therefore cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// プロパティの変更通知メソッド
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // Unlike the cached arguments the properties use, this overload allocates new
                // arguments on each call.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

}
