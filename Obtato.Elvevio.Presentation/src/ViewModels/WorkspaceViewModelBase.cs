/*
 * Base for view models shown as closable workspaces. The constructor connects the inherited
 * CloseWorkSpace event to OnCloseWorkspace. Executing CloseWorkSpaceCommand therefore ends in a
 * RemoveWorkspaceMessage sent through the shared Mediator, with this workspace as the payload. The
 * class also adds a header icon URI with change notification, a title flag and a duplication hook
 * that returns null unless overridden.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Obtato.Elvevio.Presentation.Core.AttachedBehaviours.Commands;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;

namespace Obtato.Elvevio.Presentation.ViewModels
{
    /// <summary>
    /// ワークスペース画面の基底クラス
    /// </summary>
    public abstract class WorkspaceViewModelBase : ViewModelBaseEX
    {
        #region Public Properties

        public WorkspaceViewModelBase()
         : base()
        {
            // The handler is wrapped by MakeWeak and given a callback that detaches the wrapped
            // handler from CloseWorkSpace.
            CloseWorkSpace += new EventHandler<EventArgs>(this.OnCloseWorkspace).MakeWeak(eh => CloseWorkSpace -= eh);
        }

        #region Private

        /// <summary>
        /// ワークスペースを閉じる際に実行する処理
        /// (WorkspaceのViewModelを親に持つViewModelが
        /// 実装をオーバーライドできるようになっている)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnCloseWorkspace(object sender, EventArgs e)
        {
            WorkspaceViewModelBase workspace = sender as WorkspaceViewModelBase;
            // When raised by ExecuteCloseWorkSpaceCommand, the sender is this instance. A sender
            // that is not a workspace throws here, and along the command path that exception is
            // caught and only written to the console.
            if (workspace == null)
            {
                throw new ArgumentNullException("ワークスペースが指定されていません。");
            }

            // Subclasses that override this method must send this message themselves, or the
            // workspace is not removed.
            Mediator.Instance.NotifyColleagues<WorkspaceViewModelBase>("RemoveWorkspaceMessage", workspace);
        }
        #endregion

        private Uri _displayIconUri;

        /// <summary>
        /// ヘッダーアイコンのURI
        /// </summary>
        public Uri DisplayIconUri
        {
            get { return _displayIconUri; }
            set
            {
                // Uri overloads !=, so assigning an equal URI held in a new instance raises no
                // notification.
                if (_displayIconUri != value)
                {
                    this._displayIconUri = value;
                    this.NotifyPropertyChanged(_displayIconUriChangeArgs);
                }
            }
        }

        #region NoSettingWorkspace

        /// <summary>
        /// ワークスペースタイトルに「設定」を付加するか否かフラグ
        /// </summary>
        public bool IsNotSetWorkspace
        {
            // Plain auto-property; changing it raises no PropertyChanged.
            get;
            set;
        }

        #endregion

        /// <summary>
        /// 複製用のワークスペースを生成して返します
        /// </summary>
        /// <returns>ワークスペースの複製を返す。
        /// 明示的にオーバーライドしていなければnullが返る。
        /// 外呼び出し側でオーバーライド有無の確認が出来るように。</returns>
        public virtual WorkspaceViewModelBase GetDuplicateViewModel()
        {
            return null;
        }

        #endregion

        #region Properties

        private static PropertyChangedEventArgs _displayIconUriChangeArgs = ObservableHelper.CreateArgs<WorkspaceViewModelBase>(x => x.DisplayIconUri);

        #endregion
    }
}
