/*
 * Builds the app's Autofac dependency container and keeps it in a static property, alongside
 * static slots for many manager types. The constructor captures an Android activity.
 * InitializeAndroidDependecies must be called after it: it starts a builder, adds toast
 * registrations tied to that activity, then hands the builder to InitDenpendecies.
 * InitDenpendecies pairs each web service or factory with the interface it implements, registers
 * each manager as its own type, and builds the container. Managers are then obtained by resolving
 * them from AutoFacContainer, which fills their constructor parameters from the interface
 * registrations.
 */
using Autofac;
using EvveDor.Mobile.Factories;
using EvveDor.Mobile.Factories.Databases.Scan;
using EvveDor.Mobile.Factories.ContainerManagement;
using EvveDor.Mobile.Factories.Helpers.PhysicalStates;
using EvveDor.Mobile.Factories.Helpers.Containers;
using EvveDor.Mobile.Factories.Helpers.Groups;
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.ApprovalWorkFlow;
using EvveDor.Mobile.Interfaces.ContainerManagement;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Interfaces.Databases.Scan;
using EvveDor.Mobile.Interfaces.Documents;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Interfaces.Documents.Labels.Ghs;
using EvveDor.Mobile.Interfaces.Documents.Labels.Osha;
using EvveDor.Mobile.Interfaces.Documents.Labels.Whmis;
using EvveDor.Mobile.Interfaces.Helpers.Containers;
using EvveDor.Mobile.Interfaces.Helpers.Groups;
using EvveDor.Mobile.Interfaces.Helpers.PhysicalStates;
using EvveDor.Mobile.Interfaces.Locations;
using EvveDor.Mobile.Interfaces.EvveDorSearch;
using EvveDor.Mobile.Interfaces.Queue;
using EvveDor.Mobile.Managers;
using EvveDor.Mobile.Managers.ApprovalWorkflow;
using EvveDor.Mobile.Managers.ContainerManagement;
using EvveDor.Mobile.Managers.Containers;
using EvveDor.Mobile.Managers.Containers.Collections;
using EvveDor.Mobile.Managers.Databases.Scan;
using EvveDor.Mobile.Managers.Documents.Labels;
using EvveDor.Mobile.Managers.Documents.Labels.Ghs;
using EvveDor.Mobile.Managers.Documents.Labels.Osha;
using EvveDor.Mobile.Managers.Documents.Labels.Whmis;
using EvveDor.Mobile.Managers.Helpers.Containers;
using EvveDor.Mobile.Managers.Helpers.Groups;
using EvveDor.Mobile.Managers.Helpers.PhysicalStates;
using EvveDor.Mobile.Managers.Location;
using EvveDor.Mobile.Managers.EvveDorSearch;
using EvveDor.Mobile.Managers.Queue;
using EvveDor.Mobile.Repositories;
using EvveDor.Mobile.WebServices;
using EvveDor.Mobile.WebServices.ApprovalWorkflow;
using EvveDor.Mobile.WebServices.Containers;
using EvveDor.Mobile.WebServices.Containers.Collections;
using EvveDor.Mobile.WebServices.Documents;
using EvveDor.Mobile.WebServices.Documents.Labels;
using EvveDor.Mobile.WebServices.Documents.Labels.Ghs;
using EvveDor.Mobile.WebServices.Documents.Labels.Osha;
using EvveDor.Mobile.WebServices.Documents.Labels.Whmis;
using EvveDor.Mobile.WebServices.Locations;
using EvveDor.Mobile.WebServices.EvveDorSearch;
using EvveDor.Mobile.WebServices.Queue;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.Databases.Scan;


namespace EvveDor.Mobile
{
    public class ApplicationStart
    {
        /// <summary>
        /// Holds the container from the latest InitializeAndroidDependecies call, and each call
        /// replaces it with a newly built one. The type is written as Autofac.IContainer because
        /// the imported containers interface namespace also declares an IContainer, so the bare
        /// name would be ambiguous.
        /// </summary>
        public static Autofac.IContainer AutoFacContainer { get; set; }

        /// <summary>
        /// Nothing in this class assigns this or the other static manager properties below, so each
        /// stays null until some code sets it.
        /// </summary>
        public static AlertMessage AlertMessageManager { get; set; }

