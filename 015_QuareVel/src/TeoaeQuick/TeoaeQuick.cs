/*
 * Registers the quick TEOAE test as a test plugin and defines the record it stores.
 * TeoaeQuickComponent sets up the unit-of-work factories, display strings, instrument and
 * test-type signatures, resources and data-exchange registration. TeoaeQuickTestInformation adds
 * no fields to TeoaeDiagnosticTestInformation; it only changes the identity it reports and the
 * table and record identifier it is attached to.
 */
namespace QuareVel.TeoaeQuick
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Resources;

	using QuareVel.AudiologyTest;
	using QuareVel.DataExchange;
	using QuareVel.DataPersistence;
	using QuareVel.Infrastructure;
	using QuareVel.InstrumentManagement;
	using QuareVel.Properties;

	using QuareVel.ResourceManager;
	using QuareVel.TeoaeDiagnostic;
	using DatabaseManagement.Attributes;
    using QuareVel.DataExchange.Description;
    using QuareVel.PatientManagement;
    using QuareVel.TeoaeQuick.PersistenceLayer;
    using QuareVel.Type1077.DataExchange.Column;
    using QuareVel.PersistenceLayer;

	// Plugin
	public class TeoaeQuickComponent : TestPluginBase<TeoaeQuickTestInformation, ITeoaeQuickContext>, IProvideDataExchangeRegistration, IProvideResources
	{
 		/// <summary>
 		/// Default construction supplies factories for the shared application context and for
 		/// TeoaeQuickContext, then hands all setup to the other constructor.
 		/// </summary>
 		public TeoaeQuickComponent()  : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<ITeoaeQuickContext>(TeoaeQuickContext.Create))
        {
        }

		/// <summary>
		/// Callers can pass their own factories here; the base class receives them before any
		/// property below is assigned.
		/// </summary>
		public TeoaeQuickComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<ITeoaeQuickContext> entityContextFactory) : base(applicationContextFactory, entityContextFactory)
		{
			this.Name = PathTestResources.TeoaeQuickComponent_ComponentName;
            this.Description = PathTestResources.TeoaeQuickComponent_ComponentDescription;
			this.Fingerprint = Signatures.TestComponentTeoaeQuick;

            this.InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
            // Read from the record class, so the component and the records it stores report the
            // same GUID.
            this.TestTypeSignature = TeoaeQuickTestInformation.TestTypeSignature;

            // A single resource manager, for the shared QuareVel.Properties.Resources, is exposed
            // through IProvideResources.
            this.ResourceProviders = new List<ResourceManager>() { ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager };

            // The chain registers the record type, two record descriptions and one mapping, each
            // read from a resource embedded in this assembly, so each name must match a manifest
            // resource name exactly.
            this.DataExchangeRegistrationSet =
                new DataExchangeRegistrationSet()
                    .AddType(typeof(TeoaeQuickTestInformation))
                    .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.TeoaeQuick.DataExchange.PluginDataDescription.xml"))
                    .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.TeoaeQuick.DataExchange.ExcelDataDescription.xml"))
                    .AddMap(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.TeoaeQuick.DataExchange.ExcelDataMapping.xml"));
            }
	 
	 	public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }
        public override TestType TestType { get { return TestType.TeoaeQuick; } }
        public List<ResourceManager> ResourceProviders { get; private set; }
	}

	/// <summary>
	/// The table name and record identifier are attached to this subclass, and the table keeps no
	/// history.
	/// </summary>
	[Serializable, DbTable(Name = "TEOAEQuickTestInformation", HasHistory = false), DataExchangeRecord(Identifier = Type1077.DataExchange.Column.RecordIdentifiers.TeoaeQuickRecord)]
	public class TeoaeQuickTestInformation : TeoaeDiagnosticTestInformation
	{
		public TeoaeQuickTestInformation()
		{
		}
			
        /// <summary>
        /// Static so the component constructor can read the signature without creating a record.
        /// </summary>
        public static Guid TestTypeSignature { get { return Signatures.TestTeoaeQuick; } }
        public override TestType TestType { get { return TestType.TeoaeQuick; } }
        /// <summary>
        /// The detail signature and the data-exchange signature both return TestTypeSignature, so
        /// one GUID identifies the record in all three roles.
        /// </summary>
        public override Guid DetailTestTypeSignature { get { return TestTypeSignature; } }
        public override Guid DataExchangeEntitySignature { get { return TestTypeSignature; } }
    }	
}
