using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement;
using QuareVel.Assr.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;

namespace QuareVel.Assr
{
    /// <summary>
    /// Component for test type ASSR (auditory steady-state response).
    /// </summary>
    public class AssrComponent : TestPluginBase<AssrTestInformation, IAssrTestInformationContext>, IProvideDataExchangeRegistration, IProvideResources
    {
        #region Constructor
        /// <summary>
        /// Creates an instance of the <see cref="AssrComponent"/> class.
        /// </summary>
        public AssrComponent ()
            : this (
                applicationContextFactory: new UnitOfWorkFactory<IApplicationModelContext> (ApplicationModelContext.Create),
                entityContextFactory: new UnitOfWorkFactory<IAssrTestInformationContext> (AssrTestInformationContext.Create))
        {
        }

        /// <summary>
        /// Creates an instance of the <see cref="AssrComponent"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The entity context factory.</param>
        public AssrComponent (
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IAssrTestInformationContext> entityContextFactory)
            : base (
                applicationContextFactory: applicationContextFactory,
                entityContextFactory: entityContextFactory)
        {
            // Name, description and the signatures identify this plug-in to the host. The test
            // type signature must match AssrTestInformation so that audiology tests are routed to
            // this component.
            this.Name = "ASSR";
            this.Description = "Auditory steady-state response detail viewer";

            this.Fingerprint = Signatures.TestComponentAssr;

            this.InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
            this.TestTypeSignature = AssrTestInformation.TestTypeSignature;

            // Resources come from the shared Properties.Resources manager. Lookups fail if these
            // resources are not embedded in this assembly.
            this.ResourceProviders = new List<System.Resources.ResourceManager> () {
                ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager
            };

            // Setup data exchange.
            this.DataExchangeRegistrationSet = new DataExchangeRegistrationSet ()
                .AddType (typeof (AssrTestInformation))
                .AddRecordDescription (XmlHelper.GetResourceEmbeddedDocument (
                    Assembly.GetExecutingAssembly (), 
                    "QuareVel.Assr.DataExchange.PluginDataDescription.xml"))
                .AddRecordDescription (XmlHelper.GetResourceEmbeddedDocument (
                    Assembly.GetExecutingAssembly (), 
                    "QuareVel.Assr.DataExchange.ExcelDataDescription.xml"))
                .AddMap (XmlHelper.GetResourceEmbeddedDocument (
                    Assembly.GetExecutingAssembly (), 
                    "QuareVel.Assr.DataExchange.ExcelDataMapping.xml"));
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
            get { return TestType.Assr; }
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