        public static EvveDor.Mobile.Managers.BarcodeProperties BarcodePropertiesManager { get; set; }

        public static EvveDor.Mobile.Managers.Containers.Container ContainerManager { get; set; }

        public static DocumentsRepository DocumentsRepository { get; set; }

        public static EvveDorSearchManager EvveDorSearchManager { get; set; }

        public static ScanHistoryManager ScanHistoryManager { get; set; }

        public static LabelsFactoryManager LabelsFactoryManager { get; set; }

        public static GhsContainerFactoryManager GhsContainerFactoryManager { get; set; }

        public static OshaLabelFactoryManager OshaLabelFactoryManager { get; set; }

        public static WhmisLabelFactoryManager WhmisLabelFactoryManager { get; set; }

        public static QueueManager QueueManager { get; set; }

        public static LocationSearchManager LocationSearchManager { get; set; }

        public static ApprovalQuestionManager ApprovalQuestionManager { get; set; }

        public static ApprovalWorkflowAttachmentManager ApprovalWorkflowAttachmentManager { get; set; }

        public static ApprovalWorkflowManager ApprovalWorkflowManager { get; set; }

        public static ContainerImageHelperManager ContainerImageHelperManager { get; set; }

        public static ContainerStatusHelperManager ContainerStatusHelperManager { get; set; }

        public static PhysicalStatesHelperManager PhysicalStatesHelperManager { get; set; }

        public static SearchSortHelperManager SearchSortHelperManager { get; set; }

        public static ProductGroupsHelperManager ProductGroupsHelperManager { get; set; }

        public static CollectionManager CollectionManager { get; set; }


        /// <summary>
        /// Activity from the constructor. InitializeAndroidDependecies passes it to MyToastFactory,
        /// so the toast registration is bound to whichever activity created this object.
        /// </summary>
        BaseActivity MyContext { get; set; }

        public ApplicationStart(BaseActivity context)
        {
            MyContext = context;
        }

