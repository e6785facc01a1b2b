/*
 * Persists FormHistory entries through EntityStorageDaoBase, one Storage per entry keyed by the
 * entry's own ID. Each insert, update and delete also writes a FormHistoryInfo row through the
 * injected InfoCudCommands. That row summarizes the form the entry wraps: customer, dates, number,
 * type, layout and a total whose source depends on the form's runtime type. Cache, InfoCudCommands
 * and the named CudCommands are set by Unity property injection after construction.
 */
using System.Data.SQLite;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Cache;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class FormHistoryDao : EntityStorageDaoBase<FormHistory>, IFormHistoryDao
    {
        #region dependencies
        [Dependency]
        public override IKeyValueDataCache Cache { get; set; }

        [Dependency]
        public ICudCommands<FormHistoryInfo> InfoCudCommands { get; set; }
        #endregion

        public FormHistoryDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        { }

        /// <summary>
        /// The key is the history entry's ID, not the wrapped form's ID. Several history entries
        /// can therefore refer to one form.
        /// </summary>
        protected override Storage CreateStorage(FormHistory model)
        {
            return Storage.CreateStorage(model.ID, model);
        }

        /// <summary>
        /// Cudコマンド NameSpace名 & ClassNameを記載下さい
        /// </summary>
        [Dependency("Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.FormHistoryDao")]
        public override IStorageCrudCommands CudCommands { get; set; }

        protected override void ExecuteInsertInfoTable(SQLiteConnection con, SQLiteTransaction tran, FormHistory model)
        {
            InfoCudCommands.ExecuteInsert(CreateInfoModel(model), con, tran);
        }

        protected override void ExecuteUpdateInfoTable(SQLiteConnection con, SQLiteTransaction tran, FormHistory model)
        {
            InfoCudCommands.ExecuteUpdate(CreateInfoModel(model), con, tran);
        }

        protected override void ExecuteDeleteInfoTable(SQLiteConnection con, SQLiteTransaction tran, FormHistory model)
        {
            InfoCudCommands.ExecuteDelete(CreateInfoModel(model), con, tran);
        }

        /// <summary>
        /// Every field except ID is read from model.Form, so a history entry with a null Form
        /// throws here. ID is the entry's own key, while FormID links the row back to the form.
        /// </summary>
        private static FormHistoryInfo CreateInfoModel(FormHistory model)
        {
            return new FormHistoryInfo
            {
                CustomerName = model.Form.CustomerName,
                DateUpdated = model.Form.DateUpdated,
                FormDate = model.Form.FormDate,
                FormNo = model.Form.FormNo,
                FormType = model.Form.FormType,
                FormID = model.Form.ID,
                ID = model.ID,
                Total = GetTotal(model.Form),
                LayoutID = model.Form.LayoutID,
            };
        }

        /// <summary>
        /// Chooses the amount by runtime type. Billing forms give Total, receipts give
        /// RecieptPrice, and any other form type gives null. For example, a FormRecipt with
        /// RecieptPrice 5000 yields an info Total of 5000.
        /// </summary>
        private static decimal? GetTotal(FormBase form)
        {
            if (form is FormBillingBase bill)
                return bill.Total;

            if (form is FormRecipt rec)
                return rec.RecieptPrice;

            return null;
        }
    }
}
