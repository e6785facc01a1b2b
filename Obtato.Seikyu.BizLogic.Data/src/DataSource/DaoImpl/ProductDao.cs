/*
 * Persists Product entities through EntityStorageDaoBase, one Storage per product keyed by its ID.
 * Each write is mirrored into a ProductInfo row through InfoCudCommands, within the same
 * connection and transaction. Unity injects the cache, the info commands and the named CudCommands
 * after construction.
 */
using System.Data.SQLite;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Cache;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class ProductDao : EntityStorageDaoBase<Product>, IProductDao
    {
        #region dependencies
        [Dependency]
        public override IKeyValueDataCache Cache { get; set; }

        [Dependency]
        public ICudCommands<ProductInfo> InfoCudCommands { get; set; }
        #endregion

        public ProductDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        { }

        /// <summary>
        /// Each product gets its own storage keyed by model.ID. Reusing an ID therefore targets the
        /// same stored record.
        /// </summary>
        protected override Storage CreateStorage(Product model)
        {
            return Storage.CreateStorage(model.ID, model);
        }

        /// <summary>
        /// Cudコマンド NameSpace名 & ClassNameを記載下さい
        /// </summary>
        [Dependency("Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.ProductDao")]
        public override IStorageCrudCommands CudCommands { get; set; }

        protected override void ExecuteInsertInfoTable(SQLiteConnection con, SQLiteTransaction tran, Product model)
        {
            InfoCudCommands.ExecuteInsert(CreateInfoModel(model), con, tran);
        }

        protected override void ExecuteUpdateInfoTable(SQLiteConnection con, SQLiteTransaction tran, Product model)
        {
            InfoCudCommands.ExecuteUpdate(CreateInfoModel(model), con, tran);
        }

        protected override void ExecuteDeleteInfoTable(SQLiteConnection con, SQLiteTransaction tran, Product model)
        {
            InfoCudCommands.ExecuteDelete(CreateInfoModel(model), con, tran);
        }

        /// <summary>
        /// Copies both unit prices and TaxTypeID exactly as held on the model; neither price is
        /// computed from the other here. As with customers, OrderNo receives FrecencyScore.
        /// </summary>
        private static ProductInfo CreateInfoModel(Product model)
        {
            return new ProductInfo
            {
                EachWithoutTax = model.EachWithoutTax,
                EachWithTax = model.EachWithTax,
                ID = model.ID,
                Memo = model.Memo,
                OrderNo = model.FrecencyScore,
                ProductCode = model.ProductCode,
                ProductName = model.ProductName,
                TaxTypeID = model.TaxTypeID,
            };
        }
    }
}