        /// <summary>
        /// Registrations made with RegisterType and no lifetime setting give a new instance on
        /// every resolve. A manager registered without As can be resolved only by its concrete
        /// type, and Autofac satisfies its constructor parameters from the interface registrations
        /// made here. The builder must not have been built before, because Build is called at the
        /// end.
        /// </summary>
        void InitDenpendecies(Autofac.ContainerBuilder builder)
        {
            
            // AlertMessageService's constructor asks for an IToken, so resolving that service
            // through the container creates a TokenFactory here and copies its ApiId and ApiKey
            // into the service's client.
            builder.RegisterType<TokenFactory>().As<IToken>();

            //WebServices
            builder.RegisterType<ContainerService>().As<EvveDor.Mobile.Interfaces.Containers.IContainer>();
            // Fully qualified, like the interface on the line above, because several imported
            // namespaces contain types with similar names.
            builder.RegisterType<EvveDor.Mobile.Managers.Containers.Container>();

            builder.RegisterType<DocumentService>().As<EvveDor.Mobile.Interfaces.Documents.IDocument>();
            builder.RegisterType<PressureService>().As<IPressure>();
            builder.RegisterType<StatusService>().As<IStatus>();
            builder.RegisterType<TemperatureService>().As<ITemperature>();
            builder.RegisterType<TypesService>().As<ITypes>();
            builder.RegisterType<UnitofMeasureService>().As<EvveDor.Mobile.Interfaces.Containers.IUnitofMeasure>();

            builder.RegisterType<PhysicalPropertiesService>().As<IPhysicalProperties>();
            builder.RegisterType<PhysicalStatesService>().As<IPhysicalStates>();

            builder.RegisterType<BarcodePropertiesFactory>().As<IBarcodeProperties>();
            builder.RegisterType<EvveDor.Mobile.Managers.BarcodeProperties>();

            builder.RegisterType<ProcessBarcodeFactory>().As<IProcessBarcode>();
            builder.RegisterType<EvveDor.Mobile.Managers.ProcessBarcode>();

            builder.RegisterType<ContainerScanDatabase>().As<IContainerHistory>();
            builder.RegisterType<DocumentScanDatabase>().As<IDocumentHistory>();
            builder.RegisterType<ScanItemFactory>().As<IScanHistoryManager>();
            builder.RegisterType<EvveDor.Mobile.Managers.Databases.Scan.ScanHistoryManager>();

            // A constructor that asks for IAlertMessage receives an AlertMessageService, whose own
            // IToken dependency is met by the TokenFactory registration at the top.
            builder.RegisterType<AlertMessageService>().As<IAlertMessage>();
            builder.RegisterType<AlertMessage>();

            builder.RegisterType<EvveDorSearchService>().As<IEvveDorSearch>();
            builder.RegisterType<EvveDorSearchManager>();

            builder.RegisterType<LabelsService>().As<ILabelsFactory>();
            builder.RegisterType<EvveDor.Mobile.Managers.Documents.Labels.LabelsFactoryManager>();

            builder.RegisterType<GhsContainerService>().As<IGhsContainerFactory>();
            builder.RegisterType<EvveDor.Mobile.Managers.Documents.Labels.Ghs.GhsContainerFactoryManager>();

            builder.RegisterType<OshaLabelService>().As<IOshaLabelFactory>();
            builder.RegisterType<EvveDor.Mobile.Managers.Documents.Labels.Osha.OshaLabelFactoryManager>();

            builder.RegisterType<WhmisLabelService>().As<IWhmisLabelFactory>();
            builder.RegisterType<EvveDor.Mobile.Managers.Documents.Labels.Whmis.WhmisLabelFactoryManager>();

            builder.RegisterType<QueueService>().As<IQueueFactory>();

            builder.RegisterType<EvveDor.Mobile.Managers.Queue.QueueManager>();

            builder.RegisterType<LocationSearchService>().As<ILocationSearch>();
            builder.RegisterType<LocationSearchManager>();

            builder.RegisterType<ApprovalQuestionService>().As<IApprovalQuestionFactory>();    
            builder.RegisterType<ApprovalQuestionManager>();

            builder.RegisterType<ApprovalWorkflowAttachmentService>().As<IApprovalWorkflowAttachmentFactory>();
            builder.RegisterType<ApprovalWorkflowAttachmentManager>();

            builder.RegisterType<ApprovalWorkflowService>().As<IApprovalWorkflowFactory>();
            builder.RegisterType<ApprovalWorkflowManager>();

            builder.RegisterType<ContainerImageHelperFactory>().As<IContainerImageHelper>();
            builder.RegisterType<ContainerImageHelperManager>();

            builder.RegisterType<SearchSortHelperFactory>().As<ISearchSortHelper>();
            builder.RegisterType<SearchSortHelperManager>();

            builder.RegisterType<ContainerStatusHelperFactory>().As<IContainerStatusHelper>();
            builder.RegisterType<ContainerStatusHelperManager>();

            builder.RegisterType<ProductGroupsHelperFactory>().As<IProductGroupsHelper>();
            builder.RegisterType<ProductGroupsHelperManager>();

            builder.RegisterType<CollectionService>().As<EvveDor.Mobile.Interfaces.Containers.Collections.ICollectionFactory>();
            builder.RegisterType<CollectionManager>();

            builder.RegisterType<PhysicalStatesHelperFactory>().As<IPhysicalStatesHelper>();    
            builder.RegisterType<PhysicalStatesHelperManager>();

            // Build turns the accumulated registrations into a container and publishes it
            // statically. A builder can be built only once, and registrations added after this
            // point would not appear in AutoFacContainer.
            AutoFacContainer = builder.Build();
        }

        /// <summary>
        /// Each call creates a fresh builder, so the toast registrations and every registration in
        /// InitDenpendecies are repeated from scratch rather than added to an existing container.
        /// </summary>
        public void InitializeAndroidDependecies()
        {
            //InitStuff start
            ContainerBuilder builder = new Autofac.ContainerBuilder();

            // Toast Messages
            builder.RegisterInstance(new MyToastFactory(MyContext)).As<IToast>();

            // The MyToastFactory registered just above is a single object returned for every
            // IToast request. MyToast is registered as itself and is created anew on each resolve.
            builder.RegisterType<MyToast>();

            //Set up the dependency injection
            InitDenpendecies(builder);
        }
    }
}
