/*
 * Defines the plugin component for the TEOAE diagnostic test. The constructor sets its display
 * name, description, fingerprint, instrument signatures and test type, and registers one resource
 * manager. It also builds a data exchange registration from the test information type and three
 * XML documents embedded in this assembly. The parameterless constructor supplies unit of work
 * factories for the application model context and the diagnostic test information context, and the
 * base plugin receives both.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Resources;

using QuareVel.AudiologyTest;
using QuareVel.Automaton;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.InstrumentManagement;
using QuareVel.Infrastructure;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.TeoaeDiagnostic.PersistenceLayer;

namespace QuareVel.TeoaeDiagnostic
{
    public class TeoaeDiagnosticComponent :
        TestPluginBase<TeoaeDiagnosticTestInformation,
            ITeoaeDiagnosticTestInformationContext>, IProvideDataExchangeRegistration, IProvideResources
    {
        #region Constructors

        /// <summary>
        /// Chains to the two-argument constructor, using factories that call each context's static
        /// Create method; the other constructor accepts any factories in their place.
        /// </summary>
        public TeoaeDiagnosticComponent()
            : this(
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<ITeoaeDiagnosticTestInformationContext>(TeoaeDiagnosticTestInformationContext.Create)
                )
        {
        }

        public TeoaeDiagnosticComponent(
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<ITeoaeDiagnosticTestInformationContext> entityContextFactory)
            : base(
                applicationContextFactory,
                entityContextFactory)

        {
            Name = Properties.PathTestResources.TeoaeDiagnosticComponent_ComponentName;
            Description = Properties.PathTestResources.TeoaeDiagnosticComponent_ComponentDescription;
            Fingerprint = Signatures.TestComponentTeoaeDiagnostic;
			// Uses the shared PathSignatures set from the instrument management namespace, so this
			// component declares the same instruments as that set.
			InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
            TestTypeSignature = TeoaeDiagnosticTestInformation.TestTypeSignature;
            // Holds exactly one resource manager, taken from the singleton wrapper around this
            // component's Properties.Resources.
            ResourceProviders = new List<System.Resources.ResourceManager>() { ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager };

            // Each Add call returns the set, so the whole chain builds one object. The two record
            // descriptions and the map are read by manifest resource name from the assembly
            // containing this code, so each string must match the embedded resource's full name,
            // namespace included.
            DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                                .AddType(typeof(TeoaeDiagnosticTestInformation))
                                .AddRecordDescription(
                                    XmlHelper.GetResourceEmbeddedDocument(
                                        Assembly.GetExecutingAssembly(),
                                        "QuareVel.TeoaeDiagnostic.DataExchange.ExcelDataDescription.xml"))
                                .AddRecordDescription(
                                    XmlHelper.GetResourceEmbeddedDocument(
                                        Assembly.GetExecutingAssembly(),
                                        "QuareVel.TeoaeDiagnostic.DataExchange.PluginDataDescription.xml"))
                                .AddMap(
                                    XmlHelper.GetResourceEmbeddedDocument(
                                        Assembly.GetExecutingAssembly(),
                                        "QuareVel.TeoaeDiagnostic.DataExchange.ExcelDataMapping.xml"));
        }
        #endregion

        #region IProvideDataExchangeRegistration implementation

        /// <summary>
        /// Assigned once in the constructor; the private setter keeps callers from replacing it.
        /// </summary>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }

        #endregion

        #region IProvideResources Memebers

        /// <summary>
        ///     Returns the TestType of this test which is TestType.TeoaeDiagnostic.
        /// </summary>
        public override TestType TestType
        {
            // Fixed value that does not depend on any constructor argument.
            get { return TestType.TeoaeDiagnostic; }
        }

        /// <summary>
        /// Assigned once in the constructor, with the single resource manager described above.
        /// </summary>
        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }

        #endregion
    }
}
