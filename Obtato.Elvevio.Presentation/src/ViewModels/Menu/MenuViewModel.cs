/*
 * Main menu workspace view model. The first time the view loads, it builds its left-hand list of
 * child view models, and it switches the displayed child when a category string arrives through
 * ChangeContentCommand. The Loaded path runs OnLoaded, which fills MenuContents and selects the
 * first child through the other part of this class. It then marks the instance loaded so that
 * later Loaded events are ignored. IsSafeMode gates the settings command, and the cached change
 * arguments below are shared with the property setters in the other part of the class.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Core.AttachedBehaviours.Commands;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.ViewModels.Menu.LayoutTemplate;

namespace Obtato.Elvevio.Presentation.ViewModels.Menu
{
    public partial class MenuViewModel : WorkspaceViewModelBase
    {
        public MenuViewModel()
        {
            this.DisplayName = "帳票一覧";
            //コマンドの生成
            this.InitializeCommandFunction();
        }

        #region Method

        void InitializeCommandFunction()
        {
            // This hides ViewModelBase.LoadedCommand. Code typed as MenuViewModel gets this
            // command, which runs OnLoaded rather than only setting IsLoaded.
            this.LoadedCommand = new SimpleCommand<object, EventToCommandArgs>(x => this.OnLoaded(x));

            //設定ボタンを表示するがダイアログを開かない。
            this.ShowSettingCommand = new SimpleCommand<object, object>(x => !this.IsSafeMode, x => { });

            this.ChangeContentCommand = new SimpleCommand<object, string>(x => this.OnChangeContent(x));
        }

        public ICommand LoadedCommand { get; private set; }
        public ICommand ShowSettingCommand { get; private set; }

        public ICommand ChangeContentCommand { get; private set; }

        /// <summary>
        /// TopViewがLoadedになった時に呼ばれる
        /// </summary>
        /// <param name="args">Loadedイベントのイベントパラメータ</param>
        void OnLoaded(EventToCommandArgs args)
        {
            // IsLoaded is set only after InitializeMenuContents returns. Repeated Loaded events
            // therefore do nothing, while a failed initialization is tried again on the next
            // Loaded event.
            if (this.IsLoaded == true) //既にLOAD済みであるならば、処理を行わない
            {
                return;
            }

            //メニュー左側に表示しているリストを初期化
            
            this.InitializeMenuContents();

            //Load済みに設定する
            this.OnWindowLoaded();

            }

        /// <summary>
        /// Only LayoutTemplate switches content. Any other category, or no child of the matching
        /// type, leaves CurrentContent unchanged.
        /// </summary>
        void OnChangeContent(string category)
        {
            MenuCategoryType type = EnumHelper.Parse<MenuCategoryType>(category);

            Action<System.Type> find = (t) =>
            {
                foreach (ChildViewModelBase child in this.MenuContents)
                {
                    // This is an exact runtime type match, so a subclass of the requested type is
                    // not selected. The first matching child in list order wins.
                    if (child.GetType() == t)
                    {
                        this.CurrentContent = child;
                        return;
                    }
                }
            };

            switch (type)
            {
                case MenuCategoryType.LayoutTemplate:
                    find(typeof(LayoutTemplateListViewModel));
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// These are created once and reused by the IsSafeMode and CurrentContent setters in the
        /// other part of this class, so no new event argument is allocated per notification.
        /// </summary>
        private static PropertyChangedEventArgs _isSafeModeChangeArgs = ObservableHelper.CreateArgs<MenuViewModel>(x => x.IsSafeMode);
        private static PropertyChangedEventArgs _currentContentChangeArgs = ObservableHelper.CreateArgs<MenuViewModel>(x => x.CurrentContent);

#endregion
    }
}
