using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement;
using QuareVel.Tymp;
using QuareVel.Tymp.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;

namespace QuareVel.Tymp
{
    /// <summary>
    /// Component for test type Tympanometry (Compliance).
    /// </summary>
    public class TympComponent : TestPluginBase<TympTestInformation, ITympContext>, IProvideDataExchangeRegistration, IProvideResources
    {
        #region Constructor
        /// <summary>
        /// Creates an instance of the <see cref="TympComponent"/> class.
        /// </summary>
        public TympComponent ()
            : this (
                applicationContextFactory: new UnitOfWorkFactory<IApplicationModelContext> (ApplicationModelContext.Create),
                entityContextFactory: new UnitOfWorkFactory<ITympContext> (TympContext.Create))
        {
        }

        /// <summary>
        /// Creates an instance of the <see cref="TympComponent"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The entity context factory.</param>
        public TympComponent (
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<ITympContext> entityContextFactory)
            : base (
                applicationContextFactory: applicationContextFactory,
                entityContextFactory: entityContextFactory)
        {
            // Name, description and the signatures identify this plug-in to the host. The test
            // type signature must match TympTestInformation so that audiology tests are routed to
            // this component.
            this.Name = "Impedance";
            this.Description = "Tympanometry (compliance) detail viewer";

            this.Fingerprint = Signatures.TestComponentTymp;

            this.InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
            this.TestTypeSignature = TympTestInformation.TestTypeSignature;

            // Resources come from the shared Properties.Resources manager. Lookups fail if these
            // resources are not embedded in this assembly.
            this.ResourceProviders = new List<System.Resources.ResourceManager> () {
                ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager
            };

            // Setup data exchange.
            this.DataExchangeRegistrationSet = new DataExchangeRegistrationSet ()
                .AddType (typeof (TympTestInformation))
                .AddRecordDescription (XmlHelper.GetResourceEmbeddedDocument (
                    Assembly.GetExecutingAssembly (), 
                    "QuareVel.Tymp.DataExchange.PluginDataDescription.xml"))
                .AddRecordDescription (XmlHelper.GetResourceEmbeddedDocument (
                    Assembly.GetExecutingAssembly (), 
                    "QuareVel.Tymp.DataExchange.ExcelDataDescription.xml"))
                .AddMap (XmlHelper.GetResourceEmbeddedDocument (
                    Assembly.GetExecutingAssembly (), 
                    "QuareVel.Tymp.DataExchange.ExcelDataMapping.xml"));
        }
        #endregion /**      Constructor     **/

        /*     Properties   */
        #region IProvideDataExchangeRegistration

        /// <summary>
        /// Gets the data exchange registrations.
        /// </summary>
        /// <value>
        /// The data exchange registrations.
        /// </value>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }
        #endregion /** IProvideDataExchangeRegistration **/

        #region TestPluginBase
        /// <summary>
        /// Gets the test type supported by the plug-in.
        /// </summary>
        /// <value>
        /// The test type identifier
        /// </value>
        public override TestType TestType
        {
            get { return TestType.Tymp; }
        }
        #endregion /** TestPluginBase **/

        /*     IProvideResources  Interface   */
        #region IProvideResources
        /// <summary>
        /// Gets the collection of resource providers supplied by the component.
        /// </summary>
        /// <value>
        /// The resource providers.
        /// </value>
        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }
        #endregion /**     IProvideResources     **/
    }
}
