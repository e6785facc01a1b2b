/*
 * Fills the shared Unity container from UnitySingleton with the data layer's mappings from
 * interfaces to classes, after first running three static setup calls. Initialize is the entry
 * point: it adds the interception extension, registers a few types directly, and passes the same
 * container to private helpers that register command sets, DAOs, utilities, query providers and
 * services in groups. A registration with no lifetime manager gives a new object on each resolve,
 * while one given ContainerControlledLifetimeManager gives one shared object per container. Every
 * DAO registration takes its constructor arguments and interception settings from
 * CreateDaoInjectionParameter.
 */
using Unity;
using Unity.Injection;
using Unity.Interception;
using Unity.Interception.ContainerIntegration;
using Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception;
using Unity.Lifetime;
using Obtato.Seikyu.BizLogic.Data.Compatibility;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.BizLogic.Data.DataSource.Cache;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq;
using Obtato.Seikyu.BizLogic.Data.DataSourceUtlities;
using Obtato.Seikyu.BizLogic.Data.ServiceAgent;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data
{
    public class BizLogicDataDIInitializer : IDIInitializer
    {
        /// <summary>
        /// This must run before any of these interfaces is resolved, because Unity cannot build an
        /// interface that has no registration and throws instead.
        /// </summary>
        public void Initialize()
        {

            // These static setup calls run before any container work, so they do not depend on
            // anything registered below.
            SQLiteCommandCollection.Initialize();

            JapaneseCiAs.ResisterFunction();
            Like.ResisterFunction();


            var container = UnitySingleton.Container;

            // The Interceptor and InterceptionBehavior settings used for the DAO and
            // query-provider registrations only take effect once this extension is in the
            // container, so it is added before those registrations.
            container.AddNewExtension<Interception>();

            //DataSource Initialize
            container.RegisterType<IDaoManager, DaoManager>();
            container.RegisterType<IDaoFactory, DaoFactory>();
            // Unity builds objects only when they are resolved, so the order of these groups
            // matters only where the same interface and name are registered twice, and then the
            // later registration wins.
            RegisterCommand(container);
            RegisterDao(container);
            RegisterDataSourceUtilities(container);

            // An unnamed resolve of IKeyValueDataCache gives a new DummyCache each time, while a
            // resolve by the name "LayoutTemplateCache" gives one LayoutTemplateCache shared
            // across the container.
            container.RegisterType<IKeyValueDataCache, DummyCache>();
            container.RegisterType<IKeyValueDataCache, LayoutTemplateCache>("LayoutTemplateCache", new ContainerControlledLifetimeManager());

            RegisterLinqProvider(container);

            // The logger is a per-container singleton, so all classes that take Slf.ILogger share
            // one SeikyuLogger.
            container.RegisterType<Slf.ILogger, SeikyuLogger>(new ContainerControlledLifetimeManager());
            container.RegisterType<IDataAccessErrorMessage, DataAccessErrorMessage>();
            container.RegisterType<IEnvironmentImpl, EnvironmentImpl>();
            container.RegisterType<IEnvironmentLoader, EnvironmentLoader>();
            // A single EncryptionManager is kept for the container's lifetime; the registrations
            // on the lines just above it build new objects on each resolve.
            container.RegisterType<IEncryptionManager, EncryptionManager>(new ContainerControlledLifetimeManager());

            //Service Initialize
            RegisterService(container);


        }

        /// <summary>
        /// Each model type gets its own ICudCommands&lt;T&gt; implementation, so resolving
        /// ICudCommands&lt;CustomerInfo&gt; gives CustomerInfoCommands.
        /// </summary>
        private static void RegisterCommand(IUnityContainer container)
        {
            container.RegisterType<ICudCommands<FormInfo>, FormInfoCommands>();
            container.RegisterType<ICudCommands<FormHistoryInfo>, FormHistoryInfoCommands>();
            container.RegisterType<ICudCommands<FormTemplateInfo>, FormTemplateInfoCommands>();
            container.RegisterType<ICudCommands<LayoutTemplateInfo>, LayoutTemplateInfoCommands>();
            container.RegisterType<ICudCommands<CustomerInfo>, CustomerInfoCommands>();
            container.RegisterType<ICudCommands<ProductInfo>, ProductInfoCommands>();
            // An unnamed IStorageCrudCommands resolve falls back to CommonStorageCommands; the
            // named entries below override it per DAO.
            container.RegisterType<IStorageCrudCommands, CommonStorageCommands>();
            // The registration name is the DAO class's full type name. Resolving
            // IStorageCrudCommands with typeof(FormDao).FullName as the name gives FormCommands,
            // so renaming or moving a DAO class changes this key as well.
            container.RegisterType<IStorageCrudCommands, FormCommands>(typeof(FormDao).FullName);
            container.RegisterType<IStorageCrudCommands, FormHistoryCommands>(typeof(FormHistoryDao).FullName);
            container.RegisterType<IStorageCrudCommands, FormTemplateCommands>(typeof(FormTemplateDao).FullName);
            container.RegisterType<IStorageCrudCommands, LayoutTemplateCommands>(typeof(LayoutTemplateDao).FullName);
            container.RegisterType<IStorageCrudCommands, CustomerCommands>(typeof(CustomerDao).FullName);
            container.RegisterType<IStorageCrudCommands, ProductCommands>(typeof(ProductDao).FullName);
            container.RegisterType<ICudCommands<Model.Image>, ImageCommands>();
            container.RegisterType<ICudCommands<SeikyuVersion>, SeikyuVersionCommands>();
            container.RegisterType<ICudCommands<TaxRateType>, TaxRateTypeCommands>();

        }

        private static void RegisterDao(IUnityContainer container)
        {
            // Each DAO gets its own freshly built set of injection members from
            // CreateDaoInjectionParameter, and with it the same constructor choice and
            // interception pipeline.
            container.RegisterType<IFormInfoDao, FormInfoDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IFormHistoryInfoDao, FormHistoryInfoDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IFormTemplateInfoDao, FormTemplateInfoDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<ILayoutTemplateInfoDao, LayoutTemplateInfoDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<ICustomerInfoDao, CustomerInfoDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IProductInfoDao, ProductInfoDao>(CreateDaoInjectionParameter(container));

            container.RegisterType<IFormDao, FormDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IFormHistoryDao, FormHistoryDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IFormTemplateDao, FormTemplateDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<ILayoutTemplateDao, LayoutTemplateDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<ICustomerDao, CustomerDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IProductDao, ProductDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<ISettingDao, SettingDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IRecentlyCreatedFormDao, RecentlyCreatedFormDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IStaticsDao, StaticsDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IFavoriteDao, FavoriteDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<ISalesPersonDao, SalesPersonDao>(CreateDaoInjectionParameter(container));
            // A new DAO interface added here needs a class with the three-argument constructor
            // that CreateDaoInjectionParameter picks, or resolving it fails.
            container.RegisterType<IAbstractDao, AbstractDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IQuoteSubjectDao, QuoteSubjectDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IQuoteDeliveryDueDateDao, QuoteDeliveryDueDateDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IQuoteDealProcessDao, QuoteDealProcessDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IQuoteDeliveryPlaceDao, QuoteDeliveryPlaceDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IQuoteExpirationDateDao, QuoteExpirationDateDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<ISalesPersonSealDao, SalesPersonSealDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<IImageDao, ImageDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<ISeikyuVersionDao, SeikyuVersionDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<ICourierFormSettingDao, CourierFormSettingDao>(CreateDaoInjectionParameter(container));
            container.RegisterType<ITaxRateTypeDao, TaxRateTypeDao>(CreateDaoInjectionParameter(container));
        }


        private static void RegisterDataSourceUtilities(IUnityContainer container)
        {
            container.RegisterType<ITaxTypeUtility, TaxTypeUtility>();
            container.RegisterType<ITaxRateTypeUtility, TaxRateTypeUtility>();
            container.RegisterType<ILayoutTemplateUtility, LayoutTemplateUtility>();
            container.RegisterType<IFormBaseUtility, FormBaseUtility>();
        }

        private static void RegisterLinqProvider(IUnityContainer container)
        {

            // Open generic registration: Unity closes it on resolve, so
            // ILinqTableQueryProviderInterceptor<FormInfo> gives
            // LinqTableQueryProviderInterceptor<FormInfo>.
            container.RegisterType(typeof(ILinqTableQueryProviderInterceptor<>), typeof(LinqTableQueryProviderInterceptor<>));

            // The resolved object is an interface proxy around KeyValueQueryProvider<T>. Only
            // calls made through IKeyValueQueryProvider<T> pass through the proxy, and no
            // behaviors are attached in this registration.
            container.RegisterType(typeof(IKeyValueQueryProvider<>), typeof(KeyValueQueryProvider<>),
                new Interceptor<InterfaceInterceptor>());

            container.RegisterType(typeof(IStorageQueryProvider<>), typeof(StorageQueryProvider<>),
                new Interceptor<InterfaceInterceptor>());
        }


        private static void RegisterService(IUnityContainer container)
        {

            // These four services are per-container singletons, so state held inside any of them
            // is shared by every class that receives it.
            container.RegisterType<IRegistoryService, RegistoryService>(new ContainerControlledLifetimeManager());
            container.RegisterType<IOnlineService, OnlineService>(new ContainerControlledLifetimeManager());
            container.RegisterType<ICenterService, CenterService>(new ContainerControlledLifetimeManager());
            container.RegisterType<IZipService, ZipService>(new ContainerControlledLifetimeManager());

            // The named registry variants are singletons kept apart from the unnamed
            // RegistoryService, so resolving by "DBS", "HKLM" or "ZipDic" gives a different shared
            // instance for each name.
            container.RegisterType<IRegistoryService, RegistoryServiceDBS>("DBS", new ContainerControlledLifetimeManager());
            container.RegisterType<IRegistoryService, RegistoryServiceHKLM>("HKLM", new ContainerControlledLifetimeManager());
            container.RegisterType<IRegistoryService, RegistoryServiceZipDic>("ZipDic", new ContainerControlledLifetimeManager());

            container.RegisterType<IDotNetZipService, DotNetZipService>();

            // An unnamed IDotNetZipService resolve gives DotNetZipService, and resolving with the
            // name "Directory" gives DotNetZipDirectoryService. Both are transient, so each
            // resolve builds a new object.
            container.RegisterType<IDotNetZipService, DotNetZipDirectoryService>("Directory");

            container.RegisterType<IDBSService, DBSService>(new ContainerControlledLifetimeManager());

            container.RegisterType<IImageSerializer, ImageSerializer>();
            container.RegisterType<ISupportHelperService, SupportHelperService>();
            container.RegisterType<IFileSystemService, FileSystemService>();
            container.RegisterType<IAtenaService, AtenaService>();
            container.RegisterType<ISeikyuOldVersionRegistryService, SeikyuOldVersionRegistryService>();
            // Open generic registration, closed on resolve: IXmlSerializerService<AddressBook>
            // gives XmlSerializerService<AddressBook>, a new one each time.
            container.RegisterType(typeof(IXmlSerializerService<>), typeof(XmlSerializerService<>));

            container.RegisterType<IHanbaiExportLayoutService, HanbaiExportLayoutService>();
            container.RegisterType<IFileHistoryService, FileHistoryService>();
            container.RegisterType<IJumpListService, JumpListService>();


            container.RegisterType<ICsvService, CsvService>();

            container.RegisterType<IOpeLogService, OpeLogService>();

            container.RegisterType<IUserAuthWrapper, UserAuthWrapper>();

            container.RegisterType<IDownloadFileWrapper, DownloadFileWrapper>();

            container.RegisterType<IProxyEntryPointWrapper, ProxyEntryPointWrapper>();

            container.RegisterType<IProcessProxy, ProcessProxy>();

            container.RegisterType<IZipSearchControllerClassWrapper, ZipSearchControllerClassWrapper>();
        }


        /// <summary>
        /// A new array is built on every call, so no registration shares its injection-member
        /// objects with another.
        /// </summary>
        private static InjectionMember[] CreateDaoInjectionParameter(IUnityContainer container)
        {
            // The constructor chosen is the one taking (SQLiteConnection, SQLiteTransaction,
            // bool), given null, null and false, so the container never supplies a connection
            // itself. The InterfaceInterceptor wraps the DAO in a proxy of its interface. The
            // three behaviors enter that proxy's call pipeline in the order they are listed here,
            // so reordering them changes which one runs around the others.
            return new InjectionMember[]
            {
                new InjectionConstructor(new InjectionParameter<System.Data.SQLite.SQLiteConnection>(null), new InjectionParameter<System.Data.SQLite.SQLiteTransaction>(null), new InjectionParameter<bool>(false)),
                new Interceptor<InterfaceInterceptor>(),
                new InterceptionBehavior<DataAccessErrorMessageBehavior>(),
                new InterceptionBehavior<DataAccessExceptionBehavior>(),
                new InterceptionBehavior<TransactionManagerBehavior>(),
            };
        }


    }
}
