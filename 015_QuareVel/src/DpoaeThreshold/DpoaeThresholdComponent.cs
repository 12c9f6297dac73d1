using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.DpoaeThreshold.PersistenceLayer;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.ResourceManager;

namespace QuareVel.DpoaeThreshold
{
  /// <summary>
  /// Component class for Dpoae Threshold test plugin.
  /// </summary>
  public class DpoaeThresholdComponent : TestPluginBase<DpoaeThresholdTestInformation, IDpoaeThresholdContext>, IProvideResources, IProvideDataExchangeRegistration
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DpoaeThresholdComponent"/> class.
    /// </summary>
    public DpoaeThresholdComponent()
      : this(
        new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
        new UnitOfWorkFactory<IDpoaeThresholdContext>(DpoaeThresholdContext.Create))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DpoaeThresholdComponent"/> class.
    /// </summary>
    /// <param name="applicationContextFactory">The application context factory.</param>
    /// <param name="entityContextFactory">The entity context factory.</param>
    public DpoaeThresholdComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IDpoaeThresholdContext> entityContextFactory)
      : base(applicationContextFactory, entityContextFactory)
    {
      // Name and description come from resources, so they follow the current UI culture.
      Name = PathTestResources.DpoaeThresholdComponent_ComponentName;

      Description = PathTestResources.DpoaeThresholdComponent_ComponentDescription;

      // Identifies this component; it is kept separate from the instrument signatures and the test
      // type signature set below.
      Fingerprint = Signatures.TestComponentDpoaeThreshold;

      // Lists the instruments this test supports; here it is the shared path instrument
      // signatures.
      InstrumentSignatures = InstrumentManagement.InstrumentSignatures.PathSignatures;

      // Ties stored records to this test through the signature defined on the entity type.
      TestTypeSignature = DpoaeThresholdTestInformation.TestTypeSignature;

      // Initialize resource manager.
      ResourceProviders = new List<System.Resources.ResourceManager>
      {
        ComponentResourceManagementBase<Resources>.Instance.ResourceManager
      };

      // The resource names must match the embedded resource paths exactly, or the documents cannot
      // be loaded when the component is constructed. The plugin description and the Excel
      // description are both record descriptions, and the Excel mapping is added as a map.
      DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
        .AddType(typeof(DpoaeThresholdTestInformation))
        .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.DpoaeThreshold.DataExchange.PluginDataDescription.xml"))
        .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.DpoaeThreshold.DataExchange.ExcelDataDescription.xml"))
        .AddMap(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.DpoaeThreshold.DataExchange.ExcelDataMapping.xml"));
    }

    /// <summary>
    /// Resource managers.
    /// </summary>
    public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }

    /// <summary>
    /// Gets the data exchange registration set.
    /// </summary>
    /// <value>
    /// The data exchange registration set.
    /// </value>
    public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }

    /// <summary>
    /// The enum value must agree with TestTypeSignature above, since both identify the same test.
    /// </summary>
    public override TestType TestType => TestType.DpoaeThreshold;
  }
}
