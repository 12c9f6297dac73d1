/*
 * Wires the tinnitus test into the application and defines its stored record, a shared selection
 * model, a view model and a database adapter. TinnitusComponent registers the record type,
 * resources and data-exchange descriptions with the plugin base. TinnitusTestInformation keeps its
 * frequency, level and signal-type lists as byte arrays and exposes typed arrays for data
 * exchange. TinnitusTestManager loads records through TestInformationAdapter, filtered by
 * audiology test id. It selects the first record found and pushes that selection to subscribers of
 * Changed.
 */
namespace QuareVel.Tinnitus
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Resources;
	using QuareVel.AudiologyTest;
	using QuareVel.Automaton.Command;
	using QuareVel.DatabaseManagement;
	using QuareVel.DataExchange;
	using QuareVel.DataPersistence;
	using QuareVel.Infrastructure;
	using QuareVel.InstrumentManagement;
	using QuareVel.Properties;
	using QuareVel.ResourceManager;
	using QuareVel.ResourceManager.PersistenceLayer;
	using QuareVel.UserInterface;
	using QuareVel.UserInterface.ModelViewController;
	using QuareVel.DatabaseManagement.Attributes;
	using QuareVel.DataExchange.Description;
	using QuareVel.PatientManagement;
	using QuareVel.PatientManagement.ViewModel;
	using QuareVel.Tinnitus.PersistenceLayer;
	using QuareVel.Type1077.DataExchange.Column;
	using QuareVel.Logging;
	using QuareVel.PersistenceLayer;
	using QuareVel.Singleton;

	// Plugin
	public class TinnitusComponent : TestPluginBase<TinnitusTestInformation, ITinnitusTestInformationContext>, IProvideDataExchangeRegistration, IProvideResources
	{
		/// <summary>
		/// Default construction supplies factories for the application context and for
		/// TinnitusTestInformationContext, then defers to the constructor below.
		/// </summary>
		public TinnitusComponent()
			: this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<ITinnitusTestInformationContext>(TinnitusTestInformationContext.Create))
		{ }

		/// <summary>
		/// Injected factories reach the base class before any property below is set.
		/// </summary>
		public TinnitusComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<ITinnitusTestInformationContext> entityContextFactory) : base(applicationContextFactory, entityContextFactory)
		{
			this.Name = PathTestResources.TinnitusComponent_ComponentName;
			this.Description = PathTestResources.TinnitusComponent_ComponentDescription;
			this.Fingerprint = Signatures.TestComponentTinnitus;
 
            this.ResourceProviders = new List<ResourceManager>() { ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager };

            this.InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
            // Read from the record class so the plugin and its records report the same GUID.
            this.TestTypeSignature = TinnitusTestInformation.TestTypeSignature;

            // Registers the record type, two record descriptions and one mapping, each read from a
            // resource embedded in this assembly; each name must match a manifest resource name
            // exactly.
            this.DataExchangeRegistrationSet =
                new DataExchangeRegistrationSet()
                    .AddType(typeof(TinnitusTestInformation))
                    .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Tinnitus.DataExchange.PluginDataDescription.xml"))
                    .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Tinnitus.DataExchange.ExcelDataDescription.xml"))
                    .AddMap(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.Tinnitus.DataExchange.ExcelDataMapping.xml"));
			}
	
	  	public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }
	 	public override TestType TestType 
		{
			get { return TestType.Tinnitus; }
		}
		
        public List<ResourceManager> ResourceProviders { get; private set; }
    }
	
	
	/// <summary>
	/// Stored in its own table with no history, and exchanged under the tinnitus record identifier.
	/// </summary>
	[Serializable]
	[DbTable(Name = "TinnitusTestInformation", HasHistory = false)]
	[DataExchangeRecord(Identifier = RecordIdentifiers.TinnitusRecord)]
	public class TinnitusTestInformation : TestInformationBase
	{
		public TinnitusTestInformation()
		{ }

        /// <summary>
        /// Static so the component and TinnitusTestManager can compare against it without creating
        /// a record.
        /// </summary>
        public static Guid TestTypeSignature { get { return Signatures.TestTinnitus; } }
        public override Guid DetailTestTypeSignature { get { return TestTypeSignature; } }
        /// <summary>
        /// TestType here is the same as TinnitusComponent.TestType: both report Tinnitus.
        /// </summary>
        public override TestType TestType { get { return TestType.Tinnitus; } }
        public override Guid DataExchangeEntitySignature { get { return TestTypeSignature; } }

        /// <summary>
        /// Overridden only to attach the data-exchange column; the value itself is kept by the base
        /// class.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TinnitusVersion, DataType = DataTypes.Int32)]
        public override int? Version { get { return base.Version; } set { base.Version = value; } }

        /// <summary>
        /// This property has no storage of its own: each get decodes TinnitusFrequencies, and each
        /// set re-encodes the whole array into it.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TinnitusFrequencyList, DataType = DataTypes.FloatArray)]
        public float[] TinnitusFrequencyList { get { return this.TinnitusFrequencies.CastFloatArray(); } set { this.TinnitusFrequencies = value.CastByteArray(); }  }
        /// <summary>
        /// Virtual, as are the other byte-array columns, and these byte arrays are the values the
        /// entity actually keeps.
        /// </summary>
        public virtual byte[] TinnitusFrequencies { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TinnitusLevelList, DataType = DataTypes.Int32Array)]
        public int[] TinnitusLevelList { get { return this.TinnitusLevels.CastInt32Array(); } set { this.TinnitusLevels = value.CastByteArray(); } }
        public virtual byte[] TinnitusLevels { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TinnitusSignalTypeList, DataType = DataTypes.Int32Array)]
        public int[] TinnitusSignalTypeList { get { return this.TinnitusSignalTypes.CastInt32Array(); } set { this.TinnitusSignalTypes = value.CastByteArray(); } }
        public virtual byte[] TinnitusSignalTypes { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TinnitusNumberOfMarks, DataType = DataTypes.Int32)]
        public short NumberOfMarks { get; set; }
    }
	
	/// <summary>
	/// Process-wide model holding the currently selected tinnitus record; it is obtained only
	/// through Instance, since the constructor is private.
	/// </summary>
	public class TinnitusTestManager : IModel
	{
		private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(TinnitusTestManager));
		/// <summary>
		/// Holds the loaded records and the current selection, and calls OnModelChanged when they
		/// change.
		/// </summary>
		private readonly SingleSelectionModelHelper<TinnitusTestInformation, TestInformationAdapter> detailDataModelHelper;

		public static TinnitusTestManager Instance { get { return Singleton<TinnitusTestManager>.Instance; } }

		private TinnitusTestManager()
		{
            this.detailDataModelHelper = new SingleSelectionModelHelper<TinnitusTestInformation, TestInformationAdapter>(this.OnModelChanged);
		}
		
		/// <summary>
		/// Reacts only to a changed AudiologyTestInformation whose test type is tinnitus. It then
		/// loads the tinnitus records whose AudiologyTestId equals that test's TestDetailId and
		/// selects the first one, or null if none match.
		/// </summary>
		private void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
		{
            if (e.Type == typeof(AudiologyTestInformation) && e.ChangedObject is AudiologyTestInformation)
            {
                var audiologyTest = e.ChangedObject as AudiologyTestInformation;
                if(audiologyTest.TestTypeSignature == TinnitusTestInformation.TestTypeSignature)
                { 
                    detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));
                    this.detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
                }
            }
		}
		
		/// <summary>
		/// Forwards a change only when someone is subscribed and the changed object is a tinnitus
		/// record; any other change is dropped.
		/// </summary>
		private void OnModelChanged(object sender, ModelChangedEventArgs e)
		{	
            // Notify change
            if (this.ModelChanged != null && e.ChangedObject is TinnitusTestInformation)
            {
                // Subscribers always receive the currently selected item with a SelectionChanged change
                // type, whatever change was reported.
                this.ModelChanged.Invoke(sender, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
            }
		}
		
		public event EventHandler<ModelChangedEventArgs> Changed
        {
            add
            {
                // A new subscriber is first called at once with the current selection, which may
                // be null, and only then added, so it starts in step with the model.
                value(this, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
                ModelChanged += value;
            }

            remove
            {
                ModelChanged -= value;
            }
        }

        /// <summary>
        /// Private backing event; outside code reaches it only through Changed.
        /// </summary>
        private event EventHandler<ModelChangedEventArgs> ModelChanged;

		/// <summary>
		/// Does nothing when no record is selected. Otherwise it reloads the records for the
		/// selected record's audiology test and selects the first of them, which need not be the
		/// record that was selected before.
		/// </summary>
		public void Refresh()
		{
            if (this.detailDataModelHelper.SelectedItem != null)
            {
                // Copied into a local so the filter keeps the old AudiologyTestId while the next
                // lines replace the selection.
                var currentDetailTest = this.detailDataModelHelper.SelectedItem;
                this.detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));
                this.detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
            }
		}
	}

	public class TinnitusViewModel : TestViewModel<TinnitusTestInformation, ITinnitusTestInformationContext>
	{
        /// <summary>
        /// Default construction uses the tinnitus, application and resource context factories and
        /// the shared command manager instance.
        /// </summary>
        public TinnitusViewModel()
			: this(new UnitOfWorkFactory<ITinnitusTestInformationContext>(TinnitusTestInformationContext.Create), new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create), QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        public TinnitusViewModel(UnitOfWorkFactory<ITinnitusTestInformationContext> testUnitOfWorkFactory, UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory, UnitOfWorkFactory<IResourceContext> resourceContextFactory, ICommandManager commandManager)
			: base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
		{ }
    }
	
	/// <summary>
	/// Database adapter for tinnitus records within a DBScope; TinnitusTestManager queries through
	/// its FetchEntities.
	/// </summary>
	public class TestInformationAdapter : QuareVel.DatabaseManagement.Adapter.AdapterBase<TinnitusTestInformation>
	{
		public TestInformationAdapter(DBScope scope) : base(scope) { }
	}
}
