using System.Collections.Generic;
using System.IO;
using System.Reflection;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.DataExchange;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement;
using QuareVel.Magic.Audio.PersistenceLayer;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.ResourceManager;

namespace QuareVel.Magic.Audio
{
    /// <summary>
    /// The MAGIC audiogram component providing extensibility points for the framework.
    /// </summary>
    public class MagicAudioComponent : TestPluginBase<MagicAudioTestInformation, IMagicAudioContext>, IProvideDataExchangeRegistration, IProvideResources
    {
        //--------------------------------------------------------------------------
        #region Constructor
        //--------------------------------------------------------------------------

        public MagicAudioComponent()
            : this(
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IMagicAudioContext>(MagicAudioContext.Create))
        {
        }

        /// <summary>
        /// The name, description and resources describe a MAGIC component; TestType reports
        /// MagicAudio, matching the data types and signature from MagicAudioTestInformation.
        /// </summary>
        public MagicAudioComponent(
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IMagicAudioContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            // set custom hearing system component name + description + signature
            Name = PathTestResources.MagicComponent_ComponentName;
            Description = PathTestResources.MagicComponent_ComponentDescription;
            Fingerprint = Signatures.TestComponentMagicAudio;

            // assign instruments this component is galvanized for
            InstrumentSignatures = InstrumentManagement.InstrumentSignatures.PathSignatures;

            // use given test type
            TestTypeSignature = MagicAudioTestInformation.TestTypeSignature;
            ResourceProviders = new List<System.Resources.ResourceManager>
            {
                ComponentResourceManagementBase<Resources>.Instance.ResourceManager
            };

            // set up data exchange mapping for current test form
            DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(MagicAudioTestInformation))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Magic.Audio.DataExchange.PluginDataDescription.xml"))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Magic.Audio.DataExchange.ExcelDataDescription.xml"))
                .AddMap(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(),"QuareVel.Magic.Audio.DataExchange.ExcelDataMapping.xml"));
        }

        #endregion

        #region DataExchange

        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }

        #endregion

        /// <summary>
        /// The test type of the component
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.MagicAudio; }
        }

        /// <summary>
        /// The resource managers provided by this component
        /// </summary>
        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }
    }
}
