/*
 * Tears down the view model, derives the tab title and icon from FormType, builds one child view
 * model per form, finds an already open layout-editor workspace for the same template, and holds
 * the nullable visibility flags for the header items. Teardown puts this object in one list and
 * the two lists plus Logger in another, then passes both to ViewModelReleaseHelper, either later
 * on the dispatcher or at once. Duplicate lookup is a round trip: GetDuplicateViewModel broadcasts
 * a FormEditAddArgs through Mediator, and CheckDuplicate, run on another workspace with those
 * args, records the first match. Each visibility setter ignores equal values, stores the new
 * value, runs its On...Changed hook and then raises a change notification.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using FormTypeHelper = Obtato.Elvevio.Domain.Helpers.FormTypeHelper;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor;
using Infragistics.Windows.DataPresenter;
using Obtato.Elvevio.Presentation.Properties;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit
{
    /// <summary>
    /// 帳票編集画面
    /// </summary>
    public partial class FormEditViewModel : WorkspaceViewModelBase
    {
        /// <summary>
        /// Deferred teardown. Nothing happens at all when there is no running WPF Application, as
        /// in a test host: the lists stay empty and no work is queued.
        /// </summary>
        protected void ViewModelsTidy()
        {
            if (System.Windows.Application.Current != null)
            {
                // The first list names what the helper works on (this view model), while the
                // second names objects handed to it separately: the two lists themselves and the
                // Logger.
                _tidyList.Add(this);
                _untidyList.Add(_tidyList);
                _untidyList.Add(_untidyList);
                _untidyList.Add(Logger);

                // BeginInvoke returns at once, and Background priority places the release after
                // the dispatcher's higher-priority work such as input and rendering. Unlike
                // ViewModelsTidyNow, the lists are not cleared here, so calling this twice adds
                // the same entries again.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(
                   new Action(() =>
                   {
                       // The lists are captured by reference, so anything added to them before the
                       // queued action runs is included in that release.
                       ViewModelReleaseHelper.RemoveFieldAsync(_tidyList, _untidyList);
                   }),
                   System.Windows.Threading.DispatcherPriority.Background);
            }
        }
        /// <summary>
        /// Synchronous form of ViewModelsTidy. It does not check for a running Application, and it
        /// leaves both lists empty when it returns, so a later call starts from nothing.
        /// </summary>
        internal void ViewModelsTidyNow()
        {
            _tidyList.Add(this);
            _untidyList.Add(_tidyList);
            _untidyList.Add(_untidyList);
            _untidyList.Add(Logger);
            // The helper is built with the second list and disposed by the using block even if
            // RemoveField fails.
            using (var p = new ViewModelReleaseHelper(_untidyList))
            {
                try
                {
                    // Any exception from RemoveField is discarded by the catch below, so execution
                    // always reaches the two Clear calls.
                    p.RemoveField(_tidyList);
                }
                catch { }
            }
            // Clearing comes after the helper has been disposed, so the helper sees the full lists
            // for its whole lifetime.
            _untidyList.Clear();
            _tidyList.Clear();
        }


        /// <summary>
        /// Runs when FormType changes. DisplayName is refreshed before the icon is chosen, so a
        /// FormType with no case below still updates the title and only then throws
        /// NotSupportedException, leaving the previous icon in place.
        /// </summary>
        protected virtual void OnFormTypeChanged()
        {
            SetDisplayName();

            switch (FormType)
            {
                // Quote and TotalQuote fall through to the same case and share one icon.
                case Domain.Model.FormType.Quote:
                case Domain.Model.FormType.TotalQuote:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewQuote.ico", UriKind.RelativeOrAbsolute);
                    break;
                // Delivery and SalesTicket are separate cases that load the same delivery icon.
                case Domain.Model.FormType.Delivery:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewDelivery.ico", UriKind.RelativeOrAbsolute);
                    break;
                case Domain.Model.FormType.SalesTicket:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewDelivery.ico", UriKind.RelativeOrAbsolute);
                    break;
                case Domain.Model.FormType.Invoice:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewInvoice.ico", UriKind.RelativeOrAbsolute);
                    break;
                // Detailed, Total and Payment all load the same detailed icon file.
                case Domain.Model.FormType.Detailed:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewDetailed.ico", UriKind.RelativeOrAbsolute);
                    break;
                case Domain.Model.FormType.Total:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewDetailed.ico", UriKind.RelativeOrAbsolute);
                    break;
                // The enum member is spelled Reciept. The icon file name is spelled Receipt.
                case Domain.Model.FormType.Reciept:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewReceipt.ico", UriKind.RelativeOrAbsolute);
                    break;
                case Domain.Model.FormType.AddressLabel:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewAddressLabel.ico", UriKind.RelativeOrAbsolute);
                    break;
                case Domain.Model.FormType.Payment:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewDetailed.ico", UriKind.RelativeOrAbsolute);
                    break;
                case Domain.Model.FormType.OrderAcknowledgment:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewOrderAcknowledgment.ico", UriKind.RelativeOrAbsolute);
                    break;
                case Domain.Model.FormType.Order:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewOrder.ico", UriKind.RelativeOrAbsolute);
                    break;
                case Domain.Model.FormType.Waybill:
                    DisplayIconUri = new Uri(@"/Resources/Images/TabIcon/DetailViewWaybill.ico", UriKind.RelativeOrAbsolute);
                    break;
                // Any FormType value not listed above, including a value added to the enum later,
                // ends up here. Each new form type therefore needs its own case.
                default:
                    throw new NotSupportedException();
            }
        }


        /// <summary>
        /// 帳票情報読み込み
        /// </summary>
        private void LoadFormSettings()
        {
            // The SDK manager is resolved from the container on every call instead of being kept
            // in a field.
            var w = UnitySingleton.Container.Resolve<IHanbaiSDKManager>();

            // The SDK result is cast straight to Era with no range check, so the era used by this
            // editor is whatever value the SDK reports.
            this.Era = (Era)w.SDKGetEra();
        }

        /// <summary>
        /// 標題設定
        /// </summary>
        private void SetDisplayName()
        {
            // Joins the form type's display text and the layout name with " - ". For example, a
            // type shown as "X" and a layout named "Standard A" give "X - Standard A". Layout must
            // be set before this runs, because LayoutName is read without a null check.
            this.DisplayName = string.Format("{0} - {1}",
                FormTypeHelper.ToDisplayString(this.FormType),
                this.Layout.LayoutName);
        }

        /// <summary>
        /// 帳票内容ViewModelを構築
        /// </summary>
        private void LoadFormViewModels()
        {
            // Clearing first lets this run more than once without stacking up duplicate children.
            // An empty Forms leaves the collection empty.
            this.FormViewModels.Clear();

            foreach (var x in this.Forms)
            {
                // Each form gets its own container-resolved FormViewModel. Children are created
                // and added in the same order as Forms.
                var vm = UnitySingleton.Container.Resolve<FormViewModel>();
                // The child is initialized before Model is assigned and before it is added, so
                // FormViewModels only ever holds children that are initialized and already have
                // their model.
                this.InitializeChild(vm);

                vm.Model = x;
                this.FormViewModels.Add(vm);
            }
        }

        /// <summary>
        /// 画像キャッシュ破棄
        /// </summary>
        private static void ClearImageRepository()
        {
            // Static method. It clears the shared image repository's cache for every caller, not
            // just this editor.
            UnitySingleton.Container.Resolve<IHanbaiImageRepository>().ClearCache();
        }

        /// <summary>
        /// Only workspaces whose ViewScreen flags include LayoutEditor look for duplicates. For
        /// example, LayoutEditor combined with another flag still passes the masked comparison,
        /// while any value without that bit returns null.
        /// </summary>
        public override WorkspaceViewModelBase GetDuplicateViewModel()
        {
            if ((ViewScreen & Arguments.ViewScreen.LayoutEditor) != Arguments.ViewScreen.LayoutEditor)
            {
                return null;
            }
            // The args carry this view model as Source. Receivers write their answer back into the
            // same object.
            var args = new FormEditAddArgs(this);
            Mediator.Instance.NotifyColleagues("AddFormEditCheckWorkspaceMessage", args);
            // The result is read back right after the broadcast. It is whatever a receiver
            // recorded by then, or null if no receiver matched.
            return args.DuplicateViewModel;
        }
        /// <summary>
        /// Receiving side of the duplicate lookup. The first receiver that records a match wins,
        /// and all later receivers return here without changing it.
        /// </summary>
        private void CheckDuplicate(FormEditAddArgs args)
        {
            if (args.DuplicateViewModel != null)
            {
                return;
            }

            // A match requires both template infos to be non-null and their SerialIDs to be equal.
            // For example, SerialID 5 on both sides matches, but a null template on either side
            // never does.
            var isSameLayout = args.Source.HanbaiLayoutTemplateInfo != null
                               && this.HanbaiLayoutTemplateInfo != null
                               && args.Source.HanbaiLayoutTemplateInfo.SerialID == this.HanbaiLayoutTemplateInfo.SerialID;
            // The receiving workspace must also be a layout editor. A workspace opened on another
            // screen with the same template is not treated as a duplicate.
            isSameLayout = isSameLayout && (this.ViewScreen & Arguments.ViewScreen.LayoutEditor) == Arguments.ViewScreen.LayoutEditor;

            // The sender is excluded by reference, so a workspace never reports itself. In that
            // case null is written, which leaves DuplicateViewModel empty so a later receiver can
            // still match. A different layout-editor workspace with the same SerialID records
            // itself.
            args.SetDulicateViewModel(ReferenceEquals(args.Source, this) ? null : (isSameLayout ? this : null));
        }
        #region 初期化処理⇒帳票設定の対応-----------------------------------
        /// <summary>
        /// タイトル（帳票項目と別でデザイン対応）
        /// </summary>
        public bool? IsTitleVisible
        {
            // Reads the backing flag. Null is a valid third state, distinct from true and false.
            get
            {
                return this._isTitleVisible;
            }
            set
            {
                // Lifted comparison on bool?. Null to false, or true to null, counts as a change,
                // while null to null does not, so repeated assignments of the same value raise no
                // hook and no notification.
                if (this._isTitleVisible != value)
                {
                    this._isTitleVisible = value;
                    // The hook runs before the notification, so bindings that react to the
                    // notification already see any state the hook changed.
                    this.OnIsTitleVisibleChanged();
                    // A cached PropertyChangedEventArgs is reused instead of allocating one on
                    // every change. The cached instance must name this property, or bindings will
                    // refresh the wrong target.
                    this.NotifyPropertyChanged(_isTitleVisibleChangeArgs);
                }
            }
        }


        /// <summary>
        /// 帳票日付
        /// </summary>
        public bool? IsFormDateVisible
        {
            get
            {
                return this._isFormDateVisible;
            }
            set
            {
                // Same guard, store, hook and notify order as IsTitleVisible. Only the backing
                // field, hook and cached args differ.
                if (this._isFormDateVisible != value)
                {
                    this._isFormDateVisible = value;
                    this.OnIsFormDateVisibleChanged();
                    this.NotifyPropertyChanged(_isFormDateVisibleChangeArgs);
                }
            }
        }


        /// <summary>
        /// 締日
        /// </summary>
        public bool? IsCutoffDateVisible
        {
            get
            {
                return this._isCutoffDateVisible;
            }
            set
            {
                // The cutoff-date flag changes on its own. Setting it does not touch the other
                // date flags around it.
                if (this._isCutoffDateVisible != value)
                {
                    this._isCutoffDateVisible = value;
                    this.OnIsCutoffDateVisibleChanged();
                    this.NotifyPropertyChanged(_isCutoffDateVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 発行日
        /// </summary>
        public bool? IsIssueDateVisible
        {
            get
            {
                return this._isIssueDateVisible;
            }
            set
            {
                if (this._isIssueDateVisible != value)
                {
                    this._isIssueDateVisible = value;
                    this.OnIsIssueDateVisibleChanged();
                    this.NotifyPropertyChanged(_isIssueDateVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 納品予定（見積）日／納品（配送）日
        /// </summary>
        public bool? IsDeliveryDueDateVisible
        {
            get
            {
                return this._isDeliveryDueDateVisible;
            }
            set
            {
                // The only guard against a redundant update is the equality check. Assigning the
                // current value again is a no-op.
                if (this._isDeliveryDueDateVisible != value)
                {
                    this._isDeliveryDueDateVisible = value;
                    this.OnIsDeliveryDueDateVisibleChanged();
                    this.NotifyPropertyChanged(_isDeliveryDueDateVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 伝票No
        /// </summary>
        public bool? IsFormNoVisible
        {
            get
            {
                return this._isFormNoVisible;
            }
            set
            {
                // The form-number flag is kept apart from the start and end number flags, so each
                // of the three has its own hook and notification.
                if (this._isFormNoVisible != value)
                {
                    this._isFormNoVisible = value;
                    this.OnIsFormNoVisibleChanged();
                    this.NotifyPropertyChanged(_isFormNoVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 開始伝票No
        /// </summary>
        public bool? IsFormNoStartVisible
        {
            get
            {
                return this._isFormNoStartVisible;
            }
            set
            {
                // The start number and the end number have separate flags and can be shown or
                // hidden independently.
                if (this._isFormNoStartVisible != value)
                {
                    this._isFormNoStartVisible = value;
                    this.OnIsFormNoStartVisibleChanged();
                    this.NotifyPropertyChanged(_isFormNoStartVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 終了伝票No
        /// </summary>
        public bool? IsFormNoEndVisible
        {
            get
            {
                return this._isFormNoEndVisible;
            }
            set
            {
                if (this._isFormNoEndVisible != value)
                {
                    this._isFormNoEndVisible = value;
                    this.OnIsFormNoEndVisibleChanged();
                    this.NotifyPropertyChanged(_isFormNoEndVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// No summary exists for this flag, but it follows the same pattern: equal values are
        /// skipped, otherwise store, hook, then notify.
        /// </summary>
        public bool? IsAbstractVisible
        {
            get
            {
                return this._isAbstractVisible;
            }
            set
            {
                if (this._isAbstractVisible != value)
                {
                    this._isAbstractVisible = value;
                    this.OnIsAbstractVisibleChanged();
                    this.NotifyPropertyChanged(_isAbstractVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// The quote-specific flags from here through IsQuoteExpirationDateVisible are separate
        /// from the general header flags above. For example, IsQuoteDeliveryDueDateVisible does not
        /// share state with IsDeliveryDueDateVisible.
        /// </summary>
        public bool? IsQuoteSubjectVisible
        {
            get
            {
                return this._isQuoteSubjectVisible;
            }
            set
            {
                if (this._isQuoteSubjectVisible != value)
                {
                    this._isQuoteSubjectVisible = value;
                    this.OnIsQuoteSubjectVisibleChanged();
                    this.NotifyPropertyChanged(_isQuoteSubjectVisibleChangeArgs);
                }
            }
        }

        public bool? IsQuoteDeliveryDueDateVisible
        {
            get
            {
                return this._isQuoteDeliveryDueDateVisible;
            }
            set
            {
                // Changing this flag does not trigger IsDeliveryDueDateVisible's hook or
                // notification. Only this property's own are raised.
                if (this._isQuoteDeliveryDueDateVisible != value)
                {
                    this._isQuoteDeliveryDueDateVisible = value;
                    this.OnIsQuoteDeliveryDueDateVisibleChanged();
                    this.NotifyPropertyChanged(_isQuoteDeliveryDueDateVisibleChangeArgs);
                }
            }
        }

        public bool? IsQuoteDeliveryPlaceVisible
        {
            get
            {
                return this._isQuoteDeliveryPlaceVisible;
            }
            set
            {
                if (this._isQuoteDeliveryPlaceVisible != value)
                {
                    this._isQuoteDeliveryPlaceVisible = value;
                    this.OnIsQuoteDeliveryPlaceVisibleChanged();
                    this.NotifyPropertyChanged(_isQuoteDeliveryPlaceVisibleChangeArgs);
                }
            }
        }

        public bool? IsQuoteDealProcessVisible
        {
            get
            {
                return this._isQuoteDealProcessVisible;
            }
            set
            {
                // Nothing here checks FormType, so a quote flag can be set on any form type.
                if (this._isQuoteDealProcessVisible != value)
                {
                    this._isQuoteDealProcessVisible = value;
                    this.OnIsQuoteDealProcessVisibleChanged();
                    this.NotifyPropertyChanged(_isQuoteDealProcessVisibleChangeArgs);
                }
            }
        }

        public bool? IsQuoteExpirationDateVisible
        {
            get
            {
                return this._isQuoteExpirationDateVisible;
            }
            set
            {
                if (this._isQuoteExpirationDateVisible != value)
                {
                    this._isQuoteExpirationDateVisible = value;
                    this.OnIsQuoteExpirationDateVisibleChanged();
                    this.NotifyPropertyChanged(_isQuoteExpirationDateVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// Delivery destination visibility uses its own field, hook and cached args, like every
        /// other flag in this region.
        /// </summary>
        public bool? IsDeliveryDestinationVisible
        {
            get
            {
                return this._isDeliveryDestinationVisible;
            }
            set
            {
                if (this._isDeliveryDestinationVisible != value)
                {
                    this._isDeliveryDestinationVisible = value;
                    this.OnIsDeliveryDestinationVisibleChanged();
                    this.NotifyPropertyChanged(_isDeliveryDestinationVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// カテゴリコード
        /// </summary>
        public bool? IsCategoryCodeVisible
        {
            get
            {
                return this._isCategoryCodeVisible;
            }
            set
            {
                // From here on the flags cover classification and codes, then own-company details,
                // then customer details. Each one keeps the same setter order.
                if (this._isCategoryCodeVisible != value)
                {
                    this._isCategoryCodeVisible = value;
                    this.OnIsCategoryCodeVisibleChanged();
                    this.NotifyPropertyChanged(_isCategoryCodeVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 帳票区分
        /// </summary>
        public bool? IsFormDivisionVisible
        {
            get
            {
                return this._isFormDivisionVisible;
            }
            set
            {
                if (this._isFormDivisionVisible != value)
                {
                    this._isFormDivisionVisible = value;
                    this.OnIsFormDivisionVisibleChanged();
                    this.NotifyPropertyChanged(_isFormDivisionVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 自社法人コード
        /// </summary>
        public bool? IsOwnCompayCodeVisible
        {
            get
            {
                return this._isOwnCompayCodeVisible;
            }
            set
            {
                // The property, backing field, hook and cached args all use the spelling
                // OwnCompay. Any binding path must spell it the same way.
                if (this._isOwnCompayCodeVisible != value)
                {
                    this._isOwnCompayCodeVisible = value;
                    this.OnIsOwnCompayCodeVisibleChanged();
                    this.NotifyPropertyChanged(_isOwnCompayCodeVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 自社商号
        /// </summary>
        public bool? IsBusinessNameVisible
        {
            get
            {
                return this._isBusinessNameVisible;
            }
            set
            {
                if (this._isBusinessNameVisible != value)
                {
                    this._isBusinessNameVisible = value;
                    this.OnIsBusinessNameVisibleChanged();
                    this.NotifyPropertyChanged(_isBusinessNameVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 自社郵便番号
        /// </summary>
        public bool? IsOwnZipVisible
        {
            get
            {
                return this._isOwnZipVisible;
            }
            set
            {
                if (this._isOwnZipVisible != value)
                {
                    // The own-zip flag is separate from the customer-zip flags further down.
                    this._isOwnZipVisible = value;
                    this.OnIsOwnZipVisibleChanged();
                    this.NotifyPropertyChanged(_isOwnZipVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 自社住所1
        /// </summary>
        public bool? IsOwnAddress1Visible
        {
            get
            {
                return this._isOwnAddress1Visible;
            }
            set
            {
                if (this._isOwnAddress1Visible != value)
                {
                    this._isOwnAddress1Visible = value;
                    this.OnIsOwnAddress1VisibleChanged();
                    this.NotifyPropertyChanged(_isOwnAddress1VisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 自社住所2
        /// </summary>
        public bool? IsOwnAddress2Visible
        {
            get
            {
                return this._isOwnAddress2Visible;
            }
            set
            {
                if (this._isOwnAddress2Visible != value)
                {
                    this._isOwnAddress2Visible = value;
                    this.OnIsOwnAddress2VisibleChanged();
                    this.NotifyPropertyChanged(_isOwnAddress2VisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 自社電話番号
        /// </summary>
        public bool? IsOwnTelVisible
        {
            get
            {
                return this._isOwnTelVisible;
            }
            set
            {
                if (this._isOwnTelVisible != value)
                {
                    this._isOwnTelVisible = value;
                    this.OnIsOwnTelVisibleChanged();
                    this.NotifyPropertyChanged(_isOwnTelVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 自社FAX
        /// </summary>
        public bool? IsOwnFaxVisible
        {
            get
            {
                return this._isOwnFaxVisible;
            }
            set
            {
                if (this._isOwnFaxVisible != value)
                {
                    this._isOwnFaxVisible = value;
                    this.OnIsOwnFaxVisibleChanged();
                    this.NotifyPropertyChanged(_isOwnFaxVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 担当者
        /// </summary>
        public bool? IsSalesPersonVisible
        {
            get
            {
                return this._isSalesPersonVisible;
            }
            set
            {
                if (this._isSalesPersonVisible != value)
                {
                    // The salesperson flag belongs to the own-company group and is separate from
                    // IsCustomerContactPersonVisible.
                    this._isSalesPersonVisible = value;
                    this.OnIsSalesPersonVisibleChanged();
                    this.NotifyPropertyChanged(_isSalesPersonVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 自社メールアドレス
        /// </summary>
        public bool? IsOwnMailAddressVisible
        {
            get
            {
                return this._isOwnMailAddressVisible;
            }
            set
            {
                if (this._isOwnMailAddressVisible != value)
                {
                    this._isOwnMailAddressVisible = value;
                    this.OnIsOwnMailAddressVisibleChanged();
                    this.NotifyPropertyChanged(_isOwnMailAddressVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 自社ホームページ
        /// </summary>
        public bool? IsOwnHomepageVisible
        {
            get
            {
                return this._isOwnHomepageVisible;
            }
            set
            {
                if (this._isOwnHomepageVisible != value)
                {
                    this._isOwnHomepageVisible = value;
                    this.OnIsOwnHomepageVisibleChanged();
                    this.NotifyPropertyChanged(_isOwnHomepageVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 得意先法人コード
        /// </summary>
        public bool? IsCustomerCorporateCodeVisible
        {
            get
            {
                return this._isCustomerCorporateCodeVisible;
            }
            set
            {
                if (this._isCustomerCorporateCodeVisible != value)
                {
                    // The customer corporate code and the customer code have separate flags.
                    this._isCustomerCorporateCodeVisible = value;
                    this.OnIsCustomerCorporateCodeVisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerCorporateCodeVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 得意先コード
        /// </summary>
        public bool? IsCustomerCodeVisible
        {
            get
            {
                return this._isCustomerCodeVisible;
            }
            set
            {
                if (this._isCustomerCodeVisible != value)
                {
                    this._isCustomerCodeVisible = value;
                    this.OnIsCustomerCodeVisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerCodeVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 得意先名
        /// </summary>
        public bool? IsCustomerNameVisible
        {
            get
            {
                return this._isCustomerNameVisible;
            }
            set
            {
                if (this._isCustomerNameVisible != value)
                {
                    this._isCustomerNameVisible = value;
                    this.OnIsCustomerNameVisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerNameVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 得意先郵便番号
        /// </summary>
        public bool? IsCustomerZipVisible
        {
            get
            {
                return this._isCustomerZipVisible;
            }
            set
            {
                if (this._isCustomerZipVisible != value)
                {
                    this._isCustomerZipVisible = value;
                    this.OnIsCustomerZipVisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerZipVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 得意先住所1
        /// </summary>
        public bool? IsCustomerAddress1Visible
        {
            get
            {
                return this._isCustomerAddress1Visible;
            }
            set
            {
                // As with the own-company address, the two customer address lines are toggled
                // separately.
                if (this._isCustomerAddress1Visible != value)
                {
                    this._isCustomerAddress1Visible = value;
                    this.OnIsCustomerAddress1VisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerAddress1VisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 得意先住所2
        /// </summary>
        public bool? IsCustomerAddress2Visible
        {
            get
            {
                return this._isCustomerAddress2Visible;
            }
            set
            {
                if (this._isCustomerAddress2Visible != value)
                {
                    this._isCustomerAddress2Visible = value;
                    this.OnIsCustomerAddress2VisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerAddress2VisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 得意先電話番号
        /// </summary>
        public bool? IsCustomerTelVisible
        {
            get
            {
                return this._isCustomerTelVisible;
            }
            set
            {
                if (this._isCustomerTelVisible != value)
                {
                    this._isCustomerTelVisible = value;
                    this.OnIsCustomerTelVisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerTelVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 得意先電話番号／ヤマト運輸専用
        /// </summary>
        public bool? IsCustomerTelForYamatoVisible
        {
            get
            {
                return this._isCustomerTelForYamatoVisible;
            }
            set
            {
                // This second customer phone flag is separate from IsCustomerTelVisible. Changing
                // one does not raise the other's hook or notification.
                if (this._isCustomerTelForYamatoVisible != value)
                {
                    this._isCustomerTelForYamatoVisible = value;
                    this.OnIsCustomerTelForYamatoVisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerTelForYamatoVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 得意先FAX
        /// </summary>
        public bool? IsCustomerFaxVisible
        {
            get
            {
                return this._isCustomerFaxVisible;
            }
            set
            {
                if (this._isCustomerFaxVisible != value)
                {
                    this._isCustomerFaxVisible = value;
                    this.OnIsCustomerFaxVisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerFaxVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 部署
        /// </summary>
        public bool? IsCustomerDepartmentVisible
        {
            get
            {
                return this._isCustomerDepartmentVisible;
            }
            set
            {
                if (this._isCustomerDepartmentVisible != value)
                {
                    this._isCustomerDepartmentVisible = value;
                    this.OnIsCustomerDepartmentVisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerDepartmentVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 役職
        /// </summary>
        public bool? IsCustomerPositionVisible
        {
            get
            {
                return this._isCustomerPositionVisible;
            }
            set
            {
                // Department, position, contact person and title each have their own flag, so any
                // combination of them can be shown.
                if (this._isCustomerPositionVisible != value)
                {
                    this._isCustomerPositionVisible = value;
                    this.OnIsCustomerPositionVisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerPositionVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 担当者氏名
        /// </summary>
        public bool? IsCustomerContactPersonVisible
        {
            get
            {
                return this._isCustomerContactPersonVisible;
            }
            set
            {
                if (this._isCustomerContactPersonVisible != value)
                {
                    this._isCustomerContactPersonVisible = value;
                    this.OnIsCustomerContactPersonVisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerContactPersonVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 敬称
        /// </summary>
        public bool? IsCustomerTitleVisible
        {
            get
            {
                return this._isCustomerTitleVisible;
            }
            set
            {
                // A null here stays null. No code in this setter turns null into a default of true
                // or false.
                if (this._isCustomerTitleVisible != value)
                {
                    this._isCustomerTitleVisible = value;
                    this.OnIsCustomerTitleVisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerTitleVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 請求先コード
        /// </summary>
        public bool? IsBillingCustomerCodeVisible
        {
            get
            {
                return this._isBillingCustomerCodeVisible;
            }
            set
            {
                if (this._isBillingCustomerCodeVisible != value)
                {
                    // The billing-customer flags are separate from the customer flags, so billing
                    // code and name can differ in visibility from customer code and name.
                    this._isBillingCustomerCodeVisible = value;
                    this.OnIsBillingCustomerCodeVisibleChanged();
                    this.NotifyPropertyChanged(_isBillingCustomerCodeVisibleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 請求先名
        /// </summary>
        public bool? IsBillingCustomerNameVisible
        {
            get
            {
                return this._isBillingCustomerNameVisible;
            }
            set
            {
                if (this._isBillingCustomerNameVisible != value)
                {
                    this._isBillingCustomerNameVisible = value;
                    this.OnIsBillingCustomerNameVisibleChanged();
                    this.NotifyPropertyChanged(_isBillingCustomerNameVisibleChangeArgs);
                }
            }
        }


        /// <summary>
        /// 得意先郵便番号上位
        /// </summary>
        public bool? IsCustomerZip1Visible
        {
            get
            {
                return this._isCustomerZip1Visible;
            }
            set
            {
                // The upper-zip flag is separate from IsCustomerZipVisible. Both can be set, and
                // each raises only its own hook and notification.
                if (this._isCustomerZip1Visible != value)
                {
                    this._isCustomerZip1Visible = value;
                    // As in every setter in this region, the hook runs before the notification on
                    // the thread that set the property.
                    this.OnIsCustomerZip1VisibleChanged();
                    this.NotifyPropertyChanged(_isCustomerZip1VisibleChangeArgs);
                }
            }
        }

        #endregion
    }
}
