/*
 * Declares one empty interface per stored model type, each only closing the generic IDao over that
 * type, so each store is requested by its own interface type rather than by the generic one.
 */
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource
{
    // The DAO interfaces the container maps to the classes in DaoImpl; each is the IDao of its model.
    public interface IFormInfoDao : IDao<FormInfo> { }
    public interface IFormHistoryInfoDao : IDao<FormHistoryInfo> { }
    public interface IFormTemplateInfoDao : IDao<FormTemplateInfo> { }
    public interface ILayoutTemplateInfoDao : IDao<LayoutTemplateInfo> { }
    public interface ICustomerInfoDao : IDao<CustomerInfo> { }
    public interface IProductInfoDao : IDao<ProductInfo> { }
    /// <summary>
    /// IFormDao and IFormTemplateDao both close over FormBase, so only the interface type tells
    /// them apart; each can be bound to its own implementation.
    /// </summary>
    public interface IFormDao : IDao<FormBase> { }
    public interface IFormHistoryDao : IDao<FormHistory> { }
    public interface IFormTemplateDao : IDao<FormBase> { }
    public interface ILayoutTemplateDao : IDao<LayoutBase> { }
    public interface ICustomerDao : IDao<Customer> { }
    public interface IProductDao : IDao<Product> { }
    public interface ISettingDao : IDao<Setting> { }
    public interface IRecentlyCreatedFormDao : IDao<RecentlyCreatedForm> { }
    public interface IStaticsDao : IDao<Statics> { }
    public interface IFavoriteDao : IDao<Favorite> { }
    /// <summary>
    /// Seven interfaces from here down close over GeneralInput. Resolving IDao&lt;GeneralInput&gt;
    /// alone could not say which store is meant, so callers must ask for the specific interface.
    /// </summary>
    public interface ISalesPersonDao : IDao<GeneralInput> { }
    public interface IAbstractDao : IDao<GeneralInput> { }
    public interface IQuoteSubjectDao : IDao<GeneralInput> { }
    public interface IQuoteDeliveryDueDateDao : IDao<GeneralInput> { }
    public interface IQuoteDealProcessDao : IDao<GeneralInput> { }
    public interface IQuoteDeliveryPlaceDao : IDao<GeneralInput> { }
    public interface IQuoteExpirationDateDao : IDao<GeneralInput> { }
    /// <summary>
    /// The seal store uses its own model type with frecency data rather than GeneralInput.
    /// </summary>
    public interface ISalesPersonSealDao : IDao<SalesPersonSealWithFrecency> { }
    public interface IImageDao : IDao<Image> { }
    public interface ISeikyuVersionDao : IDao<SeikyuVersion> { }
    public interface ICourierFormSettingDao : IDao<CourierFormSetting> { }
    public interface ITaxRateTypeDao : IDao<TaxRateType> { }
}
