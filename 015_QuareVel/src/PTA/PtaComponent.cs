/*
 * Sets up the PTA test plugin, which works on PtaTestInformation records. The parameterless
 * constructor builds unit-of-work factories from ApplicationModelContext.Create and
 * PtaTestInformationContext.Create, and the second constructor takes those factories as arguments,
 * so substitutes can be passed in. That constructor fills the descriptive plugin properties and
 * the signatures. It then builds the data exchange registration from the entity type, two embedded
 * record descriptions and one embedded map, loaded from this assembly in that order.
 */
using System.Collections.Generic;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.InstrumentManagement;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.PTA.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.Infrastructure;
using QuareVel.Properties;

namespace QuareVel.PTA
{
    public class PtaComponent : TestPluginBase<QuareVel.PTA.PtaTestInformation, IPtaTestInformationContext>, IProvideDataExchangeRegistration, IProvideResources
    {
        /// <summary>
        /// Assigned once in the constructor; the private setter keeps outside code from replacing
        /// the registration after construction.
        /// </summary>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }
        public PtaComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IPtaTestInformationContext>(PtaTestInformationContext.Create))
        {
        }


        public PtaComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IPtaTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            Name = PathTestResources.PtaComponent_ComponentName;
            Description = PathTestResources.PtaComponent_ComponentDescription;
            Fingerprint = QuareVel.Signatures.TestComponentPta;
            // A one-element list: only this component's own resource manager, reached through the
            // shared ComponentResourceManagementBase instance.
            ResourceProviders = new List<System.Resources.ResourceManager> { QuareVel.ResourceManager.ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager };
            // The instrument and test type signatures are fixed values, so every PtaComponent
            // instance reports the same ones.
            InstrumentSignatures = InstrumentManagement.InstrumentSignatures.PathSignatures;
            TestTypeSignature = PtaTestInformation.TestTypeSignature;
            // Resource names must match embedded resources in this assembly exactly, including the
            // "QuareVel.Pta" casing, which differs from the QuareVel.PTA namespace.
            DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(QuareVel.PTA.PtaTestInformation))
                .AddRecordDescription(QuareVel.DataExchange.XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Pta.DataExchange.PluginDataDescription.xml"))
                .AddRecordDescription(QuareVel.DataExchange.XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Pta.DataExchange.ExcelDataDescription.xml"))
                .AddMap(QuareVel.DataExchange.XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Pta.DataExchange.ExcelDataMapping.xml"));
        }

        /// <summary>
        /// A constant override: this component always reports Audiogram, whatever the stored record
        /// holds.
        /// </summary>
        public override QuareVel.AudiologyTest.TestType TestType => QuareVel.AudiologyTest.TestType.Audiogram;

        /// <summary>
        /// Filled in the constructor and exposed to satisfy IProvideResources; only this class can
        /// set it.
        /// </summary>
        public List<System.Resources.ResourceManager> ResourceProviders
        {
            get;
            private set;
        }
    }
}
