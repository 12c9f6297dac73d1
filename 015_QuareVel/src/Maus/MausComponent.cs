/*
 * Registers the Maus test as a plugin. The constructors pass two unit-of-work factories to
 * TestPluginBase, then set display text, signatures, the resource manager list and the data
 * exchange registration. The parameterless constructor builds both factories from the static
 * Create methods of the application and Maus contexts, and the second constructor lets callers
 * supply their own. All of this happens once in the constructor, and the public properties have
 * private setters, so the values stay fixed afterwards.
 */
using System.Collections.Generic;
using System.Resources;
using QuareVel.ResourceManager;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DataExchange;
using QuareVel.InstrumentManagement;
using QuareVel.PatientManagement;
using QuareVel.Type1077.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Infrastructure;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.Maus.PersistenceLayer;
using System.Diagnostics.Contracts;
using QuareVel.AudiologyTest;

namespace QuareVel.Maus
{
  public class MausComponent 
    : TestPluginBase<MausTestInformation, IMausTestInformationContext>, IProvideDataExchangeRegistration, IProvideResources // TestPluginBase<TAudiologyTestInformation, TEntityContext>
  {
    public MausComponent()
      : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
        new UnitOfWorkFactory<IMausTestInformationContext>(MausTestInformationContext.Create))
    { }

    public MausComponent(
      UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
      UnitOfWorkFactory<IMausTestInformationContext> entityContextFactory)
      : base(applicationContextFactory, entityContextFactory)
    {
      // Name and Description come from resource strings here, so they follow the resource lookup
      // rather than fixed text.
      Name = PathTestResources.MausScreenComponent_ComponentName;
      Description = PathTestResources.MausScreenComponent_ComponentDescription;
      Fingerprint = Signatures.TestComponentMaus;
      // This is the same Path instrument signature set that the Mire component assigns.
      InstrumentSignatures = InstrumentManagement.InstrumentSignatures.PathSignatures;
      TestTypeSignature = MausTestInformation.TestTypeSignature;

      // Only one resource manager is listed: the one behind this assembly's Properties.Resources.
      ResourceProviders = new List<System.Resources.ResourceManager>()
      {
        ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager
      };

      // Embedded XML documents are resolved by manifest name, so they must stay under the
      // QuareVel.Maus.DataExchange namespace path.
      DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
        .AddType(typeof(MausTestInformation))
        .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Maus.DataExchange.PluginDataDescription.xml"))
        .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Maus.DataExchange.ExcelDataDescription.xml"))
        .AddMap(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Maus.DataExchange.ExcelDataMapping.xml"));
    }

    public DataExchangeRegistrationSet DataExchangeRegistrationSet
    {
      get;
      private set;
    }

    /// <summary>
    /// Returns the same TestType.Maus value as MausTestInformation.TestType, so the component and
    /// the entity agree.
    /// </summary>
    public override TestType TestType
    {
      get
      {
        return TestType.Maus;
      }
    }

    public List<System.Resources.ResourceManager> ResourceProviders
    {
      get;
      private set;
    }
  }
}
