/*
 * Pushes workspace-level visibility settings down to each form view model in FormViewModels, with
 * one protected virtual handler per setting. Every handler reads the Value of a workspace property
 * and assigns it to the property of the same name on each form. All forms then end up with the
 * same flag, overwriting whatever each form held before. The handlers share the FormViewModels
 * collection they write to and a loading flag that gates them: all but one return early while
 * IsLoading is true, so a change made during loading is not copied. The handler for
 * IsDetailCategoryOnlyReturnedOrDiscountVisible is gated by IsLoaded instead and copies only while
 * that flag is false. Copying runs one way, from workspace to forms, and reaches only the forms
 * present in the collection when the handler runs.
 */
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit
{
    public partial class FormEditViewModel : WorkspaceViewModelBase
    {
        /// <summary>
        /// Copies IsCutoffDateVisible to each form. Example: with three forms, IsLoading false and
        /// IsCutoffDateVisible.Value false, all three forms get IsCutoffDateVisible false whatever
        /// each held before. With an empty FormViewModels the loop body never runs and nothing
        /// changes.
        /// </summary>
        protected virtual void OnIsCutoffDateVisibleChanged()
        {
            // While IsLoading is true every form keeps its current value. This method does not
            // replay a change that arrived during loading; only a change made after IsLoading
            // turns false reaches the forms through it.
            if (this.IsLoading)
            {
                return;
            }

            // A form added to FormViewModels after this loop finishes is not updated by it; it
            // gets the workspace value only when the handler runs again.
            foreach (var form in this.FormViewModels)
            {
                form.IsCutoffDateVisible = this.IsCutoffDateVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Same shape for IsIssueDateVisible: the IsLoading guard, then one unconditional
        /// assignment per form, so forms whose flag already matches are written again anyway.
        /// </summary>
        protected virtual void OnIsIssueDateVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsIssueDateVisible = this.IsIssueDateVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDeliveryDueDateVisible, a separate property from IsQuoteDeliveryDueDateVisible,
        /// so each form can hold different values for the two.
        /// </summary>
        protected virtual void OnIsDeliveryDueDateVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDeliveryDueDateVisible = this.IsDeliveryDueDateVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsFormNoVisible only; the start and end flags for the form number have their own
        /// handlers, and this one leaves them as they are.
        /// </summary>
        protected virtual void OnIsFormNoVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsFormNoVisible = this.IsFormNoVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsFormNoStartVisible independently of IsFormNoVisible, so a form can hold
        /// IsFormNoStartVisible true while IsFormNoVisible is false.
        /// </summary>
        protected virtual void OnIsFormNoStartVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsFormNoStartVisible = this.IsFormNoStartVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsFormNoEndVisible, the partner of the start flag; setting one of the pair leaves
        /// the other unchanged on every form.
        /// </summary>
        protected virtual void OnIsFormNoEndVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsFormNoEndVisible = this.IsFormNoEndVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsAbstractVisible to each form once loading has finished.
        /// </summary>
        protected virtual void OnIsAbstractVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsAbstractVisible = this.IsAbstractVisible.Value;
            }
            return;
        }
        /// <summary>
        /// First of the Quote-prefixed handlers; copies IsQuoteSubjectVisible, which is a different
        /// property from IsDetailSubjectVisible further down.
        /// </summary>
        protected virtual void OnIsQuoteSubjectVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsQuoteSubjectVisible = this.IsQuoteSubjectVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsQuoteDeliveryDueDateVisible, independent of the plain IsDeliveryDueDateVisible
        /// handled near the top.
        /// </summary>
        protected virtual void OnIsQuoteDeliveryDueDateVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsQuoteDeliveryDueDateVisible = this.IsQuoteDeliveryDueDateVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsQuoteDeliveryPlaceVisible, which is separate from IsDeliveryDestinationVisible,
        /// to each form.
        /// </summary>
        protected virtual void OnIsQuoteDeliveryPlaceVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsQuoteDeliveryPlaceVisible = this.IsQuoteDeliveryPlaceVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsQuoteDealProcessVisible; like its neighbours it writes every form even when the
        /// value does not change.
        /// </summary>
        protected virtual void OnIsQuoteDealProcessVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsQuoteDealProcessVisible = this.IsQuoteDealProcessVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsQuoteExpirationDateVisible; after this, only IsDetailQuotePriceVisible near the
        /// end carries a Quote name.
        /// </summary>
        protected virtual void OnIsQuoteExpirationDateVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsQuoteExpirationDateVisible = this.IsQuoteExpirationDateVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDeliveryDestinationVisible, a flag separate from each of the
        /// DeliveryCustomer-prefixed flags handled later.
        /// </summary>
        protected virtual void OnIsDeliveryDestinationVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDeliveryDestinationVisible = this.IsDeliveryDestinationVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCategoryCodeVisible to each form in the collection.
        /// </summary>
        protected virtual void OnIsCategoryCodeVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCategoryCodeVisible = this.IsCategoryCodeVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsFormDivisionVisible to each form in the collection.
        /// </summary>
        protected virtual void OnIsFormDivisionVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsFormDivisionVisible = this.IsFormDivisionVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Starts the run of Own-prefixed handlers, with IsBusinessNameVisible and
        /// IsSalesPersonVisible placed among them. The name IsOwnCompayCodeVisible is spelled the
        /// same on the workspace and on the form, so renaming either side means renaming the other.
        /// </summary>
        protected virtual void OnIsOwnCompayCodeVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsOwnCompayCodeVisible = this.IsOwnCompayCodeVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsBusinessNameVisible to each form.
        /// </summary>
        protected virtual void OnIsBusinessNameVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsBusinessNameVisible = this.IsBusinessNameVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsOwnZipVisible; it does not touch any of the Customer zip flags.
        /// </summary>
        protected virtual void OnIsOwnZipVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsOwnZipVisible = this.IsOwnZipVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsOwnAddress1Visible; the second address line has its own handler, so each line
        /// can be set on its own.
        /// </summary>
        protected virtual void OnIsOwnAddress1VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsOwnAddress1Visible = this.IsOwnAddress1Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsOwnAddress2Visible independently of IsOwnAddress1Visible.
        /// </summary>
        protected virtual void OnIsOwnAddress2VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsOwnAddress2Visible = this.IsOwnAddress2Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsOwnTelVisible to each form.
        /// </summary>
        protected virtual void OnIsOwnTelVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsOwnTelVisible = this.IsOwnTelVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsOwnFaxVisible to each form.
        /// </summary>
        protected virtual void OnIsOwnFaxVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsOwnFaxVisible = this.IsOwnFaxVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsSalesPersonVisible to each form.
        /// </summary>
        protected virtual void OnIsSalesPersonVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsSalesPersonVisible = this.IsSalesPersonVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsOwnMailAddressVisible to each form.
        /// </summary>
        protected virtual void OnIsOwnMailAddressVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsOwnMailAddressVisible = this.IsOwnMailAddressVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsOwnHomepageVisible, the last of the Own-prefixed handlers.
        /// </summary>
        protected virtual void OnIsOwnHomepageVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsOwnHomepageVisible = this.IsOwnHomepageVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Starts the Customer-prefixed handlers; copies IsCustomerCorporateCodeVisible, which is a
        /// different property from IsCustomerCodeVisible below.
        /// </summary>
        protected virtual void OnIsCustomerCorporateCodeVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerCorporateCodeVisible = this.IsCustomerCorporateCodeVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerCodeVisible; the billing and delivery customer codes are separate flags
        /// with their own handlers and are not changed here.
        /// </summary>
        protected virtual void OnIsCustomerCodeVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerCodeVisible = this.IsCustomerCodeVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerNameVisible; IsBillingCustomerNameVisible and
        /// IsDeliveryCustomerNameVisible are set only by their own handlers.
        /// </summary>
        protected virtual void OnIsCustomerNameVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerNameVisible = this.IsCustomerNameVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerZipVisible. The numbered IsCustomerZip1Visible to IsCustomerZip7Visible
        /// are separate properties with separate handlers and stay as they are.
        /// </summary>
        protected virtual void OnIsCustomerZipVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerZipVisible = this.IsCustomerZipVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerAddress1Visible to each form.
        /// </summary>
        protected virtual void OnIsCustomerAddress1VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerAddress1Visible = this.IsCustomerAddress1Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerAddress2Visible independently of the first address line.
        /// </summary>
        protected virtual void OnIsCustomerAddress2VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerAddress2Visible = this.IsCustomerAddress2Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerTelVisible; the second customer telephone flag in the next handler is a
        /// separate property and is not changed here.
        /// </summary>
        protected virtual void OnIsCustomerTelVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerTelVisible = this.IsCustomerTelVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies the second customer telephone visibility flag. Changing IsCustomerTelVisible does
        /// not change this one, and the reverse also holds.
        /// </summary>
        protected virtual void OnIsCustomerTelForYamatoVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerTelForYamatoVisible = this.IsCustomerTelForYamatoVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerFaxVisible to each form.
        /// </summary>
        protected virtual void OnIsCustomerFaxVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerFaxVisible = this.IsCustomerFaxVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerDepartmentVisible to each form.
        /// </summary>
        protected virtual void OnIsCustomerDepartmentVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerDepartmentVisible = this.IsCustomerDepartmentVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerPositionVisible to each form.
        /// </summary>
        protected virtual void OnIsCustomerPositionVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerPositionVisible = this.IsCustomerPositionVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerContactPersonVisible; IsDeliveryCustomerContactPersonVisible is set
        /// only by its own handler.
        /// </summary>
        protected virtual void OnIsCustomerContactPersonVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerContactPersonVisible = this.IsCustomerContactPersonVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerTitleVisible to each form.
        /// </summary>
        protected virtual void OnIsCustomerTitleVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerTitleVisible = this.IsCustomerTitleVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsBillingCustomerCodeVisible, independent of IsCustomerCodeVisible.
        /// </summary>
        protected virtual void OnIsBillingCustomerCodeVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsBillingCustomerCodeVisible = this.IsBillingCustomerCodeVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsBillingCustomerNameVisible to each form.
        /// </summary>
        protected virtual void OnIsBillingCustomerNameVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsBillingCustomerNameVisible = this.IsBillingCustomerNameVisible.Value;
            }
            return;
        }
        /// <summary>
        /// First of seven numbered zip handlers, IsCustomerZip1Visible through
        /// IsCustomerZip7Visible. Each copies only its own index, so turning one off leaves the
        /// other six unchanged on every form.
        /// </summary>
        protected virtual void OnIsCustomerZip1VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerZip1Visible = this.IsCustomerZip1Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerZip2Visible only.
        /// </summary>
        protected virtual void OnIsCustomerZip2VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerZip2Visible = this.IsCustomerZip2Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerZip3Visible only.
        /// </summary>
        protected virtual void OnIsCustomerZip3VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerZip3Visible = this.IsCustomerZip3Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerZip4Visible only.
        /// </summary>
        protected virtual void OnIsCustomerZip4VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerZip4Visible = this.IsCustomerZip4Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerZip5Visible only.
        /// </summary>
        protected virtual void OnIsCustomerZip5VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerZip5Visible = this.IsCustomerZip5Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerZip6Visible only.
        /// </summary>
        protected virtual void OnIsCustomerZip6VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerZip6Visible = this.IsCustomerZip6Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCustomerZip7Visible, the last of the seven numbered zip flags.
        /// </summary>
        protected virtual void OnIsCustomerZip7VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCustomerZip7Visible = this.IsCustomerZip7Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Starts the DeliveryCustomer-prefixed handlers; copies IsDeliveryCustomerCodeVisible,
        /// which is separate from both the customer and billing customer codes.
        /// </summary>
        protected virtual void OnIsDeliveryCustomerCodeVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDeliveryCustomerCodeVisible = this.IsDeliveryCustomerCodeVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDeliveryCustomerZipVisible to each form.
        /// </summary>
        protected virtual void OnIsDeliveryCustomerZipVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDeliveryCustomerZipVisible = this.IsDeliveryCustomerZipVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDeliveryCustomerAddress1Visible to each form.
        /// </summary>
        protected virtual void OnIsDeliveryCustomerAddress1VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDeliveryCustomerAddress1Visible = this.IsDeliveryCustomerAddress1Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDeliveryCustomerAddress2Visible independently of the first delivery address
        /// line.
        /// </summary>
        protected virtual void OnIsDeliveryCustomerAddress2VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDeliveryCustomerAddress2Visible = this.IsDeliveryCustomerAddress2Visible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDeliveryCustomerNameVisible to each form.
        /// </summary>
        protected virtual void OnIsDeliveryCustomerNameVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDeliveryCustomerNameVisible = this.IsDeliveryCustomerNameVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDeliveryCustomerContactPersonVisible, separate from
        /// IsCustomerContactPersonVisible.
        /// </summary>
        protected virtual void OnIsDeliveryCustomerContactPersonVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDeliveryCustomerContactPersonVisible = this.IsDeliveryCustomerContactPersonVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDeliveryCustomerTelVisible to each form.
        /// </summary>
        protected virtual void OnIsDeliveryCustomerTelVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDeliveryCustomerTelVisible = this.IsDeliveryCustomerTelVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDeliveryCustomerFaxVisible, the last of the DeliveryCustomer-prefixed handlers.
        /// </summary>
        protected virtual void OnIsDeliveryCustomerFaxVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDeliveryCustomerFaxVisible = this.IsDeliveryCustomerFaxVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Starts the handlers for the total amounts; copies IsTotalVisible, which is separate from
        /// the numbered per-tax total flags near the end.
        /// </summary>
        protected virtual void OnIsTotalVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsTotalVisible = this.IsTotalVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsConsumptionTaxVisible. IsConsumptionTax1Visible, IsConsumptionTax2Visible and
        /// IsDetailConsumptionTaxVisible are distinct properties and are not changed here.
        /// </summary>
        protected virtual void OnIsConsumptionTaxVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsConsumptionTaxVisible = this.IsConsumptionTaxVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsTotalWithoutTaxVisible; IsDetailTotalWithoutTaxVisible is set only by its own
        /// handler.
        /// </summary>
        protected virtual void OnIsTotalWithoutTaxVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsTotalWithoutTaxVisible = this.IsTotalWithoutTaxVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsPrevTotalVisible to each form.
        /// </summary>
        protected virtual void OnIsPrevTotalVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsPrevTotalVisible = this.IsPrevTotalVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsPaidMoneyVisible, independent of IsDetailPaidMoneyVisible.
        /// </summary>
        protected virtual void OnIsPaidMoneyVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsPaidMoneyVisible = this.IsPaidMoneyVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsCarryOverVisible to each form.
        /// </summary>
        protected virtual void OnIsCarryOverVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsCarryOverVisible = this.IsCarryOverVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsThisBuyVisible to each form.
        /// </summary>
        protected virtual void OnIsThisBuyVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsThisBuyVisible = this.IsThisBuyVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsThisTotalVisible, separate from IsTotalVisible, to each form.
        /// </summary>
        protected virtual void OnIsThisTotalVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsThisTotalVisible = this.IsThisTotalVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Starts a long run of Detail-prefixed handlers, with some unprefixed ones between them;
        /// copies IsDetailFormDateVisible.
        /// </summary>
        protected virtual void OnIsDetailFormDateVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailFormDateVisible = this.IsDetailFormDateVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDetailFormNoVisible, independent of IsFormNoVisible.
        /// </summary>
        protected virtual void OnIsDetailFormNoVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailFormNoVisible = this.IsDetailFormNoVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsProductCodeVisible to each form.
        /// </summary>
        protected virtual void OnIsProductCodeVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsProductCodeVisible = this.IsProductCodeVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsProductNameVisible to each form.
        /// </summary>
        protected virtual void OnIsProductNameVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsProductNameVisible = this.IsProductNameVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsUnitVisible to each form.
        /// </summary>
        protected virtual void OnIsUnitVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsUnitVisible = this.IsUnitVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsQuantityVisible to each form.
        /// </summary>
        protected virtual void OnIsQuantityVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsQuantityVisible = this.IsQuantityVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsEachVisible to each form.
        /// </summary>
        protected virtual void OnIsEachVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsEachVisible = this.IsEachVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsPriceVisible; IsDetailQuotePriceVisible is a separate property handled further
        /// down.
        /// </summary>
        protected virtual void OnIsPriceVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsPriceVisible = this.IsPriceVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsDetailSaleMoneyVisible to each form.
        /// </summary>
        protected virtual void OnIsDetailSaleMoneyVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailSaleMoneyVisible = this.IsDetailSaleMoneyVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsDetailPaidMoneyVisible, separate from IsPaidMoneyVisible.
        /// </summary>
        protected virtual void OnIsDetailPaidMoneyVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailPaidMoneyVisible = this.IsDetailPaidMoneyVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDetailTaxClassVisible; the symbol flag in the next handler is set on its own.
        /// </summary>
        protected virtual void OnIsDetailTaxClassVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailTaxClassVisible = this.IsDetailTaxClassVisible.Value;
            }
            return;
        }
        /// <summary>
        /// Copies IsDetailTaxClassSimbolVisible independently of IsDetailTaxClassVisible, so a form
        /// can hold one true and the other false.
        /// </summary>
        protected virtual void OnIsDetailTaxClassSimbolVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailTaxClassSimbolVisible = this.IsDetailTaxClassSimbolVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsDetailNumberOfCaseVisible, separate from IsDetailCaseVisible.
        /// </summary>
        protected virtual void OnIsDetailNumberOfCaseVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailNumberOfCaseVisible = this.IsDetailNumberOfCaseVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsDetailCaseVisible to each form.
        /// </summary>
        protected virtual void OnIsDetailCaseVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailCaseVisible = this.IsDetailCaseVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsDetailModelNumberVisible to each form.
        /// </summary>
        protected virtual void OnIsDetailModelNumberVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailModelNumberVisible = this.IsDetailModelNumberVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsDetailColorVisible to each form.
        /// </summary>
        protected virtual void OnIsDetailColorVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailColorVisible = this.IsDetailColorVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsDetailSizeVisible to each form.
        /// </summary>
        protected virtual void OnIsDetailSizeVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailSizeVisible = this.IsDetailSizeVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsNoteVisible to each form.
        /// </summary>
        protected virtual void OnIsNoteVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsNoteVisible = this.IsNoteVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsDetailSubjectVisible, independent of IsQuoteSubjectVisible.
        /// </summary>
        protected virtual void OnIsDetailSubjectVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailSubjectVisible = this.IsDetailSubjectVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsDetailTotalWithoutTaxVisible, separate from IsTotalWithoutTaxVisible.
        /// </summary>
        protected virtual void OnIsDetailTotalWithoutTaxVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailTotalWithoutTaxVisible = this.IsDetailTotalWithoutTaxVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsDetailConsumptionTaxVisible, separate from the other consumption tax flags.
        /// </summary>
        protected virtual void OnIsDetailConsumptionTaxVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailConsumptionTaxVisible = this.IsDetailConsumptionTaxVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsDetailQuotePriceVisible, independent of IsPriceVisible.
        /// </summary>
        protected virtual void OnIsDetailQuotePriceVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailQuotePriceVisible = this.IsDetailQuotePriceVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsPageIndexLabelVisible; IsPageNumVisible is a separate flag with its own
        /// handler.
        /// </summary>
        protected virtual void OnIsPageIndexLabelVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsPageIndexLabelVisible = this.IsPageIndexLabelVisible.Value;
            }
            return;
        }

        /// <summary>
        /// The only handler gated differently: it returns when IsLoaded is true and never reads
        /// IsLoading. It therefore copies IsDetailCategoryOnlyReturnedOrDiscountVisible only while
        /// IsLoaded is false, even during loading. Example: IsLoading true with IsLoaded false
        /// copies the value to every form; IsLoading false with IsLoaded true copies nothing.
        /// </summary>
        protected virtual void OnIsDetailCategoryOnlyReturnedOrDiscountVisibleChanged()
        {
            // 一連の出力情報表示反映後の実行時に、値を反映する為、Loadオプション枠用判定フラグではなく、
            // 画面表示完了したか判定フラグで値を設定。
            if (this.IsLoaded)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsDetailCategoryOnlyReturnedOrDiscountVisible = this.IsDetailCategoryOnlyReturnedOrDiscountVisible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsPageNumVisible and returns to the IsLoading guard shared by the rest.
        /// </summary>
        protected virtual void OnIsPageNumVisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsPageNumVisible = this.IsPageNumVisible.Value;
            }
            return;
        }

        /// <summary>
        /// The per-tax handlers come in numbered pairs (TotalTitleByTax, ConsumptionTaxTitle,
        /// TotalAmountByTax, ConsumptionTax, each with 1 and 2). This one copies
        /// IsTotalTitleByTax1Visible and leaves the matching 2 flag unchanged.
        /// </summary>
        protected virtual void OnIsTotalTitleByTax1VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsTotalTitleByTax1Visible = this.IsTotalTitleByTax1Visible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsTotalTitleByTax2Visible independently of its 1 partner.
        /// </summary>
        protected virtual void OnIsTotalTitleByTax2VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsTotalTitleByTax2Visible = this.IsTotalTitleByTax2Visible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsConsumptionTaxTitle1Visible to each form.
        /// </summary>
        protected virtual void OnIsConsumptionTaxTitle1VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsConsumptionTaxTitle1Visible = this.IsConsumptionTaxTitle1Visible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsConsumptionTaxTitle2Visible independently of the title 1 flag.
        /// </summary>
        protected virtual void OnIsConsumptionTaxTitle2VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsConsumptionTaxTitle2Visible = this.IsConsumptionTaxTitle2Visible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsTotalAmountByTax1Visible to each form.
        /// </summary>
        protected virtual void OnIsTotalAmountByTax1VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsTotalAmountByTax1Visible = this.IsTotalAmountByTax1Visible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsTotalAmountByTax2Visible independently of the amount 1 flag.
        /// </summary>
        protected virtual void OnIsTotalAmountByTax2VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsTotalAmountByTax2Visible = this.IsTotalAmountByTax2Visible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsConsumptionTax1Visible, separate from IsConsumptionTaxVisible.
        /// </summary>
        protected virtual void OnIsConsumptionTax1VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsConsumptionTax1Visible = this.IsConsumptionTax1Visible.Value;
            }
            return;
        }

        /// <summary>
        /// Copies IsConsumptionTax2Visible. Like every handler here it is protected virtual, so an
        /// override that does not call the base method stops this flag from reaching the forms.
        /// </summary>
        protected virtual void OnIsConsumptionTax2VisibleChanged()
        {
            if (this.IsLoading)
            {
                return;
            }

            foreach (var form in this.FormViewModels)
            {
                form.IsConsumptionTax2Visible = this.IsConsumptionTax2Visible.Value;
            }
            return;
        }
    }
}
