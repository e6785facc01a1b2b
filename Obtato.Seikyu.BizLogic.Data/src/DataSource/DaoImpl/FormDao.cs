/*
 * Stores each form as its own Storage row keyed by the form ID and keeps a flat FormInfo summary
 * row alongside it. The three info-table overrides write that summary with the connection and
 * transaction they are given, through InfoCudCommands. CreateInfoModel builds the summary; its
 * helpers read fields that exist only on some form subtypes and return null for the others.
 * Billing forms supply paid state, totals, tax and gensen zeigaku; receipt forms supply receipt
 * price and included tax; quote, delivery and invoice forms and detailed forms supply the item
 * list.
 */
using System.Data.SQLite;
using System.Linq;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Cache;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class FormDao : EntityStorageDaoBase<FormBase>, IFormDao
    {
        [Dependency]
        public override IKeyValueDataCache Cache { get; set; }

        /// <summary>
        /// A named registration picks the form-specific storage commands instead of the default
        /// IStorageCrudCommands.
        /// </summary>
        [Dependency("Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.FormDao")]
        public override IStorageCrudCommands CudCommands { get; set; }

        [Dependency]
        public ICudCommands<FormInfo> InfoCudCommands { get; set; }

        public FormDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        {
        }

        #region EntityStorageDaoBase<FormBase>メソッド

        /// <summary>
        /// One form per storage row, keyed by its own ID, unlike the list-per-key storage of the
        /// general inputs.
        /// </summary>
        protected override Models.Storage CreateStorage(FormBase model)
        {
            return Models.Storage.CreateStorage(model.ID, model);
        }

        protected override void ExecuteInsertInfoTable(SQLiteConnection con, SQLiteTransaction tran, FormBase form)
        {
            InfoCudCommands.ExecuteInsert(CreateInfoModel(form), con, tran);
        }

        protected override void ExecuteUpdateInfoTable(SQLiteConnection con, SQLiteTransaction tran, FormBase form)
        {
            InfoCudCommands.ExecuteUpdate(CreateInfoModel(form), con, tran);
        }

        protected override void ExecuteDeleteInfoTable(SQLiteConnection con, SQLiteTransaction tran, FormBase form)
        {
            InfoCudCommands.ExecuteDelete(CreateInfoModel(form), con, tran);
        }

        /// <summary>
        /// Each info call builds a new summary from the current form, so insert, update and delete
        /// all use the same mapping.
        /// </summary>
        private static FormInfo CreateInfoModel(FormBase model)
        {
            return new FormInfo
            {
                CustomerContactPerson = model.CustomerContactPerson,
                CustomerName = model.CustomerName,
                DateCreated = model.DateCreated,
                DateUpdated = model.DateUpdated,
                FormDate = model.FormDate,
                FormNo = model.FormNo,
                FormType = model.FormType,
                ID = model.ID,
                LayoutName = model.LayoutName,
                Memo = model.Memo,
                Paid = GetPaid(model),
                Printed = model.Printed,
                ProductName = GetProductName(model),
                Total = GetTotal(model),
                TotalWithoutTax = GetTotalWithoutTax(model),
                ConsumptionTax = GetConsumptionTax(model),
                GensenZeigaku = GetGensenZeigaku(model),
                RecieptPrice = GetRecieptPrice(model),
                RecieptIncludedTax = GetRecieptIncludedTax(model),
                LayoutID = model.LayoutID,
            };
        }

        /// <summary>
        /// Null rather than false for non-billing forms, so "not applicable" stays distinct from
        /// "unpaid".
        /// </summary>
        private static bool? GetPaid(FormBase form)
        {
            var billingForm = form as FormBillingBase;
            if (billingForm == null)
            {
                return null;
            }
            return billingForm.Paid;
        }

        private static string GetProductName(FormBase form)
        {
            // Joins the product names of Normal items with single spaces: items Normal "A",
            // another type "X", Normal "B" give "A B"; a form without items gives an empty string.
            return string.Join(" ", GetItems(form).Where(item => item.ItemType == ItemType.Normal).Select(item => item.ProductName).ToArray());
        }

        /// <summary>
        /// The billing check comes first; receipt forms report their receipt price as the total, so
        /// for a receipt FormInfo Total and RecieptPrice carry the same value.
        /// </summary>
        private static decimal? GetTotal(FormBase form)
        {
            var billingForm = form as FormBillingBase;
            if (billingForm != null)
            {
                return billingForm.Total;
            }

            var reciptForm = form as FormRecipt;
            if (reciptForm != null)
            {
                return reciptForm.RecieptPrice;
            }

            return null;
        }

        private static decimal? GetConsumptionTax(FormBase form)
        {
            var billingForm = form as FormBillingBase;
            if (billingForm != null)
            {
                return billingForm.ConsumptionTax;
            }

            return null;
        }

        private static decimal? GetTotalWithoutTax(FormBase form)
        {
            var billingForm = form as FormBillingBase;
            if (billingForm != null)
            {
                return billingForm.TotalWithoutTax;
            }

            return null;
        }

        private static decimal? GetGensenZeigaku(FormBase form)
        {
            var billingForm = form as FormBillingBase;
            if (billingForm != null)
            {
                return billingForm.GensenZeigaku;
            }

            return null;
        }

        private static decimal? GetRecieptPrice(FormBase form)
        {
            var reciptForm = form as FormRecipt;
            if (reciptForm != null)
            {
                return reciptForm.RecieptPrice;
            }

            return null;
        }

        private static decimal? GetRecieptIncludedTax(FormBase form)
        {
            var reciptForm = form as FormRecipt;
            if (reciptForm != null)
            {
                return reciptForm.RecieptIncludedTax;
            }

            return null;
        }

        /// <summary>
        /// OfType keeps only FormItemBase elements and drops null ones; form types other than these
        /// two get an empty array.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<FormItemBase> GetItems(FormBase form)
        {
            var quoteOrDelivery = form as FormQuoteDeliveryInvoice;
            if (quoteOrDelivery != null)
            {
                return Enumerable.OfType<FormItemBase>(quoteOrDelivery.Items);
            }

            var detailed = form as FormDetailed;
            if (detailed != null)
            {
                return Enumerable.OfType<FormItemBase>(detailed.Items);
            }

            return new FormItemBase[0];
        }

        #endregion
    }
}
