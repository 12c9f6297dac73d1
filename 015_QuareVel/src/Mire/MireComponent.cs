/*
 * Registers the Mire test as a plugin in the same way the Maus component does. The constructors
 * pass an application factory and a Mire context factory to TestPluginBase, then set display text,
 * signatures, resources and the data exchange registration. The properties have private setters,
 * so everything is fixed once construction ends.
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
using QuareVel.Mire.PersistenceLayer;
using System.Diagnostics.Contracts;
using QuareVel.AudiologyTest;

namespace QuareVel.Mire
{
  public class MireComponent 
    : TestPluginBase<MireTestInformation, IMireContext>, IProvideDataExchangeRegistration, IProvideResources
  {
    /// <summary>
    /// The default wiring uses the static Create methods of ApplicationModelContext and
    /// MireContext.
    /// </summary>
    public MireComponent()
      : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
        new UnitOfWorkFactory<IMireContext>(MireContext.Create))
    { }

    public MireComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IMireContext> entityContextFactory)
      : base(applicationContextFactory, entityContextFactory)
    {
      // Name and Description are fixed strings here rather than resource lookups.
      Name = "Mire";
      Description = "Mire Component";
      Fingerprint = Signatures.TestComponentMire;
      InstrumentSignatures = InstrumentManagement.InstrumentSignatures.PathSignatures;
      TestTypeSignature = MireTestInformation.TestTypeSignature;

      ResourceProviders = new List<System.Resources.ResourceManager>()
      {
        ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager
      };

      // Three embedded XML documents are fetched by manifest name from the executing assembly. The
      // names must match the embedded resource paths under QuareVel.Mire.DataExchange.
      DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
        .AddType(typeof(MireTestInformation))
        .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Mire.DataExchange.PluginDataDescription.xml"))
        .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Mire.DataExchange.ExcelDataDescription.xml"))
        .AddMap(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.Mire.DataExchange.ExcelDataMapping.xml"));
    }

    public DataExchangeRegistrationSet DataExchangeRegistrationSet
    {
      get;
      private set;
    }

    /// <summary>
    /// Matches MireTestInformation.TestType.
    /// </summary>
    public override TestType TestType
    {
      get
      {
        return TestType.Mire;
      }
    }

    public List<System.Resources.ResourceManager> ResourceProviders
    {
      get;
      private set;
    }
  }
}
