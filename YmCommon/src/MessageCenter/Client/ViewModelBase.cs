/*
 * Base view model that raises PropertyChanged either from a name string or from a property lambda
 * resolved by PropertySupport.ExtractPropertyName, and carries a window-close flag and a bindable
 * close command.
 */
namespace Obtato.MessageCenter.Client
{
    using System.ComponentModel;
    using System.Windows.Input;
    using System.Linq.Expressions;

    /// <summary>
    /// ViewModelの基底クラス
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        #region フィールド
        /// <summary>ウィンドウを閉じるフラグ。</summary>
        private bool closeWindow;
        #endregion

        #region プロパティ
        #region CloseWindow
        /// <summary>
        /// ウィンドウを閉じるフラグを取得/設定する。
        /// </summary>
        public virtual bool CloseWindow
        {
            get
            {
                return this.closeWindow;
            }

            set
            {
                // Notifies only on an actual change, so setting the same value twice raises at
                // most one event.
                if (this.closeWindow != value)
                {
                    this.closeWindow = value;
                    // The lambda resolves to the name "CloseWindow", so the notified name follows
                    // the property.
                    this.OnPropertyChanged(() => this.CloseWindow);
                }
            }
        }
        #endregion

        #region CloseCommand
        /// <summary>
        /// Closeボタン押下時のコマンドを取得/設定する
        /// </summary>
        public virtual ICommand CloseCommand { get; set; }
        #endregion
        #endregion

        #region Implement INotifyPropertyChanged interface.
        /// <summary>プロパティの変更通知イベント</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>プロパティの変更通知イベントを呼び出す</summary>
        /// <param name="propname">プロパティ名</param>
        public void OnPropertyChanged(string propname)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propname));
            }
        }

        /// <summary>プロパティの変更通知イベントを呼び出す</summary>
        /// <typeparam name="T">プロパティの型</typeparam>
        /// <param name="propertyExpression">プロパティ名を含んだラムダ式</param>
        public virtual void OnPropertyChanged<T>(Expression<System.Func<T>> propertyExpression)
        {
            // Throws ArgumentNullException for a null expression and ArgumentException unless the
            // body is an instance property access such as () => this.CloseWindow.
            var propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
            this.OnPropertyChanged(propertyName);
        }
        #endregion
    }
}
