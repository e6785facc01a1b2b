/*
 * Eight DAOs for flat tables, each tying one model type to InfoTableDaoBase and to its own
 * interface. None of them adds behaviour: each constructor only passes the connection, transaction
 * and SupressError flag to the base, so the generic argument is all that sets them apart.
 */
using System.Data.SQLite;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl
{
    public class FormHistoryInfoDao : InfoTableDaoBase<FormHistoryInfo>, IFormHistoryInfoDao
    {
        public FormHistoryInfoDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        {
        }
    }

    /// <summary>
    /// Row type FormTemplateInfo; the interface is what callers resolve through the DAO manager or
    /// factory.
    /// </summary>
    public class FormTemplateInfoDao : InfoTableDaoBase<FormTemplateInfo>, IFormTemplateInfoDao
    {
        public FormTemplateInfoDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        {
        }
    }

    /// <summary>
    /// Same pattern for layout template summaries.
    /// </summary>
    public class LayoutTemplateInfoDao : InfoTableDaoBase<LayoutTemplateInfo>, ILayoutTemplateInfoDao
    {
        public LayoutTemplateInfoDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        {
        }
    }

    /// <summary>
    /// Row type CustomerInfo, kept apart from the customer DAO used by UpdateWithoutFrecency.
    /// </summary>
    public class CustomerInfoDao : InfoTableDaoBase<CustomerInfo>, ICustomerInfoDao
    {
        public CustomerInfoDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        {
        }
    }

    /// <summary>
    /// Row type ProductInfo, likewise apart from the product DAO.
    /// </summary>
    public class ProductInfoDao : InfoTableDaoBase<ProductInfo>, IProductInfoDao
    {
        public ProductInfoDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        {
        }
    }

    /// <summary>
    /// Image here is the model type from Obtato.Seikyu.Model.
    /// </summary>
    public class ImageDao : InfoTableDaoBase<Image>, IImageDao
    {
        public ImageDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        {
        }
    }

    public class SeikyuVersionDao : InfoTableDaoBase<SeikyuVersion>, ISeikyuVersionDao
    {
        public SeikyuVersionDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        {
        }
    }

    /// <summary>
    /// Row type TaxRateType, with the same pass-through constructor.
    /// </summary>
    public class TaxRateTypeDao : InfoTableDaoBase<TaxRateType>, ITaxRateTypeDao
    {
        public TaxRateTypeDao(SQLiteConnection con, SQLiteTransaction tran, bool supressError)
            : base(con, tran, supressError)
        {
        }
    }
}
