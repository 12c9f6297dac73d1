namespace QuareVel.Magic.Screen
{
    using AudiologyTest;
    using DataExchange;
    using DataPersistence;
    using Infrastructure;
    using InstrumentManagement;
    using PatientManagement;
    using PersistenceLayer;
    using QuareVel.PersistenceLayer;
    using Properties;
    using ResourceManager;
    using System.Collections.Generic;
    using System.Reflection;
    using Type1077.DataExchange;

    /// <summary>
    /// Provides access to the user interface, the persistence layer, 
    /// data exchange and automaton.
    /// </summary>
    public class MagicScreenComponent : TestPluginBase<MagicScreenTestInformation, IMagicScreenContext>, IProvideDataExchangeRegistration, IProvideResources
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MagicScreenComponent"/> class.
        /// </summary>
        public MagicScreenComponent()
            : this(
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IMagicScreenContext>(MagicScreenContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MagicScreenComponent"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The entity context factory.</param>
        public MagicScreenComponent(
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IMagicScreenContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            // Name and description come from localized resources, so they follow the UI culture.
            this.Name = PathTestResources.MagicScreenComponent_ComponentName;
            this.Description = PathTestResources.MagicScreenComponent_ComponentDescription;
            this.Fingerprint = Signatures.TestComponentMagicScreen;
            // The plugin is offered only for instruments listed in PathSignatures.
            this.InstrumentSignatures = InstrumentManagement.InstrumentSignatures.PathSignatures;
            // TestTypeSignature ties this plugin to stored MagicScreenTestInformation results.
            this.TestTypeSignature = MagicScreenTestInformation.TestTypeSignature;
            this.ResourceProviders = new List<System.Resources.ResourceManager>
            {
                ComponentResourceManagementBase<Resources>.Instance.ResourceManager
            };

            // The resource names must match the embedded resource paths exactly, including
            // namespace and folder; the documents are read from this assembly when the component
            // is built.
            this.DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(MagicScreenTestInformation))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(
                    Assembly.GetExecutingAssembly(), 
                    "QuareVel.Magic.Screen.DataExchange.PluginDataDescription.xml"))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(
                    Assembly.GetExecutingAssembly(),
                    "QuareVel.Magic.Screen.DataExchange.ExcelDataDescription.xml"))
                .AddMap(XmlHelper.GetResourceEmbeddedDocument(
                    Assembly.GetExecutingAssembly(),
                    "QuareVel.Magic.Screen.DataExchange.ExcelDataMapping.xml"));
        }

        /// <summary>
        /// Gets the data exchange registration set.
        /// </summary>
        /// <value>The name of the data exchange.</value>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }

        /// <summary>
        /// Gets the type of the test.
        /// </summary>
        /// <value>The type of the test.</value>
        public override TestType TestType
        {
            get
            {
                // TestType must match the test type that MagicScreenTestInformation reports, so
                // stored results and this plugin are paired.
                return TestType.MagicScreen;
            }
        }

        /// <summary>
        /// The resource managers for the components
        /// </summary>
        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }
    }
}
