/*
 * Registers the ETF test type with the host as a test plugin. The parameterless constructor builds
 * default unit-of-work factories for the application model and the ETF entity context and passes
 * them to the second constructor. That constructor hands them to the base class and then fills in
 * the plugin's identity: name, description, fingerprint, instrument signatures and test type
 * signature. It also exposes the component's resource manager and a data exchange registration
 * describing how ETF records are read and written.
 */
using System.Collections.Generic;
using System.Reflection;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Etf.PersistenceLayer;
using QuareVel.InstrumentManagement;
using QuareVel.Infrastructure;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.Properties;
using QuareVel.UserInterface.ModelViewController;

// ReSharper disable once CheckNamespace
namespace QuareVel.Etf
{
    public class EtfComponent : TestPluginBase<EtfTestInformation, IEtfContext>, IProvideDataExchangeRegistration, IProvideResources
    {
        /// <summary>
        /// Each factory receives only the context's static Create method, so building the contexts
        /// is left to the factory.
        /// </summary>
        public EtfComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IEtfContext>(EtfContext.Create))
        {
        }

        public EtfComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IEtfContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            Name = @"ETF";
            Description = @"Etfanometry (compliance) detail viewer";
            Fingerprint = Signatures.TestComponentEtf;
            InstrumentSignatures = InstrumentManagement.InstrumentSignatures.PathSignatures;
            TestTypeSignature = EtfTestInformation.TestTypeSignature;
            // Only this component's own resource manager is offered to the host as a resource
            // provider.
            ResourceProviders = new List<System.Resources.ResourceManager> { ComponentResourceManagementBase<Resources>.Instance.ResourceManager };
            // The registration chain adds the entity type, two record descriptions and one field
            // map. Each is read as an XML document embedded in this assembly, so the resource
            // names must match the embedded file names exactly.
            DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof (EtfTestInformation))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Etf.DataExchange.PluginDataDescription.xml"))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Etf.DataExchange.ExcelDataDescription.xml"))
                .AddMap(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Etf.DataExchange.ExcelDataMapping.xml"));
        }

        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }

        public override TestType TestType => TestType.Etf;

        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }
    }
}
