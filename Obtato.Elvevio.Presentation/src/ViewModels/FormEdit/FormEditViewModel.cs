/*
 * Hosts a form-editing workspace that switches between a layout editor and a data editor by
 * filling named screen slots (TopOptionArea, BottomOptionArea, MainArea, TopMainArea, TopSubArea,
 * BottomSubArea) with child view models resolved from the Unity container. The entry point is
 * InitializeEditLayout, which loads settings, stores the template info, layout and form type, and
 * then runs ShowLayoutEditCommand. ShowDataEditView and ShowLayoutEditView each first copy the
 * current non-null slot view models into _tidyList, then replace the slots with new children.
 * Saving a form goes back to the layout editor with the stored Layout, and saving or cancelling
 * the layout closes the workspace. Every property setter here raises a change notification only
 * when the new value differs from the stored one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit {
    public partial class FormEditViewModel : WorkspaceViewModelBase {
        bool _isLoading;
        ViewScreen _viewScreen;
        /// <summary>
        /// The layout being edited. AfterTheFormIsSaved reopens the layout editor with this value
        /// rather than with a command parameter.
        /// </summary>
        ILayout _layout;
        /// <summary>
        /// All (a filter value, never a layout's type) is used until InitializeEditLayout copies the layout's type.
        /// </summary>
        FormType _formType = FormType.All;
        /// <summary>
        /// Readonly, so Forms always returns the same collection instance and bindings to it only
        /// see its contents change.
        /// </summary>
        readonly ObservableCollection<IForm> _forms = new ObservableCollection<IForm>();
        /// <summary>
        /// ShowDataEditView shows element 0 of this collection in MainArea and sets its Scale to 1.
        /// </summary>
        readonly ObservableCollection<MainContentViewModel> _formViewModels = new ObservableCollection<MainContentViewModel>();

        /// <summary>
        /// Starts at 0 until StartPageNumber is assigned.
        /// </summary>
        int _startPageNumber;

        /// <summary>
        /// Receives the slot view models that are displaced on each screen switch. AddTidyList only
        /// appends and never clears, so an object still in a slot across two switches is added
        /// twice.
        /// </summary>
        List<object> _tidyList = new List<object>();
        /// <summary>
        /// InitializeEditLayout adds the layout it is given here, so one entry is added for each
        /// call.
        /// </summary>
        List<object> _untidyList = new List<object>();

        /// <summary>
        /// Nullable flags, each starting as null rather than false until it is assigned.
        /// </summary>
        bool? _isTitleVisible;
        bool? _isFormDateVisible;
        bool? _isCutoffDateVisible;
        bool? _isIssueDateVisible;
        bool? _isDeliveryDueDateVisible;
        bool? _isFormNoVisible;
        bool? _isFormNoStartVisible;
        bool? _isFormNoEndVisible;
        bool? _isAbstractVisible;
        bool? _isQuoteSubjectVisible;
        bool? _isQuoteDeliveryDueDateVisible;
        bool? _isQuoteDeliveryPlaceVisible;
        bool? _isQuoteDealProcessVisible;
        bool? _isQuoteExpirationDateVisible;
        bool? _isDeliveryDestinationVisible;
        bool? _isCategoryCodeVisible;
        bool? _isFormDivisionVisible;
        bool? _isOwnCompayCodeVisible;
        bool? _isBusinessNameVisible;
        bool? _isOwnZipVisible;
        bool? _isOwnAddress1Visible;
        bool? _isOwnAddress2Visible;
        bool? _isOwnTelVisible;
        bool? _isOwnFaxVisible;
        bool? _isSalesPersonVisible;
        bool? _isOwnMailAddressVisible;
        bool? _isOwnHomepageVisible;
        bool? _isCustomerCorporateCodeVisible;
        bool? _isCustomerCodeVisible;
        bool? _isCustomerNameVisible;
        bool? _isCustomerZipVisible;
        bool? _isCustomerAddress1Visible;
        bool? _isCustomerAddress2Visible;
        bool? _isCustomerTelVisible;
        bool? _isCustomerTelForYamatoVisible;
        bool? _isCustomerFaxVisible;
        bool? _isCustomerDepartmentVisible;
        bool? _isCustomerPositionVisible;
        bool? _isCustomerContactPersonVisible;
        bool? _isCustomerTitleVisible;
        bool? _isBillingCustomerCodeVisible;
        bool? _isBillingCustomerNameVisible;
        bool? _isCustomerZip1Visible;
        bool? _isCustomerZip2Visible;
        bool? _isCustomerZip3Visible;
        bool? _isCustomerZip4Visible;
        bool? _isCustomerZip5Visible;
        bool? _isCustomerZip6Visible;
        bool? _isCustomerZip7Visible;
        bool? _isDeliveryCustomerCodeVisible;
        bool? _isDeliveryCustomerZipVisible;
        bool? _isDeliveryCustomerAddress1Visible;
        bool? _isDeliveryCustomerAddress2Visible;
        bool? _isDeliveryCustomerNameVisible;
        bool? _isDeliveryCustomerContactPersonVisible;
        bool? _isDeliveryCustomerTelVisible;
        bool? _isDeliveryCustomerFaxVisible;
        bool? _isTotalVisible;
        bool? _isConsumptionTaxVisible;
        bool? _isTotalWithoutTaxVisible;
        bool? _isPrevTotalVisible;
        bool? _isPaidMoneyVisible;
        bool? _isCarryOverVisible;
        bool? _isThisBuyVisible;
        bool? _isThisTotalVisible;
        bool? _isDetailFormDateVisible;
        bool? _isDetailFormNoVisible;
        bool? _isProductCodeVisible;
        bool? _isProductNameVisible;
        bool? _isUnitVisible;
        bool? _isQuantityVisible;
        bool? _isEachVisible;
        bool? _isPriceVisible;
        bool? _isDetailSaleMoneyVisible;
        bool? _isDetailPaidMoneyVisible;
        bool? _isDetailTaxClassVisible;
        bool? _isDetailTaxClassSimbolVisible;
        bool? _isDetailNumberOfCaseVisible;
        bool? _isDetailCaseVisible;
        bool? _isDetailModelNumberVisible;
        bool? _isDetailColorVisible;
        bool? _isDetailSizeVisible;
        bool? _isNoteVisible;
        bool? _isDetailSubjectVisible;
        bool? _isDetailTotalWithoutTaxVisible;
        bool? _isDetailConsumptionTaxVisible;
        bool? _isDetailQuotePriceVisible;
        bool? _isPageIndexLabelVisible;
        bool? _isDetailCategoryOnlyReturnedOrDiscountVisible;
        bool? _isPageNumVisible;
        bool? _isTotalTitleByTax1Visible;
        bool? _isTotalTitleByTax2Visible;
        bool? _isConsumptionTaxTitle1Visible;
        bool? _isConsumptionTaxTitle2Visible;
        bool? _isTotalAmountByTax1Visible;
        bool? _isTotalAmountByTax2Visible;
        bool? _isConsumptionTax1Visible;
        bool? _isConsumptionTax2Visible;

        /// <summary>
        /// Commands are created before the mediator handler is registered, so they already exist
        /// when an "AddFormEditCheckWorkspaceMessage" reaches CheckDuplicate.
        /// </summary>
        public FormEditViewModel() {
            InitializeCommandFunction();
            Mediator.Instance.RegisterHandler<FormEditAddArgs>("AddFormEditCheckWorkspaceMessage", CheckDuplicate);
        }

        void InitializeCommandFunction() {
            // The EventToCommandArgs parameter is discarded, because ShowDataEditView takes no
            // input.
            this.ShowDataEditCommand = new SimpleCommand<object, EventToCommandArgs>(x => ShowDataEditView());
            this.AfterTheFormIsSavedCommand = new SimpleCommand<object, object>(AfterTheFormIsSaved);
            // Takes the layout to edit. InitializeEditLayout and AfterTheFormIsSaved both go
            // through this command rather than calling ShowLayoutEditView directly.
            this.ShowLayoutEditCommand = new SimpleCommand<object, ILayout>(ShowLayoutEditView);
            this.AfterTheLayoutIsSavedCommand = new SimpleCommand<object, ILayout>(AfterTheLayoutIsSaved);
            this.AfterTheLayoutIsCanceledCommand = new SimpleCommand<object, object>(AfterTheLayoutIsCanceled);
            this.ChangeOptionPanelExpandCommand = new SimpleCommand<object, EventToCommandArgs>(x => OnChangeOptionPanelExpanded());
        }

        public ICommand ShowDataEditCommand { get; private set; }
        public ICommand AfterTheFormIsSavedCommand { get; private set; }
        public ICommand ShowLayoutEditCommand { get; private set; }
        public ICommand AfterTheLayoutIsSavedCommand { get; private set; }
        public ICommand AfterTheLayoutIsCanceledCommand { get; private set; }

        public ICommand ChangeOptionPanelExpandCommand { get; private set; }

        /// <summary>
        /// Toggles the panel and then sets the focus flag to true. The flag's setter notifies only
        /// on change, so once the flag is already true (its starting value), toggling raises no
        /// further focus notification.
        /// </summary>
        void OnChangeOptionPanelExpanded() {
            IsOptionPanelExpanded = !IsOptionPanelExpanded;
            IsOptionPanelExpandedButtonFocused = true;
        }


        /// <summary>
        /// Captures the six slots in a fixed order and skips the null ones. For example, after
        /// ShowLayoutEditView sets TopMainAreaViewModel to null, a following call adds at most five
        /// objects.
        /// </summary>
        private void AddTidyList() {
            _tidyList.AddRange(
                new object[] { MainAreaViewModel,
                        TopMainAreaViewModel,
                        TopOptionAreaViewModel,
                        TopSubAreaViewModel,
                        BottomOptionAreaViewModel,
                        BottomSubAreaViewModel
                }.Where(item => item != null));
        }

        /// <summary>
        /// The dummy form is built before anything else, so FormViewModels holds its data before
        /// slot 0 is chosen for MainArea. The current children are saved by AddTidyList before any
        /// slot is overwritten.
        /// </summary>
        private void ShowDataEditView() {
            // ダミーのヘッダー・明細を作る
            this.CreateDummyForm();

            // ViewScreen is assigned rather than OR-ed in, so an earlier LayoutEditor bit is
            // cleared when switching to the data editor. ShowLayoutEditView does the same the
            // other way round.
            this.ViewScreen = ViewScreen.DataEditor;

            // オブジェクトを後で片付けるために、このコレクションに格納
            AddTidyList();

            {
                // 上部の設定パネル
                var optionPanel = Unity.UnityContainerExtensions.Resolve<DataEditorOptionPanelViewModel>(Seikyu.BizLogic.DI.UnitySingleton.Container);
                // Each child goes through InitializeChild, and here InitializeTab, before it is
                // put in a slot, so the view never binds to a child that is not yet set up.
                this.InitializeChild(optionPanel);
                optionPanel.InitializeTab();
                this.TopOptionAreaViewModel = optionPanel;
            }
            {
                // 中央のサブコマンド領域
                var subCommand = Unity.UnityContainerExtensions.Resolve<DataEditorSubCommandPanelViewModel>(Seikyu.BizLogic.DI.UnitySingleton.Container);
                this.InitializeChild(subCommand);
                this.BottomOptionAreaViewModel = subCommand;
            }
            {
                // 編集中のデータへの参照が必要なので、ここで編集中のフォーム情報を1ページ目（2〜5リレーション時は「自社控」）にセットして初期化を行います。
                if (this.FormViewModels.Count > 0) {
                    // Scale is reset to 1 each time the data editor is shown, whatever the first
                    // form's earlier scale was.
                    this.FormViewModels[0].Scale = 1;
                    this.MainAreaViewModel = this.FormViewModels[0];
                }
            }
            {
                // 下部のメインコマンド領域
                var subCommand = Unity.UnityContainerExtensions.Resolve<DataEditorMainCommandAreaViewModel>(Seikyu.BizLogic.DI.UnitySingleton.Container);
                this.InitializeChild(subCommand);
                this.TopSubAreaViewModel = subCommand;
            }
            {
                // 一番下のページ切り替え領域
                var changePage = Unity.UnityContainerExtensions.Resolve<DataEditorChangePageAreaViewModel>(Seikyu.BizLogic.DI.UnitySingleton.Container);
                this.InitializeChild(changePage);
                this.BottomSubAreaViewModel = changePage;
            }
        }

        /// <summary>
        /// The args parameter is ignored. The layout editor is reopened with the stored Layout, so
        /// this depends on InitializeEditLayout having set it.
        /// </summary>
        private void AfterTheFormIsSaved(object args) {
            this.ShowLayoutEditCommand.Execute(this.Layout);
        }

        /// <summary>
        /// Mirrors ShowDataEditView. It saves the current children, fills the option, sub-command
        /// and main-command slots, and clears TopMainArea. It then builds a LayoutViewModel for
        /// MainArea and fills the page-change slot.
        /// </summary>
        private void ShowLayoutEditView(ILayout editLayout) {
            this.ViewScreen = ViewScreen.LayoutEditor;

            // オブジェクトを後で片付けるために、このコレクションに格納
            AddTidyList();

            {
                // 上部の設定パネル
                var optionPanel = Unity.UnityContainerExtensions.Resolve<LayoutEditorOptionPanelViewModel>(Seikyu.BizLogic.DI.UnitySingleton.Container);
                this.InitializeChild(optionPanel);
                optionPanel.InitializeTab();
                this.TopOptionAreaViewModel = optionPanel;
            }
            {
                // 中央のサブコマンド領域
                var subCommand = Unity.UnityContainerExtensions.Resolve<LayoutEditorSubCommandPanelViewModel>(Seikyu.BizLogic.DI.UnitySingleton.Container);
                this.InitializeChild(subCommand);
                this.BottomOptionAreaViewModel = subCommand;
            }
            {
                // 下部のメインコマンド領域
                var subCommand = Unity.UnityContainerExtensions.Resolve<LayoutEditorMainCommandAreaViewModel>(Seikyu.BizLogic.DI.UnitySingleton.Container);
                this.InitializeChild(subCommand);
                this.TopSubAreaViewModel = subCommand;
            }

            // The layout editor uses no TopMainArea child, so the slot is emptied. The data editor
            // leaves it as it is, so it stays null after switching back.
            this.TopMainAreaViewModel = null;

            {
                // A new LayoutViewModel is resolved on every call, so each entry to the layout
                // editor gets a fresh one.
                var layoutViewModel = Unity.UnityContainerExtensions.Resolve<LayoutViewModel>(Seikyu.BizLogic.DI.UnitySingleton.Container);
                this.InitializeChild(layoutViewModel);

                // The template info from InitializeEditLayout is applied before Model is assigned.
                // If InitializeEditLayout has not yet run, HanbaiLayoutTemplateInfo is still null.
                layoutViewModel.Initialize(this.HanbaiLayoutTemplateInfo);
                {
                    // The layout comes from the command parameter, not from the Layout property.
                    // For every shown caller the two are the same object.
                    layoutViewModel.Model = editLayout;
                }
                this.MainAreaViewModel = layoutViewModel;

                // レイアウトエディターが表示されたあとで色を更新する
                var vm = this.MainAreaViewModel as LayoutViewModel;

                // 「控」の場合は色テーマの更新不要
                if (!vm.IsSupplyForm) {
                    // Each theme is set to null and then back to its saved value, so its property
                    // passes through two changes and anything that reacts to a change re-applies
                    // the same theme. If a theme is already null, both assignments are null.
                    var t = vm.LineTheme;

                    vm.LineTheme = null;
                    vm.LineTheme = t;

                    t = vm.BackgroundTheme;
                    vm.BackgroundTheme = null;
                    vm.BackgroundTheme = t;

                    t = vm.FontTheme;
                    vm.FontTheme = null;
                    vm.FontTheme = t;
                }
            }
            {
                // 一番下のページ切り替え領域
                var changePage = Unity.UnityContainerExtensions.Resolve<LayoutEditorChangePageAreaViewModel>(Seikyu.BizLogic.DI.UnitySingleton.Container);
                this.InitializeChild(changePage);
                this.BottomSubAreaViewModel = changePage;
            }

            // The help topic is set only for the layout editor. ShowDataEditView does not change
            // it.
            this.Topic = HelpTopic.FormEditTop;
        }

        /// <summary>
        /// レイアウトを保存したタイミングで画面を閉じます
        /// </summary>
        /// <param name="layout"></param>
        private void AfterTheLayoutIsSaved(ILayout layout) {
            // The saved layout argument is not used. Saving simply ends the workspace.
            this.Close();
        }

        /// <summary>
        /// Cancelling closes the workspace in the same way as saving, with no rollback of Layout in
        /// this method.
        /// </summary>
        private void AfterTheLayoutIsCanceled(object args) {
            this.Close();
        }

        /// <summary>
        /// 読込中かどうかを返します
        /// </summary>
        public bool IsLoading {
            get {
                return _isLoading;
            }
            set {
                // The same check-then-notify pattern is used by every setter below. Assigning an
                // equal value raises nothing, and the cached event-args instance is reused for
                // each notification.
                if (_isLoading != value) {
                    _isLoading = value;
                    NotifyPropertyChanged(_isLoadingChangeArgs);
                }
            }
        }

        /// <summary>
        /// 表示している画面を返します
        /// </summary>
        public ViewScreen ViewScreen {
            get {
                return _viewScreen;
            }
            set {
                if (_viewScreen != value) {
                    _viewScreen = value;
                    NotifyPropertyChanged(_viewScreenChangeArgs);
                }
            }
        }

        /// <summary>
        /// 指定した伝票種別を取得します
        /// 帳票の締日・発行日取得に使用します
        /// </summary>
        public FormType FormType {
            get {
                return _formType;
            }
            // OnFormTypeChanged runs before the notification, so listeners to FormType already see
            // whatever that method changed.
            set {
                if (_formType != value) {
                    _formType = value;
                    OnFormTypeChanged();
                    NotifyPropertyChanged(_formTypeChangeArgs);
                }
            }
        }

        /// <summary>
        /// 表示対象の印刷データ一覧を返します
        /// </summary>
        public ObservableCollection<IForm> Forms {
            // There is no setter. Callers fill or clear the collection in place.
            get {
                return _forms;
            }
        }

        /// <summary>
        /// 用紙タイプ別の帳票制御用ビューモデルを返します。
        /// </summary>
        public ObservableCollection<MainContentViewModel> FormViewModels {
            get {
                return _formViewModels;
            }
        }

        /// <summary>
        /// 表示対象のレイアウトを返します
        /// </summary>
        public ILayout Layout {
            // Assigned in InitializeEditLayout before ShowLayoutEditCommand runs, so
            // AfterTheFormIsSaved can read it later.
            get {
                return _layout;
            }
            set {
                if (_layout != value) {
                    _layout = value;
                    NotifyPropertyChanged(_layoutChangeArgs);
                }
            }
        }

        /// <summary>
        /// Starts as true, unlike the other flags, which start as false.
        /// </summary>
        bool _isCheckChanged = true;
        public bool IsCheckChanged {
            get {
                return _isCheckChanged;
            }
            set {
                if (_isCheckChanged != value) {
                    _isCheckChanged = value;
                    NotifyPropertyChanged(_isCheckChangedChangeArgs);
                }
            }
        }


        /// <summary>
        /// 開始ページ番号を返します
        /// </summary>
        public int StartPageNumber {
            get {
                return _startPageNumber;
            }
            set {
                if (_startPageNumber != value) {
                    _startPageNumber = value;
                    NotifyPropertyChanged(_startPageNumberChangeArgs);
                }
            }
        }

        /// <summary>
        /// The option panel starts expanded. OnChangeOptionPanelExpanded flips this value each time
        /// it runs.
        /// </summary>
        bool _isOptionPanelExpanded = true;
        public bool IsOptionPanelExpanded {
            get {
                return _isOptionPanelExpanded;
            }
            set {
                if (_isOptionPanelExpanded != value) {
                    _isOptionPanelExpanded = value;
                    NotifyPropertyChanged(_isOptionPanelExpandedChangeArgs);
                }
            }
        }


        /// <summary>
        /// Starts as true, and OnChangeOptionPanelExpanded only ever sets it back to true.
        /// </summary>
        bool _isOptionPanelExpandedButtonFocused = true;
        public bool IsOptionPanelExpandedButtonFocused {
            get {
                return _isOptionPanelExpandedButtonFocused;
            }
            set {
                if (_isOptionPanelExpandedButtonFocused != value) {
                    _isOptionPanelExpandedButtonFocused = value;
                    NotifyPropertyChanged(_isOptionPanelExpandedButtonFocusedChangeArgs);
                }
            }
        }

        /// <summary>
        /// 「TopOptionArea」に表示する画面を返します
        /// </summary>
        Common.OptionPanelViewModel _topOptionAreaViewModel;
        /// <summary>
        /// Typed as OptionPanelViewModel, so both DataEditorOptionPanelViewModel and
        /// LayoutEditorOptionPanelViewModel are assigned here, each after InitializeTab.
        /// </summary>
        public Common.OptionPanelViewModel TopOptionAreaViewModel {
            get {
                return _topOptionAreaViewModel;
            }
            set {
                if (_topOptionAreaViewModel != value) {
                    _topOptionAreaViewModel = value;
                    NotifyPropertyChanged(_topOptionAreaViewModelChangeArgs);
                }
            }
        }

        /// <summary>
        /// 「BottomOptionArea」に表示する画面を返します
        /// </summary>
        FormEditChildViewModel _bottomOptionAreaViewModel;
        /// <summary>
        /// Holds the sub-command panel of whichever editor is shown.
        /// </summary>
        public FormEditChildViewModel BottomOptionAreaViewModel {
            get {
                return _bottomOptionAreaViewModel;
            }
            set {
                if (_bottomOptionAreaViewModel != value) {
                    _bottomOptionAreaViewModel = value;
                    NotifyPropertyChanged(_bottomOptionAreaViewModelChangeArgs);
                }
            }
        }


        /// <summary>
        /// 「TopMainArea」に表示する画面を返します
        /// </summary>
        FormEditChildViewModel _topMainAreaViewModel;
        /// <summary>
        /// Only ever set to null in this class, by ShowLayoutEditView.
        /// </summary>
        public FormEditChildViewModel TopMainAreaViewModel {
            get {
                return _topMainAreaViewModel;
            }
            set {
                if (_topMainAreaViewModel != value) {
                    _topMainAreaViewModel = value;
                    NotifyPropertyChanged(_topMainAreaViewModelChangeArgs);
                }
            }
        }

        /// <summary>
        /// 「MainArea」に表示する画面を返します
        /// </summary>
        FormEditChildViewModel _mainAreaViewModel;
        /// <summary>
        /// Holds either FormViewModels[0] in the data editor or a LayoutViewModel in the layout
        /// editor. ShowLayoutEditView reads it back through an as-cast.
        /// </summary>
        public FormEditChildViewModel MainAreaViewModel {
            get {
                return _mainAreaViewModel;
            }
            set {
                if (_mainAreaViewModel != value) {
                    _mainAreaViewModel = value;
                    NotifyPropertyChanged(_mainAreaViewModelChangeArgs);
                }
            }
        }

        /// <summary>
        /// 「TopSubArea」に表示する画面を返します
        /// </summary>
        FormEditChildViewModel _topSubAreaViewModel;
        /// <summary>
        /// Holds the main command area of whichever editor is shown, even though its comment names
        /// the top sub area.
        /// </summary>
        public FormEditChildViewModel TopSubAreaViewModel {
            get {
                return _topSubAreaViewModel;
            }
            set {
                if (_topSubAreaViewModel != value) {
                    _topSubAreaViewModel = value;
                    NotifyPropertyChanged(_topSubAreaViewModelChangeArgs);
                }
            }
        }

        /// <summary>
        /// 「BottomSubArea」に表示する画面を返します
        /// </summary>
        FormEditChildViewModel _bottomSubAreaViewModel;
        /// <summary>
        /// Holds the page-change area of the current editor, which is always the last slot filled
        /// by both show methods.
        /// </summary>
        public FormEditChildViewModel BottomSubAreaViewModel {
            get {
                return _bottomSubAreaViewModel;
            }
            set {
                if (_bottomSubAreaViewModel != value) {
                    _bottomSubAreaViewModel = value;
                    NotifyPropertyChanged(_bottomSubAreaViewModelChangeArgs);
                }
            }
        }

        /// <summary>
        /// 明細金額の丸め方を返します
        /// </summary>
        FractionHandling _basicFractionHandling;
        /// <summary>
        /// Starts at the enum's default value until it is assigned.
        /// </summary>
        public FractionHandling BasicFractionHandling {
            get {
                return _basicFractionHandling;
            }
            set {
                if (_basicFractionHandling != value) {
                    _basicFractionHandling = value;
                    NotifyPropertyChanged(_basicFractionHandlingChangeArgs);
                }
            }
        }


        /// <summary>
        /// 消費税金額の切り上げ・切り捨て方を返します
        /// </summary>
        FractionHandling _consumptionTaxFractionHandling;

        /// <summary>
        /// 消費税金額の切り上げ・切り捨て方を返します
        /// </summary>
        public FractionHandling ConsumptionTaxFractionHandling {
            get {
                return _consumptionTaxFractionHandling;
            }
            set {
                if (_consumptionTaxFractionHandling != value) {
                    _consumptionTaxFractionHandling = value;
                    NotifyPropertyChanged(_consumptionTaxFractionHandlingChangeArgs);
                }
            }
        }

        /// <summary>
        /// 元号を返します
        /// </summary>
        Era _era;
        public Era Era {
            get {
                return _era;
            }
            set {
                if (_era != value) {
                    _era = value;
                    NotifyPropertyChanged(_eraChangeArgs);
                }
            }
        }

        /// <summary>
        /// Private set, and assigned only in InitializeEditLayout before the layout editor is
        /// shown, because ShowLayoutEditView passes it to LayoutViewModel.Initialize.
        /// </summary>
        public HanbaiLayoutTemplateInfo HanbaiLayoutTemplateInfo { get; private set; }

        /// <summary>
        /// このビューモデルを表示
        /// </summary>
        public void InitializeEditLayout(ILayout layout, HanbaiLayoutTemplateInfo info) {
            _untidyList.Add(layout);
            this.LoadFormSettings();

            ClearImageRepository();
            this.HanbaiLayoutTemplateInfo = info;
            // ViewScreen is assigned outright here, which clears any earlier flags.
            // ShowLayoutEditView then assigns the same LayoutEditor value, leaving it
            // unchanged.
            this.ViewScreen = ViewScreen.LayoutEditor;
            // Stored before the command runs, so that AfterTheFormIsSaved reopens this same
            // layout.
            this.Layout = layout;
            // The form type is copied from the layout. All is only the starting value, and
            // when the types are equal OnFormTypeChanged is not called.
            this.FormType = layout.FormType;
            // The layout is passed as the command parameter, and ShowLayoutEditView assigns it to
            // LayoutViewModel.Model.
            this.ShowLayoutEditCommand.Execute(layout);
        }
    }
}
