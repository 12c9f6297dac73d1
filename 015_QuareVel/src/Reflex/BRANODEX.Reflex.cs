using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.Reflex.PersistenceLayer;
using QuareVel.ResourceManager;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.IO;
using QuareVel.Type1077.DataExchange;
using System;

namespace QuareVel.Reflex
{
    /// <summary>
    /// The 'main' class of the plugin
    /// </summary>
    public class ReflexComponent : TestPluginBase<ReflexTestInformation, IReflexTestInformationContext>, IProvideDataExchangeRegistration, QuareVel.Infrastructure.IProvideResources
    {
        /// <summary>
        /// Gets the test type represented by the component.
        /// </summary>
        public override AudiologyTest.TestType TestType
        {
            get { return AudiologyTest.TestType.Reflex; }
        }


        /// <summary>
        /// Instantiates a new instance of the class.
        /// </summary>
        public ReflexComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IReflexTestInformationContext>(ReflexTestInformationContext.Create))
        { }

        /// <summary>
        /// Instantiates a new instance of the class.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The test plugin work item context factory.</param>
        public ReflexComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IReflexTestInformationContext> entityContextFactory)
          : base(applicationContextFactory, entityContextFactory)
        {
            Name = "Reflex";
            Description = "Acoustic Reflex measurement component";
            // Fingerprint identifies the component and TestTypeSignature ties it to reflex test
            // records; both must stay unique among plugins.
            this.Fingerprint = Signatures.TestComponentReflex;
            InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
            TestTypeSignature = ReflexTestInformation.TestTypeSignature;
            ResourceProviders = new List<System.Resources.ResourceManager> { ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager };
            // The type, mapping and record descriptions are registered together; the resource
            // names must match the embedded resource names in this assembly or loading them fails.
            DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(ReflexTestInformation))
                .AddMap(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Reflex.DataExchange.ExcelDataMapping.xml"))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Reflex.DataExchange.ExcelDataDescription.xml"))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Reflex.DataExchange.PluginDataDescription.xml"));
        }

        /// <summary>
        /// Data exchange registration description.
        /// </summary>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; protected set; }

        /// <summary>
        /// Array of resource providers.
        /// </summary>
        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }
    }
}
