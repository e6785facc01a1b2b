/*
 * Drives the layout editing screen, turning commands from the view into edits of the pages and
 * their controls, and persisting the result through the layout template repository. Setting a new
 * layout model gives it a fresh ID and raises OnLayoutChanged, which builds the first page and,
 * for section layouts, a second rest page, then creates the property popup. Other handlers use
 * that popup without checking it for null, so a layout must be loaded before selection, visibility
 * or commands are used. Saving runs ValidateLayout, then InputLayoutName, then writes the editor
 * state into Layout before the repository call and the hand-over to Founder. Theme changes are
 * pushed down into every control that opts into the theme, except while loading or for a layout
 * built from a supplied form.
 */
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Domain.Model;
using ILayout = Obtato.Elvevio.Domain.Model.ILayout;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Media.Animation;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Data.ServiceAgent;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;
using Obtato.Elvevio.Data;
using Unity;
using static Obtato.Elvevio.Presentation.Helpers.ObservableHelper;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    /// <summary>
    /// Represents the view model of the layout view.
    /// </summary>
    public partial class LayoutViewModel : MainContentViewModel
    {
        #region Initialize

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutViewModel"/> class.
        /// </summary>
        public LayoutViewModel()
        {
            // Every command is created here, so the bindings have instances before any layout is
            // loaded.
            this.InitializeCommandFunction();
        }

        /// <summary>
        /// コマンドの実装を初期化します
        /// </summary>
        private void InitializeCommandFunction()
        {
            // The lambda drops the bool that SaveLayout returns; only Close makes use of it.
            this.SaveLayoutCommand = new SimpleCommand<object, object>(x => SaveLayout());
            this.CancelLayoutCommand = new SimpleCommand<object, object>(CancelLayout);

            this.ShowLayoutPropertyCommand = new SimpleCommand<object, object>(ShowLayoutProperty);
            this.ShowLayoutPropertyByDoubleClickCommand = new SimpleCommand<object, EventToCommandArgs>(ShowLayoutPropertyByDoubleClick);
            this.ToolDroppedCommand = new SimpleCommand<object, EventToCommandArgs>(ToolDropped);

            // These three commands take an optional control as their parameter; when it is null,
            // they act on SelectedControls instead.
            this.DeleteCommand = new SimpleCommand<object, FormItemViewModel>(CanDelete, Delete);
            this.BringToFrontCommand = new SimpleCommand<object, FormItemViewModel>(CanBringToFront, BringToFront);
            this.SendToBackCommand = new SimpleCommand<object, FormItemViewModel>(CanSendToBack, SendToBack);

            // Both page moves are possible only when the rest page is in use, and each one is
            // allowed only from the other page.
            this.MoveNextPageCommand = new SimpleCommand<object, PageViewModel>(CanMoveNextPage, MoveNextPage);
            this.MovePreviousPageCommand = new SimpleCommand<object, PageViewModel>(CanMovePreviousPage, MovePreviousPage);
        }

        #endregion

        #region Command

        public ICommand SaveLayoutCommand { get; private set; }

        public ICommand CancelLayoutCommand { get; private set; }

        public ICommand ShowLayoutPropertyCommand { get; private set; }

        public ICommand ShowLayoutPropertyByDoubleClickCommand { get; private set; }

        public ICommand ToolDroppedCommand { get; private set; }

        public ICommand DeleteCommand { get; private set; }

        public ICommand BringToFrontCommand { get; private set; }

        public ICommand SendToBackCommand { get; private set; }

        public ICommand MoveNextPageCommand { get; private set; }

        public ICommand MovePreviousPageCommand { get; private set; }

        /// <summary>
        /// レイアウトを保存します
        /// </summary>
        private bool SaveLayout()
        {
            // Validation can show its own error dialog, and it also trims empty footer rows, so it
            // changes tables even when the save is later cancelled.
            if (!this.ValidateLayout())
            {
                return false;
            }

            // The name dialog repeats until a name is entered; its result picks between updating
            // the row for SerialId and inserting a new one.
            var message = this.InputLayoutName();
            if (message == ElvevioMessageBoxResult.Cancel)
            {
                return false;
            }

            // The model must carry the current page size, themes and controls before the
            // repository reads this.Layout. The image name is cleared here, unlike in
            // CopyToRestPage.
            this.SaveLayout(LayoutName, null);

            var repository = UnitySingleton.Container.Resolve<IHanbaiLayoutTemplateRepository>();

            try
            {
                // Only image controls whose bitmap loaded are counted, and repeated IDs are
                // dropped, so three images sharing one ID plus one failed image give a list of one
                // ID.
                List<Guid> imageIds = this.GetChildControls().OfType<ImageViewModel>().Where(x => x.IsSuccessBitmap).Select(x => x.Id).Distinct().ToList();
                // Any result other than Update or Insert skips both repository calls, yet the rest
                // of the method still runs as if the save had succeeded.
                switch (message)
                {
                    case ElvevioMessageBoxResult.Update:
                        repository.Update(this.SerialId, this.Layout, this.LayoutComment, imageIds);
                        break;
                    case ElvevioMessageBoxResult.Insert:
                        repository.Insert(this.Layout, this.LayoutComment, imageIds);
                        break;
                }

                // The refresh message goes out only after the repository call has returned without
                // throwing.
                Mediator.Instance.NotifyColleagues<object>("RefreshLayoutMessage", null);

            }
            catch (DataException)
            {
                // On a DataException the popup stays open and Founder is not told, so the user
                // stays in the editor. The name, comment and model fields set above keep their new
                // values.
                IDialogService dialogService = UnitySingleton.Container.Resolve<IDialogService>();
                dialogService.Show(Resources.MessageM010, System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            // The popup is closed before Founder takes over, because Founder may leave this
            // screen.
            if (this.LayoutPropertyPopup.IsLayoutPropertyOpened)
            {
                this.LayoutPropertyPopup.RaiseCloseRequest();
            }

            this.Founder.AfterTheLayoutIsSavedCommand.Execute(this.Layout);
            return true;
        }

        /// <summary>
        /// Asks for confirmation. Only No keeps the editor open; any other answer closes the popup
        /// and tells Founder that editing was cancelled, with no layout.
        /// </summary>
        private void CancelLayout(object obj)
        {
            IDialogService service = UnitySingleton.Container.Resolve<IDialogService>();
            if (service.Show(string.Format(Resources.Message004_M015, "レイアウト編集"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            if (this.LayoutPropertyPopup.IsLayoutPropertyOpened)
            {
                this.LayoutPropertyPopup.RaiseCloseRequest();
            }

            this.Founder.AfterTheLayoutIsCanceledCommand.Execute(null);
        }

        /// <summary>
        /// Returns false only when the rest page is in use and holds no table among its top-level
        /// controls. Then, in every table, footer rows are removed from the end while their type is
        /// Empty, stopping at the first non-empty row. For example, [Sum, Empty, Empty] becomes
        /// [Sum], and [Empty, Sum, Empty] becomes [Empty, Sum].
        /// </summary>
        private bool ValidateLayout()
        {
            if (IsUseRestPage)
            {
                // Only Pages[1].Controls is searched, so a table nested inside another control
                // does not satisfy this check.
                if (this.Pages[1].Controls.OfType<TableViewModel>().Any() == false)
                {
                    // エラーメッセージ表示
                    IDialogService dialogService = UnitySingleton.Container.Resolve<IDialogService>();
                    dialogService.Show(Resources.Message004_M026, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }

            foreach (TableViewModel table in this.GetChildControls().OfType<TableViewModel>())
            {
                foreach (var item in table.TableItemFooterRows.Reverse())
                {
                    if (item.ItemFooterType != ItemFooterType.Empty)
                    {
                        break;
                    }

                    table.TableItemFooterRows.Remove(item);
                }
            }

            return true;
        }


        /// <summary>
        /// Opens the popup only for a left-button double click whose source is not a scrollbar
        /// ScrollChrome. Other event argument types and other buttons are ignored.
        /// </summary>
        private void ShowLayoutPropertyByDoubleClick(EventToCommandArgs args)
        {
            var e = args.EventArgs as MouseButtonEventArgs;
            if (e == null || e.ChangedButton != MouseButton.Left || e.OriginalSource is Microsoft.Windows.Themes.ScrollChrome)
            {
                return;
            }

            this.ShowLayoutProperty(null);
        }

        /// <summary>
        /// The argument is not used. A closed popup is shown through the dialog service, and an
        /// open one is asked to activate, so repeated calls never open a second popup.
        /// </summary>
        private void ShowLayoutProperty(object selectedObject)
        {
            if (!this.LayoutPropertyPopup.IsLayoutPropertyOpened)
            {
                IDialogService dialogService = UnitySingleton.Container.Resolve<IDialogService>();
                dialogService.ShowLayoutPropertyPopup(this.LayoutPropertyPopup);
            }
            else
            {
                this.LayoutPropertyPopup.RaiseActivateRequest();
            }
        }

        /// <summary>
        /// Adds a control dropped from the tool box to the page currently shown.
        /// </summary>
        private void ToolDropped(EventToCommandArgs args)
        {
            if (args == null)
            {
                return;
            }

            if (args.EventArgs == null)
            {
                return;
            }

            // イベントハンドラーからデータ引き継ぎ
            LayoutCanvasToolDroppedEventArgs droppedArgs = args.EventArgs as LayoutCanvasToolDroppedEventArgs;

            // The child is initialised before it is attached, so it is ready when Controls.Add
            // notifies the view.
            this.InitializeChild(droppedArgs.ViewModel);

            // Begin and End bracket the add, the table sync and the selection change, so the page
            // records them as one change.
            this.CurrentPage.BeginRecordChangesCommand.Execute(null);

            // The new control takes the current page as its parent and shares the page's
            // ParentContent.
            droppedArgs.ViewModel.Parent = this.CurrentPage;
            droppedArgs.ViewModel.ParentContent = this.CurrentPage.ParentContent;
            this.CurrentPage.Controls.Add(droppedArgs.ViewModel);

            // A dropped table is synced with the other tables on the same page and becomes the
            // only selected control.
            if (droppedArgs.ViewModel is TableViewModel)
            {
                TableViewModel table = droppedArgs.ViewModel as TableViewModel;
                table.SyncToOtherTableInTheSamePage();
                this.SelectedControls = new List<ISelectable>()
                {
                    table
                };
            }

            this.CurrentPage.EndRecordChangesCommand.Execute(null);
        }

        /// <summary>
        /// An explicit FormItemViewModel argument takes priority over the selection. Returns false
        /// when neither gives a FormItemViewModel, or when any of them comes from a supplied form.
        /// </summary>
        private bool CanDelete(object arg)
        {
            if (arg == null && this.SelectedControls == null)
            {
                return false;
            }

            var controls = new List<FormItemViewModel>();
            if (arg is FormItemViewModel model)
            {
                controls.Add(model);
            }
            else if (this.SelectedControls != null)
            {
                controls.AddRange(this.SelectedControls.OfType<FormItemViewModel>());
            }

            if (controls.Count == 0)
            {
                return false;
            }

            foreach (var item in controls)
            {
                if (item.IsSupplyForm)
                {
                    // 排除対象のため選択不可にする
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The same Begin/End bracket as ToolDropped records the whole deletion as one change.
        /// </summary>
        private void Delete(FormItemViewModel control)
        {
            this.CurrentPage.BeginRecordChangesCommand.Execute(null);

            var items = new List<LayoutControlViewModel>();
            if (control != null)
            {
                // A control passed as the parameter is cast directly, so it must be a
                // LayoutControlViewModel.
                items.Add((LayoutControlViewModel)control);
            }
            else if (this.SelectedControls != null)
            {
                items.AddRange(this.SelectedControls.OfType<LayoutControlViewModel>());
            }

            // Controls from a supplied form are skipped here, matching CanDelete.
            foreach (var element in items)
            {
                if (element.IsSupplyForm == false)
                {
                    this.RemoveFromContainer(element);
                }
            }

            // Selected controls that were removed are dropped from the selection, while skipped
            // supplied-form controls remain. Selected items that are not LayoutControlViewModel
            // give null for Contains, so they also remain.
            this.SelectedControls = this.SelectedControls?.Where(c =>
                items.Contains(c as LayoutControlViewModel) == false ||
                (c as LayoutControlViewModel) is { IsSupplyForm: true });

            this.CurrentPage.EndRecordChangesCommand.Execute(null);
        }

        /// <summary>
        /// Removal is routed through the parent. A left-align panel and a table run their own
        /// delete commands, so their internal arrangement stays consistent; any other parent means
        /// the control sits directly on the current page.
        /// </summary>
        private void RemoveFromContainer(LayoutControlViewModel vm)
        {
            if (vm.Parent is LeftAlignPanelViewModel panel)
            {
                panel.DeleteCommand.Execute(vm);
            }
            else if (vm.Parent is TableViewModel table)
            {
                table.DeleteControlCommand.Execute(new IInputtable[] { vm as IInputtable });
            }
            else
            {
                this.CurrentPage.Controls.Remove(vm);
            }
        }

        /// <summary>
        /// Gives each chosen control a Z above the highest Z among the page's top-level form items,
        /// in list order. With page Zs of 1, 4 and 7, two selected controls get 8 and 9.
        /// </summary>
        private void BringToFront(FormItemViewModel control)
        {
            this.CurrentPage.BeginRecordChangesCommand.Execute(null);

            var items = new List<FormItemViewModel>();
            if (control != null)
            {
                items.Add(control);
            }
            else if (this.SelectedControls != null)
            {
                items.AddRange(this.SelectedControls.OfType<FormItemViewModel>());
            }

            // Only the page's direct controls are compared, so Zs of controls nested in tables or
            // panels are not counted in the maximum.
            int z = this.CurrentPage.Controls.OfType<FormItemViewModel>().Max(vm => vm.Z);
            foreach (var item in items)
            {
                if (item != null)
                {
                    item.Z = ++z;
                }
            }

            this.CurrentPage.EndRecordChangesCommand.Execute(null);
        }

        /// <summary>
        /// Allowed only when every chosen control is a FormItemViewModel, is not from a supplied
        /// form and is not inside a left-align panel.
        /// </summary>
        private bool CanBringToFront(object arg)
        {
            var current = arg as FormItemViewModel;
            var controls = new List<FormItemViewModel>();
            if (current != null)
            {
                controls.Add(current);
            }
            else if (this.SelectedControls != null)
            {
                controls.AddRange(this.SelectedControls.OfType<FormItemViewModel>());
            }

            if (controls.Count == 0)
            {
                return false;
            }

            // With no argument, a selection that also holds non-FormItemViewModel items makes the
            // counts differ, which disables the command. For example, two form items plus one
            // other selectable gives 2 against 3.
            if (arg == null && this.SelectedControls != null && controls.Count != this.SelectedControls.Count())
            {
                return false;
            }

            return controls.All(t => t.IsSupplyForm == false && (t.Parent is LeftAlignPanelViewModel) == false);
        }

        /// <summary>
        /// Sending to back follows exactly the same rules as bringing to front.
        /// </summary>
        private bool CanSendToBack(object arg)
        {
            return CanBringToFront(arg);
        }

        /// <summary>
        /// Mirrors BringToFront, counting down from the lowest Z. With Zs of 1, 4 and 7, two
        /// controls get 0 and -1, so Z can go negative.
        /// </summary>
        private void SendToBack(FormItemViewModel control)
        {
            this.CurrentPage.BeginRecordChangesCommand.Execute(null);

            var items = new List<FormItemViewModel>();
            if (control != null)
            {
                items.Add(control);
            }
            else if (this.SelectedControls != null)
            {
                items.AddRange(this.SelectedControls.OfType<FormItemViewModel>());
            }

            int z = this.CurrentPage.Controls.OfType<FormItemViewModel>().Min(vm => vm.Z);
            foreach (var item in items)
            {
                if (item != null)
                {
                    item.Z = --z;
                }
            }

            this.CurrentPage.EndRecordChangesCommand.Execute(null);
        }


        /// <summary>
        /// The rest page has index 1, so moving forward is possible only from index 0.
        /// </summary>
        private bool CanMoveNextPage(object obj)
        {
            return IsUseRestPage && this.CurrentPage.PageIndex == 0;
        }

        /// <summary>
        /// The page being left has its CommandManager cleared before the switch, so its recorded
        /// commands do not carry over to the other page. The selection is reset, because selected
        /// controls belong to the old page.
        /// </summary>
        private void MoveNextPage(object obj)
        {
            this.CurrentPage.CommandManager.Clear();
            this.CurrentPage = this.Pages[1];
            this.SelectedControls = new List<ISelectable>();
        }

        private bool CanMovePreviousPage(object obj)
        {
            return IsUseRestPage && this.CurrentPage.PageIndex == 1;
        }

        private void MovePreviousPage(object obj)
        {
            this.CurrentPage.CommandManager.Clear();
            this.CurrentPage = this.Pages[0];
            this.SelectedControls = new List<ISelectable>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// 表示されているかどうか取得・設定します。
        /// </summary>
        public bool IsVisible
        {
            // The setter runs OnIsVisibleChanged before notifying, so hiding the view closes the
            // popup before bindings react.
            get
            {
                return _isVisible;
            }
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;

                    this.OnIsVisibleChanged();
                    NotifyPropertyChanged(_isVisibleChangeArgs);
                }
            }
        }
        private bool _isVisible;



        /// <summary>
        /// レイアウトのプロパティポップアップを取得・設定します。
        /// </summary>
        public LayoutPropertyPopupViewModel LayoutPropertyPopup
        {
            // Assigned in OnLayoutChanged. Several handlers read it without a null check, so it
            // must be set before selection, visibility or theme changes arrive.
            get
            {
                return this._layoutPropertyPopup;
            }
            set
            {
                if (this._layoutPropertyPopup != value)
                {
                    this._layoutPropertyPopup = value;
                    NotifyPropertyChanged(_layoutPropertyPopupChangeArgs);
                }
            }
        }
        private LayoutPropertyPopupViewModel _layoutPropertyPopup;

        /// <summary>
        /// グリッドを表示するかどうかを取得・設定します。
        /// </summary>
        public bool IsShowGridLine
        {
            get
            {
                return this._isShowGridLine;
            }
            // There is no equality guard, so every assignment logs and writes the registry,
            // including the assignment in Initialize that only writes back the value just read.
            set
            {
                this._isShowGridLine = value;
                OnIsShowGridLineChanged();
                NotifyPropertyChanged(_isShowGridLineChangeArgs);
            }
        }
        private bool _isShowGridLine;

        /// <summary>
        /// レイアウトビューの枠線に従ってスクロールするかを取得・設定します。
        /// </summary>
        public bool IsSnapToGrid
        {
            get
            {
                return this._isSnapToGrid;
            }
            // Like IsShowGridLine, every assignment writes the value to the registry through
            // OnIsSnapToGridChanged.
            set
            {
                this._isSnapToGrid = value;
                this.OnIsSnapToGridChanged();
                NotifyPropertyChanged(_isSnapToGridChangeArgs);
            }
        }
        private bool _isSnapToGrid;

        /// <summary>
        /// 選択されている<see cref="ISelectable"/>のリストを取得・設定します。
        /// </summary>
        public IEnumerable<ISelectable> SelectedControls
        {
            get
            {
                return this._selectedControls;
            }
            // A change is forwarded to the popup, and IsSingularControlSelection is also raised,
            // because it is derived from this list.
            set
            {
                if (this._selectedControls != value)
                {
                    this._selectedControls = value;

                    this.OnSelectedControlsChanged();
                    NotifyPropertyChanged(_selectedControlsChangeArgs);
                    NotifyPropertyChanged(_isSingularControlSelectionChangeArgs);
                }
            }
        }
        private IEnumerable<ISelectable> _selectedControls;

        /// <summary>
        /// 休憩ページを使用するかどうか取得・設定します。
        /// </summary>
        public bool IsUseRestPage
        {
            get
            {
                return this._isUseRestPage;
            }
            // While IsLoading is true, the change handler does nothing, so OnLayoutChanged sets
            // PageCount itself.
            set
            {
                if (_isUseRestPage != value)
                {
                    _isUseRestPage = value;
                    this.OnIsUseRestPageChanged();
                    NotifyPropertyChanged(_isUseRestPageChangeArgs);
                }
            }
        }
        private bool _isUseRestPage;

        /// <summary>
        /// 選択されている<see cref="ISelectable"/>の数が１個かどうか取得・設定します。
        /// </summary>
        public bool IsSingularControlSelection => this.SelectedControls.Count() == 1;


        /// <summary>
        /// ラインテーマの<see cref="Brush"/>を取得・設定します。
        /// </summary>
        public Brush LineTheme
        {
            get
            {
                return _lineTheme;
            }
            // As with the other two themes, the handler runs before the notification, so controls
            // are updated before bindings re-read the brush.
            set
            {
                if (_lineTheme != value)
                {
                    _lineTheme = value;

                    this.OnLineThemeChanged();
                    NotifyPropertyChanged(_lineThemeChangeArgs);
                }
            }
        }
        private Brush _lineTheme;

        /// <summary>
        /// 背景テーマの<see cref="Brush"/>を取得・設定します。
        /// </summary>
        public Brush BackgroundTheme
        {
            get
            {
                return _backgroundTheme;
            }
            set
            {
                if (_backgroundTheme != value)
                {
                    _backgroundTheme = value;

                    this.OnBackgroundThemeChanged();
                    NotifyPropertyChanged(_backgroundThemeChangeArgs);
                }
            }
        }
        private Brush _backgroundTheme;

        /// <summary>
        /// 文字のテーマの<see cref="Brush"/>を取得・設定します。
        /// </summary>
        public Brush FontTheme
        {
            get
            {
                return _fontTheme;
            }
            set
            {
                if (_fontTheme != value)
                {
                    _fontTheme = value;

                    this.OnFontThemeChanged();
                    NotifyPropertyChanged(_fontThemeChangeArgs);
                }
            }
        }
        private Brush _fontTheme;

        /// <summary>
        /// 指定したフォームが規定レイアウトから作製されたか
        /// </summary>
        public bool IsSupplyForm
        {
            get
            {
                return _isSupplyForm;
            }
            // Set by OnLayoutChanged when any control in the layout comes from a supplied form.
            // While it is true, the three theme handlers leave controls unchanged.
            set
            {
                if (_isSupplyForm != value)
                {
                    _isSupplyForm = value;
                    NotifyPropertyChanged(_isSupplyFormChangeArgs);
                }
            }
        }
        private bool _isSupplyForm;

        /// <summary>
        /// シリアルIDを取得・設定します。
        /// </summary>
        private int SerialId { get; set; }

        /// <summary>
        /// Holds the name from the template info, which seeds the name dialog and is replaced by
        /// its result.
        /// </summary>
        private string LayoutName { get; set; }

        private string LayoutComment { get; set; }

        /// <summary>
        /// Passed to the name dialog as is.
        /// </summary>
        private bool IsUserLayout { get; set; }

        #endregion

        #region Method

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        /// <param name="info">レイアウト情報</param>
        public virtual void Initialize(HanbaiLayoutTemplateInfo info)
        {
            // Loads the saved grid settings and the template identity. OnLayoutChanged builds the
            // pages separately when the layout model is set.
            FormEditChildViewModel.Logger.Info("レイアウト編集の表示");

            // 初期化
            IRegistoryService registory = UnitySingleton.Container.Resolve<IRegistoryService>();
            bool showGridLine = true;
            bool snapToGrid = true;
            // Whatever values the reads leave are assigned through the setters below, which
            // persist them again.
            registory.TryReadBool(RegistoryKey.StateShowGridLine, out showGridLine);
            registory.TryReadBool(RegistoryKey.StateSnapGridLine, out snapToGrid);
            this.IsShowGridLine = showGridLine;
            this.IsSnapToGrid = snapToGrid;

            // プロパティ
            this.SerialId = info.SerialID;
            this.LayoutName = info.LayoutName;
            this.LayoutComment = info.Comment;
            this.IsUserLayout = info.IsUserForm;
        }

        /// <summary>
        /// レイアウトを初期化します。
        /// </summary>
        public void UpdateLayout()
        {
            // Runs UpdateLayout on every table found among the child controls.
            foreach (TableViewModel table in this.GetChildControls().OfType<TableViewModel>())
            {
                table.UpdateLayout();
            }
        }

        /// <summary>
        /// 編集中のレイアウトを保存後閉じます
        /// </summary>
        /// <returns>処理が失敗した場合はfalse、処理が成功した場合はtrue</returns>
        public override bool Close()
        {
            // Yes saves and returns the save result, so a failed or cancelled save keeps the
            // editor open. No discards the edits like CancelLayout does, but without asking for
            // confirmation. Cancel returns false. Any other result returns true without telling
            // Founder anything.
            IDialogService service = UnitySingleton.Container.Resolve<IDialogService>();
            var ret = service.ShowG907("レイアウト");

            switch (ret)
            {
                case MessageBoxResult.Yes:
                    return this.SaveLayout();

                case MessageBoxResult.No:
                    if (this.LayoutPropertyPopup.IsLayoutPropertyOpened)
                    {
                        this.LayoutPropertyPopup.RaiseCloseRequest();
                    }

                    this.Founder.AfterTheLayoutIsCanceledCommand.Execute(null);
                    return true;

                case MessageBoxResult.Cancel:
                    return false;

                default:
                    return true;
            }
        }

        /// <summary>
        /// 第１ページの内容を第２ページにコピーします。
        /// </summary>
        public void CopyToRestPage()
        {
            // Only section layouts have a rest page, so other layout kinds are left unchanged.
            if (!(this.Layout is SectionLayout layout))
            {
                return;
            }

            // Writes the editor's current state into the model, keeping the existing name and
            // image file name, before the first page's controls are read.
            this.SaveLayout(layout.LayoutName, layout.ImageFileName);

            // The rest page's control list is replaced with a copy from DeepCopyHelper, and
            // Pages[1] is then reloaded from the layout.
            layout.RestPage.Controls = DeepCopyHelper.DeepCopy(layout.FirstPage.Controls);
            this.Pages[1].LoadLayout(layout);
        }

        #endregion

        #region Override Method

        /// <summary>
        /// Models that are not ILayout are ignored. Every accepted model gets a new Guid, so the ID
        /// it was loaded with is not kept.
        /// </summary>
        protected override void OnModelChanged()
        {
            base.OnModelChanged();

            var layout = this.Model as ILayout;

            if (layout == null)
            {
                return;
            }

            this.Layout = layout;
            this.Layout.ID = Guid.NewGuid();
        }

        /// <summary>
        /// Rebuilds the pages, themes and popup from this.Layout.
        /// </summary>
        protected override void OnLayoutChanged()
        {
            base.OnLayoutChanged();

            // IsLoading makes the theme and rest-page handlers return early while the properties
            // below are assigned.
            this.IsLoading = true;

            this.Pages = new ObservableCollection<PageViewModel>();

            // 新規ページモデルの作成
            this.CurrentPage = CreatePage(this.Layout.FormType);
            this.InitializeChild(this.CurrentPage);
            // The index is taken from the count before adding, so the first page gets 0 and the
            // rest page gets 1, matching the checks in the page commands.
            this.CurrentPage.PageIndex = Pages.Count;
            this.CurrentPage.LoadLayout(this.Layout);
            this.Pages.Add(this.CurrentPage);

            // 休憩時間
            var layout = this.Layout as SectionLayout;
            // Records the stored flag before forcing it, so that it can be restored afterwards;
            // non-section layouts get false.
            this.IsUseRestPage = layout?.RestPage.IsEnable ?? false;
            if (layout != null)
            {
                // The flag is forced to true only while the rest page loads, then set back to the
                // recorded value. The rest page is therefore built even when it is off: a stored
                // false gives two pages but a PageCount of 1.
                layout.RestPage.IsEnable = true;

                // 新規ページモデルの作成
                var restPage = CreatePage(this.Layout.FormType);
                this.InitializeChild(restPage);
                restPage.PageIndex = Pages.Count;
                restPage.LoadLayout(this.Layout);
                this.Pages.Add(restPage);

                // トグルボタン用
                layout.RestPage.IsEnable = this.IsUseRestPage;
            }

            // ページ数
            this.PageCount = this.IsUseRestPage ? 2 : 1;

            // テーマ
            this.LineTheme = this.Layout.LineTheme.ToBrush();
            // Theme handlers skip propagation while loading, so these assignments only set the
            // brushes and leave the controls' own colours as loaded.
            this.BackgroundTheme = this.Layout.BackgroundTheme.ToBrush();
            this.FontTheme = this.Layout.FontTheme.ToBrush();

            // 規定のレイアウトから来ているか
            this.IsSupplyForm = this.Layout.GetControlsAllWithRecursive().Any(c => c.IsSupplyForm);

            // プロパティポップアップ
            LayoutPropertyPopup = new LayoutPropertyPopupViewModel();
            // A new popup is made for each layout, sharing Founder and starting with an empty
            // selection.
            LayoutPropertyPopup.Founder = this.Founder;
            LayoutPropertyPopup.ParentContent = this;
            LayoutPropertyPopup.SelectedControls = new List<ISelectable>();

            this.IsLoading = false;

        }

        /// <summary>
        /// Hiding the view closes an open property popup, so the popup does not stay on screen
        /// without its view.
        /// </summary>
        protected virtual void OnIsVisibleChanged()
        {
            if (!this.IsVisible && this.LayoutPropertyPopup.IsLayoutPropertyOpened)
            {
                this.LayoutPropertyPopup.RaiseCloseRequest();
            }
        }

        /// <summary>
        /// Keeps the popup's selection the same as the editor's.
        /// </summary>
        protected virtual void OnSelectedControlsChanged()
        {
            this.LayoutPropertyPopup.SelectedControls = SelectedControls;
        }


        /// <summary>
        /// Applies LineTheme to every line that uses the theme: first ILineStyle lines, then the
        /// nine line sets of each box border, then the twelve lines of each table border.
        /// </summary>
        protected virtual void OnLineThemeChanged()
        {
            if (IsSupplyForm)
            {
                return;
            }

            if (IsLoading)
            {
                return;
            }

            // 罫線
            var items = this.GetControlsAllWithRecursive().OfType<ILineStyle>().Where(c => c.LineArgs.IsUseLineTheme);
            foreach (var item in items)
            {
                item.LineArgs.LineBrush = LineTheme;
            }

            // boxborder用
            var setBrush = new Action<IBoxBorder, LineArgsViewModel>((box, l) =>
            {
                if (box == null || box.BoxBorder == null)
                {
                    return;
                }


                if (l == null)
                {
                    return;
                }

                if (l.IsUseLineTheme)
                {
                    l.LineBrush = LineTheme;
                }
            });
            // Each IBoxBorder has its four sides, four corners and vertical line updated; lines
            // that do not use the theme keep their brush.
            foreach (var item in this.GetControlsAllWithRecursive().OfType<IBoxBorder>())
            {
                setBrush(item, item.BoxBorder.LeftLineArgs);
                setBrush(item, item.BoxBorder.TopLineArgs);
                setBrush(item, item.BoxBorder.RightLineArgs);
                setBrush(item, item.BoxBorder.ButtomLineArgs);

                setBrush(item, item.BoxBorder.TopLeftCornerLineArgs);
                setBrush(item, item.BoxBorder.TopRightCornerLineArgs);
                setBrush(item, item.BoxBorder.ButtomRightCornerLineArgs);
                setBrush(item, item.BoxBorder.ButtomLeftCornerLineArgs);

                setBrush(item, item.BoxBorder.VerticalLineArgs);
            }

            // tableborder用
            var setTableBrush = new Action<ITableBorder, LineArgsViewModel>((table, l) =>
            {
                if (table == null || table.TableBorder == null)
                {
                    return;
                }

                if (l == null)
                {
                    return;
                }

                if (l.IsUseLineTheme)
                {
                    l.LineBrush = LineTheme;
                }
            });
            // A table is re-laid out only when its header-bottom, item-horizontal, footer-top or
            // vertical line uses the theme. The other eight table lines get the new brush without
            // a relayout.
            var setLayout = new Func<TableBorderArgsViewModel, bool>(b =>
            {
                if (b == null)
                {
                    return false;
                }

                if (b.HeaderBottomLine != null && b.HeaderBottomLine.IsUseLineTheme)
                {
                    return true;
                }

                if (b.ItemHorizontalLine != null && b.ItemHorizontalLine.IsUseLineTheme)
                {
                    return true;
                }

                if (b.FooterTopLine != null && b.FooterTopLine.IsUseLineTheme)
                {
                    return true;
                }

                if (b.VerticalLine != null && b.VerticalLine.IsUseLineTheme)
                {
                    return true;
                }

                return false;
            });
            foreach (var item in this.GetControlsAllWithRecursive().OfType<ITableBorder>())
            {
                setTableBrush(item, item.TableBorder.HeaderTopLine);
                setTableBrush(item, item.TableBorder.HeaderBottomLine);
                setTableBrush(item, item.TableBorder.ItemHorizontalLine);
                setTableBrush(item, item.TableBorder.FooterTopLine);
                setTableBrush(item, item.TableBorder.FooterBottomLine);
                setTableBrush(item, item.TableBorder.LeftLine);
                setTableBrush(item, item.TableBorder.RightLine);
                setTableBrush(item, item.TableBorder.VerticalLine);
                setTableBrush(item, item.TableBorder.LeftTopArcLine);
                setTableBrush(item, item.TableBorder.RightTopArcLine);
                setTableBrush(item, item.TableBorder.LeftBottomArcLine);
                setTableBrush(item, item.TableBorder.RightBottomArcLine);

                if (item is TableViewModel && setLayout(item.TableBorder))
                {
                    (item as TableViewModel).UpdateLayout();
                }
            }

            // プロパティポップアップ
            if (LayoutPropertyPopup != null && LayoutPropertyPopup.IsLayoutPropertyOpened)
            {
                // A new list with the same items is assigned, so the popup sees a changed value
                // and refreshes to show the new brush.
                var list = LayoutPropertyPopup.SelectedControls;
                LayoutPropertyPopup.SelectedControls = new List<ISelectable>(list);
            }
        }

        /// <summary>
        /// Controls outside tables and contents inside tables are visited in two separate passes,
        /// and each one that uses the background theme gets the new brush.
        /// </summary>
        protected virtual void OnBackgroundThemeChanged()
        {
            if (IsSupplyForm)
            {
                return;
            }

            if (IsLoading)
            {
                return;
            }

            // 表外
            var items = this.GetControlsAllWithRecursive().OfType<IBackground>().Where(c => c.IsUseBackgroundTheme);
            foreach (var item in items)
            {
                item.Background = BackgroundTheme;
            }

            // 表内
            var contents = this.GetTableContents().OfType<IBackground>().Where(c => c.IsUseBackgroundTheme);
            foreach (var item in contents)
            {
                item.Background = BackgroundTheme;
            }

            // プロパティポップアップ
            if (LayoutPropertyPopup != null && LayoutPropertyPopup.IsLayoutPropertyOpened)
            {
                // The popup is refreshed only when its IsUseBackgroundTheme flag has a value and
                // that value is true.
                if (LayoutPropertyPopup.IsUseBackgroundTheme.HasValue)
                {
                    if (LayoutPropertyPopup.IsUseBackgroundTheme.Value)
                    {
                        var list = LayoutPropertyPopup.SelectedControls;
                        LayoutPropertyPopup.SelectedControls = new List<ISelectable>(list);
                    }
                }
            }
        }

        /// <summary>
        /// Same two passes as the background handler, setting Foreground on each text style that
        /// uses the font theme.
        /// </summary>
        protected virtual void OnFontThemeChanged()
        {
            if (IsSupplyForm)
            {
                return;
            }

            if (IsLoading)
            {
                return;
            }

            var items = this.GetControlsAllWithRecursive().OfType<ITextStyle>().Where(c => c.IsUseFontTheme);
            foreach (var item in items)
            {
                item.Foreground = FontTheme;
            }

            var contents = this.GetTableContents().OfType<ITextStyle>().Where(c => c.IsUseFontTheme);
            foreach (var item in contents)
            {
                item.Foreground = FontTheme;
            }

            // プロパティポップアップ
            if (LayoutPropertyPopup != null && LayoutPropertyPopup.IsLayoutPropertyOpened)
            {
                // As with the background theme, the popup is refreshed only when IsUseFontTheme
                // has a value and that value is true.
                if (LayoutPropertyPopup.IsUseFontTheme.HasValue)
                {
                    if (LayoutPropertyPopup.IsUseFontTheme.Value)
                    {
                        var list = LayoutPropertyPopup.SelectedControls;
                        LayoutPropertyPopup.SelectedControls = new List<ISelectable>(list);
                    }
                }
            }
        }

        /// <summary>
        /// Turning the rest page off while it is shown returns to the first page. Turning it on
        /// only raises PageCount to 2 and does not change the page shown.
        /// </summary>
        protected virtual void OnIsUseRestPageChanged()
        {
            if (IsLoading)
            {
                return;
            }

            // ページ数
            this.PageCount = this.IsUseRestPage ? 2 : 1;
            if (!this.IsUseRestPage)
            {
                this.CurrentPage = this.Pages[0];
            }
        }

        /// <summary>
        /// Logs the change and stores the setting under StateShowGridLine, the same key Initialize
        /// reads.
        /// </summary>
        private void OnIsShowGridLineChanged()
        {
            FormEditChildViewModel.Logger.Info("グリッドの枠線表示");
            IRegistoryService registory = UnitySingleton.Container.Resolve<IRegistoryService>();
            registory.TryWriteBool(RegistoryKey.StateShowGridLine, this.IsShowGridLine);
        }

        /// <summary>
        /// Logs the change and stores the setting under StateSnapGridLine, the same key Initialize
        /// reads.
        /// </summary>
        private void OnIsSnapToGridChanged()
        {
            FormEditChildViewModel.Logger.Info("グリッドの枠線に合わせる");
            IRegistoryService registory = UnitySingleton.Container.Resolve<IRegistoryService>();
            registory.TryWriteBool(RegistoryKey.StateSnapGridLine, this.IsSnapToGrid);
        }

        /// <summary>
        /// The dialog reopens while the entered name is null or empty; for example, confirming a
        /// blank name shows the dialog again. Cancel returns at once and leaves LayoutName and
        /// LayoutComment unchanged.
        /// </summary>
        private ElvevioMessageBoxResult InputLayoutName()
        {
            var service = UnitySingleton.Container.Resolve<IDialogService>();

            var name = "";
            var comment = "";

            ElvevioMessageBoxResult ret;
            do
            {
                ret = service.ShowG909("レイアウト名", out name, out comment, this.LayoutName, this.LayoutComment, this.IsUserLayout);
                if (ret == ElvevioMessageBoxResult.Cancel)
                {
                    return ElvevioMessageBoxResult.Cancel;
                }
            } while (string.IsNullOrEmpty(name));

            this.LayoutName = name;
            this.LayoutComment = comment;

            return ret;
        }

        /// <summary>
        /// Copies the editor state into this.Layout without saving it. Page size comes from
        /// CurrentPage, so the page shown when saving supplies the size.
        /// </summary>
        private void SaveLayout(string layoutName, string imageName)
        {
            var layout = this.Layout;

            layout.PageSize = this.CurrentPage.PageSize;
            layout.PageHeight = this.CurrentPage.PageHeight;
            layout.PageWidth = this.CurrentPage.PageWidth;

            layout.LayoutName = layoutName;
            layout.ImageFileName = imageName;
            // Every saved layout is marked as changeable.
            layout.CanChange = true;

            layout.LineTheme = LineTheme.ToColorInfo();
            layout.BackgroundTheme = BackgroundTheme.ToColorInfo();
            layout.FontTheme = FontTheme.ToColorInfo();

            // For a tile layout, CurrentPage is taken as TilesViewModel, and its column and row
            // counts and both margins are copied.
            var tileLayout = this.Layout as TileLayout;
            if (tileLayout != null)
            {
                var smallLayoutViewModel = this.CurrentPage as TilesViewModel;
                tileLayout.TileColumnCount = smallLayoutViewModel.ColumnCount;
                tileLayout.TileRowCount = smallLayoutViewModel.RowCount;
                tileLayout.TopBottomMargin = smallLayoutViewModel.TopBottomMargin;
                tileLayout.RightLeftMargin = smallLayoutViewModel.RightLeftMargin;
            }

            var sectionLayout = this.Layout as SectionLayout;
            if (sectionLayout != null)
            {
                var sectionLayoutViewModel = this.CurrentPage as FormSectionsViewModel;
                sectionLayout.SectionCount = sectionLayoutViewModel.SectionCount;
                // Puts back the real rest-page flag, which OnLayoutChanged forced to true while
                // loading the second page.
                sectionLayout.RestPage.IsEnable = this.IsUseRestPage;
            }

            // Control data is written last, after the layout-level fields.
            this.SaveLayoutControls();
        }

        #endregion

        #region Field

        /// <summary>
        /// Each property has a single static instance, so every notification reuses the same event
        /// arguments.
        /// </summary>
        private static PropertyChangedEventArgs _isVisibleChangeArgs = CreateArgs<LayoutViewModel>(x => x.IsVisible);
        private static PropertyChangedEventArgs _layoutPropertyPopupChangeArgs = CreateArgs<LayoutViewModel>(x => x.LayoutPropertyPopup);
        private static PropertyChangedEventArgs _isShowGridLineChangeArgs = CreateArgs<LayoutViewModel>(x => x.IsShowGridLine);
        private static PropertyChangedEventArgs _isSnapToGridChangeArgs = CreateArgs<LayoutViewModel>(x => x.IsSnapToGrid);
        private static PropertyChangedEventArgs _selectedControlsChangeArgs = CreateArgs<LayoutViewModel>(x => x.SelectedControls);
        private static PropertyChangedEventArgs _isUseRestPageChangeArgs = CreateArgs<LayoutPropertyPopupViewModel>(x => x.IsUseRestPage);
        private static PropertyChangedEventArgs _isSingularControlSelectionChangeArgs = CreateArgs<LayoutViewModel>(x => x.IsSingularControlSelection);
        private static PropertyChangedEventArgs _lineThemeChangeArgs = CreateArgs<LayoutViewModel>(x => x.LineTheme);
        private static PropertyChangedEventArgs _backgroundThemeChangeArgs = CreateArgs<LayoutViewModel>(x => x.BackgroundTheme);
        private static PropertyChangedEventArgs _fontThemeChangeArgs = CreateArgs<LayoutViewModel>(x => x.FontTheme);
        private static PropertyChangedEventArgs _isSupplyFormChangeArgs = CreateArgs<LayoutViewModel>(x => x.IsSupplyForm);

        #endregion
    }
}
