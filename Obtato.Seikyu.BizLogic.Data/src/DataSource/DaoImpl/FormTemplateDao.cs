/*
 * Persists form templates, stored as FormBase, through EntityStorageDaoBase, one Storage per
 * template keyed by the form's ID. Each insert, update and delete is mirrored into a
 * FormTemplateInfo row through InfoCudCommands. That row carries the template's name, customer
 * details, dates, layout and a total. Unlike FormHistoryDao, the model here is the form itself, so
 * the info fields come straight from it. Cache, InfoCudCommands and the named CudCommands arrive
 * by Unity property injection.
 */
using System.Data.SQLite;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Cache;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class FormTemplateDao : EntityStorageDaoBase<FormBase>, IFormTemplateDao
    {
        #region dependencies
        [Dependency]
        public override IKeyValueDataCache Cache { get; set; }

        [Dependency]
        public ICudCommands<FormTemplateInfo> InfoCudCommands { get; set; }
        #endregion

        public FormTemplateDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        { }

        /// <summary>
        /// Any FormBase subtype is stored through this one path; the storage key is the form's own
        /// ID.
        /// </summary>
        protected override Storage CreateStorage(FormBase model)
        {
            return Storage.CreateStorage(model.ID, model);
        }

        /// <summary>
        /// Cudコマンド NameSpace名 & ClassNameを記載下さい
        /// </summary>
        [Dependency("Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.FormTemplateDao")]
        public override IStorageCrudCommands CudCommands { get; set; }

        protected override void ExecuteInsertInfoTable(SQLiteConnection con, SQLiteTransaction tran, FormBase model)
        {
            InfoCudCommands.ExecuteInsert(CreateInfoModel(model), con, tran);
        }

        protected override void ExecuteUpdateInfoTable(SQLiteConnection con, SQLiteTransaction tran, FormBase model)
        {
            InfoCudCommands.ExecuteUpdate(CreateInfoModel(model), con, tran);
        }

        protected override void ExecuteDeleteInfoTable(SQLiteConnection con, SQLiteTransaction tran, FormBase model)
        {
            InfoCudCommands.ExecuteDelete(CreateInfoModel(model), con, tran);
        }

        /// <summary>
        /// Builds the summary row from the template directly. Total is resolved by GetTotal, so a
        /// template of a form type that carries no amount stores a null total.
        /// </summary>
        private static FormTemplateInfo CreateInfoModel(FormBase model)
        {
            return new FormTemplateInfo
            {
                CustomerContactPerson = model.CustomerContactPerson,
                CustomerName = model.CustomerName,
                DateCreated = model.DateCreated,
                DateUpdated = model.DateUpdated,
                FormType = model.FormType,
                ID = model.ID,
                FormName = model.FormName,
                Total = GetTotal(model),
                LayoutID = model.LayoutID,
            };
        }

        /// <summary>
        /// Billing forms yield Total, receipts yield RecieptPrice, and all other types yield null.
        /// The type tests run in that order and the first match wins.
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
