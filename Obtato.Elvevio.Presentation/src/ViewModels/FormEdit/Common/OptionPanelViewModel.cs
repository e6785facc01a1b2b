/*
 * Backs a panel that holds an expanded flag, a list of child view models shown as tabs, and the
 * currently selected child. Each setter raises a change notification only when its value really
 * changes, using event args cached once per type. Callers fill the tab list themselves, and
 * InitializeTab is an empty hook that subclasses can override.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
    /// <summary>
    /// 右ペインのオプションパネル操作ViewModel
    /// </summary>
    public class OptionPanelViewModel:FormEditChildViewModel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OptionPanelViewModel()
        {
        }
    
        /// <summary>
        /// ＵＩ拡張状態 
        /// </summary>
        private bool _enableExpanded = true;
        /// <summary>
        /// ＵＩ拡張状態 
        /// </summary>
        public bool EnableExpanded
        {
            get { return this._enableExpanded; }
            set
            {
                // Skips the assignment and notification when the value is unchanged, so setting
                // true while already true raises nothing.
                if (this._enableExpanded != value)
                {
                    this._enableExpanded = value;
                    // Reuses the static args built once from the property expression instead of
                    // creating new args on every change.
                    this.NotifyPropertyChanged(_enableExpandedChangeArgs);
                }
            }
        }

        /// <summary>
        /// レイアウト右側オプション一覧
        /// </summary>
        private readonly ObservableCollection<FormEditChildViewModel> _layoutOptionTabs = new ObservableCollection<FormEditChildViewModel>();
        /// <summary>
        /// レイアウト右側オプション一覧
        /// </summary>
        public ObservableCollection<FormEditChildViewModel> LayoutOptionTabs{
            get
            {
                // Always returns the same readonly instance, so bound views see Add and Remove
                // through the collection's own notifications and no property change is needed.
                return this._layoutOptionTabs;
            }
        }

        /// <summary>
        /// 現在選択されているレイアウト
        /// </summary>
        private FormEditChildViewModel _currentContent = null;
        /// <summary>
        /// 現在選択されているレイアウト
        /// </summary>
        public FormEditChildViewModel CurrentContent
        {
            get { return this._currentContent; }
            set
            {
                // Compares references rather than Equals, so a distinct but equal instance still
                // counts as a new selection and notifies, while null to null does nothing.
                if (!object.ReferenceEquals(this._currentContent, value))
                {
                    this._currentContent = value;
                    this.NotifyPropertyChanged(_currentContentChangeArgs);
                }
            }
        }

        /// <summary>
        /// タブ初期化
        /// </summary>
        public virtual void InitializeTab()
        { }

        #region プロパティ Propertyのためメソッドでは無い
        /// <summary>
        /// ＵＩ拡張状態変更通知イベント
        /// </summary>
        private static System.ComponentModel.PropertyChangedEventArgs _enableExpandedChangeArgs = ObservableHelper.CreateArgs<OptionPanelViewModel>(x => x.EnableExpanded);
        /// <summary>
        /// 現在のコンテント
        /// </summary>
        private static System.ComponentModel.PropertyChangedEventArgs _currentContentChangeArgs = ObservableHelper.CreateArgs<OptionPanelViewModel>(x => x.CurrentContent);
        #endregion
    }
}
