/*
 * Persists Customer entities through EntityStorageDaoBase. Each customer is written as its own
 * Storage keyed by its ID. The three ExecuteXxxInfoTable overrides mirror every insert, update and
 * delete into a CustomerInfo row, using the same connection and transaction the base passes in.
 * Unity fills Cache, InfoCudCommands and the named CudCommands registration as properties after
 * the constructor runs. An instance built without the container therefore has those members null.
 */
using System.Data.SQLite;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Cache;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class CustomerDao : EntityStorageDaoBase<Customer>, ICustomerDao
    {
        #region dependencies
        [Dependency]
        public override IKeyValueDataCache Cache { get; set; }

        [Dependency]
        public ICudCommands<CustomerInfo> InfoCudCommands { get; set; }
        #endregion


        public CustomerDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        { }

        /// <summary>
        /// One storage per customer, keyed by model.ID. Multi-record DAOs such as FavoriteDao
        /// instead pack a whole list under one fixed StorageID.
        /// </summary>
        protected override Storage CreateStorage(Customer model)
        {
            return Storage.CreateStorage(model.ID, model);
        }

        /// <summary>
        /// Cudコマンド NameSpace名 & ClassNameを記載下さい
        /// </summary>
        [Dependency("Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.CustomerDao")]
        public override IStorageCrudCommands CudCommands { get; set; }

        /// <summary>
        /// The info row is rebuilt from the model on every call, so it always matches the entity at
        /// the moment of the write.
        /// </summary>
        protected override void ExecuteInsertInfoTable(SQLiteConnection con, SQLiteTransaction tran, Customer model)
        {
            InfoCudCommands.ExecuteInsert(CreateInfoModel(model), con, tran);
        }

        protected override void ExecuteUpdateInfoTable(SQLiteConnection con, SQLiteTransaction tran, Customer model)
        {
            InfoCudCommands.ExecuteUpdate(CreateInfoModel(model), con, tran);
        }

        protected override void ExecuteDeleteInfoTable(SQLiteConnection con, SQLiteTransaction tran, Customer model)
        {
            InfoCudCommands.ExecuteDelete(CreateInfoModel(model), con, tran);
        }

        /// <summary>
        /// Flattens the customer into its info-table shape. OrderNo receives FrecencyScore, so the
        /// info row's ordering column holds that score rather than a separate position value.
        /// </summary>
        private static CustomerInfo CreateInfoModel(Customer model)
        {
            return new CustomerInfo
            {
                CustomerCode = model.CustomerCode,
                CustomerName = model.CustomerName,
                ID = model.ID,
                Memo = model.Memo,
                OrderNo = model.FrecencyScore,
            };
        }
    }
}
