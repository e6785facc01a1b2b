/*
 * Wires the data layer into a Unity container. Initialize registers the context, every type pair
 * in the repository map, helper services, named registry-service variants, XML parsers and list
 * query wrappers. Map entries and several services use ContainerControlledLifetimeManager, so one
 * instance is shared per container; the rest get a new instance on each resolve.
 * GetAllRepositories reads the same map, so it must run after Initialize on the same container, or
 * Resolve finds no mapping for the interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Unity.Lifetime;
using Obtato.Elvevio.Data.DataAccess;
using Obtato.Elvevio.Data.DataAccess.Linq;
using Obtato.Elvevio.Data.DataAccess.Parser;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Data.DataManagement.Internal;
using Obtato.Elvevio.Data.ServiceAgent;
using Obtato.Elvevio.Data.ServiceAgent.Internal;
using Obtato.Elvevio.Domain.Model;



namespace Obtato.Elvevio.Data
{
    public static class DataLayerDIInitalizer
    {
        /// <summary>
        /// Interface-to-implementation pairs that Initialize registers as per-container singletons
        /// and that GetAllRepositories filters by key; the map is static, so every container gets
        /// the same pairs, and it is only read after construction.
        /// </summary>
        static readonly Dictionary<Type, Type> _repositoryDic = new Dictionary<Type, Type>()
        {
            { typeof(IFormRepository),               typeof(FormRepository)               },
            { typeof(IFormTemplateRepository),       typeof(FormTemplateRepository)       },
            { typeof(ILayoutTemplateRepository),     typeof(LayoutTemplateRepository)     },
            { typeof(ILayoutTemplateInfoRepository), typeof(LayoutTemplateInfoRepository) },
            { typeof(IRecentlyCreatedFormRepository), typeof(RecentlyCreatedFormRepository) },
            { typeof(IStaticsRepository),            typeof(StaticsRepository)            },
            { typeof(IProductRepository),            typeof(ProductRepository)            },
            { typeof(ISalesPersonRepository) ,       typeof(SalesPersonRepository)        },
            { typeof(IQuoteSubjectRepository) ,      typeof(QuoteSubjectRepository)       },
            {typeof(IQuoteDeliveryDueDateRepository),  typeof(QuoteDeliveryDueDateRepository)  },
            { typeof(IQuoteDealProcesseRepository),  typeof(QuoteDealProcesseRepository)  },
            { typeof(IQuoteDeliveryPlaceRepository), typeof(QuoteDeliveryPlaceRepository) },
            { typeof(IQuoteExpirationDateRepository),typeof(QuoteExpirationDateRepository)},
            { typeof(ISalesPersonSealRepository),    typeof(SalesPersonSealRepository) },
            { typeof(IImageRepository),              typeof(ImageRepository) },
            { typeof(ISettingRepository),            typeof(SettingRepository) },
            {typeof(IHanbaiSDKManager),              typeof(HanbaiSDKManager) },
            {typeof(IHanbaiLayoutTemplateRepository),     typeof(HanbaiLayoutTemplateRepository)     },
            {typeof(IHanbaiLayoutTemplateInfoRepository), typeof(HanbaiLayoutTemplateInfoRepository)    },
            { typeof(DataManagement.IHanbaiExportLayoutInfoService), typeof(ServiceAgent.HanbaiExportLayoutInfoService) },

            { typeof(IHanbaiImageRepository), typeof(HanbaiImageRepository) },
        };

        // 各Repositoryを解決する
        public static IEnumerable<IElvevioRepository> GetAllRepositories(IUnityContainer container)
        {
            List<IElvevioRepository> result = new List<IElvevioRepository>();
            // The SDK manager and the Hanbai layout stores and services in the map are not
            // IElvevioRepository, so they are left out here.
            foreach (var tmp in _repositoryDic.Keys.Where(typeof(IElvevioRepository).IsAssignableFrom))
            {
                // Resolving by interface key returns the singleton created for that container, so
                // repeated calls on one container hand back the same repository objects.
                result.Add( (IElvevioRepository)container.Resolve(tmp) );
            }
            return result.AsEnumerable<IElvevioRepository>();
        }

        /// <summary>
        /// Call once per container before any resolve or GetAllRepositories; registrations below
        /// that pass no lifetime manager are transient, giving a new object on each resolve.
        /// </summary>
        public static void Initialize(IUnityContainer container)
        {
            // No lifetime manager, so each resolve of IElvevioContext gets a new instance.
            container.RegisterType<IElvevioContext, ElvevioContext>();

            // Registry Repository
            foreach (var keyValue in _repositoryDic)
            {
                // ContainerControlledLifetimeManager creates the instance on first resolve and
                // keeps it for the container's life, so any state a repository holds is seen by
                // every consumer of that container.
                container.RegisterType(keyValue.Key, keyValue.Value, new ContainerControlledLifetimeManager());
            }                      




            container.RegisterType<IEncryptionManager, EncryptionManager>(new ContainerControlledLifetimeManager());
            // This unnamed registration is the default: Resolve<IRegistoryService>() with no name
            // returns the shared RegistoryService.
            container.RegisterType<IRegistoryService,RegistoryService>(new ContainerControlledLifetimeManager());
            // Transient, so each consumer gets its own FileService.
            container.RegisterType<IFileService,FileService>();
            // The named registrations "DBS", "HKLM" and "ZipDic" sit beside the default one; they
            // are only returned when resolved with that exact name, and each name holds its own
            // singleton.
            container.RegisterType<IRegistoryService,RegistoryServiceDBS>("DBS",new ContainerControlledLifetimeManager());
            container.RegisterType<IRegistoryService, RegistoryServiceHKLM>("HKLM", new ContainerControlledLifetimeManager());
            container.RegisterType<IRegistoryService, RegistoryServiceZipDic>("ZipDic", new ContainerControlledLifetimeManager());
            container.RegisterType<IDotNetZipService, DotNetZipService>();
            container.RegisterType<IDBSService, DBSService>(new ContainerControlledLifetimeManager());
            container.RegisterType<IEncryptionService, EncryptionService>();
            
            container.RegisterType<IImageSerializer, ImageSerializer>();
            container.RegisterType<ISupportHelperService, SupportHelperService>();
            container.RegisterType<IFileSystemService, FileSystemService>();
            container.RegisterType<IProcessProxy, ProcessProxy>();
            container.RegisterType<IContextHelperImpl, ContextHelperImpl>();

            // ContextHelper is handed the container after the services above are registered and
            // before the parsers and query wrappers below, so anything it resolves during this
            // call can only find the registrations made so far.
            ContextHelper.Initialize(container);

            // Xml Parser
            container.RegisterType<IXmlParser<IForm>,               FormParser>();
            // Parsers are keyed by the closed generic IXmlParser<T>; for example, asking for
            // IXmlParser<Product> builds a new ProductParser on each resolve.
            container.RegisterType<IXmlParser<GeneralInput>,        GeneralInputParser>();
            container.RegisterType<IXmlParser<ILayout>,             LayoutParser>();
            container.RegisterType<IXmlParser<Customer>,            CustomerParser>();
            container.RegisterType<IXmlParser<Product>,             ProductParser>();
            container.RegisterType<IXmlParser<ImageInfo>,           ImageInfoParser>();
            container.RegisterType<IXmlParser<LayoutTemplateInfo>,  LayoutTemplateInfoParser>();
            container.RegisterType<IXmlParser<RecentlyCreatedForm>, RecentlyCreatedFormParser>();
            container.RegisterType<IXmlParser<SalesPersonSealWithFrecency>, SalesPersonSealWithFrecencyParser>();
            container.RegisterType<IXmlParser<Statics>,             StaticsParser>();
            container.RegisterType<IXmlParser<Setting>,             SettingParser>();
            container.RegisterType<IXmlParser<Favorite>,            FavoriteParser>();
            

            // QueryProvider
            container.RegisterType<IListQueryProviderWrapper<Customer>, ListQueryProviderWrapper<Customer>>();
            // One open generic ListQueryProviderWrapper is registered per closed entity type;
            // resolving IListQueryProviderWrapper<Product> creates a new
            // ListQueryProviderWrapper<Product> each time.
            container.RegisterType<IListQueryProviderWrapper<IForm>,ListQueryProviderWrapper<IForm>>();
            container.RegisterType<IListQueryProviderWrapper<GeneralInput>, ListQueryProviderWrapper<GeneralInput>>();
            container.RegisterType<IListQueryProviderWrapper<ILayout>, ListQueryProviderWrapper<ILayout>>();
            container.RegisterType<IListQueryProviderWrapper<Customer>, ListQueryProviderWrapper<Customer>>();
            container.RegisterType<IListQueryProviderWrapper<Product>, ListQueryProviderWrapper<Product>>();
            container.RegisterType<IListQueryProviderWrapper<ImageInfo>, ListQueryProviderWrapper<ImageInfo>>();
            container.RegisterType<IListQueryProviderWrapper<LayoutTemplateInfo>, ListQueryProviderWrapper<LayoutTemplateInfo>>();
            container.RegisterType<IListQueryProviderWrapper<RecentlyCreatedForm>, ListQueryProviderWrapper<RecentlyCreatedForm>>();
            container.RegisterType<IListQueryProviderWrapper<SalesPersonSealWithFrecency>, ListQueryProviderWrapper<SalesPersonSealWithFrecency>>();
            container.RegisterType<IListQueryProviderWrapper<Statics>, ListQueryProviderWrapper<Statics>>();
            container.RegisterType<IListQueryProviderWrapper<Setting>, ListQueryProviderWrapper<Setting>>();
            container.RegisterType<IListQueryProviderWrapper<Favorite>, ListQueryProviderWrapper<Favorite>>();
            // Transient, like the wrappers above.
            container.RegisterType<IFormQueryProvider, FormQueryProvider>();

            // The Hanbai export layout parser is registered under both
            // IXmlParser<HanbaiExportLayoutInfo> and IHanbaiExportLayoutInfoParser; both are
            // transient, so resolving each interface yields separate instances.
            container.RegisterType<IXmlParser<HanbaiExportLayoutInfo>,              HanbaiExportLayoutInfoParser>();
            container.RegisterType<IListQueryProviderWrapper<HanbaiExportLayoutInfo>, ListQueryProviderWrapper<HanbaiExportLayoutInfo>>();
            container.RegisterType<IHanbaiExportLayoutInfoParser, HanbaiExportLayoutInfoParser>();
        }
    }
}
