using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.ResourceManager;

namespace QuareVel.DpoaeDiagnostic
{
    /// <summary>
    ///     Provides Dpoae diagnostic test model data.
    /// </summary>
    public class DpoaeDiagnosticComponent : TestPluginBase<DpoaeDiagnosticTestInformation, PersistenceLayer.IDpoaeDiagnosticTestInformationContext>, IProvideResources, DataExchange.IProvideDataExchangeRegistration
    {
        #region Properties
        /// <summary>
        ///     Gets or sets a list of <see cref="System.Resources.ResourceManager" /> implementations dedicated to this component.
        /// </summary>
        public List<System.Resources.ResourceManager> ResourceProviders { get; protected set; }


        /// <summary>
        /// Defines the mapping between a data exchange file's content and the database schema.
        /// </summary>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }

        #endregion
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="DpoaeDiagnosticComponent" /> class.
        /// </summary>
        public DpoaeDiagnosticComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<PersistenceLayer.IDpoaeDiagnosticTestInformationContext>(PersistenceLayer.DpoaeDiagnosticTestInformationContext.Create))
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DpoaeDiagnosticComponent" /> class.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The entity context factory.</param>
        public DpoaeDiagnosticComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<PersistenceLayer.IDpoaeDiagnosticTestInformationContext> entityContextFactory)

            : base(applicationContextFactory, entityContextFactory)
        {
            Name = PathTestResources.DpoaeDiagnosticComponent_ComponentName;
            Description = PathTestResources.DpoaeDiagnosticComponent_ComponentDescription;
            // Fingerprint and TestTypeSignature identify this plugin; TestTypeSignature must match
            // the one on DpoaeDiagnosticTestInformation so that tests are routed to it.
            Fingerprint = Signatures.TestComponentDpoaeDiagnostic;
            InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
            TestTypeSignature = DpoaeDiagnosticTestInformation.TestTypeSignature;
            ResourceProviders = new List<System.Resources.ResourceManager>() { ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager };
            // The record descriptions and the map are embedded resources looked up by name;
            // renaming their namespace or file breaks import and export.
            DataExchangeRegistrationSet =
             new DataExchangeRegistrationSet()
             .AddType(typeof(DpoaeDiagnosticTestInformation))
             .AddRecordDescription(QuareVel.DataExchange.XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.DpoaeDiagnostic.DataExchange.PluginDataDescription.xml"))
             .AddRecordDescription(QuareVel.DataExchange.XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.DpoaeDiagnostic.DataExchange.ExcelDataDescription.xml"))
             .AddMap(QuareVel.DataExchange.XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.DpoaeDiagnostic.DataExchange.ExcelDataMapping.xml"));
        }

        /// <summary>
        ///     Gets the test type.
        /// </summary>
        /// <value>
        ///     The test type.
        /// </value>
        public override QuareVel.AudiologyTest.TestType TestType
        {
            get
            {
                return QuareVel.AudiologyTest.TestType.DpoaeDiagnostic;
            }
        }
        #endregion
    }
}
