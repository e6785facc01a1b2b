/*
 * Keeps one PropertyChangedEventArgs object for each bindable property of the form edit view
 * model. Each object is built by ObservableHelper.CreateArgs from a lambda that selects that
 * property on FormEditViewModel. The fields are static, so one set is created when the type is
 * initialized and every instance shares it. The other parts of this partial class use the same
 * fields, because they carry no access modifier and are therefore private to the class. Beyond
 * that, this part only declares and fills the fields and holds no logic.
 */
using System.ComponentModel;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit
{
	public partial class FormEditViewModel : WorkspaceViewModelBase
	{
		/// <summary>
		/// Within this part the static initializers run top to bottom during type initialization.
		/// If CreateArgs throws for any one entry, the runtime wraps the error in a
		/// TypeInitializationException and every later use of FormEditViewModel fails, not only the
		/// use of the property named on that line. Across partial parts the order of static
		/// initializers is unspecified, so no field here may depend on a static field declared in
		/// another part of this class.
		/// </summary>
		static PropertyChangedEventArgs _isLoadingChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsLoading);
		static PropertyChangedEventArgs _viewScreenChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.ViewScreen);
		/// <summary>
		/// Every field name repeats its property name with a ChangeArgs suffix, and only that
		/// convention keeps the two in step. A lambda that selects a different property still
		/// compiles, so a copied line that is left half edited would silently pair this field with
		/// the wrong property. Compare the name and the lambda whenever you add or edit a line.
		/// </summary>
		static PropertyChangedEventArgs _formTypeChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.FormType);
		static PropertyChangedEventArgs _layoutChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.Layout);
		static PropertyChangedEventArgs _isCheckChangedChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCheckChanged);
		static PropertyChangedEventArgs _startPageNumberChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.StartPageNumber);
		/// <summary>
		/// The property is named through a lambda instead of a string literal. If
		/// IsOptionPanelExpanded or IsOptionPanelExpandedButtonFocused is renamed or removed
		/// without updating its line, the build breaks here instead of leaving a stale name behind.
		/// </summary>
		static PropertyChangedEventArgs _isOptionPanelExpandedChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOptionPanelExpanded);
		static PropertyChangedEventArgs _isOptionPanelExpandedButtonFocusedChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOptionPanelExpandedButtonFocused);
		/// <summary>
		/// The six area view model properties each get a separate args object: top option, bottom
		/// option, top main, main, top sub and bottom sub. Because of the generic argument, the
		/// lambda's x is typed as FormEditViewModel, so each selected property must be reachable on
		/// this class, either declared in one of its parts or inherited from
		/// WorkspaceViewModelBase.
		/// </summary>
		static PropertyChangedEventArgs _topOptionAreaViewModelChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.TopOptionAreaViewModel);
		static PropertyChangedEventArgs _bottomOptionAreaViewModelChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.BottomOptionAreaViewModel);
		static PropertyChangedEventArgs _topMainAreaViewModelChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.TopMainAreaViewModel);
		static PropertyChangedEventArgs _mainAreaViewModelChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.MainAreaViewModel);
		static PropertyChangedEventArgs _topSubAreaViewModelChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.TopSubAreaViewModel);
		static PropertyChangedEventArgs _bottomSubAreaViewModelChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.BottomSubAreaViewModel);
		/// <summary>
		/// PropertyChangedEventArgs exposes PropertyName as read-only. One static instance can
		/// therefore be handed out by every FormEditViewModel object without any of them altering
		/// what the others see. The same holds for the fraction handling and era entries here.
		/// </summary>
		static PropertyChangedEventArgs _basicFractionHandlingChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.BasicFractionHandling);
		static PropertyChangedEventArgs _consumptionTaxFractionHandlingChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.ConsumptionTaxFractionHandling);
		static PropertyChangedEventArgs _eraChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.Era);
		/// <summary>
		/// The visibility flags run from here to the end of this part, and each flag keeps its own
		/// field. To add a new flag, declare a new static field with a lambda that selects the new
		/// property. Never reuse an existing field for it.
		/// </summary>
		static PropertyChangedEventArgs _isTitleVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTitleVisible);
		static PropertyChangedEventArgs _isFormDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsFormDateVisible);
		static PropertyChangedEventArgs _isCutoffDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCutoffDateVisible);
		static PropertyChangedEventArgs _isIssueDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsIssueDateVisible);
		static PropertyChangedEventArgs _isDeliveryDueDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryDueDateVisible);
		static PropertyChangedEventArgs _isFormNoVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsFormNoVisible);
		static PropertyChangedEventArgs _isFormNoStartVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsFormNoStartVisible);
		static PropertyChangedEventArgs _isFormNoEndVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsFormNoEndVisible);
		static PropertyChangedEventArgs _isAbstractVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsAbstractVisible);
		static PropertyChangedEventArgs _isQuoteSubjectVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuoteSubjectVisible);
		static PropertyChangedEventArgs _isQuoteDeliveryDueDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuoteDeliveryDueDateVisible);
		static PropertyChangedEventArgs _isQuoteDeliveryPlaceVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuoteDeliveryPlaceVisible);
		static PropertyChangedEventArgs _isQuoteDealProcessVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuoteDealProcessVisible);
		static PropertyChangedEventArgs _isQuoteExpirationDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuoteExpirationDateVisible);
		static PropertyChangedEventArgs _isDeliveryDestinationVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryDestinationVisible);
		static PropertyChangedEventArgs _isCategoryCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCategoryCodeVisible);
		static PropertyChangedEventArgs _isFormDivisionVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsFormDivisionVisible);
		/// <summary>
		/// The name IsOwnCompayCodeVisible is spelled as the property is spelled. The lambda has to
		/// match the property exactly, so correcting the spelling in one place means changing the
		/// property and this line together.
		/// </summary>
		static PropertyChangedEventArgs _isOwnCompayCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnCompayCodeVisible);
		static PropertyChangedEventArgs _isBusinessNameVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsBusinessNameVisible);
		static PropertyChangedEventArgs _isOwnZipVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnZipVisible);
		static PropertyChangedEventArgs _isOwnAddress1VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnAddress1Visible);
		static PropertyChangedEventArgs _isOwnAddress2VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnAddress2Visible);
		static PropertyChangedEventArgs _isOwnTelVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnTelVisible);
		static PropertyChangedEventArgs _isOwnFaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnFaxVisible);
		static PropertyChangedEventArgs _isSalesPersonVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsSalesPersonVisible);
		static PropertyChangedEventArgs _isOwnMailAddressVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnMailAddressVisible);
		static PropertyChangedEventArgs _isOwnHomepageVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsOwnHomepageVisible);
		/// <summary>
		/// Customer flags follow. Each one is a distinct property with its own args, even where
		/// names differ only slightly, as with the customer name here and the billing customer name
		/// further down.
		/// </summary>
		static PropertyChangedEventArgs _isCustomerCorporateCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerCorporateCodeVisible);
		static PropertyChangedEventArgs _isCustomerCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerCodeVisible);
		static PropertyChangedEventArgs _isCustomerNameVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerNameVisible);
		static PropertyChangedEventArgs _isCustomerZipVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZipVisible);
		static PropertyChangedEventArgs _isCustomerAddress1VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerAddress1Visible);
		static PropertyChangedEventArgs _isCustomerAddress2VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerAddress2Visible);
		static PropertyChangedEventArgs _isCustomerTelVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerTelVisible);
		static PropertyChangedEventArgs _isCustomerTelForYamatoVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerTelForYamatoVisible);
		static PropertyChangedEventArgs _isCustomerFaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerFaxVisible);
		static PropertyChangedEventArgs _isCustomerDepartmentVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerDepartmentVisible);
		static PropertyChangedEventArgs _isCustomerPositionVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerPositionVisible);
		static PropertyChangedEventArgs _isCustomerContactPersonVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerContactPersonVisible);
		static PropertyChangedEventArgs _isCustomerTitleVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerTitleVisible);
		/// <summary>
		/// The billing customer code and name flags are separate from the customer code and name
		/// flags above. Raising a change with one of these objects concerns only the property its
		/// own lambda selects.
		/// </summary>
		static PropertyChangedEventArgs _isBillingCustomerCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsBillingCustomerCodeVisible);
		static PropertyChangedEventArgs _isBillingCustomerNameVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsBillingCustomerNameVisible);
		/// <summary>
		/// The seven numbered customer zip flags, 1 through 7, are independent properties and each
		/// has its own field. Adding an eighth needs both a new property and a new line here;
		/// nothing generates the series.
		/// </summary>
		static PropertyChangedEventArgs _isCustomerZip1VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip1Visible);
		static PropertyChangedEventArgs _isCustomerZip2VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip2Visible);
		static PropertyChangedEventArgs _isCustomerZip3VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip3Visible);
		static PropertyChangedEventArgs _isCustomerZip4VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip4Visible);
		static PropertyChangedEventArgs _isCustomerZip5VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip5Visible);
		static PropertyChangedEventArgs _isCustomerZip6VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip6Visible);
		static PropertyChangedEventArgs _isCustomerZip7VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCustomerZip7Visible);
		/// <summary>
		/// The delivery customer flags mirror the customer flags above but select their own
		/// properties. A line copied from the customer group must have both its field name and its
		/// lambda switched to the Delivery variant.
		/// </summary>
		static PropertyChangedEventArgs _isDeliveryCustomerCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerCodeVisible);
		static PropertyChangedEventArgs _isDeliveryCustomerZipVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerZipVisible);
		static PropertyChangedEventArgs _isDeliveryCustomerAddress1VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerAddress1Visible);
		static PropertyChangedEventArgs _isDeliveryCustomerAddress2VisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerAddress2Visible);
		static PropertyChangedEventArgs _isDeliveryCustomerNameVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerNameVisible);
		static PropertyChangedEventArgs _isDeliveryCustomerContactPersonVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerContactPersonVisible);
		static PropertyChangedEventArgs _isDeliveryCustomerTelVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerTelVisible);
		static PropertyChangedEventArgs _isDeliveryCustomerFaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDeliveryCustomerFaxVisible);
		/// <summary>
		/// Amount and total flags follow. All of these objects are created the first time the type
		/// is initialized, whether or not a given form ever shows the amounts, since static
		/// initializers run as a whole.
		/// </summary>
		static PropertyChangedEventArgs _isTotalVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalVisible);
		static PropertyChangedEventArgs _isConsumptionTaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsConsumptionTaxVisible);
		static PropertyChangedEventArgs _isTotalWithoutTaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalWithoutTaxVisible);
		static PropertyChangedEventArgs _isPrevTotalVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsPrevTotalVisible);
		static PropertyChangedEventArgs _isPaidMoneyVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsPaidMoneyVisible);
		static PropertyChangedEventArgs _isCarryOverVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsCarryOverVisible);
		static PropertyChangedEventArgs _isThisBuyVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsThisBuyVisible);
		static PropertyChangedEventArgs _isThisTotalVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsThisTotalVisible);
		/// <summary>
		/// Detail row flags start here. Most use a Detail prefix, but product code, product name,
		/// unit, quantity, each, price and note do not, so a search on the prefix alone misses part
		/// of this group.
		/// </summary>
		static PropertyChangedEventArgs _isDetailFormDateVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailFormDateVisible);
		static PropertyChangedEventArgs _isDetailFormNoVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailFormNoVisible);
		static PropertyChangedEventArgs _isProductCodeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsProductCodeVisible);
		static PropertyChangedEventArgs _isProductNameVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsProductNameVisible);
		static PropertyChangedEventArgs _isUnitVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsUnitVisible);
		static PropertyChangedEventArgs _isQuantityVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsQuantityVisible);
		static PropertyChangedEventArgs _isEachVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsEachVisible);
		static PropertyChangedEventArgs _isPriceVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsPriceVisible);
		static PropertyChangedEventArgs _isDetailSaleMoneyVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailSaleMoneyVisible);
		static PropertyChangedEventArgs _isDetailPaidMoneyVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailPaidMoneyVisible);
		/// <summary>
		/// IsDetailTaxClassVisible and IsDetailTaxClassSimbolVisible are two separate properties
		/// with separate args. The spelling Simbol is that of the property and must stay as it is
		/// for the lambda to compile.
		/// </summary>
		static PropertyChangedEventArgs _isDetailTaxClassVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailTaxClassVisible);
		static PropertyChangedEventArgs _isDetailTaxClassSimbolVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailTaxClassSimbolVisible);
		static PropertyChangedEventArgs _isDetailNumberOfCaseVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailNumberOfCaseVisible);
		static PropertyChangedEventArgs _isDetailCaseVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailCaseVisible);
		static PropertyChangedEventArgs _isDetailModelNumberVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailModelNumberVisible);
		static PropertyChangedEventArgs _isDetailColorVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailColorVisible);
		static PropertyChangedEventArgs _isDetailSizeVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailSizeVisible);
		static PropertyChangedEventArgs _isNoteVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsNoteVisible);
		static PropertyChangedEventArgs _isDetailSubjectVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailSubjectVisible);
		static PropertyChangedEventArgs _isDetailTotalWithoutTaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailTotalWithoutTaxVisible);
		static PropertyChangedEventArgs _isDetailConsumptionTaxVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailConsumptionTaxVisible);
		static PropertyChangedEventArgs _isDetailQuotePriceVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailQuotePriceVisible);
		/// <summary>
		/// The page index label flag here and the page number flag two lines below each have their
		/// own field, with other entries between them. Keep each field paired with its own property
		/// when the entries are reordered.
		/// </summary>
		static PropertyChangedEventArgs _isPageIndexLabelVisibleChangeArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsPageIndexLabelVisible);
		/// <summary>
		/// From here to the end of this part the fields end in ChangedArgs instead of ChangeArgs. A
		/// search by suffix therefore has to cover both spellings to find every args field of this
		/// class.
		/// </summary>
		static PropertyChangedEventArgs _isDetailCategoryOnlyReturnedOrDiscountVisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsDetailCategoryOnlyReturnedOrDiscountVisible);
		static PropertyChangedEventArgs _isPageNumVisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsPageNumVisible);
		/// <summary>
		/// The numbered 1 and 2 pairs for total titles, tax titles, total amounts and taxes are
		/// separate properties. Each number of each pair needs its own field, so changing one
		/// member of a pair leaves the other untouched.
		/// </summary>
		static PropertyChangedEventArgs _isTotalTitleByTax1VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalTitleByTax1Visible);
		static PropertyChangedEventArgs _isTotalTitleByTax2VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalTitleByTax2Visible);
		static PropertyChangedEventArgs _isConsumptionTaxTitle1VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsConsumptionTaxTitle1Visible);
		static PropertyChangedEventArgs _isConsumptionTaxTitle2VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsConsumptionTaxTitle2Visible);
		/// <summary>
		/// Like every field here, this one is shared through the static type state rather than per
		/// instance. Two FormEditViewModel objects open at once use the very same args object for
		/// IsTotalAmountByTax1Visible.
		/// </summary>
		static PropertyChangedEventArgs _isTotalAmountByTax1VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalAmountByTax1Visible);
		static PropertyChangedEventArgs _isTotalAmountByTax2VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsTotalAmountByTax2Visible);
		static PropertyChangedEventArgs _isConsumptionTax1VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsConsumptionTax1Visible);
		/// <summary>
		/// This is the last field of the pattern. Any property declared in another part of the
		/// class without a matching line here has no cached args object in this part.
		/// </summary>
		static PropertyChangedEventArgs _isConsumptionTax2VisibleChangedArgs = ObservableHelper.CreateArgs<FormEditViewModel>(x => x.IsConsumptionTax2Visible);
	}
}
