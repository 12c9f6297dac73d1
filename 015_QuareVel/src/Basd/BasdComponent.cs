/*
 * Registers the BASD test as a plugin. The default constructor builds unit-of-work factories for
 * the application model and the BASD context, and passes them to TestPluginBase. The main
 * constructor then sets the component's identity: its name, fingerprint, instrument signatures and
 * test type signature. It also sets the resource managers it offers and a data-exchange
 * registration. That registration lists the BASD record type, two record descriptions and one
 * Excel map, all read from XML resources embedded in this assembly.
 */
using System.Collections.Generic;
using System.Reflection;
using QuareVel.AudiologyTest;
using QuareVel.Basd.PersistenceLayer;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.InstrumentManagement;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.Infrastructure;

namespace QuareVel.Basd
{
	public class BasdComponent
		: TestPluginBase<BasdTestInformation, IBasdContext>
		, IProvideDataExchangeRegistration
		, IProvideResources
	{
		#region Constructors

		/// <summary>
		/// Uses the static Create methods of the two contexts, so each factory opens a new context
		/// of the matching kind.
		/// </summary>
		public BasdComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IBasdContext>(BasdContext.Create))
		{}

        public BasdComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IBasdContext> entityContextFactory)	
            : base(applicationContextFactory, entityContextFactory)
		{
			Name = "BASD";
			Description = "BASD Component";
			Fingerprint = Signatures.TestComponentBasd;

			InstrumentSignatures = InstrumentManagement.InstrumentSignatures.PathSignatures;
			TestTypeSignature = BasdTestInformation.TestTypeSignature;

			ResourceProviders = new List<System.Resources.ResourceManager> {
				ResourceManager.ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager
			};

			// Each embedded resource name must match an XML file built into this assembly.
			// Description and map documents are added in this order, and the map comes last.
			DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(BasdTestInformation))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Basd.DataExchange.PluginDataDescription.xml"))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Basd.DataExchange.ExcelDataDescription.xml"))
                .AddMap(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Basd.DataExchange.ExcelDataMapping.xml"));
		}
		#endregion

		#region Public Properties

		public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set;}

		/// <summary>
		/// Must agree with BasdTestInformation.TestType, which also returns TestType.Basd.
		/// </summary>
		public override TestType TestType
		{
			get { return TestType.Basd; }
		}

		public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }
		#endregion
	}
}
