/*
 * Keeps the state behind the form editing surface: the Model and Layout objects (each stored as
 * the result of DeepCopyHelper.DeepCopy), the list of page view models with a current page, a zoom
 * Scale and one visibility flag per form field. Pages come from CreatePage, chosen by FormType.
 * GetChildControls, GetControlsAllWithRecursive and GetTableContents walk those pages to gather
 * their controls and table parts, and SaveLayoutControls writes each control's saved model back
 * into the tile or section layout. The zoom and fit commands turn the view size captured on Loaded
 * and SizeChanged into a Scale, which OnScaleChanged holds between 0.1 and 4.0 by posting a
 * correction to the dispatcher. LoadLayoutFormat copies a layout's Format flags into the
 * visibility properties, whose setters call a virtual hook for subclasses and then raise
 * PropertyChanged.
 */
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using ILayout = Obtato.Elvevio.Domain.Model.ILayout;
using IForm = Obtato.Elvevio.Domain.Model.IForm;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Domain.Helpers;
using System.Windows;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
    /// <summary>
    /// The empty virtual methods are the extension points: OnModelChanged, OnLayoutChanged,
    /// OnScaleChanged, Close, OnIsSerialPrintChanged and one On...VisibleChanged hook per
    /// visibility flag. The constructor only creates the commands, so Model, Layout, Pages and
    /// CurrentPage start null, Scale starts at 1.0 and every flag starts false. Until a caller or
    /// subclass fills them in, the fit commands do nothing and SaveLayoutControls cannot run.
    /// </summary>
    public class MainContentViewModel: FormEditChildViewModel
    {
        #region const

        /// <summary>
        /// 最大縮尺
        /// </summary>
        private const double MAX_SCALE = 4.0;

        /// <summary>
        /// 最小縮尺[0.1]
        /// </summary>
        private const double MIN_SCALE = 0.1;

        /// <summary>
        /// コントロールサイズ補正値
        /// </summary>
        /// <remarks>
        /// ページ画像のFitを合わせたところがキャンパス枠に重なるため、調整値[6]
        /// </remarks>
        private const double ADJUSTMENT = 6.0;

        #endregion

        #region Field

        /// <summary>
        /// Backs IsLoading. Nothing in this class reads it except the property getter, so its
        /// meaning comes from whoever sets it.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Holds what DeepCopyHelper.DeepCopy returned for the last value given to Model, not the
        /// reference the caller passed. It is typed object, so any use of its members needs a cast.
        /// </summary>
        private object _model;
        /// <summary>
        /// Holds what DeepCopy returned for the last Layout value. SaveLayoutControls writes saved
        /// control models into this stored object, so saved changes land here.
        /// </summary>
        private ILayout _layout;
        /// <summary>
        /// Backs Pages and is stored by reference with no copy, unlike _model and _layout. For a
        /// section layout, SaveLayoutControls treats index 0 as the first page and index 1 as the
        /// rest page.
        /// </summary>
        private ObservableCollection<PageViewModel> _pages;
        /// <summary>
        /// Backs CurrentPage. Nothing here checks that it belongs to Pages. The fit commands read
        /// its canvas size, and SaveLayoutControls reads its controls for a tile layout.
        /// </summary>
        private PageViewModel _currentPage;
        /// <summary>
        /// Backs PageCount. It is a separate counter: nothing in this class derives it from
        /// Pages.Count or updates it when Pages changes.
        /// </summary>
        private int _pageCount;

        /// <summary>
        /// Backing fields for the visibility flags declared below. All are false after construction
        /// and change only through their property setters, one at a time or all together through
        /// LoadLayoutFormat.
        /// </summary>
        private bool _isTitleVisible;
        private bool _isFormDateVisible;
        private bool _isCutoffDateVisible;
        private bool _isIssueDateVisible;
        private bool _isDeliveryDueDateVisible;
        private bool _isFormNoVisible;
        private bool _isFormNoStartVisible;
        private bool _isFormNoEndVisible;
        private bool _isAbstractVisible;
        private bool _isQuoteSubjectVisible;
        private bool _isQuoteDeliveryDueDateVisible;
        private bool _isQuoteDeliveryPlaceVisible;
        private bool _isQuoteDealProcessVisible;
        private bool _isQuoteExpirationDateVisible;
        private bool _isDeliveryDestinationVisible;
        private bool _isCategoryCodeVisible;
        private bool _isFormDivisionVisible;
        private bool _isOwnCompayCodeVisible;
        private bool _isBusinessNameVisible;
        private bool _isOwnZipVisible;
        private bool _isOwnAddress1Visible;
        private bool _isOwnAddress2Visible;
        private bool _isOwnTelVisible;
        private bool _isOwnFaxVisible;
        private bool _isSalesPersonVisible;
        private bool _isOwnMailAddressVisible;
        private bool _isOwnHomepageVisible;
        private bool _isCustomerCorporateCodeVisible;
        private bool _isCustomerCodeVisible;
        private bool _isCustomerNameVisible;
        private bool _isCustomerZipVisible;
        private bool _isCustomerAddress1Visible;
        private bool _isCustomerAddress2Visible;
        private bool _isCustomerTelVisible;
        private bool _isCustomerTelForYamatoVisible;
        private bool _isCustomerFaxVisible;
        private bool _isCustomerDepartmentVisible;
        private bool _isCustomerPositionVisible;
        private bool _isCustomerContactPersonVisible;
        private bool _isCustomerTitleVisible;
        private bool _isBillingCustomerCodeVisible;
        private bool _isBillingCustomerNameVisible;
        /// <summary>
        /// These seven fields back one flag each for the numbered postal-code formats. They are
        /// separate from _isCustomerZipVisible, and no code here keeps them consistent with it.
        /// </summary>
        private bool _isCustomerZip1Visible;
        private bool _isCustomerZip2Visible;
        private bool _isCustomerZip3Visible;
        private bool _isCustomerZip4Visible;
        private bool _isCustomerZip5Visible;
        private bool _isCustomerZip6Visible;
        private bool _isCustomerZip7Visible;
        /// <summary>
        /// The eight delivery-customer fields form their own group. Their property setters are
        /// called one after another near the end of the order-form section of LoadLayoutFormat.
        /// </summary>
        private bool _isDeliveryCustomerCodeVisible;
        private bool _isDeliveryCustomerZipVisible;
        private bool _isDeliveryCustomerAddress1Visible;
        private bool _isDeliveryCustomerAddress2Visible;
        private bool _isDeliveryCustomerNameVisible;
        private bool _isDeliveryCustomerContactPersonVisible;
        private bool _isDeliveryCustomerTelVisible;
        private bool _isDeliveryCustomerFaxVisible;
        /// <summary>
        /// The eight totals fields, from _isTotalVisible to _isThisTotalVisible. LoadLayoutFormat
        /// assigns them in this same order.
        /// </summary>
        private bool _isTotalVisible;
        private bool _isConsumptionTaxVisible;
        private bool _isTotalWithoutTaxVisible;
        private bool _isPrevTotalVisible;
        private bool _isPaidMoneyVisible;
        private bool _isCarryOverVisible;
        private bool _isThisBuyVisible;
        private bool _isThisTotalVisible;
        /// <summary>
        /// Detail fields. LoadLayoutFormat assigns them after the page-number and tax-rate flags,
        /// even though those are declared further down.
        /// </summary>
        private bool _isDetailFormDateVisible;
        private bool _isDetailFormNoVisible;
        private bool _isProductCodeVisible;
        private bool _isProductNameVisible;
        private bool _isUnitVisible;
        private bool _isQuantityVisible;
        private bool _isEachVisible;
        private bool _isPriceVisible;
        private bool _isDetailSaleMoneyVisible;
        private bool _isDetailPaidMoneyVisible;
        private bool _isDetailTaxClassVisible;
        private bool _isDetailTaxClassSimbolVisible;
        private bool _isDetailNumberOfCaseVisible;
        private bool _isDetailCaseVisible;
        private bool _isDetailModelNumberVisible;
        private bool _isDetailColorVisible;
        private bool _isDetailSizeVisible;
        private bool _isNoteVisible;
        private bool _isDetailSubjectVisible;
        private bool _isDetailTotalWithoutTaxVisible;
        private bool _isDetailConsumptionTaxVisible;
        private bool _isDetailQuotePriceVisible;
        /// <summary>
        /// These three fields are loaded at different points: the page-index label and the
        /// returned-or-discount flag are the last two assignments in LoadLayoutFormat, while the
        /// page-number flag comes right after the totals.
        /// </summary>
        private bool _isPageIndexLabelVisible;
        private bool _isDetailCategoryOnlyReturnedOrDiscountVisible;
        private bool _isPageNumVisible;
        /// <summary>
        /// The eight tax-rate fields: a title, consumption-tax title, total amount and consumption
        /// tax for rate 1 and for rate 2. They are loaded as one run between IsPageNumVisible and
        /// the detail flags.
        /// </summary>
        private bool _isTotalTitleByTax1Visible;
        private bool _isTotalTitleByTax2Visible;
        private bool _isConsumptionTaxTitle1Visible;
        private bool _isConsumptionTaxTitle2Visible;
        private bool _isTotalAmountByTax1Visible;
        private bool _isTotalAmountByTax2Visible;
        private bool _isConsumptionTax1Visible;
        private bool _isConsumptionTax2Visible;

        /// <summary>
        /// WPFコントロール(Size,縮尺等)
        /// </summary>
        private double _scale = 1.0;

        #endregion

        #region Cinch_Field

        /// <summary>
        /// Each event-args object is built once per type from a lambda that names its property, and
        /// every instance reuses it on every raise. If a property is renamed, its lambda here must
        /// name the new member as well.
        /// </summary>
        private static PropertyChangedEventArgs _isLoadingChangeArgs = ObservableHelper.CreateArgs<MainContentViewModel>(x => x.IsLoading);
        private static PropertyChangedEventArgs _modelChangeArgs = ObservableHelper.CreateArgs<MainContentViewModel>(x => x.Model);
        private static PropertyChangedEventArgs _layoutChangeArgs = ObservableHelper.CreateArgs<MainContentViewModel>(x => x.Layout);
        private static PropertyChangedEventArgs _pagesChangeArgs = ObservableHelper.CreateArgs<MainContentViewModel>(x => x.Pages);
        private static PropertyChangedEventArgs _currentPageChangeArgs = ObservableHelper.CreateArgs<MainContentViewModel>(x => x.CurrentPage);
        private static PropertyChangedEventArgs _pageCountChangeArgs = ObservableHelper.CreateArgs<MainContentViewModel>(x => x.PageCount);
        /// <summary>
        /// The Scale args are raised after OnScaleChanged returns. When that method has queued a
        /// clamp, listeners first see the out-of-range value and then receive a second notification
        /// once the queued set runs.
        /// </summary>
        private static PropertyChangedEventArgs _scaleChangeArgs = ObservableHelper.CreateArgs<MainContentViewModel>(x => x.Scale);

        /// <summary>
        /// The visibility args use FormEditViewModel, not MainContentViewModel, as the lambda's
        /// source type. Each lambda therefore names a member that FormEditViewModel has, with the
        /// same name as the property raised here.
        /// </summary>
        private static PropertyChangedEventArgs _isTitleVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTitleVisible);
        private static PropertyChangedEventArgs _isFormDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsFormDateVisible);
        private static PropertyChangedEventArgs _isCutoffDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCutoffDateVisible);
        private static PropertyChangedEventArgs _isIssueDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsIssueDateVisible);
        private static PropertyChangedEventArgs _isDeliveryDueDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryDueDateVisible);
        private static PropertyChangedEventArgs _isFormNoVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsFormNoVisible);
        private static PropertyChangedEventArgs _isFormNoStartVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsFormNoStartVisible);
        private static PropertyChangedEventArgs _isFormNoEndVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsFormNoEndVisible);
        private static PropertyChangedEventArgs _isAbstractVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsAbstractVisible);
        private static PropertyChangedEventArgs _isQuoteSubjectVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuoteSubjectVisible);
        private static PropertyChangedEventArgs _isQuoteDeliveryDueDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuoteDeliveryDueDateVisible);
        private static PropertyChangedEventArgs _isQuoteDeliveryPlaceVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuoteDeliveryPlaceVisible);
        private static PropertyChangedEventArgs _isQuoteDealProcessVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuoteDealProcessVisible);
        private static PropertyChangedEventArgs _isQuoteExpirationDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuoteExpirationDateVisible);
        private static PropertyChangedEventArgs _isDeliveryDestinationVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryDestinationVisible);
        private static PropertyChangedEventArgs _isCategoryCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCategoryCodeVisible);
        private static PropertyChangedEventArgs _isFormDivisionVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsFormDivisionVisible);
        private static PropertyChangedEventArgs _isOwnCompayCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnCompayCodeVisible);
        private static PropertyChangedEventArgs _isBusinessNameVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsBusinessNameVisible);
        private static PropertyChangedEventArgs _isOwnZipVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnZipVisible);
        private static PropertyChangedEventArgs _isOwnAddress1VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnAddress1Visible);
        private static PropertyChangedEventArgs _isOwnAddress2VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnAddress2Visible);
        private static PropertyChangedEventArgs _isOwnTelVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnTelVisible);
        private static PropertyChangedEventArgs _isOwnFaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnFaxVisible);
        private static PropertyChangedEventArgs _isSalesPersonVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsSalesPersonVisible);
        private static PropertyChangedEventArgs _isOwnMailAddressVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnMailAddressVisible);
        private static PropertyChangedEventArgs _isOwnHomepageVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnHomepageVisible);
        private static PropertyChangedEventArgs _isCustomerCorporateCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerCorporateCodeVisible);
        private static PropertyChangedEventArgs _isCustomerCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerCodeVisible);
        private static PropertyChangedEventArgs _isCustomerNameVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerNameVisible);
        private static PropertyChangedEventArgs _isCustomerZipVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZipVisible);
        private static PropertyChangedEventArgs _isCustomerAddress1VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerAddress1Visible);
        private static PropertyChangedEventArgs _isCustomerAddress2VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerAddress2Visible);
        private static PropertyChangedEventArgs _isCustomerTelVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerTelVisible);
        private static PropertyChangedEventArgs _isCustomerTelForYamatoVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerTelForYamatoVisible);
        private static PropertyChangedEventArgs _isCustomerFaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerFaxVisible);
        private static PropertyChangedEventArgs _isCustomerDepartmentVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerDepartmentVisible);
        private static PropertyChangedEventArgs _isCustomerPositionVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerPositionVisible);
        private static PropertyChangedEventArgs _isCustomerContactPersonVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerContactPersonVisible);
        private static PropertyChangedEventArgs _isCustomerTitleVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerTitleVisible);
        private static PropertyChangedEventArgs _isBillingCustomerCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsBillingCustomerCodeVisible);
        private static PropertyChangedEventArgs _isBillingCustomerNameVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsBillingCustomerNameVisible);
        private static PropertyChangedEventArgs _isCustomerZip1VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip1Visible);
        private static PropertyChangedEventArgs _isCustomerZip2VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip2Visible);
        private static PropertyChangedEventArgs _isCustomerZip3VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip3Visible);
        private static PropertyChangedEventArgs _isCustomerZip4VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip4Visible);
        private static PropertyChangedEventArgs _isCustomerZip5VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip5Visible);
        private static PropertyChangedEventArgs _isCustomerZip6VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip6Visible);
        private static PropertyChangedEventArgs _isCustomerZip7VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip7Visible);
        private static PropertyChangedEventArgs _isDeliveryCustomerCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerCodeVisible);
        private static PropertyChangedEventArgs _isDeliveryCustomerZipVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerZipVisible);
        private static PropertyChangedEventArgs _isDeliveryCustomerAddress1VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerAddress1Visible);
        private static PropertyChangedEventArgs _isDeliveryCustomerAddress2VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerAddress2Visible);
        private static PropertyChangedEventArgs _isDeliveryCustomerNameVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerNameVisible);
        private static PropertyChangedEventArgs _isDeliveryCustomerContactPersonVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerContactPersonVisible);
        private static PropertyChangedEventArgs _isDeliveryCustomerTelVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerTelVisible);
        private static PropertyChangedEventArgs _isDeliveryCustomerFaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerFaxVisible);
        private static PropertyChangedEventArgs _isTotalVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalVisible);
        private static PropertyChangedEventArgs _isConsumptionTaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsConsumptionTaxVisible);
        private static PropertyChangedEventArgs _isTotalWithoutTaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalWithoutTaxVisible);
        private static PropertyChangedEventArgs _isPrevTotalVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsPrevTotalVisible);
        private static PropertyChangedEventArgs _isPaidMoneyVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsPaidMoneyVisible);
        private static PropertyChangedEventArgs _isCarryOverVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCarryOverVisible);
        private static PropertyChangedEventArgs _isThisBuyVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsThisBuyVisible);
        private static PropertyChangedEventArgs _isThisTotalVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsThisTotalVisible);
        private static PropertyChangedEventArgs _isDetailFormDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailFormDateVisible);
        private static PropertyChangedEventArgs _isDetailFormNoVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailFormNoVisible);
        private static PropertyChangedEventArgs _isProductCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsProductCodeVisible);
        private static PropertyChangedEventArgs _isProductNameVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsProductNameVisible);
        private static PropertyChangedEventArgs _isUnitVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsUnitVisible);
        private static PropertyChangedEventArgs _isQuantityVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuantityVisible);
        private static PropertyChangedEventArgs _isEachVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsEachVisible);
        private static PropertyChangedEventArgs _isPriceVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsPriceVisible);
        private static PropertyChangedEventArgs _isDetailSaleMoneyVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailSaleMoneyVisible);
        private static PropertyChangedEventArgs _isDetailPaidMoneyVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailPaidMoneyVisible);
        private static PropertyChangedEventArgs _isDetailTaxClassVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailTaxClassVisible);
        private static PropertyChangedEventArgs _isDetailTaxClassSimbolVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailTaxClassSimbolVisible);
        private static PropertyChangedEventArgs _isDetailNumberOfCaseVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailNumberOfCaseVisible);
        private static PropertyChangedEventArgs _isDetailCaseVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailCaseVisible);
        private static PropertyChangedEventArgs _isDetailModelNumberVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailModelNumberVisible);
        private static PropertyChangedEventArgs _isDetailColorVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailColorVisible);
        private static PropertyChangedEventArgs _isDetailSizeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailSizeVisible);
        private static PropertyChangedEventArgs _isNoteVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsNoteVisible);
        private static PropertyChangedEventArgs _isDetailSubjectVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailSubjectVisible);
        private static PropertyChangedEventArgs _isDetailTotalWithoutTaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailTotalWithoutTaxVisible);
        private static PropertyChangedEventArgs _isDetailConsumptionTaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailConsumptionTaxVisible);
        private static PropertyChangedEventArgs _isDetailQuotePriceVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailQuotePriceVisible);

        /// <summary>
        /// Raised by the setters of IsPageIndexLabelVisible,
        /// IsDetailCategoryOnlyReturnedOrDiscountVisible and IsPageNumVisible. These fields use the
        /// "ChangedArgs" suffix, so a search for "ChangeArgs" will not find them.
        /// </summary>
        private static PropertyChangedEventArgs _isPageIndexLabelVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsPageIndexLabelVisible);
        private static PropertyChangedEventArgs _isDetailCategoryOnlyReturnedOrDiscountVisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailCategoryOnlyReturnedOrDiscountVisible);
        private static PropertyChangedEventArgs _isPageNumVisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsPageNumVisible);

        /// <summary>
        /// Args for the eight tax-rate flags. The raise follows the flag's own On...VisibleChanged
        /// hook, as for every other visibility flag.
        /// </summary>
        private static PropertyChangedEventArgs _isTotalTitleByTax1VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalTitleByTax1Visible);
        private static PropertyChangedEventArgs _isTotalTitleByTax2VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalTitleByTax2Visible);
        private static PropertyChangedEventArgs _isConsumptionTaxTitle1VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsConsumptionTaxTitle1Visible);
        private static PropertyChangedEventArgs _isConsumptionTaxTitle2VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsConsumptionTaxTitle2Visible);
        private static PropertyChangedEventArgs _isTotalAmountByTax1VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalAmountByTax1Visible);
        private static PropertyChangedEventArgs _isTotalAmountByTax2VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalAmountByTax2Visible);
        private static PropertyChangedEventArgs _isConsumptionTax1VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsConsumptionTax1Visible);
        private static PropertyChangedEventArgs _isConsumptionTax2VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsConsumptionTax2Visible);

        #endregion

        #region property
        /// <summary>
        /// データ編集中フラグ
        /// </summary>
        public bool IsLoading
        {
            get 
            {
                return _isLoading;
            }
            set 
            { 
                // Equality guard: assigning the current value does nothing, so listeners only hear
                // real transitions between true and false.
                if (_isLoading != value)
                {
                    _isLoading = value;
                    NotifyPropertyChanged(_isLoadingChangeArgs);
                }
            }
        }

        /// <summary>
        /// データモデル
        /// </summary>
        public object Model
        {
            get 
            {
                return _model;
            }
            set 
            { 
                // For object, != compares references, so a different instance with equal contents
                // still counts as a change. The stored value is then replaced by whatever DeepCopy
                // returns.
                if (_model != value)
                {
                    // The field is written before OnModelChanged runs, so an override reads the
                    // new value through Model. Any notifications the hook raises reach listeners
                    // before the Model notification. A null value is also handed to DeepCopy.
                    _model = DeepCopyHelper.DeepCopy(value);
                    OnModelChanged();
                    NotifyPropertyChanged(_modelChangeArgs);
                }
            }
        }

        /// <summary>
        /// レイアウトモデル
        /// </summary>
        public ILayout Layout
        {
            get 
            {
                return _layout;
            }
            set 
            { 
                // The comparison is against the stored DeepCopy result, with reference semantics
                // for the interface type.
                if (_layout != value)
                {
                    // The stored value is in place before OnLayoutChanged runs, and the Layout
                    // notification is raised only after the hook returns. SaveLayoutControls later
                    // writes into this same stored object.
                    _layout = DeepCopyHelper.DeepCopy(value);
                    OnLayoutChanged();
                    NotifyPropertyChanged(_layoutChangeArgs);
                }
            }
        }

        /// <summary>
        /// ページデータリスト
        /// </summary>
        public ObservableCollection<PageViewModel> Pages
        {
            get 
            {
                return _pages;
            }
            set 
            { 
                // Only replacing the whole collection raises this notification. Adding or removing
                // pages in the same ObservableCollection is reported by the collection's own
                // CollectionChanged event.
                if (_pages != value)
                {
                    _pages = value;
                    NotifyPropertyChanged(_pagesChangeArgs);
                }
            }
        }

        /// <summary>
        /// 現在ページデータ
        /// </summary>
        public PageViewModel CurrentPage
        {
            get 
            {
                return _currentPage;
            }
            set 
            { 
                // Changing the page does not recompute Scale. The fit commands read the new page's
                // CanvasWidth and CanvasHeight only when they are run again.
                if (_currentPage != value)
                {
                    _currentPage = value;
                    NotifyPropertyChanged(_currentPageChangeArgs);
                }
            }
        }

        /// <summary>
        /// ページ数
        /// </summary>
        public int PageCount
        {
            get 
            {
                return _pageCount;
            }
            set 
            { 
                // A plain value with an equality guard. Keeping it in step with Pages is the
                // caller's job.
                if (_pageCount != value)
                {
                    _pageCount = value;
                    NotifyPropertyChanged(_pageCountChangeArgs);
                }
            }
        }

        /// <summary>
        /// 縮尺
        /// </summary>
        public double Scale
        {
            get 
            {
                return _scale;
            }
            set 
            { 
                // A value outside 0.1 to 4.0 is stored and announced first, and OnScaleChanged
                // then queues the clamped value. For example, setting 4.1 stores 4.1, raises
                // PropertyChanged, and later sets 4.0.
                if (_scale != value)
                {
                    _scale = value;
                    OnScaleChanged();
                    NotifyPropertyChanged(_scaleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 画面表示フラグ
        /// </summary>
        public virtual bool Close() 
        {
            // The base version returns true unconditionally. Subclasses override Close to decide.
            return true; 
        }

        /// <summary>
        /// コントロールプロパティ取得
        /// </summary>
        /// <returns>コントロールプロパティモデルリスト</returns>
        public IEnumerable<LayoutControlViewModel> GetChildControls()
        {
            // A null Pages ends the sequence with no items instead of throwing, but each page's
            // Controls must be non-null. As an iterator, nothing runs until the result is
            // enumerated, and every enumeration reads Pages afresh.
            if (Pages == null) yield break;
            // Output follows page order, then control order within each page. With two pages
            // holding [A, B] and [C], the result is A, B, C.
            foreach(var p in Pages)
            {
                foreach (var c in p.Controls)
                {
                    yield return c;
                }
            }
        }

        /// <summary>
        /// コントロールプロパティ取得(TableCell,LeftAlignPanelの子要素含)
        /// </summary>
        /// <returns>コントロールプロパティモデルリスト</returns>
        public IEnumerable<LayoutControlViewModel> GetControlsAllWithRecursive()
        {
            // controls is a lazy query, not a snapshot. Every loop below enumerates
            // GetChildControls again, so Pages is walked once per loop, and a change to Pages
            // between loops shows up in the later ones.
            var controls = GetChildControls();

            // Top-level controls come first. For one page holding Label, Panel (with A, B) and
            // Table (header input X, shown footer input Y, item input Z), the full output is
            // Label, Panel, Table, A, B, X, Y, Z.
            foreach (var c in controls)
            {
                yield return c;
            }

            // Only one level of LeftAlignPanel children is added. A panel inside a panel, or a
            // table inside a panel, is not searched further, because only top-level controls feed
            // this query and the table queries.
            foreach(var c in controls.OfType<LeftAlignPanelViewModel>().SelectMany(l => l.Controls, (l, c) => c))
            {
                yield return c;
            }

            // tables is lazy too, so the header, footer and item-row loops each re-run it. A cell
            // contributes only when its InputControl is non-null; cells without one are skipped
            // rather than yielded as null.
            var tables = controls.OfType<TableViewModel>();
            // Header cells of every table come first. All header inputs of the first table precede
            // those of the second, because SelectMany keeps table order.
            foreach (var c in tables.SelectMany(t => t.TableHeaderRow.TableCells, (t, c) => new { t, c }).Where(a => a.c.InputControl != null).Select(a => a.c.InputControl as LayoutControlViewModel))
            {
                yield return c;
            }
            // Footer cells are included only when the table has a footer row and its
            // TableLayout.IsShowFooter is true. GetTableContents does not check IsShowFooter, so
            // the two methods can disagree about footer cells.
            foreach (var c in tables.Where(t => t.TableFooterRow != null && t.TableLayout.IsShowFooter).SelectMany(t => t.TableFooterRow.TableCells, (t, c) => new { t, c }).Where(a => a.c.InputControl != null).Select(a => a.c.InputControl as LayoutControlViewModel))
            {
                yield return c;
            }
            // Item-row layout cells come last. They describe one template row, not one entry per
            // data row, so a table with three item inputs adds exactly three controls.
            foreach (var c in tables.SelectMany(t => t.TableItemRowLayout.TableCells, (t, c) => new { t, c }).Where(a => a.c.InputControl != null).Select(a => a.c.InputControl as LayoutControlViewModel))
            {
                yield return c;
            }
        }

        /// <summary>
        /// テーブル情報取得
        /// </summary>
        /// <returns>テーブル情報リスト</returns>
        public IEnumerable<TableContentViewModel> GetTableContents()
        {
            // Each table yields its row objects and then that row's cells, in the order header,
            // footer, item row. The footer row and its cells are read only where TableFooterRow
            // is not null.
            var tables = GetChildControls().OfType<TableViewModel>();

            // Output is grouped by kind across all tables, not table by table. With tables A and
            // B, the order is: A's and B's header rows, then all header cells, then the footer
            // rows, then the footer cells, then the item rows, then the item cells. Rows and cells
            // are both returned as TableContentViewModel.
            foreach (var c in tables)
            {
                yield return c.TableHeaderRow;
            }
            // Header cells are taken whether or not they have an InputControl, unlike
            // GetControlsAllWithRecursive, which keeps only cells with a non-null InputControl.
            foreach(var c in tables.SelectMany(t => t.TableHeaderRow.TableCells, (t, c) => c))
            {
                yield return c;
            }
            // Footer rows are yielded for every table whose TableFooterRow is non-null, regardless
            // of IsShowFooter.
            foreach (var c in tables.Where(t => t.TableFooterRow != null))
            {
                yield return c.TableFooterRow;
            }
            // The same non-null check guards this loop, so a table without a footer row adds
            // neither a row nor any cells to this group.
            foreach (var c in tables.Where(t => t.TableFooterRow != null).SelectMany(t => t.TableFooterRow.TableCells, (t, c) => c))
            {
                yield return c;
            }
            // Item row layouts of all tables are yielded before any item cell, matching the
            // grouping of the header and footer parts.
            foreach (var c in tables)
            {
                yield return c.TableItemRowLayout;
            }
            foreach (var c in tables.SelectMany(t => t.TableItemRowLayout.TableCells, (t, c) => c))
            {
                yield return c;
            }
        }

        /// <summary>
        /// 印刷単位切り替わり
        /// </summary>
        public virtual void OnIsSerialPrintChanged()
        {
        }

        #endregion

        #region コンストラクタ
        public MainContentViewModel()
        {
            // Commands are created during construction, so they are non-null by the time a view
            // binds to them. Nothing else is set up here.
            InitializeCommandFunction();
        }

        #endregion

        #region メソッド
        /// <summary>
        /// 子ViewModelの初期化
        /// </summary>
        /// <param name="child">子ViewModel</param>
        protected override void InitializeChild(FormEditChildViewModel child)
        {
            // base.InitializeChild runs first, so whatever it sets up is in place before the
            // parent link is assigned.
            base.InitializeChild(child);

            // Only FormChildViewModel instances get ParentContent here. Any other child gets just
            // the base initialization.
            if (child is FormChildViewModel formChild)
            {
                formChild.ParentContent = this;
            }
        }
        /// <summary>
        /// モデル変更後処理
        /// </summary>
        protected virtual void OnModelChanged()
        {
        }

        /// <summary>
        /// レイアウト変更後処理
        /// </summary>
        protected virtual void OnLayoutChanged()
        {
        }


        /// <summary>
        /// ページ作成
        /// </summary>
        /// <param name="formType">帳票種類</param>
        /// <returns>ページモデル</returns>
        protected PageViewModel CreatePage(FormType formType)
        {
            PageViewModel page = null;
            // Ten form types share the section-based page and Total alone uses the tile page. Any
            // other FormType value throws NotSupportedException before a page is created or
            // initialized.
            switch (formType)
            {
                case FormType.Quote:
                case FormType.TotalQuote:
                case FormType.OrderAcknowledgment:
                case FormType.Order:
                case FormType.Waybill:
                case FormType.SalesTicket:
                case FormType.Delivery:
                case FormType.Invoice:
                case FormType.Detailed:
                case FormType.Reciept:
                    // The ten case labels above fall through to this one assignment, so adding a
                    // FormType that should use sections means adding a label here.
                    page = new FormSectionsViewModel();
                    break;
                case FormType.Total:
                    // FormType.Total is the only value that produces a TilesViewModel. This pairs
                    // with the TileLayout branch of SaveLayoutControls.
                    page = new TilesViewModel();
                    break;
                default:
                    throw new NotSupportedException();
            }

            // InitializeChild runs before the explicit ParentContent assignment. For a page that
            // is also a FormChildViewModel, the override has already set it, and the next line
            // assigns the same value again.
            InitializeChild(page);
            page.ParentContent = this;

            // The page is returned without being added to Pages or made CurrentPage. The caller
            // has to do both for the page to be seen by the enumeration methods or by
            // SaveLayoutControls.
            return page;
        }

        /// <summary>
        /// コントロールのモデルを保存（FormSection, Tileのモデルからレイアウトのコントロールに保存）
        /// </summary>
        protected void SaveLayoutControls()
        {
            // For a tile layout, the controls come from CurrentPage only, which must be non-null.
            // The layout's list is cleared first, so afterwards it holds exactly the current
            // page's models, in page order.
            if (Layout is TileLayout tileLayout)
            {
                tileLayout.Controls.Clear();
                foreach (var item in CurrentPage.Controls )
                {
                    // Save runs before Model is read, so the object added to the layout is
                    // whatever Save leaves in item.Model.
                    item.Save();
                    tileLayout.Controls.Add(item.Model);
                }
            }
            
            // This check is independent of the tile branch rather than an else-if, so each branch
            // is decided only by the runtime type of Layout.
            if (Layout is SectionLayout sectionLayout)
            {
                // The first page's list is rebuilt from Pages[0], so Pages must hold at least one
                // page.
                sectionLayout.FirstPage.Controls.Clear();
                foreach (var item in Pages[0].Controls)
                {
                    item.Save();
                    sectionLayout.FirstPage.Controls.Add(item.Model);
                }
                // The rest page is cleared even when it is disabled, so a disabled rest page is
                // saved with no controls.
                sectionLayout.RestPage.Controls.Clear();
                // Pages[1] is read only when RestPage.IsEnable is true, and then Pages must hold
                // at least two pages. With IsEnable false, Pages may hold just one.
                if (sectionLayout.RestPage.IsEnable)
                {
                    foreach (var item in Pages[1].Controls)
                    {
                        item.Save();
                        sectionLayout.RestPage.Controls.Add(item.Model);
                    }
                }
            }
        }


        #endregion

        #region Private_Method

        /// <summary>
        /// 縮尺変更時処理
        /// </summary>
        protected virtual void OnScaleChanged()
        {
            // The correction is queued with BeginInvoke instead of being assigned directly, so it
            // runs after the current setter has finished and raised its PropertyChanged. When it
            // runs, the setter calls this method again with an in-range value and nothing more is
            // queued. Application.Current must be non-null. Two out-of-range sets before the
            // dispatcher runs queue two corrections; the second finds Scale already clamped and
            // stops at the equality guard.
            Action<double> action = (s) =>
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => Scale = s));
            };

            // The bound is exclusive, so exactly 4.0 queues nothing. Example: ZoomIn at 4.0
            // computes (40 + 1) / 10 = 4.1, which is stored, announced, and then corrected back to
            // 4.0.
            if (Scale > MAX_SCALE)
            {
                action(MAX_SCALE);
            }
            // The bound is exclusive, so exactly 0.1 queues nothing. Example: ZoomOut at 0.1
            // computes (1 - 1) / 10 = 0, which is stored briefly, and then 0.1 is queued.
            if (Scale < MIN_SCALE)
            {
                action(MIN_SCALE);
            }
        }

        #endregion

        #region Cinch_Property_Field

        /// <summary>
        /// サイズ
        /// </summary>
        protected Size? ControlSize { get; private set; }

        /// <summary>
        /// ロードコマンド
        /// </summary>
        public ICommand LoadedCommand { get; private set; }

        /// <summary>
        /// サイズ変更コマンド
        /// </summary>
        public ICommand SizeChangedCommand { get; private set; }

        /// <summary>
        /// ページに合わせるコマンド
        /// </summary>
        public ICommand FitToPageCommand { get; private set; }

        /// <summary>
        /// 用紙に合わせるコマンド
        /// </summary>
        public ICommand FitToHeightCommand { get; private set; }

        /// <summary>
        /// 用紙幅に合わせるコマンド
        /// </summary>
        public ICommand FitToWidthCommand { get; private set; }

        /// <summary>
        /// ズームインコマンド
        /// </summary>
        public ICommand ZoomInCommand { get; private set; }

        /// <summary>
        /// ズームアウトコマンド
        /// </summary>
        public ICommand ZoomOutCommand { get; protected set; }

        #endregion


        #region Cinch_PrivateMethod

        /// <summary>
        /// 関数とコマンドの関連付け
        /// </summary>
        private void InitializeCommandFunction()
        {
            // Each command wraps one private handler. The Loaded and SizeChanged commands take
            // EventToCommandArgs carrying the view's event; the fit and zoom commands ignore their
            // parameter.
            LoadedCommand = new SimpleCommand<object, EventToCommandArgs>(this.OnLoaded);
            SizeChangedCommand = new SimpleCommand<object, EventToCommandArgs>(this.OnSizeChanged);
            FitToPageCommand = new SimpleCommand<object, object>(this.FitToPage);
            FitToHeightCommand = new SimpleCommand<object, object>(this.FitToHeight);
            FitToWidthCommand = new SimpleCommand<object, object>(this.FitToWidth);
            ZoomInCommand = new SimpleCommand<object, object>(this.ZoomIn);
            // ZoomOutCommand has a protected setter, so a subclass may replace it after
            // construction. The other commands are assigned only here.
            ZoomOutCommand = new SimpleCommand<object, object>(this.ZoomOut);
        }

        /// <summary>
        /// サイズ変更操作
        /// </summary>
        private void OnSizeChanged(EventToCommandArgs args)
        {
            // A null args or a null EventArgs leaves ControlSize as it was.
            if (args == null)
            {
                return;
            }
            if (args.EventArgs == null)
            {
                return;
            }
            // EventArgs is expected to be a SizeChangedEventArgs. The as-cast gives null for any
            // other type, and its result is not null-checked.
            SizeChangedEventArgs eventArg = args.EventArgs as SizeChangedEventArgs;
            // The new size replaces ControlSize so the next fit command uses it. Scale itself is
            // not recomputed on resize.
            ControlSize = eventArg.NewSize;
        }

        /// <summary>
        /// ロード操作
        /// </summary>
        private void OnLoaded(EventToCommandArgs args)
        {
            // Same guards as OnSizeChanged: with no args or no EventArgs, ControlSize stays null
            // and the fit commands remain no-ops.
            if (args == null)
            {
                return;
            }
            if (args.EventArgs == null)
            {
                return;
            }
            // Source is expected to be a FrameworkElement. Its ActualWidth and ActualHeight at
            // load time give ControlSize a value before any SizeChanged arrives.
            RoutedEventArgs eventArg = args.EventArgs as RoutedEventArgs;
            var source = eventArg.Source as FrameworkElement;
            ControlSize = new Size(source.ActualWidth, source.ActualHeight);
        }

        /// <summary>
        /// ページに合わせる操作
        /// </summary>
        private void FitToPage(object args)
        {
            // Both guards make the command a no-op until the view has reported a size and a
            // current page exists.
            if (ControlSize.HasValue == false)
            {
                return;
            }
            if (CurrentPage == null)
            {
                return;
            }
            // ADJUSTMENT (6) is taken off both dimensions first. Below, the system scrollbar size
            // for each axis is also taken off, so the fitted page leaves room for a scrollbar on
            // either side.
            var height = ControlSize.Value.Height - ADJUSTMENT;
            var width = ControlSize.Value.Width - ADJUSTMENT;
            // Example, with a 1006 x 806 control, an 800 x 1100 canvas and a system scrollbar size
            // of 17: height 800 gives (800 - 17) / 1100 = 0.712, and width 1000 gives (1000 - 17)
            // / 800 = 1.229.
            var heightFit = (height - SystemParameters.HorizontalScrollBarHeight) / CurrentPage.CanvasHeight;
            var widthFit = (width - SystemParameters.VerticalScrollBarWidth) / CurrentPage.CanvasWidth;
            // Takes the smaller ratio so both dimensions fit; in the example above, Scale becomes
            // 0.712. A zero canvas dimension gives an infinite ratio, which can only win the
            // comparison if the other ratio is also infinite; it then lies outside the range and
            // OnScaleChanged queues a clamp.
            Scale = heightFit > widthFit ? widthFit : heightFit;
        }

        /// <summary>
        /// 用紙に合わせる操作
        /// </summary>
        private void FitToHeight(object args)
        {
            if (ControlSize.HasValue == false)
            {
                return;
            }
            if (CurrentPage == null)
            {
                return;
            }
            // Uses only the height: with the same numbers, (806 - 6 - 17) / 1100 = 0.712. The page
            // width may then need horizontal scrolling.
            var height = (ControlSize.Value.Height - ADJUSTMENT - SystemParameters.HorizontalScrollBarHeight) / CurrentPage.CanvasHeight;
            Scale = height;
        }

        /// <summary>
        /// 用紙幅に合わせる操作
        /// </summary>
        private void FitToWidth(object args)
        {
            if (ControlSize.HasValue == false)
            {
                return;
            }
            if (CurrentPage == null)
            {
                return;
            }
            // Uses only the width: with the same numbers, (1006 - 6 - 17) / 800 = 1.229. The page
            // height may then need vertical scrolling.
            var width = (ControlSize.Value.Width - ADJUSTMENT - SystemParameters.VerticalScrollBarWidth) / CurrentPage.CanvasWidth;
            Scale = width;
        }

        /// <summary>
        /// ズームイン操作
        /// </summary>
        private void ZoomIn(object args)
        {
            // Snaps up to the next tenth. 1.23 gives floor(12.3) = 12, plus 1, so 1.3. An exact
            // 1.2 gives 1.3. A fitted 0.712 gives floor(7.12) = 7, so 0.8. Results above 4.0 are
            // clamped afterwards.
            Scale = (Math.Floor(Scale * 10) + 1) / 10;
        }

        /// <summary>
        /// ズームアウト操作
        /// </summary>
        private void ZoomOut(object args)
        {
            // Snaps down to the previous tenth. 1.23 gives ceil(12.3) = 13, minus 1, so 1.2. An
            // exact 1.2 gives 1.1. A fitted 0.712 gives 0.7. From 0.1 the result is 0, which
            // OnScaleChanged clamps back to 0.1.
            Scale = (Math.Ceiling(Scale * 10) - 1) / 10;
        }

        #endregion

        /// <summary>
        /// 【全体】帳票題名表示
        /// </summary>
        public bool IsTitleVisible {
            get
            {
                return _isTitleVisible;
            }
            set
            { 
                // Unlike IsLoading or Scale, there is no equality guard. Every assignment,
                // including one with the current value, stores it, runs OnIsTitleVisibleChanged
                // and raises PropertyChanged, in that order, so the hook already sees the new
                // value. LoadLayoutFormat sets this first, from layout.Format.ShowTitle.
                _isTitleVisible = value;
                OnIsTitleVisibleChanged();
                NotifyPropertyChanged(_isTitleVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【全体】帳票日付表示
        /// </summary>
        public bool IsFormDateVisible {
            get
            {
                return _isFormDateVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowFormDate, second after IsTitleVisible. Its hook
                // therefore runs with the title flag already reloaded and every later flag still
                // at its old value.
                _isFormDateVisible = value;
                OnIsFormDateVisibleChanged();
                NotifyPropertyChanged(_isFormDateVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【全体】締日表示
        /// </summary>
        public bool IsCutoffDateVisible {
            get
            {
                return _isCutoffDateVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCutoffDate. During LoadLayoutFormat its hook sees
                // only the title and form-date flags already updated.
                _isCutoffDateVisible = value;
                OnIsCutoffDateVisibleChanged();
                NotifyPropertyChanged(_isCutoffDateVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【全体】作成日表示
        /// </summary>
        public bool IsIssueDateVisible {
            get
            {
                return _isIssueDateVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowIssueDate. Since the setter never compares,
                // reloading an unchanged layout still fires this hook and a notification.
                _isIssueDateVisible = value;
                OnIsIssueDateVisibleChanged();
                NotifyPropertyChanged(_isIssueDateVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【全体】期限（有効期限／納品予定日）表示
        /// </summary>
        public bool IsDeliveryDueDateVisible {
            get
            {
                return _isDeliveryDueDateVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDeliveryDueDate. It is independent of
                // IsQuoteDeliveryDueDateVisible, which has its own field, hook and Format member.
                _isDeliveryDueDateVisible = value;
                OnIsDeliveryDueDateVisibleChanged();
                NotifyPropertyChanged(_isDeliveryDueDateVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【全体】番号（No.）表示
        /// </summary>
        public bool IsFormNoVisible {
            get
            {
                return _isFormNoVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowFormNo. Nothing here ties it to the start and end
                // number flags that follow; each of the three is set and notified on its own.
                _isFormNoVisible = value;
                OnIsFormNoVisibleChanged();
                NotifyPropertyChanged(_isFormNoVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【全体】番号（No.）（自）表示
        /// </summary>
        public bool IsFormNoStartVisible {
            get
            {
                return _isFormNoStartVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowFormNoStart, immediately after IsFormNoVisible.
                _isFormNoStartVisible = value;
                OnIsFormNoStartVisibleChanged();
                NotifyPropertyChanged(_isFormNoStartVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【全体】番号（No.）（至）表示
        /// </summary>
        public bool IsFormNoEndVisible {
            get
            {
                return _isFormNoEndVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowFormNoEnd. When its hook runs during
                // LoadLayoutFormat, IsFormNoVisible and IsFormNoStartVisible already hold the new
                // layout's values.
                _isFormNoEndVisible = value;
                OnIsFormNoEndVisibleChanged();
                NotifyPropertyChanged(_isFormNoEndVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【全体】摘要表示
        /// </summary>
        public bool IsAbstractVisible {
            get
            {
                return _isAbstractVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowAbstract. It is separate from
                // IsDetailSubjectVisible, which is loaded much later from ShowDetailSubject.
                _isAbstractVisible = value;
                OnIsAbstractVisibleChanged();
                NotifyPropertyChanged(_isAbstractVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【全体・見積】見積番号表示
        /// </summary>
        public bool IsQuoteSubjectVisible {
            get
            {
                return _isQuoteSubjectVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowQuoteSubject. It is the first of six quote-related
                // flags loaded in a row, ending with IsDeliveryDestinationVisible.
                _isQuoteSubjectVisible = value;
                OnIsQuoteSubjectVisibleChanged();
                NotifyPropertyChanged(_isQuoteSubjectVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【見積】発送日表示
        /// </summary>
        public bool IsQuoteDeliveryDueDateVisible {
            get
            {
                return _isQuoteDeliveryDueDateVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowQuoteDeliveryDueDate. Changing
                // IsDeliveryDueDateVisible does not affect it.
                _isQuoteDeliveryDueDateVisible = value;
                OnIsQuoteDeliveryDueDateVisibleChanged();
                NotifyPropertyChanged(_isQuoteDeliveryDueDateVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【見積】渡し場所表示
        /// </summary>
        public bool IsQuoteDeliveryPlaceVisible {
            get
            {
                return _isQuoteDeliveryPlaceVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowQuoteDeliveryPlace. Setting it directly does not
                // write back to any layout's Format, because nothing in this class copies flags
                // back.
                _isQuoteDeliveryPlaceVisible = value;
                OnIsQuoteDeliveryPlaceVisibleChanged();
                NotifyPropertyChanged(_isQuoteDeliveryPlaceVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【見積】取引方法表示
        /// </summary>
        public bool IsQuoteDealProcessVisible {
            get
            {
                return _isQuoteDealProcessVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowQuoteDealProcess. The hook runs synchronously
                // inside the setter, so an exception from it skips the PropertyChanged raise that
                // follows.
                _isQuoteDealProcessVisible = value;
                OnIsQuoteDealProcessVisibleChanged();
                NotifyPropertyChanged(_isQuoteDealProcessVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【見積】有効期限表示
        /// </summary>
        public bool IsQuoteExpirationDateVisible {
            get
            {
                return _isQuoteExpirationDateVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowQuoteExpirationDate. It is kept apart from
                // IsDeliveryDueDateVisible even though both concern a deadline.
                _isQuoteExpirationDateVisible = value;
                OnIsQuoteExpirationDateVisibleChanged();
                NotifyPropertyChanged(_isQuoteExpirationDateVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【見積】納品先表示
        /// </summary>
        public bool IsDeliveryDestinationVisible {
            get
            {
                return _isDeliveryDestinationVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDeliveryDestination, the last of the quote run.
                // The delivery-customer flags are a separate group loaded later.
                _isDeliveryDestinationVisible = value;
                OnIsDeliveryDestinationVisibleChanged();
                NotifyPropertyChanged(_isDeliveryDestinationVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】個別分類コード表示
        /// </summary>
        public bool IsCategoryCodeVisible {
            get
            {
                return _isCategoryCodeVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCategoryCode. It starts the long run of order-form
                // flags that LoadLayoutFormat assigns through IsDeliveryCustomerFaxVisible.
                _isCategoryCodeVisible = value;
                OnIsCategoryCodeVisibleChanged();
                NotifyPropertyChanged(_isCategoryCodeVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】伝種表示
        /// </summary>
        public bool IsFormDivisionVisible {
            get
            {
                return _isFormDivisionVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowFormDivision. Like every flag here, it stays false
                // after construction until it is assigned.
                _isFormDivisionVisible = value;
                OnIsFormDivisionVisibleChanged();
                NotifyPropertyChanged(_isFormDivisionVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】自社会社コード表示
        /// </summary>
        public bool IsOwnCompayCodeVisible {
            get
            {
                return _isOwnCompayCodeVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowOwnCompayCode. The property, field, hook, change
                // args and Format member all share this spelling, so a rename must change them
                // together.
                _isOwnCompayCodeVisible = value;
                OnIsOwnCompayCodeVisibleChanged();
                NotifyPropertyChanged(_isOwnCompayCodeVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】（商号）表示
        /// </summary>
        public bool IsBusinessNameVisible {
            get
            {
                return _isBusinessNameVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowBusinessName, between the own company code and the
                // own postal code.
                _isBusinessNameVisible = value;
                OnIsBusinessNameVisibleChanged();
                NotifyPropertyChanged(_isBusinessNameVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】自社（郵便番号）表示
        /// </summary>
        public bool IsOwnZipVisible {
            get
            {
                return _isOwnZipVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowOwnZip. The own-company side has only this single
                // postal-code flag, while the customer side also has seven numbered format flags.
                _isOwnZipVisible = value;
                OnIsOwnZipVisibleChanged();
                NotifyPropertyChanged(_isOwnZipVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】自社（住所1）表示
        /// </summary>
        public bool IsOwnAddress1Visible {
            get
            {
                return _isOwnAddress1Visible;
            }
            set
            { 
                _isOwnAddress1Visible = value;
                OnIsOwnAddress1VisibleChanged();
                NotifyPropertyChanged(_isOwnAddress1VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】自社（住所2）表示
        /// </summary>
        public bool IsOwnAddress2Visible {
            get
            {
                return _isOwnAddress2Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowOwnAddress2. Nothing turns it off when
                // IsOwnAddress1Visible is false.
                _isOwnAddress2Visible = value;
                OnIsOwnAddress2VisibleChanged();
                NotifyPropertyChanged(_isOwnAddress2VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】自社電話番号表示
        /// </summary>
        public bool IsOwnTelVisible {
            get
            {
                return _isOwnTelVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowOwnTel. It raises the static
                // _isOwnTelVisibleChangeArgs, which every instance shares.
                _isOwnTelVisible = value;
                OnIsOwnTelVisibleChanged();
                NotifyPropertyChanged(_isOwnTelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】自社FAX番号表示
        /// </summary>
        public bool IsOwnFaxVisible {
            get
            {
                return _isOwnFaxVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowOwnFax, right after IsOwnTelVisible.
                _isOwnFaxVisible = value;
                OnIsOwnFaxVisibleChanged();
                NotifyPropertyChanged(_isOwnFaxVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】担当表示
        /// </summary>
        public bool IsSalesPersonVisible {
            get
            {
                return _isSalesPersonVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowSalesPerson. It sits among the own-company flags
                // in both declaration order and load order.
                _isSalesPersonVisible = value;
                OnIsSalesPersonVisibleChanged();
                NotifyPropertyChanged(_isSalesPersonVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】自社メールアドレス表示
        /// </summary>
        public bool IsOwnMailAddressVisible {
            get
            {
                return _isOwnMailAddressVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowOwnMailAddress. Its hook runs before
                // PropertyChanged, as for every flag.
                _isOwnMailAddressVisible = value;
                OnIsOwnMailAddressVisibleChanged();
                NotifyPropertyChanged(_isOwnMailAddressVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】自社ホームページ表示
        /// </summary>
        public bool IsOwnHomepageVisible {
            get
            {
                return _isOwnHomepageVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowOwnHomepage, the last own-company flag before the
                // customer flags.
                _isOwnHomepageVisible = value;
                OnIsOwnHomepageVisibleChanged();
                NotifyPropertyChanged(_isOwnHomepageVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先会社コード表示
        /// </summary>
        public bool IsCustomerCorporateCodeVisible {
            get
            {
                return _isCustomerCorporateCodeVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerCorporateCode. It is separate from
                // IsCustomerCodeVisible, which is loaded next.
                _isCustomerCorporateCodeVisible = value;
                OnIsCustomerCorporateCodeVisibleChanged();
                NotifyPropertyChanged(_isCustomerCorporateCodeVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（コード）表示
        /// </summary>
        public bool IsCustomerCodeVisible {
            get
            {
                return _isCustomerCodeVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerCode.
                _isCustomerCodeVisible = value;
                OnIsCustomerCodeVisibleChanged();
                NotifyPropertyChanged(_isCustomerCodeVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（名称）表示
        /// </summary>
        public bool IsCustomerNameVisible {
            get
            {
                return _isCustomerNameVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerName, right after the customer code.
                _isCustomerNameVisible = value;
                OnIsCustomerNameVisibleChanged();
                NotifyPropertyChanged(_isCustomerNameVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（郵便番号）表示（書式1-7とテキスト）
        /// </summary>
        public bool IsCustomerZipVisible {
            get
            {
                return _isCustomerZipVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerZip. This flag and the seven numbered
                // postal-code flags come from separate Format members, and no code here keeps them
                // consistent.
                _isCustomerZipVisible = value;
                OnIsCustomerZipVisibleChanged();
                NotifyPropertyChanged(_isCustomerZipVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（住所1）表示
        /// </summary>
        public bool IsCustomerAddress1Visible {
            get
            {
                return _isCustomerAddress1Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerAddress1.
                _isCustomerAddress1Visible = value;
                OnIsCustomerAddress1VisibleChanged();
                NotifyPropertyChanged(_isCustomerAddress1VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（住所2）表示
        /// </summary>
        public bool IsCustomerAddress2Visible {
            get
            {
                return _isCustomerAddress2Visible;
            }
            set
            { 
                _isCustomerAddress2Visible = value;
                OnIsCustomerAddress2VisibleChanged();
                NotifyPropertyChanged(_isCustomerAddress2VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（電話番号）表示
        /// </summary>
        public bool IsCustomerTelVisible {
            get
            {
                return _isCustomerTelVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerTel. The telephone flag loaded right after
                // it has its own Format member and is not derived from this one.
                _isCustomerTelVisible = value;
                OnIsCustomerTelVisibleChanged();
                NotifyPropertyChanged(_isCustomerTelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（Tel_ヤマト）表示
        /// </summary>
        public bool IsCustomerTelForYamatoVisible {
            get
            {
                return _isCustomerTelForYamatoVisible;
            }
            set
            { 
                // Loaded from its own Format member, immediately after IsCustomerTelVisible. The
                // two telephone flags are independent.
                _isCustomerTelForYamatoVisible = value;
                OnIsCustomerTelForYamatoVisibleChanged();
                NotifyPropertyChanged(_isCustomerTelForYamatoVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（FAX番号）表示
        /// </summary>
        public bool IsCustomerFaxVisible {
            get
            {
                return _isCustomerFaxVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerFax.
                _isCustomerFaxVisible = value;
                OnIsCustomerFaxVisibleChanged();
                NotifyPropertyChanged(_isCustomerFaxVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（部署名）表示
        /// </summary>
        public bool IsCustomerDepartmentVisible {
            get
            {
                return _isCustomerDepartmentVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerDepartment.
                _isCustomerDepartmentVisible = value;
                OnIsCustomerDepartmentVisibleChanged();
                NotifyPropertyChanged(_isCustomerDepartmentVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（役職名）表示
        /// </summary>
        public bool IsCustomerPositionVisible {
            get
            {
                return _isCustomerPositionVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerPosition, after the department flag.
                _isCustomerPositionVisible = value;
                OnIsCustomerPositionVisibleChanged();
                NotifyPropertyChanged(_isCustomerPositionVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（氏名）表示
        /// </summary>
        public bool IsCustomerContactPersonVisible {
            get
            {
                return _isCustomerContactPersonVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerContactPerson.
                _isCustomerContactPersonVisible = value;
                OnIsCustomerContactPersonVisibleChanged();
                NotifyPropertyChanged(_isCustomerContactPersonVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】相手先（敬称）表示
        /// </summary>
        public bool IsCustomerTitleVisible {
            get
            {
                return _isCustomerTitleVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerTitle, the last of the customer contact
                // flags.
                _isCustomerTitleVisible = value;
                OnIsCustomerTitleVisibleChanged();
                NotifyPropertyChanged(_isCustomerTitleVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】請求先（コード）表示
        /// </summary>
        public bool IsBillingCustomerCodeVisible {
            get
            {
                return _isBillingCustomerCodeVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowBillingCustomerCode. The billing-customer flags
                // are separate from the customer ones above.
                _isBillingCustomerCodeVisible = value;
                OnIsBillingCustomerCodeVisibleChanged();
                NotifyPropertyChanged(_isBillingCustomerCodeVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】請求先（名称）表示
        /// </summary>
        public bool IsBillingCustomerNameVisible {
            get
            {
                return _isBillingCustomerNameVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowBillingCustomerName.
                _isBillingCustomerNameVisible = value;
                OnIsBillingCustomerNameVisibleChanged();
                NotifyPropertyChanged(_isBillingCustomerNameVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式１）表示
        /// </summary>
        public bool IsCustomerZip1Visible {
            get
            {
                return _isCustomerZip1Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerZip1. The seven numbered flags are loaded
                // one after another, so their hooks run in numeric order.
                _isCustomerZip1Visible = value;
                OnIsCustomerZip1VisibleChanged();
                NotifyPropertyChanged(_isCustomerZip1VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式２）表示
        /// </summary>
        public bool IsCustomerZip2Visible {
            get
            {
                return _isCustomerZip2Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerZip2.
                _isCustomerZip2Visible = value;
                OnIsCustomerZip2VisibleChanged();
                NotifyPropertyChanged(_isCustomerZip2VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式３）表示
        /// </summary>
        public bool IsCustomerZip3Visible {
            get
            {
                return _isCustomerZip3Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerZip3.
                _isCustomerZip3Visible = value;
                OnIsCustomerZip3VisibleChanged();
                NotifyPropertyChanged(_isCustomerZip3VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式４）表示
        /// </summary>
        public bool IsCustomerZip4Visible {
            get
            {
                return _isCustomerZip4Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerZip4.
                _isCustomerZip4Visible = value;
                OnIsCustomerZip4VisibleChanged();
                NotifyPropertyChanged(_isCustomerZip4VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式５）表示
        /// </summary>
        public bool IsCustomerZip5Visible {
            get
            {
                return _isCustomerZip5Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerZip5.
                _isCustomerZip5Visible = value;
                OnIsCustomerZip5VisibleChanged();
                NotifyPropertyChanged(_isCustomerZip5VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式６）表示
        /// </summary>
        public bool IsCustomerZip6Visible {
            get
            {
                return _isCustomerZip6Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerZip6.
                _isCustomerZip6Visible = value;
                OnIsCustomerZip6VisibleChanged();
                NotifyPropertyChanged(_isCustomerZip6VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式７）表示
        /// </summary>
        public bool IsCustomerZip7Visible {
            get
            {
                return _isCustomerZip7Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCustomerZip7, the last numbered format. Nothing
                // here enforces that at most one of the seven is true.
                _isCustomerZip7Visible = value;
                OnIsCustomerZip7VisibleChanged();
                NotifyPropertyChanged(_isCustomerZip7VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（コード）表示
        /// </summary>
        public bool IsDeliveryCustomerCodeVisible {
            get
            {
                return _isDeliveryCustomerCodeVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDeliveryCustomerCode, the first of eight
                // delivery-customer flags loaded in a row.
                _isDeliveryCustomerCodeVisible = value;
                OnIsDeliveryCustomerCodeVisibleChanged();
                NotifyPropertyChanged(_isDeliveryCustomerCodeVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（郵便番号）表示（書式1-7とテキスト）
        /// </summary>
        public bool IsDeliveryCustomerZipVisible {
            get
            {
                return _isDeliveryCustomerZipVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDeliveryCustomerZip. The delivery side has only
                // this single postal-code flag, with no numbered format flags.
                _isDeliveryCustomerZipVisible = value;
                OnIsDeliveryCustomerZipVisibleChanged();
                NotifyPropertyChanged(_isDeliveryCustomerZipVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（住所1）表示
        /// </summary>
        public bool IsDeliveryCustomerAddress1Visible {
            get
            {
                return _isDeliveryCustomerAddress1Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDeliveryCustomerAddress1.
                _isDeliveryCustomerAddress1Visible = value;
                OnIsDeliveryCustomerAddress1VisibleChanged();
                NotifyPropertyChanged(_isDeliveryCustomerAddress1VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（住所2）表示
        /// </summary>
        public bool IsDeliveryCustomerAddress2Visible {
            get
            {
                return _isDeliveryCustomerAddress2Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDeliveryCustomerAddress2.
                _isDeliveryCustomerAddress2Visible = value;
                OnIsDeliveryCustomerAddress2VisibleChanged();
                NotifyPropertyChanged(_isDeliveryCustomerAddress2VisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（名称）表示
        /// </summary>
        public bool IsDeliveryCustomerNameVisible {
            get
            {
                return _isDeliveryCustomerNameVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDeliveryCustomerName, after the two address lines
                // even though it is declared before none of them in the Format calls.
                _isDeliveryCustomerNameVisible = value;
                OnIsDeliveryCustomerNameVisibleChanged();
                NotifyPropertyChanged(_isDeliveryCustomerNameVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（氏名）表示
        /// </summary>
        public bool IsDeliveryCustomerContactPersonVisible {
            get
            {
                return _isDeliveryCustomerContactPersonVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDeliveryCustomerContactPerson.
                _isDeliveryCustomerContactPersonVisible = value;
                OnIsDeliveryCustomerContactPersonVisibleChanged();
                NotifyPropertyChanged(_isDeliveryCustomerContactPersonVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（電話番号）表示
        /// </summary>
        public bool IsDeliveryCustomerTelVisible {
            get
            {
                return _isDeliveryCustomerTelVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDeliveryCustomerTel.
                _isDeliveryCustomerTelVisible = value;
                OnIsDeliveryCustomerTelVisibleChanged();
                NotifyPropertyChanged(_isDeliveryCustomerTelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（FAX番号）表示
        /// </summary>
        public bool IsDeliveryCustomerFaxVisible {
            get
            {
                return _isDeliveryCustomerFaxVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDeliveryCustomerFax. This is the last order-form
                // flag before the totals group.
                _isDeliveryCustomerFaxVisible = value;
                OnIsDeliveryCustomerFaxVisibleChanged();
                NotifyPropertyChanged(_isDeliveryCustomerFaxVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【請求書】計表示
        /// </summary>
        public bool IsTotalVisible {
            get
            {
                return _isTotalVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowTotal. It opens the eight totals flags, loaded
                // from ShowTotal through ShowThisTotal.
                _isTotalVisible = value;
                OnIsTotalVisibleChanged();
                NotifyPropertyChanged(_isTotalVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【請求書】消費税表示
        /// </summary>
        public bool IsConsumptionTaxVisible {
            get
            {
                return _isConsumptionTaxVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowConsumptionTax. It is distinct from
                // IsConsumptionTaxTitle1Visible, IsConsumptionTax1Visible and
                // IsDetailConsumptionTaxVisible, each of which has its own Format member.
                _isConsumptionTaxVisible = value;
                OnIsConsumptionTaxVisibleChanged();
                NotifyPropertyChanged(_isConsumptionTaxVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【請求書】（税額外数量単価）合計表示
        /// </summary>
        public bool IsTotalWithoutTaxVisible {
            get
            {
                return _isTotalWithoutTaxVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowTotalWithoutTax. It is separate from the
                // detail-level IsDetailTotalWithoutTaxVisible.
                _isTotalWithoutTaxVisible = value;
                OnIsTotalWithoutTaxVisibleChanged();
                NotifyPropertyChanged(_isTotalWithoutTaxVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【請求書】前残高表示
        /// </summary>
        public bool IsPrevTotalVisible {
            get
            {
                return _isPrevTotalVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowPrevTotal.
                _isPrevTotalVisible = value;
                OnIsPrevTotalVisibleChanged();
                NotifyPropertyChanged(_isPrevTotalVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【請求書】入金額表示
        /// </summary>
        public bool IsPaidMoneyVisible {
            get
            {
                return _isPaidMoneyVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowPaidMoney. It is separate from the detail-level
                // IsDetailPaidMoneyVisible.
                _isPaidMoneyVisible = value;
                OnIsPaidMoneyVisibleChanged();
                NotifyPropertyChanged(_isPaidMoneyVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【請求書】繰越額表示
        /// </summary>
        public bool IsCarryOverVisible {
            get
            {
                return _isCarryOverVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowCarryOver.
                _isCarryOverVisible = value;
                OnIsCarryOverVisibleChanged();
                NotifyPropertyChanged(_isCarryOverVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【請求書】今回買上高表示
        /// </summary>
        public bool IsThisBuyVisible {
            get
            {
                return _isThisBuyVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowThisBuy.
                _isThisBuyVisible = value;
                OnIsThisBuyVisibleChanged();
                NotifyPropertyChanged(_isThisBuyVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【請求書】今回請求額表示
        /// </summary>
        public bool IsThisTotalVisible {
            get
            {
                return _isThisTotalVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowThisTotal. Right after this, LoadLayoutFormat
                // assigns IsPageNumVisible and the eight tax-rate flags, before any detail flag.
                _isThisTotalVisible = value;
                OnIsThisTotalVisibleChanged();
                NotifyPropertyChanged(_isThisTotalVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】伝票日付表示
        /// </summary>
        public bool IsDetailFormDateVisible {
            get
            {
                return _isDetailFormDateVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailFormDate, the first detail flag. By the time
                // it loads, every header, order, totals and tax-rate flag has been reassigned.
                _isDetailFormDateVisible = value;
                OnIsDetailFormDateVisibleChanged();
                NotifyPropertyChanged(_isDetailFormDateVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】伝票番号表示
        /// </summary>
        public bool IsDetailFormNoVisible {
            get
            {
                return _isDetailFormNoVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailFormNo. It is separate from the header-level
                // IsFormNoVisible.
                _isDetailFormNoVisible = value;
                OnIsDetailFormNoVisibleChanged();
                NotifyPropertyChanged(_isDetailFormNoVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】商品コード表示
        /// </summary>
        public bool IsProductCodeVisible {
            get
            {
                return _isProductCodeVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowProductCode.
                _isProductCodeVisible = value;
                OnIsProductCodeVisibleChanged();
                NotifyPropertyChanged(_isProductCodeVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】商品名表示
        /// </summary>
        public bool IsProductNameVisible {
            get
            {
                return _isProductNameVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowProductName.
                _isProductNameVisible = value;
                OnIsProductNameVisibleChanged();
                NotifyPropertyChanged(_isProductNameVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】単位表示
        /// </summary>
        public bool IsUnitVisible {
            get
            {
                return _isUnitVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowUnit.
                _isUnitVisible = value;
                OnIsUnitVisibleChanged();
                NotifyPropertyChanged(_isUnitVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】数量表示
        /// </summary>
        public bool IsQuantityVisible {
            get
            {
                return _isQuantityVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowQuantity.
                _isQuantityVisible = value;
                OnIsQuantityVisibleChanged();
                NotifyPropertyChanged(_isQuantityVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】入数表示
        /// </summary>
        public bool IsEachVisible {
            get
            {
                return _isEachVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowEach, right after the quantity flag.
                _isEachVisible = value;
                OnIsEachVisibleChanged();
                NotifyPropertyChanged(_isEachVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】単価表示
        /// </summary>
        public bool IsPriceVisible {
            get
            {
                return _isPriceVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowPrice. It is separate from
                // IsDetailQuotePriceVisible, which is loaded near the end.
                _isPriceVisible = value;
                OnIsPriceVisibleChanged();
                NotifyPropertyChanged(_isPriceVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】売上額表示
        /// </summary>
        public bool IsDetailSaleMoneyVisible {
            get
            {
                return _isDetailSaleMoneyVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailSaleMoney.
                _isDetailSaleMoneyVisible = value;
                OnIsDetailSaleMoneyVisibleChanged();
                NotifyPropertyChanged(_isDetailSaleMoneyVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】売上金額表示
        /// </summary>
        public bool IsDetailPaidMoneyVisible {
            get
            {
                return _isDetailPaidMoneyVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailPaidMoney. It is independent of the
                // totals-level IsPaidMoneyVisible.
                _isDetailPaidMoneyVisible = value;
                OnIsDetailPaidMoneyVisibleChanged();
                NotifyPropertyChanged(_isDetailPaidMoneyVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】課税区分表示
        /// </summary>
        public bool IsDetailTaxClassVisible {
            get
            {
                return _isDetailTaxClassVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailTaxClass.
                _isDetailTaxClassVisible = value;
                OnIsDetailTaxClassVisibleChanged();
                NotifyPropertyChanged(_isDetailTaxClassVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】消費税区分記号表示
        /// </summary>
        public bool IsDetailTaxClassSimbolVisible {
            get
            {
                return _isDetailTaxClassSimbolVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailTaxClassSimbol. The spelling is shared with
                // its field, hook, args and Format member.
                _isDetailTaxClassSimbolVisible = value;
                OnIsDetailTaxClassSimbolVisibleChanged();
                NotifyPropertyChanged(_isDetailTaxClassSimbolVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】ケース数表示
        /// </summary>
        public bool IsDetailNumberOfCaseVisible {
            get
            {
                return _isDetailNumberOfCaseVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailNumberOfCase.
                _isDetailNumberOfCaseVisible = value;
                OnIsDetailNumberOfCaseVisibleChanged();
                NotifyPropertyChanged(_isDetailNumberOfCaseVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】ケース表示
        /// </summary>
        public bool IsDetailCaseVisible {
            get
            {
                return _isDetailCaseVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailCase, after the number-of-cases flag.
                _isDetailCaseVisible = value;
                OnIsDetailCaseVisibleChanged();
                NotifyPropertyChanged(_isDetailCaseVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】型番表示
        /// </summary>
        public bool IsDetailModelNumberVisible {
            get
            {
                return _isDetailModelNumberVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailModelNumber.
                _isDetailModelNumberVisible = value;
                OnIsDetailModelNumberVisibleChanged();
                NotifyPropertyChanged(_isDetailModelNumberVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】色表示
        /// </summary>
        public bool IsDetailColorVisible {
            get
            {
                return _isDetailColorVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailColor.
                _isDetailColorVisible = value;
                OnIsDetailColorVisibleChanged();
                NotifyPropertyChanged(_isDetailColorVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】サイズ表示
        /// </summary>
        public bool IsDetailSizeVisible {
            get
            {
                return _isDetailSizeVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailSize.
                _isDetailSizeVisible = value;
                OnIsDetailSizeVisibleChanged();
                NotifyPropertyChanged(_isDetailSizeVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】備考表示
        /// </summary>
        public bool IsNoteVisible {
            get
            {
                return _isNoteVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowNote.
                _isNoteVisible = value;
                OnIsNoteVisibleChanged();
                NotifyPropertyChanged(_isNoteVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】摘要表示
        /// </summary>
        public bool IsDetailSubjectVisible {
            get
            {
                return _isDetailSubjectVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailSubject. It is independent of the
                // header-level IsAbstractVisible.
                _isDetailSubjectVisible = value;
                OnIsDetailSubjectVisibleChanged();
                NotifyPropertyChanged(_isDetailSubjectVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】税額外合計表示
        /// </summary>
        public bool IsDetailTotalWithoutTaxVisible {
            get
            {
                return _isDetailTotalWithoutTaxVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailTotalWithoutTax.
                _isDetailTotalWithoutTaxVisible = value;
                OnIsDetailTotalWithoutTaxVisibleChanged();
                NotifyPropertyChanged(_isDetailTotalWithoutTaxVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】消費税額表示
        /// </summary>
        public bool IsDetailConsumptionTaxVisible {
            get
            {
                return _isDetailConsumptionTaxVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailConsumptionTax.
                _isDetailConsumptionTaxVisible = value;
                OnIsDetailConsumptionTaxVisibleChanged();
                NotifyPropertyChanged(_isDetailConsumptionTaxVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【注文詳細】見積単価表示
        /// </summary>
        /// <remarks>
        /// 見積単価の下部に表示される（計外／税額）別の金額
        /// </remarks>
        public bool IsDetailQuotePriceVisible {
            get
            {
                return _isDetailQuotePriceVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailQuotePrice, the last detail flag before the
                // page-index label.
                _isDetailQuotePriceVisible = value;
                OnIsDetailQuotePriceVisibleChanged();
                NotifyPropertyChanged(_isDetailQuotePriceVisibleChangeArgs);
            }
        }

        /// <summary>
        /// ページ番号ラベル表示
        /// </summary>
        public bool IsPageIndexLabelVisible {
            get
            {
                return _isPageIndexLabelVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowPageIndexLabel. It is the next-to-last assignment
                // even though it is declared among the detail flags.
                _isPageIndexLabelVisible = value;
                OnIsPageIndexLabelVisibleChanged();
                NotifyPropertyChanged(_isPageIndexLabelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 【請求書】返品割戻のみ表示
        /// </summary>
        public bool IsDetailCategoryOnlyReturnedOrDiscountVisible {
            get
            {
                return _isDetailCategoryOnlyReturnedOrDiscountVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowDetailCategoryOnlyReturnedOrDiscount, the final
                // assignment in LoadLayoutFormat. Its hook is the only one that runs with every
                // other flag already reloaded.
                _isDetailCategoryOnlyReturnedOrDiscountVisible = value;
                OnIsDetailCategoryOnlyReturnedOrDiscountVisibleChanged();
                NotifyPropertyChanged(_isDetailCategoryOnlyReturnedOrDiscountVisibleChangedArgs);
            }
        }

        /// <summary>
        /// 【注文書】ページ表示
        /// </summary>
        public bool IsPageNumVisible {
            get
            {
                return _isPageNumVisible;
            }
            set
            { 
                // Loaded from layout.Format.ShowPageNum, right after IsThisTotalVisible and well
                // before IsPageIndexLabelVisible. No code here links the two page flags.
                _isPageNumVisible = value;
                OnIsPageNumVisibleChanged();
                NotifyPropertyChanged(_isPageNumVisibleChangedArgs);
            }
        }

        /// <summary>
        /// 【請求書】計（税率1）表示
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の税率ごとの表示
        /// </remarks>
        public bool IsTotalTitleByTax1Visible {
            get
            {
                return _isTotalTitleByTax1Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowTotalTitleByTax1, the first of the eight tax-rate
                // flags.
                _isTotalTitleByTax1Visible = value;
                OnIsTotalTitleByTax1VisibleChanged();
                NotifyPropertyChanged(_isTotalTitleByTax1VisibleChangedArgs);
            }
        }

        /// <summary>
        /// 【請求書】計（税率2）表示
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の税率ごとの表示
        /// </remarks>
        public bool IsTotalTitleByTax2Visible {
            get
            {
                return _isTotalTitleByTax2Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowTotalTitleByTax2. Each rate's flags are set
                // independently; nothing couples rate 2 to rate 1.
                _isTotalTitleByTax2Visible = value;
                OnIsTotalTitleByTax2VisibleChanged();
                NotifyPropertyChanged(_isTotalTitleByTax2VisibleChangedArgs);
            }
        }

        /// <summary>
        /// 【請求書】消費税表示
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の消費税ごとの表示
        /// </remarks>
        public bool IsConsumptionTaxTitle1Visible {
            get
            {
                return _isConsumptionTaxTitle1Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowConsumptionTaxTitle1.
                _isConsumptionTaxTitle1Visible = value;
                OnIsConsumptionTaxTitle1VisibleChanged();
                NotifyPropertyChanged(_isConsumptionTaxTitle1VisibleChangedArgs);
            }
        }

        /// <summary>
        /// 【請求書】消費税（税率2）表示
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の消費税ごとの表示
        /// </remarks>
        public bool IsConsumptionTaxTitle2Visible {
            get
            {
                return _isConsumptionTaxTitle2Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowConsumptionTaxTitle2.
                _isConsumptionTaxTitle2Visible = value;
                OnIsConsumptionTaxTitle2VisibleChanged();
                NotifyPropertyChanged(_isConsumptionTaxTitle2VisibleChangedArgs);
            }
        }

        /// <summary>
        /// 【請求書】合計金額（税率1）表示
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の税率ごとの金額表示
        /// </remarks>
        public bool IsTotalAmountByTax1Visible {
            get
            {
                return _isTotalAmountByTax1Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowTotalAmountByTax1.
                _isTotalAmountByTax1Visible = value;
                OnIsTotalAmountByTax1VisibleChanged();
                NotifyPropertyChanged(_isTotalAmountByTax1VisibleChangedArgs);
            }
        }

        /// <summary>
        /// 【請求書】合計金額（税率2）表示
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の税率ごとの金額表示
        /// </remarks>
        public bool IsTotalAmountByTax2Visible {
            get
            {
                return _isTotalAmountByTax2Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowTotalAmountByTax2.
                _isTotalAmountByTax2Visible = value;
                OnIsTotalAmountByTax2VisibleChanged();
                NotifyPropertyChanged(_isTotalAmountByTax2VisibleChangedArgs);
            }
        }

        /// <summary>
        /// 【請求書】消費税額（税率1）
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の消費税ごとの金額表示
        /// </remarks>
        public bool IsConsumptionTax1Visible {
            get
            {
                return _isConsumptionTax1Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowConsumptionTax1.
                _isConsumptionTax1Visible = value;
                OnIsConsumptionTax1VisibleChanged();
                NotifyPropertyChanged(_isConsumptionTax1VisibleChangedArgs);
            }
        }

        /// <summary>
        /// 【請求書】消費税額（税率2）表示
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の消費税ごとの金額表示
        /// </remarks>
        public bool IsConsumptionTax2Visible {
            get
            {
                return _isConsumptionTax2Visible;
            }
            set
            { 
                // Loaded from layout.Format.ShowConsumptionTax2, the last tax-rate flag before the
                // detail flags begin.
                _isConsumptionTax2Visible = value;
                OnIsConsumptionTax2VisibleChanged();
                NotifyPropertyChanged(_isConsumptionTax2VisibleChangedArgs);
            }
        }

        /// <summary>
        /// 【全体】帳票題名表示変更イベント
        /// </summary>
        protected virtual void OnIsTitleVisibleChanged()
        {
        }

        /// <summary>
        /// 【全体】帳票日付表示変更イベント
        /// </summary>
        protected virtual void OnIsFormDateVisibleChanged()
        {
        }

        /// <summary>
        /// 【全体】締日表示変更イベント
        /// </summary>
        protected virtual void OnIsCutoffDateVisibleChanged()
        {
        }

        /// <summary>
        /// 【全体】作成日表示変更イベント
        /// </summary>
        protected virtual void OnIsIssueDateVisibleChanged()
        {
        }

        /// <summary>
        /// 【全体】期限（有効期限／納品予定日）表示変更イベント
        /// </summary>
        protected virtual void OnIsDeliveryDueDateVisibleChanged()
        {
        }

        /// <summary>
        /// 【全体】番号（No.）表示変更イベント
        /// </summary>
        protected virtual void OnIsFormNoVisibleChanged()
        {
        }

        /// <summary>
        /// 【全体】番号（No.）（自）表示変更イベント
        /// </summary>
        protected virtual void OnIsFormNoStartVisibleChanged()
        {
        }

        /// <summary>
        /// 【全体】番号（No.）（至）表示変更イベント
        /// </summary>
        protected virtual void OnIsFormNoEndVisibleChanged()
        {
        }

        /// <summary>
        /// 【全体】摘要表示変更イベント
        /// </summary>
        protected virtual void OnIsAbstractVisibleChanged()
        {
        }

        /// <summary>
        /// 【全体・見積】見積番号表示変更イベント
        /// </summary>
        protected virtual void OnIsQuoteSubjectVisibleChanged()
        {
        }

        /// <summary>
        /// 【見積】発送日表示変更イベント
        /// </summary>
        protected virtual void OnIsQuoteDeliveryDueDateVisibleChanged()
        {
        }

        /// <summary>
        /// 【見積】渡し場所表示変更イベント
        /// </summary>
        protected virtual void OnIsQuoteDeliveryPlaceVisibleChanged()
        {
        }

        /// <summary>
        /// 【見積】取引方法表示変更イベント
        /// </summary>
        protected virtual void OnIsQuoteDealProcessVisibleChanged()
        {
        }

        /// <summary>
        /// 【見積】有効期限表示変更イベント
        /// </summary>
        protected virtual void OnIsQuoteExpirationDateVisibleChanged()
        {
        }

        /// <summary>
        /// 【見積】納品先表示変更イベント
        /// </summary>
        protected virtual void OnIsDeliveryDestinationVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】個別分類コード表示変更イベント
        /// </summary>
        protected virtual void OnIsCategoryCodeVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】伝種表示変更イベント
        /// </summary>
        protected virtual void OnIsFormDivisionVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】自社会社コード表示変更イベント
        /// </summary>
        protected virtual void OnIsOwnCompayCodeVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】（商号）表示変更イベント
        /// </summary>
        protected virtual void OnIsBusinessNameVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】自社（郵便番号）表示変更イベント
        /// </summary>
        protected virtual void OnIsOwnZipVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】自社（住所1）表示変更イベント
        /// </summary>
        protected virtual void OnIsOwnAddress1VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】自社（住所2）表示変更イベント
        /// </summary>
        protected virtual void OnIsOwnAddress2VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】自社電話番号表示変更イベント
        /// </summary>
        protected virtual void OnIsOwnTelVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】自社FAX番号表示変更イベント
        /// </summary>
        protected virtual void OnIsOwnFaxVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】担当表示変更イベント
        /// </summary>
        protected virtual void OnIsSalesPersonVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】自社メールアドレス表示変更イベント
        /// </summary>
        protected virtual void OnIsOwnMailAddressVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】自社ホームページ表示変更イベント
        /// </summary>
        protected virtual void OnIsOwnHomepageVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先会社コード表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerCorporateCodeVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（コード）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerCodeVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（名称）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerNameVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（郵便番号）表示（書式1-7とテキスト）変更イベント
        /// </summary>
        protected virtual void OnIsCustomerZipVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（住所1）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerAddress1VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（住所2）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerAddress2VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（電話番号）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerTelVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（Tel_ヤマト）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerTelForYamatoVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（FAX番号）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerFaxVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（部署名）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerDepartmentVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（役職名）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerPositionVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（氏名）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerContactPersonVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】相手先（敬称）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerTitleVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】請求先（コード）表示変更イベント
        /// </summary>
        protected virtual void OnIsBillingCustomerCodeVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】請求先（名称）表示変更イベント
        /// </summary>
        protected virtual void OnIsBillingCustomerNameVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式１）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerZip1VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式２）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerZip2VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式３）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerZip3VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式４）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerZip4VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式５）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerZip5VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式６）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerZip6VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】送り先（その他）（郵便番号-書式７）表示変更イベント
        /// </summary>
        protected virtual void OnIsCustomerZip7VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（コード）表示変更イベント
        /// </summary>
        protected virtual void OnIsDeliveryCustomerCodeVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（郵便番号）表示（書式1-7とテキスト）変更イベント
        /// </summary>
        protected virtual void OnIsDeliveryCustomerZipVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（住所1）表示変更イベント
        /// </summary>
        protected virtual void OnIsDeliveryCustomerAddress1VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（住所2）表示変更イベント
        /// </summary>
        protected virtual void OnIsDeliveryCustomerAddress2VisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（名称）表示変更イベント
        /// </summary>
        protected virtual void OnIsDeliveryCustomerNameVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（氏名）表示変更イベント
        /// </summary>
        protected virtual void OnIsDeliveryCustomerContactPersonVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（電話番号）表示変更イベント
        /// </summary>
        protected virtual void OnIsDeliveryCustomerTelVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】納品先（SQ-買上げ業者）（FAX番号）表示変更イベント
        /// </summary>
        protected virtual void OnIsDeliveryCustomerFaxVisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】計表示変更イベント
        /// </summary>
        protected virtual void OnIsTotalVisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】消費税表示変更イベント
        /// </summary>
        protected virtual void OnIsConsumptionTaxVisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】（税額外数量単価）合計表示変更イベント
        /// </summary>
        protected virtual void OnIsTotalWithoutTaxVisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】前残高表示変更イベント
        /// </summary>
        protected virtual void OnIsPrevTotalVisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】入金額表示変更イベント
        /// </summary>
        protected virtual void OnIsPaidMoneyVisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】繰越額表示変更イベント
        /// </summary>
        protected virtual void OnIsCarryOverVisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】今回買上高表示変更イベント
        /// </summary>
        protected virtual void OnIsThisBuyVisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】今回請求額表示変更イベント
        /// </summary>
        protected virtual void OnIsThisTotalVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】伝票日付表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailFormDateVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】伝票番号表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailFormNoVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】商品コード表示変更イベント
        /// </summary>
        protected virtual void OnIsProductCodeVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】商品名表示変更イベント
        /// </summary>
        protected virtual void OnIsProductNameVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】単位表示変更イベント
        /// </summary>
        protected virtual void OnIsUnitVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】数量表示変更イベント
        /// </summary>
        protected virtual void OnIsQuantityVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】入数表示変更イベント
        /// </summary>
        protected virtual void OnIsEachVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】単価表示変更イベント
        /// </summary>
        protected virtual void OnIsPriceVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】売上額表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailSaleMoneyVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】売上金額表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailPaidMoneyVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】課税区分表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailTaxClassVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】消費税区分記号表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailTaxClassSimbolVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】ケース数表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailNumberOfCaseVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】ケース表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailCaseVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】型番表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailModelNumberVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】色表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailColorVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】サイズ表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailSizeVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】備考表示変更イベント
        /// </summary>
        protected virtual void OnIsNoteVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】摘要表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailSubjectVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】税額外合計表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailTotalWithoutTaxVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】消費税額表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailConsumptionTaxVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文詳細】見積単価表示変更イベント
        /// </summary>
        /// <remarks>
        /// 見積単価の下部に表示される（計外／税額）別の金額
        /// </remarks>
        protected virtual void OnIsDetailQuotePriceVisibleChanged()
        {
        }

        /// <summary>
        /// ページ番号ラベル表示変更イベント
        /// </summary>
        protected virtual void OnIsPageIndexLabelVisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】返品割戻のみ表示変更イベント
        /// </summary>
        protected virtual void OnIsDetailCategoryOnlyReturnedOrDiscountVisibleChanged()
        {
        }

        /// <summary>
        /// 【注文書】ページ表示変更イベント
        /// </summary>
        protected virtual void OnIsPageNumVisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】計（税率1）表示変更イベント
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の税率ごとの表示
        /// </remarks>
        protected virtual void OnIsTotalTitleByTax1VisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】計（税率2）表示変更イベント
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の税率ごとの表示
        /// </remarks>
        protected virtual void OnIsTotalTitleByTax2VisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】消費税表示変更イベント
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の消費税ごとの表示
        /// </remarks>
        protected virtual void OnIsConsumptionTaxTitle1VisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】消費税（税率2）表示変更イベント
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の消費税ごとの表示
        /// </remarks>
        protected virtual void OnIsConsumptionTaxTitle2VisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】合計金額（税率1）
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の税率ごとの金額表示
        /// </remarks>
        protected virtual void OnIsTotalAmountByTax1VisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】合計金額（税率2）表示変更イベント
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の税率ごとの金額表示
        /// </remarks>
        protected virtual void OnIsTotalAmountByTax2VisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】消費税額（税率1）変更イベント
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の消費税ごとの金額表示
        /// </remarks>
        protected virtual void OnIsConsumptionTax1VisibleChanged()
        {
        }

        /// <summary>
        /// 【請求書】消費税額（税率2）表示変更イベント
        /// </summary>
        /// <remarks>
        /// 消費税合計金額の消費税ごとの金額表示
        /// </remarks>
        protected virtual void OnIsConsumptionTax2VisibleChanged()
        {
        }

        /// <summary>
        /// レイアウト書式情報を格納します。
        /// </summary>
        /// <param name="layout"></param>
        protected void LoadLayoutFormat(ILayout layout)
        {
            // ゾーンに表示するテキストボックスの状態を設定する
            IsTitleVisible = layout.Format.ShowTitle;
            // layout and layout.Format must be non-null; the first dereference is the title
            // assignment just above. Each flag goes through its public setter, so one call fires
            // every hook and every PropertyChanged once, in the order written here, whether or not
            // the value changed. The layout parameter is read only: neither it nor the Layout
            // property is modified.
            IsFormDateVisible = layout.Format.ShowFormDate;
            IsCutoffDateVisible = layout.Format.ShowCutoffDate;
            IsIssueDateVisible = layout.Format.ShowIssueDate;
            IsDeliveryDueDateVisible = layout.Format.ShowDeliveryDueDate;
            IsFormNoVisible = layout.Format.ShowFormNo;
            IsFormNoStartVisible = layout.Format.ShowFormNoStart;
            IsFormNoEndVisible = layout.Format.ShowFormNoEnd;
            IsAbstractVisible = layout.Format.ShowAbstract;
            // The six quote-related flags are loaded together here, starting with the subject.
            IsQuoteSubjectVisible = layout.Format.ShowQuoteSubject;
            IsQuoteDeliveryDueDateVisible = layout.Format.ShowQuoteDeliveryDueDate;
            IsQuoteDeliveryPlaceVisible = layout.Format.ShowQuoteDeliveryPlace;
            IsQuoteDealProcessVisible = layout.Format.ShowQuoteDealProcess;
            IsQuoteExpirationDateVisible = layout.Format.ShowQuoteExpirationDate;
            IsDeliveryDestinationVisible = layout.Format.ShowDeliveryDestination;
            // From here to the delivery-customer fax flag, the order-form flags load in their
            // declaration order.
            IsCategoryCodeVisible = layout.Format.ShowCategoryCode;
            IsFormDivisionVisible = layout.Format.ShowFormDivision;
            IsOwnCompayCodeVisible = layout.Format.ShowOwnCompayCode;
            IsBusinessNameVisible = layout.Format.ShowBusinessName;
            IsOwnZipVisible = layout.Format.ShowOwnZip;
            IsOwnAddress1Visible = layout.Format.ShowOwnAddress1;
            IsOwnAddress2Visible = layout.Format.ShowOwnAddress2;
            IsOwnTelVisible = layout.Format.ShowOwnTel;
            IsOwnFaxVisible = layout.Format.ShowOwnFax;
            IsSalesPersonVisible = layout.Format.ShowSalesPerson;
            IsOwnMailAddressVisible = layout.Format.ShowOwnMailAddress;
            IsOwnHomepageVisible = layout.Format.ShowOwnHomepage;
            IsCustomerCorporateCodeVisible = layout.Format.ShowCustomerCorporateCode;
            IsCustomerCodeVisible = layout.Format.ShowCustomerCode;
            IsCustomerNameVisible = layout.Format.ShowCustomerName;
            // The single customer postal-code flag is loaded here, well before the seven numbered
            // format flags further down.
            IsCustomerZipVisible = layout.Format.ShowCustomerZip;
            IsCustomerAddress1Visible = layout.Format.ShowCustomerAddress1;
            IsCustomerAddress2Visible = layout.Format.ShowCustomerAddress2;
            IsCustomerTelVisible = layout.Format.ShowCustomerTel;
            IsCustomerTelForYamatoVisible = layout.Format.ShowCustomerTelForYamato;
            IsCustomerFaxVisible = layout.Format.ShowCustomerFax;
            IsCustomerDepartmentVisible = layout.Format.ShowCustomerDepartment;
            IsCustomerPositionVisible = layout.Format.ShowCustomerPosition;
            IsCustomerContactPersonVisible = layout.Format.ShowCustomerContactPerson;
            IsCustomerTitleVisible = layout.Format.ShowCustomerTitle;
            IsBillingCustomerCodeVisible = layout.Format.ShowBillingCustomerCode;
            IsBillingCustomerNameVisible = layout.Format.ShowBillingCustomerName;
            // The numbered postal-code formats 1 to 7 load consecutively, so their hooks run in
            // numeric order.
            IsCustomerZip1Visible = layout.Format.ShowCustomerZip1;
            IsCustomerZip2Visible = layout.Format.ShowCustomerZip2;
            IsCustomerZip3Visible = layout.Format.ShowCustomerZip3;
            IsCustomerZip4Visible = layout.Format.ShowCustomerZip4;
            IsCustomerZip5Visible = layout.Format.ShowCustomerZip5;
            IsCustomerZip6Visible = layout.Format.ShowCustomerZip6;
            IsCustomerZip7Visible = layout.Format.ShowCustomerZip7;
            IsDeliveryCustomerCodeVisible = layout.Format.ShowDeliveryCustomerCode;
            IsDeliveryCustomerZipVisible = layout.Format.ShowDeliveryCustomerZip;
            IsDeliveryCustomerAddress1Visible = layout.Format.ShowDeliveryCustomerAddress1;
            IsDeliveryCustomerAddress2Visible = layout.Format.ShowDeliveryCustomerAddress2;
            IsDeliveryCustomerNameVisible = layout.Format.ShowDeliveryCustomerName;
            IsDeliveryCustomerContactPersonVisible = layout.Format.ShowDeliveryCustomerContactPerson;
            IsDeliveryCustomerTelVisible = layout.Format.ShowDeliveryCustomerTel;
            IsDeliveryCustomerFaxVisible = layout.Format.ShowDeliveryCustomerFax;
            // The eight totals flags load next, in declaration order.
            IsTotalVisible = layout.Format.ShowTotal;
            IsConsumptionTaxVisible = layout.Format.ShowConsumptionTax;
            IsTotalWithoutTaxVisible = layout.Format.ShowTotalWithoutTax;
            IsPrevTotalVisible = layout.Format.ShowPrevTotal;
            IsPaidMoneyVisible = layout.Format.ShowPaidMoney;
            IsCarryOverVisible = layout.Format.ShowCarryOver;
            IsThisBuyVisible = layout.Format.ShowThisBuy;
            IsThisTotalVisible = layout.Format.ShowThisTotal;
            // IsPageNumVisible and the eight tax-rate flags are assigned here, before the detail
            // flags, so their hooks fire at this point and not in declaration order.
            IsPageNumVisible = layout.Format.ShowPageNum;
            IsTotalTitleByTax1Visible = layout.Format.ShowTotalTitleByTax1;
            IsTotalTitleByTax2Visible = layout.Format.ShowTotalTitleByTax2;
            IsConsumptionTaxTitle1Visible = layout.Format.ShowConsumptionTaxTitle1;
            IsConsumptionTaxTitle2Visible = layout.Format.ShowConsumptionTaxTitle2;
            IsTotalAmountByTax1Visible = layout.Format.ShowTotalAmountByTax1;
            IsTotalAmountByTax2Visible = layout.Format.ShowTotalAmountByTax2;
            IsConsumptionTax1Visible = layout.Format.ShowConsumptionTax1;
            IsConsumptionTax2Visible = layout.Format.ShowConsumptionTax2;
            // Detail flags load from here. Any hook reacting to them can rely on every header,
            // order, totals and tax-rate flag already holding this layout's values.
            IsDetailFormDateVisible = layout.Format.ShowDetailFormDate;
            IsDetailFormNoVisible = layout.Format.ShowDetailFormNo;
            IsProductCodeVisible = layout.Format.ShowProductCode;
            IsProductNameVisible = layout.Format.ShowProductName;
            IsUnitVisible = layout.Format.ShowUnit;
            IsQuantityVisible = layout.Format.ShowQuantity;
            IsEachVisible = layout.Format.ShowEach;
            IsPriceVisible = layout.Format.ShowPrice;
            IsDetailSaleMoneyVisible = layout.Format.ShowDetailSaleMoney;
            IsDetailPaidMoneyVisible = layout.Format.ShowDetailPaidMoney;
            IsDetailTaxClassVisible = layout.Format.ShowDetailTaxClass;
            IsDetailTaxClassSimbolVisible = layout.Format.ShowDetailTaxClassSimbol;
            IsDetailNumberOfCaseVisible = layout.Format.ShowDetailNumberOfCase;
            IsDetailCaseVisible = layout.Format.ShowDetailCase;
            IsDetailModelNumberVisible = layout.Format.ShowDetailModelNumber;
            IsDetailColorVisible = layout.Format.ShowDetailColor;
            IsDetailSizeVisible = layout.Format.ShowDetailSize;
            IsNoteVisible = layout.Format.ShowNote;
            IsDetailSubjectVisible = layout.Format.ShowDetailSubject;
            IsDetailTotalWithoutTaxVisible = layout.Format.ShowDetailTotalWithoutTax;
            IsDetailConsumptionTaxVisible = layout.Format.ShowDetailConsumptionTax;
            IsDetailQuotePriceVisible = layout.Format.ShowDetailQuotePrice;
            // The page-index label is loaded after all detail flags, even though its field sits
            // among them.
            IsPageIndexLabelVisible = layout.Format.ShowPageIndexLabel;
            // This is the last assignment. When the method returns, the flags it sets reflect
            // layout.Format, and their notifications have already been raised synchronously.
            IsDetailCategoryOnlyReturnedOrDiscountVisible = layout.Format.ShowDetailCategoryOnlyReturnedOrDiscount;
        }

    }
}
