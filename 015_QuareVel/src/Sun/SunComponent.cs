using System.Collections.Generic;
using System.Reflection;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.ResourceManager;
using QuareVel.Sun.PersistenceLayer;

namespace QuareVel.Sun
{
    /// <summary>
    /// Class that represents the plugin component for the Sun test
    /// </summary>
    public class SunComponent : TestPluginBase<SunTestInformation, ISunTestInformationContext>, IProvideDataExchangeRegistration, IProvideResources
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SunComponent" /> class.
        /// </summary>
        /// <remarks>
        /// This constructor specifies the <see cref="SunTestInformationContext"/> as default concrete type for the entity context factory.
        /// </remarks>
        public SunComponent()
            : this(
            new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
            new UnitOfWorkFactory<ISunTestInformationContext>(SunTestInformationContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SunComponent"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The entity context factory.</param>
        public SunComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<ISunTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            // Identity values are set here, before the data exchange registration below; the test
            // signature comes from the entity, so component and stored records match.
            this.Name = PathTestResources.SunScreenComponent_ComponentName;
            this.Description = PathTestResources.SunScreenComponent_ComponentDescription;
            this.Fingerprint = Signatures.TestComponentSun;
            this.InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
            this.TestTypeSignature = SunTestInformation.TestTypeSignature;

            // The component exposes only this assembly's resources; ResourceProviders cannot be
            // changed from outside the class.
            this.ResourceProviders = new List<System.Resources.ResourceManager>
                {
                    ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager
                };

            // The record descriptions and the map are read from embedded resources by full name;
            // renaming a resource or its namespace breaks this lookup when the component is
            // constructed.
            this.DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(SunTestInformation))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Sun.DataExchange.PluginDataDescription.xml"))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Sun.DataExchange.ExcelDataDescription.xml"))
                .AddMap(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Sun.DataExchange.ExcelDataMapping.xml"));
        }

        /// <summary>
        /// Gets the <see cref="P:QuareVel.DataExchange.IProvideDataExchangeRegistration.DataExchangeRegistrationSet">data exchange registration set</see>.
        /// </summary>
        /// <value>
        /// The data exchange registration set.
        /// </value>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }

        /// <summary>
        /// Gets the type of the test.
        /// </summary>
        /// <value>
        /// The type of the test.
        /// </value>
        public override TestType TestType
        {
            get { return TestType.Sun; }
        }

        /// <summary>
        /// Gets the <see cref="P:QuareVel.Infrastructure.IProvideResources.ResourceProviders">resource providers</see>.
        /// </summary>
        /// <value>
        /// The resource providers.
        /// </value>
        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }
    }
}
