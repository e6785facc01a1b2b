/*
 * Copies the form-level values held on FormViewModel into the controls of one page. SyncModelData
 * makes one pass per field over the controls that page.GetControlsAllWithRecursive returns. Each
 * pass keeps only the controls of the expected class whose LayoutControlType names that field, and
 * writes the FormViewModel property of the same name into their Data. The copy goes one way only,
 * since nothing is read back from the controls. After the 78 fixed fields, SyncSalesPersonSeals
 * and the three SyncOptional calls run on the same page, so their writes come last.
 */
using System.Linq;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor

{
    public partial class FormViewModel : MainContentViewModel
    {
        /// <summary>
        /// A control is updated only when both its runtime class and its LayoutControlType match
        /// one of the loops. For example, a control with LayoutControlType.FormDate that is a
        /// StringBindTextBoxViewModel rather than a DateBindTextBoxViewModel is left untouched.
        /// Every matching control gets the same value, so a page with three FormNo text boxes shows
        /// FormNo in all three, and a field with no control on the page is skipped. No two loops
        /// test the same LayoutControlType, so within the loops a control is written at most once
        /// and loop order does not decide which value wins.
        /// </summary>
        internal void SyncModelData(PageViewModel page)
        {
            // Each loop calls GetControlsAllWithRecursive again and filters its result afresh, so
            // adding a field means adding one more full pass over the page's controls. OfType runs
            // before Where, so LayoutControlType is read only from controls already known to be of
            // the loop's class.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.FormNo))
            {
                item.Data = FormNo;
            }
            // FormDate is one of the four fields matched as DateBindTextBoxViewModel; the others
            // are DeliveryDueDate, CutoffDate and IssueDate. A date field placed on the page as
            // any other control class receives nothing.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<DateBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.FormDate))
            {
                item.Data = FormDate;
            }
            // Abstract and BusinessName, like most fields here, are matched as
            // StringBindTextBoxViewModel.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.Abstract))
            {
                item.Data = Abstract;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.BusinessName))
            {
                item.Data = BusinessName;
            }
            // Each Own* field (Zip, Address1, Address2, Tel, Fax) has its own LayoutControlType,
            // so each is set on its own, and a page that carries only some of them gets only
            // those.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.OwnZip))
            {
                item.Data = OwnZip;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.OwnAddress1))
            {
                item.Data = OwnAddress1;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.OwnAddress2))
            {
                item.Data = OwnAddress2;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.OwnTel))
            {
                item.Data = OwnTel;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.OwnFax))
            {
                item.Data = OwnFax;
            }
            // SalesPerson is copied here as text. Seal-related work for the page happens
            // separately in SyncSalesPersonSeals at the end, after this value is already in place.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.SalesPerson))
            {
                item.Data = SalesPerson;
            }
            // The Customer* group starts here. Every member is a separate string field with its
            // own layout type, so, for example, a CustomerAddress2 control never receives
            // CustomerAddress1.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerCode))
            {
                item.Data = CustomerCode;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerName))
            {
                item.Data = CustomerName;
            }
            // CustomerZip is its own field and is distinct from CustomerZip1 to CustomerZip7
            // further down. A control typed CustomerZip gets only this value.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerZip))
            {
                item.Data = CustomerZip;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerAddress1))
            {
                item.Data = CustomerAddress1;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerAddress2))
            {
                item.Data = CustomerAddress2;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerTel))
            {
                item.Data = CustomerTel;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerTelForYamato))
            {
                item.Data = CustomerTelForYamato;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerFax))
            {
                item.Data = CustomerFax;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerPosition))
            {
                item.Data = CustomerPosition;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerDepartment))
            {
                item.Data = CustomerDepartment;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerContactPerson))
            {
                item.Data = CustomerContactPerson;
            }
            // CustomerTitle is the last Customer* text field before the numeric block. The later
            // customer-related fields (CustomerCorporateCode and CustomerZip1 to 7) are set
            // further down.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerTitle))
            {
                item.Data = CustomerTitle;
            }
            // The numeric fields split by control class. Total, ConsumptionTax, GensenZeigaku and
            // TotalWithoutTax go only to NumBindLabelViewModel controls, so a
            // NumBindTextBoxViewModel placed with one of these layout types receives nothing.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.Total))
            {
                item.Data = Total;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.ConsumptionTax))
            {
                item.Data = ConsumptionTax;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.GensenZeigaku))
            {
                item.Data = GensenZeigaku;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.TotalWithoutTax))
            {
                item.Data = TotalWithoutTax;
            }
            // RecieptPrice, RecieptIncludedTax and PrevTotal are the only fields sent to
            // NumBindTextBoxViewModel. Switching one of these layouts to a label class would
            // require changing the OfType here as well, or the value stops arriving.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.RecieptPrice))
            {
                item.Data = RecieptPrice;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.RecieptIncludedTax))
            {
                item.Data = RecieptIncludedTax;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.PrevTotal))
            {
                item.Data = PrevTotal;
            }
            // PaidMoney, CarryOver, ThisBuy and ThisTotal go back to NumBindLabelViewModel. Their
            // values are taken from the FormViewModel properties as they stand; nothing is
            // computed in this method.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.PaidMoney))
            {
                item.Data = PaidMoney;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CarryOver))
            {
                item.Data = CarryOver;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.ThisBuy))
            {
                item.Data = ThisBuy;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.ThisTotal))
            {
                item.Data = ThisTotal;
            }
            // The Quote* fields are all matched as StringBindTextBoxViewModel. This includes
            // QuoteDeliveryDueDate and QuoteExpirationDate, unlike DeliveryDueDate below, which is
            // matched as DateBindTextBoxViewModel.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.QuoteSubject))
            {
                item.Data = QuoteSubject;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.QuoteDeliveryDueDate))
            {
                item.Data = QuoteDeliveryDueDate;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.QuoteDealProcess))
            {
                item.Data = QuoteDealProcess;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.QuoteDeliveryPlace))
            {
                item.Data = QuoteDeliveryPlace;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.QuoteExpirationDate))
            {
                item.Data = QuoteExpirationDate;
            }
            // Title has its own layout type and is not shared with TotalTitleByTax1/2 or
            // ConsumptionTaxTitle1/2.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.Title))
            {
                item.Data = Title;
            }
            // DeliveryDueDate needs a DateBindTextBoxViewModel. A string text box tagged
            // DeliveryDueDate is skipped even though QuoteDeliveryDueDate accepts string text
            // boxes.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<DateBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.DeliveryDueDate))
            {
                item.Data = DeliveryDueDate;
            }
            // FormNoStart and FormNoEnd are distinct from FormNo at the top, so a FormNo control
            // receives only FormNo and these two go only to their own controls.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.FormNoStart))
            {
                item.Data = FormNoStart;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.FormNoEnd))
            {
                item.Data = FormNoEnd;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.DeliveryDestination))
            {
                item.Data = DeliveryDestination;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CategoryCode))
            {
                item.Data = CategoryCode;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.FormDivision))
            {
                item.Data = FormDivision;
            }
            // OwnCompayCode, OwnMailAddress and OwnHomepage extend the Own* group set earlier. The
            // layout type and property names must stay exactly as spelled here, because the match
            // is by LayoutControlType and the value comes from the property of the same name.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.OwnCompayCode))
            {
                item.Data = OwnCompayCode;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.OwnMailAddress))
            {
                item.Data = OwnMailAddress;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.OwnHomepage))
            {
                item.Data = OwnHomepage;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerCorporateCode))
            {
                item.Data = CustomerCorporateCode;
            }
            // BillingCustomerCode and BillingCustomerName are separate from CustomerCode and
            // CustomerName, so billing and customer controls can show different values on the same
            // page.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.BillingCustomerCode))
            {
                item.Data = BillingCustomerCode;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.BillingCustomerName))
            {
                item.Data = BillingCustomerName;
            }
            // CustomerZip1 to CustomerZip7 each map one property to one layout type. For example,
            // a control typed CustomerZip3 gets CustomerZip3 and nothing else, and a page holding
            // only Zip1 to Zip3 leaves the other four passes empty.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerZip1))
            {
                item.Data = CustomerZip1;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerZip2))
            {
                item.Data = CustomerZip2;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerZip3))
            {
                item.Data = CustomerZip3;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerZip4))
            {
                item.Data = CustomerZip4;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerZip5))
            {
                item.Data = CustomerZip5;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerZip6))
            {
                item.Data = CustomerZip6;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CustomerZip7))
            {
                item.Data = CustomerZip7;
            }
            // The DeliveryCustomer* group mirrors the customer fields for a second party, covering
            // code, zip, both address lines, name, contact person, tel and fax, each matched as a
            // string text box.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.DeliveryCustomerCode))
            {
                item.Data = DeliveryCustomerCode;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.DeliveryCustomerZip))
            {
                item.Data = DeliveryCustomerZip;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.DeliveryCustomerAddress1))
            {
                item.Data = DeliveryCustomerAddress1;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.DeliveryCustomerAddress2))
            {
                item.Data = DeliveryCustomerAddress2;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.DeliveryCustomerName))
            {
                item.Data = DeliveryCustomerName;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.DeliveryCustomerContactPerson))
            {
                item.Data = DeliveryCustomerContactPerson;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.DeliveryCustomerTel))
            {
                item.Data = DeliveryCustomerTel;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.DeliveryCustomerFax))
            {
                item.Data = DeliveryCustomerFax;
            }
            // CutoffDate and IssueDate are the last two date fields, and like FormDate they reach
            // DateBindTextBoxViewModel controls only.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<DateBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.CutoffDate))
            {
                item.Data = CutoffDate;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<DateBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.IssueDate))
            {
                item.Data = IssueDate;
            }
            // DetailCategoryOnlyReturnedOrDiscount and PageNum are written as text from their
            // properties; nothing here derives them from the page.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.DetailCategoryOnlyReturnedOrDiscount))
            {
                item.Data = DetailCategoryOnlyReturnedOrDiscount;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.PageNum))
            {
                item.Data = PageNum;
            }
            // The four title fields (TotalTitleByTax1/2 and ConsumptionTaxTitle1/2) are string
            // text boxes that pair by suffix with the numeric label fields that follow.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.TotalTitleByTax1))
            {
                item.Data = TotalTitleByTax1;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.TotalTitleByTax2))
            {
                item.Data = TotalTitleByTax2;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.ConsumptionTaxTitle1))
            {
                item.Data = ConsumptionTaxTitle1;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<StringBindTextBoxViewModel>().Where(s => s.LayoutControlType == LayoutControlType.ConsumptionTaxTitle2))
            {
                item.Data = ConsumptionTaxTitle2;
            }
            // TotalAmountByTax1/2 and ConsumptionTax1/2 go to NumBindLabelViewModel.
            // ConsumptionTax1 and ConsumptionTax2 are layout types distinct from ConsumptionTax
            // above, so the single ConsumptionTax control is not touched here.
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.TotalAmountByTax1))
            {
                item.Data = TotalAmountByTax1;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.TotalAmountByTax2))
            {
                item.Data = TotalAmountByTax2;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.ConsumptionTax1))
            {
                item.Data = ConsumptionTax1;
            }
            foreach (var item in page.GetControlsAllWithRecursive().OfType<NumBindLabelViewModel>().Where(s => s.LayoutControlType == LayoutControlType.ConsumptionTax2))
            {
                item.Data = ConsumptionTax2;
            }
            // These four calls run only after every fixed field above has been written. Any Data
            // they set on a control already handled above therefore replaces that value, and all
            // four receive the same page.
            SyncSalesPersonSeals(page);
            // SyncOptionalStrings runs before the numeric and date optional passes, in the fixed
            // order shown.
            SyncOptionalStrings(page);
            SyncOptionalNumbers(page);
            // SyncOptionalDates is the last call, so its writes are the final ones made to the
            // page by this method.
            SyncOptionalDates(page);
        }
    }
}
