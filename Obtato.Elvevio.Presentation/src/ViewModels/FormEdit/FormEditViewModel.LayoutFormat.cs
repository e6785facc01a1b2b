/*
 * Collapses the display flags of every form in Forms into one nullable value per flag, so that the
 * editor shows a single setting for a selection of forms. For each flag it reads the value from
 * Forms[0].Layout.Format and uses Enumerable.All to check whether every form's format holds that
 * same value. If all agree, the matching view-model property gets that value; if any form differs,
 * the property is set to null, which the existing comments mark as 未定. Each block reads only Forms
 * and writes only its own property, so the blocks do not depend on one another's order. The whole
 * run sits between setting IsLoading to true and setting it back to false.
 */
using System.Linq;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit
{
    /// <summary>
    /// フォーム編集画面のViewModel
    /// </summary>
    public partial class FormEditViewModel : WorkspaceViewModelBase
    {
        /// <summary>
        /// Forms must hold at least one form, because every block reads Forms[0] before any
        /// comparison. When all forms agree on a flag, that block compares every one of the n
        /// forms, including Forms[0] against itself. So with agreeing forms the method does n
        /// comparisons per flag. A mismatch stops that flag's scan early.
        /// </summary>
        private void LoadLayoutFormat(ILayout layout)
        {
            // IsLoading is set before any visibility property is assigned and cleared only at the
            // very end. Every assignment below therefore happens while it is true. An exception
            // from any block in between leaves it set.
            this.IsLoading = true;

            // The first form's value is the reference for the flag. Example: with three forms
            // whose ShowTitle is true, true and false, All returns false at the third form, so
            // IsTitleVisible becomes null. With true, true and true it becomes true.
            bool isTitleVisible = this.Forms[0].Layout.Format.ShowTitle;
            // All stops at the first form whose value differs from the reference. Because Forms[0]
            // is part of the sequence it is compared with itself, which always matches.
            if (this.Forms.All(
                f => f.Layout.Format.ShowTitle == isTitleVisible))
            {
                // With exactly one form this branch is always taken, since the only comparison is
                // Forms[0] against its own value. A single-form selection therefore never yields
                // null here or in any later block.
                this.IsTitleVisible = isTitleVisible;
            }
            else
            {
                // 未定
                this.IsTitleVisible = null;
            }

            // The form date flag follows the same pattern: ShowFormDate of the first form is the
            // reference, and any differing form turns IsFormDateVisible into null.
            bool isFormDateVisible = this.Forms[0].Layout.Format.ShowFormDate;
            if (this.Forms.All(f => f.Layout.Format.ShowFormDate == isFormDateVisible))
            {
                this.IsFormDateVisible = isFormDateVisible;
            }
            else
            {
                // 未定
                this.IsFormDateVisible = null;
            }

            // The cutoff date flag is reduced on its own. Two forms with true and false give null;
            // two forms with false and false give false.
            bool isCutoffDateVisible = this.Forms[0].Layout.Format.ShowCutoffDate;
            if (this.Forms.All(f => f.Layout.Format.ShowCutoffDate == isCutoffDateVisible))
            {
                this.IsCutoffDateVisible = isCutoffDateVisible;
            }
            else
            {
                // 未定
                this.IsCutoffDateVisible = null;
            }

            // Reading Forms[0] into a local before calling All gives the lambda a fixed value to
            // compare each form's ShowIssueDate against.
            bool isIssueDateVisible = this.Forms[0].Layout.Format.ShowIssueDate;
            if (this.Forms.All(f => f.Layout.Format.ShowIssueDate == isIssueDateVisible))
            {
                this.IsIssueDateVisible = isIssueDateVisible;
            }
            else
            {
                // 未定
                this.IsIssueDateVisible = null;
            }

            // This local has exactly the same name as the property assigned below. On the
            // assignment, the this. prefix is what makes the left side the property and the right
            // side the local.
            bool IsDeliveryDueDateVisible = this.Forms[0].Layout.Format.ShowDeliveryDueDate;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDeliveryDueDate == IsDeliveryDueDateVisible))
            {
                // The right-hand IsDeliveryDueDateVisible is the local read from Forms[0], not the
                // property itself.
                this.IsDeliveryDueDateVisible = IsDeliveryDueDateVisible;
            }
            else
            {
                // 未定
                this.IsDeliveryDueDateVisible = null;
            }

            // The form number flag is reduced independently of the start and end flags in the next
            // two blocks. So IsFormNoVisible can be true while IsFormNoStartVisible or
            // IsFormNoEndVisible is null.
            bool isFormNoVisible = this.Forms[0].Layout.Format.ShowFormNo;
            if (this.Forms.All(f => f.Layout.Format.ShowFormNo == isFormNoVisible))
            {
                this.IsFormNoVisible = isFormNoVisible;
            }
            else
            {
                // 未定
                this.IsFormNoVisible = null;
            }

            // ShowFormNoStart is compared across all forms on its own; its result does not depend
            // on ShowFormNo above.
            bool isFormNoStartVisible = this.Forms[0].Layout.Format.ShowFormNoStart;
            if (this.Forms.All(f => f.Layout.Format.ShowFormNoStart == isFormNoStartVisible))
            {
                this.IsFormNoStartVisible = isFormNoStartVisible;
            }
            else
            {
                // 未定
                this.IsFormNoStartVisible = null;
            }

            // Example: forms with ShowFormNoEnd false, false and false make All return true after
            // three comparisons. IsFormNoEndVisible then becomes false, not null.
            bool isFormNoEndVisible = this.Forms[0].Layout.Format.ShowFormNoEnd;
            if (this.Forms.All(f => f.Layout.Format.ShowFormNoEnd == isFormNoEndVisible))
            {
                this.IsFormNoEndVisible = isFormNoEndVisible;
            }
            else
            {
                // 未定
                this.IsFormNoEndVisible = null;
            }

            // When All returns false here, it means at least one form disagrees with Forms[0] on
            // ShowAbstract. It does not mean the flag itself is false.
            bool isAbstractVisible = this.Forms[0].Layout.Format.ShowAbstract;
            if (this.Forms.All(f => f.Layout.Format.ShowAbstract == isAbstractVisible))
            {
                this.IsAbstractVisible = isAbstractVisible;
            }
            else
            {
                // 未定
                this.IsAbstractVisible = null;
            }

            // The quote flags begin here: subject, delivery due date, delivery place, deal process
            // and expiration date. Each has its own block and its own nullable property.
            bool isQuoteSubjectVisible = this.Forms[0].Layout.Format.ShowQuoteSubject;
            if (this.Forms.All(f => f.Layout.Format.ShowQuoteSubject == isQuoteSubjectVisible))
            {
                this.IsQuoteSubjectVisible = isQuoteSubjectVisible;
            }
            else
            {
                // 未定
                this.IsQuoteSubjectVisible = null;
            }

            // ShowQuoteDeliveryDueDate is a separate member from ShowDeliveryDueDate above. The
            // two properties can therefore end up with different values for the same forms.
            bool isQuoteDeliveryDueDateVisible = this.Forms[0].Layout.Format.ShowQuoteDeliveryDueDate;
            if (this.Forms.All(
                f => f.Layout.Format.ShowQuoteDeliveryDueDate == isQuoteDeliveryDueDateVisible))
            {
                this.IsQuoteDeliveryDueDateVisible = isQuoteDeliveryDueDateVisible;
            }
            else
            {
                // 未定
                this.IsQuoteDeliveryDueDateVisible = null;
            }

            // If the second form already differs on ShowQuoteDeliveryPlace, All stops there and
            // the remaining forms are not read for this flag.
            bool isQuoteDeliveryPlaceVisible = this.Forms[0].Layout.Format.ShowQuoteDeliveryPlace;
            if (this.Forms.All(
                f => f.Layout.Format.ShowQuoteDeliveryPlace == isQuoteDeliveryPlaceVisible))
            {
                this.IsQuoteDeliveryPlaceVisible = isQuoteDeliveryPlaceVisible;
            }
            else
            {
                // 未定
                this.IsQuoteDeliveryPlaceVisible = null;
            }

            // The deal process flag of every form must match the first form's value for
            // IsQuoteDealProcessVisible to receive a concrete true or false.
            bool isQuoteDealProcessVisible = this.Forms[0].Layout.Format.ShowQuoteDealProcess;
            if (this.Forms.All(
                f => f.Layout.Format.ShowQuoteDealProcess == isQuoteDealProcessVisible))
            {
                this.IsQuoteDealProcessVisible = isQuoteDealProcessVisible;
            }
            else
            {
                // 未定
                this.IsQuoteDealProcessVisible = null;
            }

            // The last quote flag is the expiration date. A selection of forms that agree on all
            // other quote flags can still give null here.
            bool isQuoteExpirationDateVisible = this.Forms[0].Layout.Format.ShowQuoteExpirationDate;
            if (this.Forms.All(
                f => f.Layout.Format.ShowQuoteExpirationDate == isQuoteExpirationDateVisible))
            {
                this.IsQuoteExpirationDateVisible = isQuoteExpirationDateVisible;
            }
            else
            {
                // 未定
                this.IsQuoteExpirationDateVisible = null;
            }

            // ShowDeliveryDestination is compared across forms with the same first-form reference
            // scheme as every other block.
            bool isDeliveryDestinationVisible = this.Forms[0].Layout.Format.ShowDeliveryDestination;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDeliveryDestination == isDeliveryDestinationVisible))
            {
                this.IsDeliveryDestinationVisible = isDeliveryDestinationVisible;
            }
            else
            {
                // 未定
                this.IsDeliveryDestinationVisible = null;
            }

            // Category code visibility: two agreeing forms with true set IsCategoryCodeVisible to
            // true; any single false among them gives null.
            bool isCategoryCodeVisible = this.Forms[0].Layout.Format.ShowCategoryCode;
            if (this.Forms.All(f => f.Layout.Format.ShowCategoryCode == isCategoryCodeVisible))
            {
                this.IsCategoryCodeVisible = isCategoryCodeVisible;
            }
            else
            {
                // 未定
                this.IsCategoryCodeVisible = null;
            }

            // The form division flag is read from the same Layout.Format object path as the
            // others: Forms[i].Layout.Format.ShowFormDivision.
            bool isFormDivisionVisible = this.Forms[0].Layout.Format.ShowFormDivision;
            if (this.Forms.All(f => f.Layout.Format.ShowFormDivision == isFormDivisionVisible))
            {
                this.IsFormDivisionVisible = isFormDivisionVisible;
            }
            else
            {
                // 未定
                this.IsFormDivisionVisible = null;
            }

            // The member and property names keep the spelling OwnCompay as they stand. Renaming
            // one side means renaming the Format member and the view-model property each at its
            // own declaration.
            bool isOwnCompayCodeVisible = this.Forms[0].Layout.Format.ShowOwnCompayCode;
            if (this.Forms.All(f => f.Layout.Format.ShowOwnCompayCode == isOwnCompayCodeVisible))
            {
                // This is reached only when every form's ShowOwnCompayCode equals the first form's
                // value.
                this.IsOwnCompayCodeVisible = isOwnCompayCodeVisible;
            }
            else
            {
                // 未定
                this.IsOwnCompayCodeVisible = null;
            }

            // The business name and the own-side contact fields that follow (zip, two address
            // lines, phone, fax, sales person, mail address, homepage) are each reduced by their
            // own block.
            bool isBusinessNameVisible = this.Forms[0].Layout.Format.ShowBusinessName;
            if (this.Forms.All(f => f.Layout.Format.ShowBusinessName == isBusinessNameVisible))
            {
                this.IsBusinessNameVisible = isBusinessNameVisible;
            }
            else
            {
                // 未定
                this.IsBusinessNameVisible = null;
            }

            // The own zip flag is independent of the customer zip flags further down.
            bool isOwnZipVisible = this.Forms[0].Layout.Format.ShowOwnZip;
            if (this.Forms.All(f => f.Layout.Format.ShowOwnZip == isOwnZipVisible))
            {
                this.IsOwnZipVisible = isOwnZipVisible;
            }
            else
            {
                // 未定
                this.IsOwnZipVisible = null;
            }

            bool isOwnAddress1Visible = this.Forms[0].Layout.Format.ShowOwnAddress1;
            if (this.Forms.All(f => f.Layout.Format.ShowOwnAddress1 == isOwnAddress1Visible))
            {
                this.IsOwnAddress1Visible = isOwnAddress1Visible;
            }
            else
            {
                // 未定
                this.IsOwnAddress1Visible = null;
            }

            // ShowOwnAddress2 follows the same reduction: the value from Forms[0] if all forms
            // agree, otherwise null.
            bool isOwnAddress2Visible = this.Forms[0].Layout.Format.ShowOwnAddress2;
            if (this.Forms.All(f => f.Layout.Format.ShowOwnAddress2 == isOwnAddress2Visible))
            {
                this.IsOwnAddress2Visible = isOwnAddress2Visible;
            }
            else
            {
                // 未定
                this.IsOwnAddress2Visible = null;
            }

            // Example: four forms with ShowOwnTel true, true, true and true give four comparisons
            // and IsOwnTelVisible true.
            bool isOwnTelVisible = this.Forms[0].Layout.Format.ShowOwnTel;
            if (this.Forms.All(f => f.Layout.Format.ShowOwnTel == isOwnTelVisible))
            {
                this.IsOwnTelVisible = isOwnTelVisible;
            }
            else
            {
                // 未定
                this.IsOwnTelVisible = null;
            }

            // The own fax flag keeps its own result; it is not tied to the phone flag above.
            bool isOwnFaxVisible = this.Forms[0].Layout.Format.ShowOwnFax;
            if (this.Forms.All(f => f.Layout.Format.ShowOwnFax == isOwnFaxVisible))
            {
                this.IsOwnFaxVisible = isOwnFaxVisible;
            }
            else
            {
                // 未定
                this.IsOwnFaxVisible = null;
            }

            // ShowSalesPerson is compared across forms like the own-side fields around it.
            bool isSalesPersonVisible = this.Forms[0].Layout.Format.ShowSalesPerson;
            if (this.Forms.All(f => f.Layout.Format.ShowSalesPerson == isSalesPersonVisible))
            {
                this.IsSalesPersonVisible = isSalesPersonVisible;
            }
            else
            {
                // 未定
                this.IsSalesPersonVisible = null;
            }

            // Mail address visibility becomes null as soon as one form's ShowOwnMailAddress
            // differs from the first form's.
            bool isOwnMailAddressVisible = this.Forms[0].Layout.Format.ShowOwnMailAddress;
            if (this.Forms.All(f => f.Layout.Format.ShowOwnMailAddress == isOwnMailAddressVisible))
            {
                this.IsOwnMailAddressVisible = isOwnMailAddressVisible;
            }
            else
            {
                // 未定
                this.IsOwnMailAddressVisible = null;
            }

            // The homepage flag is the last own-side field before the customer fields start.
            bool isOwnHomepageVisible = this.Forms[0].Layout.Format.ShowOwnHomepage;
            if (this.Forms.All(f => f.Layout.Format.ShowOwnHomepage == isOwnHomepageVisible))
            {
                this.IsOwnHomepageVisible = isOwnHomepageVisible;
            }
            else
            {
                // 未定
                this.IsOwnHomepageVisible = null;
            }

            // The customer block begins here, starting with the corporate code and continuing
            // through code, name, zip, addresses, phone, fax, department, position, contact person
            // and title.
            bool isCustomerCorporateCodeVisible = this.Forms[0].Layout.Format.ShowCustomerCorporateCode;
            if (this.Forms.All(
                f => f.Layout.Format.ShowCustomerCorporateCode == isCustomerCorporateCodeVisible))
            {
                this.IsCustomerCorporateCodeVisible = isCustomerCorporateCodeVisible;
            }
            else
            {
                // 未定
                this.IsCustomerCorporateCodeVisible = null;
            }

            // The customer code flag is separate from the corporate code flag just above, and each
            // gets its own tri-state result.
            bool isCustomerCodeVisible = this.Forms[0].Layout.Format.ShowCustomerCode;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerCode == isCustomerCodeVisible))
            {
                this.IsCustomerCodeVisible = isCustomerCodeVisible;
            }
            else
            {
                // 未定
                this.IsCustomerCodeVisible = null;
            }

            // ShowCustomerName is reduced across all forms with Forms[0] as the reference value.
            bool isCustomerNameVisible = this.Forms[0].Layout.Format.ShowCustomerName;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerName == isCustomerNameVisible))
            {
                this.IsCustomerNameVisible = isCustomerNameVisible;
            }
            else
            {
                // 未定
                this.IsCustomerNameVisible = null;
            }

            // This single customer zip flag is distinct from the numbered ShowCustomerZip1 to
            // ShowCustomerZip7 flags further down.
            bool isCustomerZipVisible = this.Forms[0].Layout.Format.ShowCustomerZip;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerZip == isCustomerZipVisible))
            {
                this.IsCustomerZipVisible = isCustomerZipVisible;
            }
            else
            {
                // 未定
                this.IsCustomerZipVisible = null;
            }

            // The first customer address line flag; the lambda is wrapped over two lines, but the
            // comparison is the same equality test as in the one-line blocks.
            bool isCustomerAddress1Visible = this.Forms[0].Layout.Format.ShowCustomerAddress1;
            if (this.Forms.All(
                f => f.Layout.Format.ShowCustomerAddress1 == isCustomerAddress1Visible))
            {
                this.IsCustomerAddress1Visible = isCustomerAddress1Visible;
            }
            else
            {
                // 未定
                this.IsCustomerAddress1Visible = null;
            }

            // The second customer address line is compared independently of the first.
            bool isCustomerAddress2Visible = this.Forms[0].Layout.Format.ShowCustomerAddress2;
            if (this.Forms.All(
                f => f.Layout.Format.ShowCustomerAddress2 == isCustomerAddress2Visible))
            {
                this.IsCustomerAddress2Visible = isCustomerAddress2Visible;
            }
            else
            {
                // 未定
                this.IsCustomerAddress2Visible = null;
            }

            // ShowCustomerTel has its own result; the ForYamato phone flag in the next block is a
            // different member.
            bool isCustomerTelVisible = this.Forms[0].Layout.Format.ShowCustomerTel;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerTel == isCustomerTelVisible))
            {
                this.IsCustomerTelVisible = isCustomerTelVisible;
            }
            else
            {
                // 未定
                this.IsCustomerTelVisible = null;
            }

            // ShowCustomerTelForYamato is used as it stands and is reduced separately from
            // ShowCustomerTel. Forms can agree on one and disagree on the other.
            bool isCustomerTelForYamatoVisible = this.Forms[0].Layout.Format.ShowCustomerTelForYamato;
            if (this.Forms.All(
                f => f.Layout.Format.ShowCustomerTelForYamato == isCustomerTelForYamatoVisible))
            {
                this.IsCustomerTelForYamatoVisible = isCustomerTelForYamatoVisible;
            }
            else
            {
                // 未定
                this.IsCustomerTelForYamatoVisible = null;
            }

            // The customer fax flag is null unless every form carries the first form's value.
            bool isCustomerFaxVisible = this.Forms[0].Layout.Format.ShowCustomerFax;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerFax == isCustomerFaxVisible))
            {
                this.IsCustomerFaxVisible = isCustomerFaxVisible;
            }
            else
            {
                // 未定
                this.IsCustomerFaxVisible = null;
            }

            // Customer department visibility: for example, forms with false and true give null,
            // while forms with true and true give true.
            bool isCustomerDepartmentVisible = this.Forms[0].Layout.Format.ShowCustomerDepartment;
            if (this.Forms.All(
                f => f.Layout.Format.ShowCustomerDepartment == isCustomerDepartmentVisible))
            {
                this.IsCustomerDepartmentVisible = isCustomerDepartmentVisible;
            }
            else
            {
                // 未定
                this.IsCustomerDepartmentVisible = null;
            }

            // ShowCustomerPosition is reduced like the neighbouring customer fields.
            bool isCustomerPositionVisible = this.Forms[0].Layout.Format.ShowCustomerPosition;
            if (this.Forms.All(
                f => f.Layout.Format.ShowCustomerPosition == isCustomerPositionVisible))
            {
                this.IsCustomerPositionVisible = isCustomerPositionVisible;
            }
            else
            {
                // 未定
                this.IsCustomerPositionVisible = null;
            }

            // The contact person flag's lambda compares each form against the local captured from
            // Forms[0].
            bool isCustomerContactPersonVisible = this.Forms[0].Layout.Format.ShowCustomerContactPerson;
            if (this.Forms.All(
                f => f.Layout.Format.ShowCustomerContactPerson == isCustomerContactPersonVisible))
            {
                this.IsCustomerContactPersonVisible = isCustomerContactPersonVisible;
            }
            else
            {
                // 未定
                this.IsCustomerContactPersonVisible = null;
            }

            // The customer title flag closes the customer group before the billing flags.
            bool isCustomerTitleVisible = this.Forms[0].Layout.Format.ShowCustomerTitle;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerTitle == isCustomerTitleVisible))
            {
                this.IsCustomerTitleVisible = isCustomerTitleVisible;
            }
            else
            {
                // 未定
                this.IsCustomerTitleVisible = null;
            }

            // The billing customer code and billing customer name flags come next, each with its
            // own block.
            bool isBillingCustomerCodeVisible = this.Forms[0].Layout.Format.ShowBillingCustomerCode;
            if (this.Forms.All(
                f => f.Layout.Format.ShowBillingCustomerCode == isBillingCustomerCodeVisible))
            {
                this.IsBillingCustomerCodeVisible = isBillingCustomerCodeVisible;
            }
            else
            {
                // 未定
                this.IsBillingCustomerCodeVisible = null;
            }

            // ShowBillingCustomerName is compared across forms independently of the customer name
            // flag above.
            bool isBillingCustomerNameVisible = this.Forms[0].Layout.Format.ShowBillingCustomerName;
            if (this.Forms.All(
                f => f.Layout.Format.ShowBillingCustomerName == isBillingCustomerNameVisible))
            {
                this.IsBillingCustomerNameVisible = isBillingCustomerNameVisible;
            }
            else
            {
                // 未定
                this.IsBillingCustomerNameVisible = null;
            }

            // Seven numbered customer zip flags follow. Each is compared on its own, and none is
            // derived from ShowCustomerZip or from another numbered flag.
            bool isCustomerZip1Visible = this.Forms[0].Layout.Format.ShowCustomerZip1;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerZip1 == isCustomerZip1Visible))
            {
                this.IsCustomerZip1Visible = isCustomerZip1Visible;
            }
            else
            {
                // 未定
                this.IsCustomerZip1Visible = null;
            }

            // Number 2 of the numbered zip flags. Its result can differ from that of number 1 for
            // the same set of forms.
            bool isCustomerZip2Visible = this.Forms[0].Layout.Format.ShowCustomerZip2;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerZip2 == isCustomerZip2Visible))
            {
                this.IsCustomerZip2Visible = isCustomerZip2Visible;
            }
            else
            {
                // 未定
                this.IsCustomerZip2Visible = null;
            }

            // Number 3: null when any form differs from Forms[0] on ShowCustomerZip3.
            bool isCustomerZip3Visible = this.Forms[0].Layout.Format.ShowCustomerZip3;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerZip3 == isCustomerZip3Visible))
            {
                this.IsCustomerZip3Visible = isCustomerZip3Visible;
            }
            else
            {
                // 未定
                this.IsCustomerZip3Visible = null;
            }

            // Number 4 follows the same first-form reference pattern.
            bool isCustomerZip4Visible = this.Forms[0].Layout.Format.ShowCustomerZip4;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerZip4 == isCustomerZip4Visible))
            {
                this.IsCustomerZip4Visible = isCustomerZip4Visible;
            }
            else
            {
                // 未定
                this.IsCustomerZip4Visible = null;
            }

            // Number 5 of the numbered zip flags.
            bool isCustomerZip5Visible = this.Forms[0].Layout.Format.ShowCustomerZip5;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerZip5 == isCustomerZip5Visible))
            {
                this.IsCustomerZip5Visible = isCustomerZip5Visible;
            }
            else
            {
                // 未定
                this.IsCustomerZip5Visible = null;
            }

            // Number 6; with a single form the value is simply that form's ShowCustomerZip6.
            bool isCustomerZip6Visible = this.Forms[0].Layout.Format.ShowCustomerZip6;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerZip6 == isCustomerZip6Visible))
            {
                this.IsCustomerZip6Visible = isCustomerZip6Visible;
            }
            else
            {
                // 未定
                this.IsCustomerZip6Visible = null;
            }

            // Number 7 is the last numbered zip flag.
            bool isCustomerZip7Visible = this.Forms[0].Layout.Format.ShowCustomerZip7;
            if (this.Forms.All(f => f.Layout.Format.ShowCustomerZip7 == isCustomerZip7Visible))
            {
                this.IsCustomerZip7Visible = isCustomerZip7Visible;
            }
            else
            {
                // 未定
                this.IsCustomerZip7Visible = null;
            }

            // The delivery customer fields start here: code, zip, two address lines, name, contact
            // person, phone and fax.
            bool isDeliveryCustomerCodeVisible = this.Forms[0].Layout.Format.ShowDeliveryCustomerCode;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDeliveryCustomerCode == isDeliveryCustomerCodeVisible))
            {
                this.IsDeliveryCustomerCodeVisible = isDeliveryCustomerCodeVisible;
            }
            else
            {
                // 未定
                this.IsDeliveryCustomerCodeVisible = null;
            }

            // The delivery customer zip flag is separate from both the customer zip flags and the
            // own zip flag.
            bool isDeliveryCustomerZipVisible = this.Forms[0].Layout.Format.ShowDeliveryCustomerZip;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDeliveryCustomerZip == isDeliveryCustomerZipVisible))
            {
                this.IsDeliveryCustomerZipVisible = isDeliveryCustomerZipVisible;
            }
            else
            {
                // 未定
                this.IsDeliveryCustomerZipVisible = null;
            }

            // The first delivery address line is compared across every form, stopping at the first
            // mismatch.
            bool isDeliveryCustomerAddress1Visible = this.Forms[0].Layout.Format.ShowDeliveryCustomerAddress1;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDeliveryCustomerAddress1 == isDeliveryCustomerAddress1Visible))
            {
                this.IsDeliveryCustomerAddress1Visible = isDeliveryCustomerAddress1Visible;
            }
            else
            {
                // 未定
                this.IsDeliveryCustomerAddress1Visible = null;
            }

            // The second delivery address line is reduced independently of the first.
            bool isDeliveryCustomerAddress2Visible = this.Forms[0].Layout.Format.ShowDeliveryCustomerAddress2;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDeliveryCustomerAddress2 == isDeliveryCustomerAddress2Visible))
            {
                this.IsDeliveryCustomerAddress2Visible = isDeliveryCustomerAddress2Visible;
            }
            else
            {
                // 未定
                this.IsDeliveryCustomerAddress2Visible = null;
            }

            // ShowDeliveryCustomerName is null-reduced like the other delivery customer fields.
            bool isDeliveryCustomerNameVisible = this.Forms[0].Layout.Format.ShowDeliveryCustomerName;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDeliveryCustomerName == isDeliveryCustomerNameVisible))
            {
                this.IsDeliveryCustomerNameVisible = isDeliveryCustomerNameVisible;
            }
            else
            {
                // 未定
                this.IsDeliveryCustomerNameVisible = null;
            }

            // The equality test is split over two lines in the lambda, but it still compares each
            // form's value against this local.
            bool isDeliveryCustomerContactPersonVisible = this.Forms[0].Layout.Format.ShowDeliveryCustomerContactPerson;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDeliveryCustomerContactPerson ==
                    isDeliveryCustomerContactPersonVisible))
            {
                this.IsDeliveryCustomerContactPersonVisible = isDeliveryCustomerContactPersonVisible;
            }
            else
            {
                // 未定
                this.IsDeliveryCustomerContactPersonVisible = null;
            }

            // The delivery customer phone flag agrees only if every form matches Forms[0].
            bool isDeliveryCustomerTelVisible = this.Forms[0].Layout.Format.ShowDeliveryCustomerTel;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDeliveryCustomerTel == isDeliveryCustomerTelVisible))
            {
                this.IsDeliveryCustomerTelVisible = isDeliveryCustomerTelVisible;
            }
            else
            {
                // 未定
                this.IsDeliveryCustomerTelVisible = null;
            }

            // The delivery customer fax flag is the last of the delivery customer group.
            bool isDeliveryCustomerFaxVisible = this.Forms[0].Layout.Format.ShowDeliveryCustomerFax;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDeliveryCustomerFax == isDeliveryCustomerFaxVisible))
            {
                this.IsDeliveryCustomerFaxVisible = isDeliveryCustomerFaxVisible;
            }
            else
            {
                // 未定
                this.IsDeliveryCustomerFaxVisible = null;
            }

            // The totals group starts here: total, consumption tax, total without tax, previous
            // total, paid money, carry over, this buy and this total.
            bool isTotalVisible = this.Forms[0].Layout.Format.ShowTotal;
            if (this.Forms.All(f => f.Layout.Format.ShowTotal == isTotalVisible))
            {
                this.IsTotalVisible = isTotalVisible;
            }
            else
            {
                // 未定
                this.IsTotalVisible = null;
            }

            // ShowConsumptionTax here is the overall tax flag. The numbered tax flags near the end
            // are separate members with their own properties.
            bool isConsumptionTaxVisible = this.Forms[0].Layout.Format.ShowConsumptionTax;
            if (this.Forms.All(f => f.Layout.Format.ShowConsumptionTax == isConsumptionTaxVisible))
            {
                this.IsConsumptionTaxVisible = isConsumptionTaxVisible;
            }
            else
            {
                // 未定
                this.IsConsumptionTaxVisible = null;
            }

            // Total without tax: forms with true, false and true give null after All stops at the
            // second form.
            bool isTotalWithoutTaxVisible = this.Forms[0].Layout.Format.ShowTotalWithoutTax;
            if (this.Forms.All(f => f.Layout.Format.ShowTotalWithoutTax == isTotalWithoutTaxVisible))
            {
                this.IsTotalWithoutTaxVisible = isTotalWithoutTaxVisible;
            }
            else
            {
                // 未定
                this.IsTotalWithoutTaxVisible = null;
            }

            // ShowPrevTotal is reduced independently of the other totals.
            bool isPrevTotalVisible = this.Forms[0].Layout.Format.ShowPrevTotal;
            if (this.Forms.All(f => f.Layout.Format.ShowPrevTotal == isPrevTotalVisible))
            {
                this.IsPrevTotalVisible = isPrevTotalVisible;
            }
            else
            {
                // 未定
                this.IsPrevTotalVisible = null;
            }

            // This paid money flag is distinct from ShowDetailPaidMoney in the detail group below.
            bool isPaidMoneyVisible = this.Forms[0].Layout.Format.ShowPaidMoney;
            if (this.Forms.All(f => f.Layout.Format.ShowPaidMoney == isPaidMoneyVisible))
            {
                this.IsPaidMoneyVisible = isPaidMoneyVisible;
            }
            else
            {
                // 未定
                this.IsPaidMoneyVisible = null;
            }

            // The carry over flag is compared across forms like the other totals.
            bool isCarryOverVisible = this.Forms[0].Layout.Format.ShowCarryOver;
            if (this.Forms.All(f => f.Layout.Format.ShowCarryOver == isCarryOverVisible))
            {
                this.IsCarryOverVisible = isCarryOverVisible;
            }
            else
            {
                // 未定
                this.IsCarryOverVisible = null;
            }

            // ShowThisBuy takes the value of the first form only when every form agrees.
            bool isThisBuyVisible = this.Forms[0].Layout.Format.ShowThisBuy;
            if (this.Forms.All(f => f.Layout.Format.ShowThisBuy == isThisBuyVisible))
            {
                this.IsThisBuyVisible = isThisBuyVisible;
            }
            else
            {
                // 未定
                this.IsThisBuyVisible = null;
            }

            // This total closes the totals group.
            bool isThisTotalVisible = this.Forms[0].Layout.Format.ShowThisTotal;
            if (this.Forms.All(f => f.Layout.Format.ShowThisTotal == isThisTotalVisible))
            {
                this.IsThisTotalVisible = isThisTotalVisible;
            }
            else
            {
                // 未定
                this.IsThisTotalVisible = null;
            }

            // The detail flags begin here. ShowDetailFormDate is separate from the header
            // ShowFormDate, and the two properties may differ.
            bool isDetailFormDateVisible = this.Forms[0].Layout.Format.ShowDetailFormDate;
            if (this.Forms.All(f => f.Layout.Format.ShowDetailFormDate == isDetailFormDateVisible))
            {
                this.IsDetailFormDateVisible = isDetailFormDateVisible;
            }
            else
            {
                // 未定
                this.IsDetailFormDateVisible = null;
            }

            // The detail form number is reduced independently of ShowFormNo and its start and end
            // flags.
            bool isDetailFormNoVisible = this.Forms[0].Layout.Format.ShowDetailFormNo;
            if (this.Forms.All(f => f.Layout.Format.ShowDetailFormNo == isDetailFormNoVisible))
            {
                this.IsDetailFormNoVisible = isDetailFormNoVisible;
            }
            else
            {
                // 未定
                this.IsDetailFormNoVisible = null;
            }

            // The product code and product name flags are each compared across all forms.
            bool isProductCodeVisible = this.Forms[0].Layout.Format.ShowProductCode;
            if (this.Forms.All(f => f.Layout.Format.ShowProductCode == isProductCodeVisible))
            {
                this.IsProductCodeVisible = isProductCodeVisible;
            }
            else
            {
                // 未定
                this.IsProductCodeVisible = null;
            }

            // ShowProductName yields null on the first form that differs from Forms[0].
            bool isProductNameVisible = this.Forms[0].Layout.Format.ShowProductName;
            if (this.Forms.All(f => f.Layout.Format.ShowProductName == isProductNameVisible))
            {
                this.IsProductNameVisible = isProductNameVisible;
            }
            else
            {
                // 未定
                this.IsProductNameVisible = null;
            }

            // The unit flag follows the same pattern as the other detail columns.
            bool isUnitVisible = this.Forms[0].Layout.Format.ShowUnit;
            if (this.Forms.All(f => f.Layout.Format.ShowUnit == isUnitVisible))
            {
                this.IsUnitVisible = isUnitVisible;
            }
            else
            {
                // 未定
                this.IsUnitVisible = null;
            }

            // The quantity flag: two forms with false and false give IsQuantityVisible false.
            bool isQuantityVisible = this.Forms[0].Layout.Format.ShowQuantity;
            if (this.Forms.All(f => f.Layout.Format.ShowQuantity == isQuantityVisible))
            {
                this.IsQuantityVisible = isQuantityVisible;
            }
            else
            {
                // 未定
                this.IsQuantityVisible = null;
            }

            // ShowEach is compared form by form against the first form's value.
            bool isEachVisible = this.Forms[0].Layout.Format.ShowEach;
            if (this.Forms.All(f => f.Layout.Format.ShowEach == isEachVisible))
            {
                this.IsEachVisible = isEachVisible;
            }
            else
            {
                // 未定
                this.IsEachVisible = null;
            }

            // The price flag is separate from ShowDetailQuotePrice further down.
            bool isPriceVisible = this.Forms[0].Layout.Format.ShowPrice;
            if (this.Forms.All(f => f.Layout.Format.ShowPrice == isPriceVisible))
            {
                this.IsPriceVisible = isPriceVisible;
            }
            else
            {
                // 未定
                this.IsPriceVisible = null;
            }

            // ShowDetailSaleMoney is reduced on its own, next to the detail paid money flag.
            bool isDetailSaleMoneyVisible = this.Forms[0].Layout.Format.ShowDetailSaleMoney;
            if (this.Forms.All(f => f.Layout.Format.ShowDetailSaleMoney == isDetailSaleMoneyVisible))
            {
                this.IsDetailSaleMoneyVisible = isDetailSaleMoneyVisible;
            }
            else
            {
                // 未定
                this.IsDetailSaleMoneyVisible = null;
            }

            // The detail paid money flag is independent of the header ShowPaidMoney.
            bool isDetailPaidMoneyVisible = this.Forms[0].Layout.Format.ShowDetailPaidMoney;
            if (this.Forms.All(f => f.Layout.Format.ShowDetailPaidMoney == isDetailPaidMoneyVisible))
            {
                this.IsDetailPaidMoneyVisible = isDetailPaidMoneyVisible;
            }
            else
            {
                // 未定
                this.IsDetailPaidMoneyVisible = null;
            }

            // The tax class flag and the tax class symbol flag in the next block are compared
            // separately.
            bool isDetailTaxClassVisible = this.Forms[0].Layout.Format.ShowDetailTaxClass;
            if (this.Forms.All(f => f.Layout.Format.ShowDetailTaxClass == isDetailTaxClassVisible))
            {
                this.IsDetailTaxClassVisible = isDetailTaxClassVisible;
            }
            else
            {
                // 未定
                this.IsDetailTaxClassVisible = null;
            }

            // The Simbol spelling in ShowDetailTaxClassSimbol and IsDetailTaxClassSimbolVisible is
            // used as it stands on both sides.
            bool isDetailTaxClassSimbolVisible = this.Forms[0].Layout.Format.ShowDetailTaxClassSimbol;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDetailTaxClassSimbol == isDetailTaxClassSimbolVisible))
            {
                this.IsDetailTaxClassSimbolVisible = isDetailTaxClassSimbolVisible;
            }
            else
            {
                // 未定
                this.IsDetailTaxClassSimbolVisible = null;
            }

            // Like the delivery due date block, this local has the same name as the property. The
            // this. prefix below selects the property as the target.
            bool IsDetailNumberOfCaseVisible = this.Forms[0].Layout.Format.ShowDetailNumberOfCase;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDetailNumberOfCase == IsDetailNumberOfCaseVisible))
            {
                this.IsDetailNumberOfCaseVisible = IsDetailNumberOfCaseVisible;
            }
            else
            {
                // 未定
                this.IsDetailNumberOfCaseVisible = null;
            }

            // ShowDetailCase is a different member from ShowDetailNumberOfCase above, and each
            // gets its own result.
            bool isDetailCaseVisible = this.Forms[0].Layout.Format.ShowDetailCase;
            if (this.Forms.All(f => f.Layout.Format.ShowDetailCase == isDetailCaseVisible))
            {
                this.IsDetailCaseVisible = isDetailCaseVisible;
            }
            else
            {
                // 未定
                this.IsDetailCaseVisible = null;
            }

            // The model number flag is compared across every form.
            bool isDetailModelNumberVisible = this.Forms[0].Layout.Format.ShowDetailModelNumber;
            if (this.Forms.All(f => f.Layout.Format.ShowDetailModelNumber == isDetailModelNumberVisible))
            {
                this.IsDetailModelNumberVisible = isDetailModelNumberVisible;
            }
            else
            {
                // 未定
                this.IsDetailModelNumberVisible = null;
            }

            // Detail colour visibility is reduced independently of the size flag that follows.
            bool isDetailColorVisible = this.Forms[0].Layout.Format.ShowDetailColor;
            if (this.Forms.All(f => f.Layout.Format.ShowDetailColor == isDetailColorVisible))
            {
                this.IsDetailColorVisible = isDetailColorVisible;
            }
            else
            {
                // 未定
                this.IsDetailColorVisible = null;
            }

            // The detail size flag uses the first form's value when every form agrees.
            bool isDetailSizeVisible = this.Forms[0].Layout.Format.ShowDetailSize;
            if (this.Forms.All(f => f.Layout.Format.ShowDetailSize == isDetailSizeVisible))
            {
                this.IsDetailSizeVisible = isDetailSizeVisible;
            }
            else
            {
                // 未定
                this.IsDetailSizeVisible = null;
            }

            // ShowNote is compared across forms like the detail columns around it.
            bool isNoteVisible = this.Forms[0].Layout.Format.ShowNote;
            if (this.Forms.All(f => f.Layout.Format.ShowNote == isNoteVisible))
            {
                this.IsNoteVisible = isNoteVisible;
            }
            else
            {
                // 未定
                this.IsNoteVisible = null;
            }

            // The detail subject flag is separate from ShowQuoteSubject in the quote group.
            bool isDetailSubjectVisible = this.Forms[0].Layout.Format.ShowDetailSubject;
            if (this.Forms.All(f => f.Layout.Format.ShowDetailSubject == isDetailSubjectVisible))
            {
                this.IsDetailSubjectVisible = isDetailSubjectVisible;
            }
            else
            {
                // 未定
                this.IsDetailSubjectVisible = null;
            }

            // The detail total without tax flag is independent of the header ShowTotalWithoutTax.
            bool isDetailTotalWithoutTaxVisible = this.Forms[0].Layout.Format.ShowDetailTotalWithoutTax;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDetailTotalWithoutTax == isDetailTotalWithoutTaxVisible))
            {
                this.IsDetailTotalWithoutTaxVisible = isDetailTotalWithoutTaxVisible;
            }
            else
            {
                // 未定
                this.IsDetailTotalWithoutTaxVisible = null;
            }

            // The detail consumption tax flag is separate from the header ShowConsumptionTax and
            // from the numbered tax flags below.
            bool isDetailConsumptionTaxVisible = this.Forms[0].Layout.Format.ShowDetailConsumptionTax;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDetailConsumptionTax == isDetailConsumptionTaxVisible))
            {
                this.IsDetailConsumptionTaxVisible = isDetailConsumptionTaxVisible;
            }
            else
            {
                // 未定
                this.IsDetailConsumptionTaxVisible = null;
            }

            // The detail quote price flag gives null if any form differs from Forms[0].
            bool isDetailQuotePriceVisible = this.Forms[0].Layout.Format.ShowDetailQuotePrice;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDetailQuotePrice == isDetailQuotePriceVisible))
            {
                this.IsDetailQuotePriceVisible = isDetailQuotePriceVisible;
            }
            else
            {
                // 未定
                this.IsDetailQuotePriceVisible = null;
            }

            // The page index label flag is reduced independently of ShowPageNum further down.
            bool isPageIndexLabelVisible = this.Forms[0].Layout.Format.ShowPageIndexLabel;
            if (this.Forms.All(f => f.Layout.Format.ShowPageIndexLabel == isPageIndexLabelVisible))
            {
                this.IsPageIndexLabelVisible = isPageIndexLabelVisible;
            }
            else
            {
                // 未定
                this.IsPageIndexLabelVisible = null;
            }

            // This flag's name ends in OnlyReturnedOrDiscount. Its local and property both carry
            // that suffix unchanged.
            bool isDetailCategoryOnlyReturnedOrDiscountVisible = this.Forms[0].Layout.Format.ShowDetailCategoryOnlyReturnedOrDiscount;
            if (this.Forms.All(
                f => f.Layout.Format.ShowDetailCategoryOnlyReturnedOrDiscount == isDetailCategoryOnlyReturnedOrDiscountVisible))
            {
                this.IsDetailCategoryOnlyReturnedOrDiscountVisible = isDetailCategoryOnlyReturnedOrDiscountVisible;
            }
            else
            {
                // 未定
                this.IsDetailCategoryOnlyReturnedOrDiscountVisible = null;
            }

            // ShowPageNum is compared across all forms on its own.
            bool isPageNumVisible = this.Forms[0].Layout.Format.ShowPageNum;
            if (this.Forms.All(f => f.Layout.Format.ShowPageNum == isPageNumVisible))
            {
                this.IsPageNumVisible = isPageNumVisible;
            }
            else
            {
                // 未定
                this.IsPageNumVisible = null;
            }

            // From here on, the locals are named isShow…Visible, while the properties drop the
            // Show part, for example IsTotalTitleByTax1Visible. Renaming must keep the pairing of
            // Format member, local and property straight.
            bool isShowTotalTitleByTax1Visible = this.Forms[0].Layout.Format.ShowTotalTitleByTax1;
            if (this.Forms.All(
                f => f.Layout.Format.ShowTotalTitleByTax1 == isShowTotalTitleByTax1Visible))
            {
                this.IsTotalTitleByTax1Visible = isShowTotalTitleByTax1Visible;
            }
            else
            {
                // 未定
                this.IsTotalTitleByTax1Visible = null;
            }

            // Tax 2 of the total title is reduced independently of tax 1. The two properties can
            // differ for the same forms.
            bool isShowTotalTitleByTax2Visible = this.Forms[0].Layout.Format.ShowTotalTitleByTax2;
            if (this.Forms.All(
                f => f.Layout.Format.ShowTotalTitleByTax2 == isShowTotalTitleByTax2Visible))
            {
                this.IsTotalTitleByTax2Visible = isShowTotalTitleByTax2Visible;
            }
            else
            {
                // 未定
                this.IsTotalTitleByTax2Visible = null;
            }

            // The consumption tax title flags come in a 1 and 2 pair. Each pair member is compared
            // across forms on its own.
            bool isShowConsumptionTaxTitle1Visible = this.Forms[0].Layout.Format.ShowConsumptionTaxTitle1;
            if (this.Forms.All(
                f => f.Layout.Format.ShowConsumptionTaxTitle1 == isShowConsumptionTaxTitle1Visible))
            {
                this.IsConsumptionTaxTitle1Visible = isShowConsumptionTaxTitle1Visible;
            }
            else
            {
                // 未定
                this.IsConsumptionTaxTitle1Visible = null;
            }

            // Title 2 yields null when any form differs from the first form on
            // ShowConsumptionTaxTitle2.
            bool isShowConsumptionTaxTitle2Visible = this.Forms[0].Layout.Format.ShowConsumptionTaxTitle2;
            if (this.Forms.All(
                f => f.Layout.Format.ShowConsumptionTaxTitle2 == isShowConsumptionTaxTitle2Visible))
            {
                this.IsConsumptionTaxTitle2Visible = isShowConsumptionTaxTitle2Visible;
            }
            else
            {
                // 未定
                this.IsConsumptionTaxTitle2Visible = null;
            }

            // The total amount flags are numbered 1 and 2 like the title flags, each with a
            // separate result.
            bool isShowTotalAmountByTax1Visible = this.Forms[0].Layout.Format.ShowTotalAmountByTax1;
            if (this.Forms.All(
                f => f.Layout.Format.ShowTotalAmountByTax1 == isShowTotalAmountByTax1Visible))
            {
                this.IsTotalAmountByTax1Visible = isShowTotalAmountByTax1Visible;
            }
            else
            {
                // 未定
                this.IsTotalAmountByTax1Visible = null;
            }

            // Example: forms with ShowTotalAmountByTax2 true and true give
            // IsTotalAmountByTax2Visible true.
            bool isShowTotalAmountByTax2Visible = this.Forms[0].Layout.Format.ShowTotalAmountByTax2;
            if (this.Forms.All(
                f => f.Layout.Format.ShowTotalAmountByTax2 == isShowTotalAmountByTax2Visible))
            {
                this.IsTotalAmountByTax2Visible = isShowTotalAmountByTax2Visible;
            }
            else
            {
                // 未定
                this.IsTotalAmountByTax2Visible = null;
            }

            // The numbered consumption tax amount flags are separate from the overall
            // ShowConsumptionTax and from the title flags above.
            bool isShowConsumptionTax1Visible = this.Forms[0].Layout.Format.ShowConsumptionTax1;
            if (this.Forms.All(
                f => f.Layout.Format.ShowConsumptionTax1 == isShowConsumptionTax1Visible))
            {
                this.IsConsumptionTax1Visible = isShowConsumptionTax1Visible;
            }
            else
            {
                // 未定
                this.IsConsumptionTax1Visible = null;
            }

            // This is the last flag block; tax 2 follows the same first-form reference rule as all
            // the others.
            bool isShowConsumptionTax2Visible = this.Forms[0].Layout.Format.ShowConsumptionTax2;
            if (this.Forms.All(
                f => f.Layout.Format.ShowConsumptionTax2 == isShowConsumptionTax2Visible))
            {
                this.IsConsumptionTax2Visible = isShowConsumptionTax2Visible;
            }
            else
            {
                // 未定
                this.IsConsumptionTax2Visible = null;
            }

            // IsLoading returns to false only after every visibility property has been assigned a
            // value or null.
            this.IsLoading = false;
        }
    }
}
