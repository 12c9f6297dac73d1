/*
 * Registers the SOAE test as a plugin. The constructor fills in the identity metadata the plugin
 * base reads (name, description, fingerprint, instrument and test-type signatures). It also
 * supplies the component's resource manager and builds the data-exchange registration from XML
 * documents embedded in this assembly. The parameterless constructor wires the default context
 * factories, and the two-argument one lets callers inject their own.
 */
namespace QuareVel.Soae
{
    #region Using Directives

    using QuareVel;
    using QuareVel.AudiologyTest;
    using QuareVel.DataExchange;
    using QuareVel.DataPersistence;
    using QuareVel.Infrastructure;
    using QuareVel.InstrumentManagement;
    using QuareVel.PatientManagement;
    using QuareVel.PersistenceLayer;
    using QuareVel.Properties;
    using QuareVel.ResourceManager;
    using QuareVel.Soae.PersistenceLayer;
    using QuareVel.Type1077.DataExchange.Column;
    using System.Collections.Generic;
    using System.Resources;

    #endregion Using Directives

    public class SoaeComponent : TestPluginBase<SoaeTestInformation, ISoaeContext>,
        IProvideDataExchangeRegistration,
        IProvideResources
    {
        #region Constructors

        /// <summary>
        /// Passes the static Create methods of the application and SOAE contexts as the factories'
        /// delegates.
        /// </summary>
        public SoaeComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<ISoaeContext>(SoaeContext.Create))
        {
        }

        public SoaeComponent(
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<ISoaeContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            Name = PathTestResources.SoaeComponentName;
            Description = PathTestResources.SoaeComponentDescription;
            Fingerprint = Signatures.TestComponentSoae;
            InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
            TestTypeSignature = SoaeTestInformation.TestTypeSignature;

            // A one-element list holding this component's shared resource manager instance.
            ResourceProviders = new List<ResourceManager>(
                new ResourceManager[]{ 
                    ComponentResourceManagementBase<Resources>.Instance.ResourceManager
                });

            // The type, two record descriptions and one map are chained in this order. The
            // resource names must match the manifest names embedded in the assembly returned by
            // GetExecutingAssembly, which is the one containing this code.
            DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(SoaeTestInformation))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Soae.DataExchange.PluginDataDescription.xml"))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Soae.DataExchange.ExcelDataDescription.xml"))
                .AddMap(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Soae.DataExchange.ExcelDataMapping.xml")
                );
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Fixed to Soae regardless of instance state.
        /// </summary>
        public override TestType TestType
        {
            get
            {
                return TestType.Soae;
            }
        }

        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }

        public List<ResourceManager> ResourceProviders { get; private set; }

        #endregion Public Properties
    }
}
