/*
 * Defines the UST test plugin, a TestPluginBase over UstTestInformation entities. Construction
 * fixes its identity values (name, description, fingerprint, instrument and test-type signatures),
 * one resource manager for localized text, and the data-exchange registrations read from this
 * assembly's embedded XML. The parameterless constructor only builds the two unit-of-work
 * factories and chains to the second constructor, so all setup happens in one place. Both
 * interface properties have private setters and are filled only during construction.
 */
using System.Collections.Generic;
using System.Reflection;
using QuareVel.DataExchange;
using System.Resources;

using QuareVel.PersistenceLayer;
using QuareVel.UST.PersistenceLayer;
using QuareVel.AudiologyTest;
using QuareVel.InstrumentManagement;
using QuareVel.Infrastructure;
using QuareVel.Automaton.Command;
using QuareVel.Ust;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.UST
{
    public class UstComponent : TestPluginBase<UstTestInformation, IUstTestInformationContext>, IProvideDataExchangeRegistration, IProvideResources
    {
        #region Constructors

        /// <summary>
        /// Builds default factories from the two context Create methods and chains to the
        /// constructor that accepts factories.
        /// </summary>
        public UstComponent()
			: this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IUstTestInformationContext>(UstTestInformationContext.Create))
		{}

        public UstComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
			UnitOfWorkFactory<IUstTestInformationContext> entityContextFactory)
			: base(applicationContextFactory, entityContextFactory)
        {
            this.Name = "UST";
          
            this.Description =  "UST";
			this.Fingerprint = Signatures.TestComponentUst;
			// Instrument signatures come from the PathSignatures set of InstrumentSignatures.
			this.InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
			// Uses the same GUID that UstTestInformation reports as its signature, so the plugin
			// and its entities carry one test-type value.
			this.TestTypeSignature = UstTestInformation.TestTypeSignature;

            // Holds a single ResourceManager, taken from the ComponentResourceManagementBase
            // Instance for the Properties.Resources type.
            this.ResourceProviders = new List<System.Resources.ResourceManager>
            {
                ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager
            };

            // Registers the entity type, the plugin and Excel descriptions and the Excel map from
            // the embedded resources of this assembly. These resource names use the "QuareVel.UST"
            // prefix, while UstTestManager uses "QuareVel.Ust".
            this.DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(UstTestInformation))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.UST.DataExchange.PluginDataDescription.xml"))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.UST.DataExchange.ExcelDataDescription.xml"))
                .AddMap(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.UST.DataExchange.ExcelDataMapping.xml"));
        }
        #endregion

        #region Implementation of IProvideDataExchangeRegistration/IProvideResources

        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }

        /// <summary>
        /// Returns the same TestType.Ust value that UstTestInformation.TestType reports.
        /// </summary>
        public override TestType TestType { get { return TestType.Ust; } }

        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }
        #endregion
    }
}
