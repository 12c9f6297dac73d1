/*
 * Registers the Match audiology test as a plugin. The constructor hands two unit-of-work
 * factories, one for the application model and one for the Match entity context, to
 * TestPluginBase. It then fills in the display name, description, fingerprint and the instrument
 * and test-type signatures. It also exposes one resource manager and a data exchange registration
 * built from XML documents embedded in this assembly. The parameterless constructor only chains to
 * the two-argument one, passing each context's Create method, so both paths run the same setup.
 */
namespace QuareVel.Match
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using DataExchange;
    using InstrumentManagement;
    using PatientManagement;
    using QuareVel.PersistenceLayer;
    using DataPersistence;
    using QuareVel.Infrastructure;
    using QuareVel.Properties;
    using ResourceManager;
    using AudiologyTest;
    using Automaton;
    using System.Resources;

    /// <summary>
    /// Match component.
    /// </summary>
    public class MatchComponent : TestPluginBase<MatchTestInformation, Match.PersistenceLayer.IMatchContext>, IProvideDataExchangeRegistration, IProvideResources
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MatchComponent"/> class.
        /// </summary>
        public MatchComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<Match.PersistenceLayer.IMatchContext>(Match.PersistenceLayer.MatchContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchComponent"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">Application context factory.</param>
        /// <param name="entityContextFactory">Entity context factory.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "To be checked")]
        public MatchComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<Match.PersistenceLayer.IMatchContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            // Name and Description are taken from PathTestResources strings rather than written as
            // fixed text, so they follow whatever that resource class returns.
            this.Name = PathTestResources.MatchScreenComponent_ComponentName;
            this.Description = PathTestResources.MatchScreenComponent_ComponentDescription;
            this.Fingerprint = Signatures.TestComponentMatch;

            // The component accepts the Path instrument signature set, so instruments matching
            // those signatures can run this test.
            this.InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
            this.TestTypeSignature = MatchTestInformation.TestTypeSignature;

            // Assigned only here; the list holds exactly one ResourceManager, the one from the
            // Resources instance of ComponentResourceManagementBase.
            ResourceProviders = new List<global::System.Resources.ResourceManager> { ComponentResourceManagementBase<Resources>.Instance.ResourceManager };

            // Built once per component: the MatchTestInformation type is registered, then two
            // record descriptions and one Excel mapping are added. Each document is looked up by
            // its full embedded-resource name in the executing assembly, so renaming the XML files
            // or their folder must be matched in these strings.
            this.DataExchangeRegistrationSet =
                new DataExchangeRegistrationSet()
                        .AddType(typeof(MatchTestInformation))
                        .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Match.DataExchange.PluginDataDescription.xml"))
                        .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Match.DataExchange.ExcelDataDescription.xml"))
                        .AddMap(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Match.DataExchange.ExcelDataMapping.xml"));
        }

        /// <summary>
        /// Gets the data exchange registration set.
        /// </summary>
        /// <value>The registrationset for data exchange.</value>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }

        /// <summary>
        /// Gets the test type.
        /// </summary>
        /// <value>The test type of the plugin.</value>
        public override TestType TestType
        {
            get
            {
                // Fixed value; every instance reports TestType.Match whatever factories it was
                // built with.
                return QuareVel.AudiologyTest.TestType.Match;
            }
        }

        /// <summary>
        /// Gets the resource providers.
        /// </summary>
        /// <value>The provided <see cref="global::System.Resources.ResourceManager"/>.</value>
        public List<global::System.Resources.ResourceManager> ResourceProviders
        {
            get;
            private set;
        }
    }    
}
