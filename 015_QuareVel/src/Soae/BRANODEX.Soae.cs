using System;
using System.Collections.ObjectModel;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange.Description;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.Soae.PersistenceLayer;
using QuareVel.Singleton;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.UserInterface.ModelViewController;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.Automaton.Command;
using QuareVel.DatabaseManagement;
using QuareVel.Extensions;
using QuareVel.InstrumentManagement;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.Soae
{
  /// <summary>
  /// SOAE test information.
  /// </summary>
  [Serializable, DbTable(Name = "SoaeTestInformation", HasHistory = false), DataExchangeRecord(Identifier = RecordIdentifiers.SoaeRecord)]
  public class SoaeTestInformation : TestInformationBase
  {
    /// <summary>
    /// Built lazily from Candidates on first read of SoaeCandidates and kept afterwards; later
    /// changes to Candidates or NumberCandidates do not rebuild it.
    /// </summary>
    private SoaeCandidates _soaeCandidates;
    /// <summary>
    /// Holds a copy made by the setter, so changes to the caller's array after assignment do not
    /// reach the stored candidates.
    /// </summary>
    private byte[] _candidates;


    /// <summary>
    /// Gets the signature of the SOAE test [arbitrary, except uniqueness].
    /// </summary>
    public static Guid TestTypeSignature
    {
      get { return Signatures.TestSoae; }
    }


    /// <summary>
    /// Gets the signature of the SOAE test [arbitrary, except uniqueness].
    /// </summary>
    public override Guid DetailTestTypeSignature
    {
      get { return TestTypeSignature; }
    }

    /// <summary>
    /// Gets the test type.
    /// </summary>
    public override TestType TestType
    {
      get { return TestType.Soae; }
    }

    
    /// <summary>
    /// Data exchange entity signature.
    /// </summary>
    public override Guid DataExchangeEntitySignature
    {
      get { return TestTypeSignature; }
    }

    /// <summary>
    /// Gets or sets the parameter list.
    /// </summary>
    /// <value>The parameter list.</value>
    /// <remarks>The list contains the array of stimulus/measurement parameters.
    /// Parameter order is (index starts with 0):
    /// 0  SampleFrequency
    /// 1  DataPoints
    /// 2  FrLow
    /// 3  FrHigh
    /// 4  Criterion max value
    /// 5  Crit line
    /// 6  Db limit</remarks>
    [DataExchangeColumn(Identifier = UniqueFieldNumbers.SoaeParameters, DataType = DataTypes.Int32Array)]
    public int[] ParameterList
    {
      // Decodes the stored byte buffer on every read, so each call returns a fresh array; reading
      // it repeatedly in one expression decodes repeatedly.
      get { return EntityFrameworkHelper.CastInt32Array(Parameters); }
      set { Parameters = EntityFrameworkHelper.CastByteArray(value); }
    }


    /// <summary>
    /// Gets or sets the parameter buffer.
    /// </summary>
    public virtual byte[] Parameters { get; set; }


    /// <summary>
    /// Gets the sample frequency (in Hz) used during the SOAE test.
    /// </summary>
    public int? SamplingFrequency
    {
      // Only null-checks the list; a list shorter than seven entries throws
      // IndexOutOfRangeException here and in the other index getters.
      get { return ParameterList == null ? (int?) null : ParameterList[0]; }
    }

    /// <summary>
    /// Gets the number of data points.
    /// </summary>
    public int? DataPoints
    {
      get
      {
        return ParameterList == null ? (int?)null : ParameterList[1];
      }
    }
    
    /// <summary>
    /// Gets the frequency range ([Hz] - left and right frequency).
    /// </summary>
    /// <value>The frequency range.</value>
    public int?[] FrequencyRange
    {
      get
      {
        // With no parameters this yields a two-element array of nulls rather than null, so callers
        // can always index 0 and 1.
        return ParameterList == null ? new int?[2] : new int?[] { ParameterList?[2], ParameterList?[3] };
      }
    }

    /// <summary>
    /// Settings after SOAE test [criterion max value].
    /// </summary>
    public int? CriterionMax
    {
      get
      {
        return ParameterList == null ? (int?)null : ParameterList[4];
      }
    }
    
    /// <summary>
    /// Settings after SOAE test [criterion line].
    /// </summary>
    public int? CritLine
    {
      get
      {
        return ParameterList == null ? (int?) null : ParameterList[5];
      }
    }

    /// <summary>
    /// Settings after SOAE test [db limit].
    /// </summary>
    public int? DbLimit
    {
      get
      {
        return ParameterList == null ? (int?) null : ParameterList[6];
      }
    }
    
    /// <summary>
    /// Gets or sets the decibel spectrum area (after testing SOAE).
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumbers.SoaeDbA, DataType = DataTypes.Double)]
    public double DbA { get; set; }

    /// <summary>
    /// Gets or sets the spectrum list.
    /// </summary>
    /// <value>Spectrum values after SOAE test.</value>
    [DataExchangeColumn(Identifier = UniqueFieldNumbers.SoaeSpectrum, DataType = DataTypes.Int32Array)]
    public int[] SpectrumList
    {
      get { return EntityFrameworkHelper.CastInt32Array(Spectrum); }
      set { Spectrum = EntityFrameworkHelper.CastByteArray(value); }
    }

    /// <summary>
    /// Spectrum bytes.
    /// </summary>
    public virtual byte[] Spectrum { get; set; }

    /// <summary>
    /// Gets or sets the criterion list.
    /// </summary>
    /// <value>Criteria values after SOAE test.</value>
    [DataExchangeColumn(Identifier = UniqueFieldNumbers.SoaeCriterion, DataType = DataTypes.Int32Array)]
    public int[] CriterionList
    {
      get { return EntityFrameworkHelper.CastInt32Array(Criteria); }
      set { Criteria = EntityFrameworkHelper.CastByteArray(value); }
    }

    /// <summary>
    /// Criteria bytes.
    /// </summary>
    public virtual byte[] Criteria { get; set; }
    

    /// <summary>
    /// Gets or sets the number of candidates.
    /// </summary>
    /// <value>The number of candidates in the candidates list.</value>
    [DataExchangeColumn(Identifier = UniqueFieldNumbers.SoaeNumberCandidates, DataType = DataTypes.Int32)]
    public virtual int NumberCandidates { get; set; }

    /// <summary>
    /// Gets or sets list of Soae candidates.
    /// </summary>
    /// <value>The candidates.</value>
    [DataExchangeColumn(Identifier = UniqueFieldNumbers.SoaeCandidates, DataType = DataTypes.UInt8Array)]
    public virtual byte[] Candidates
    {
      get
      {
        return _candidates;
      }
      set
      {
        // A null value is passed to the clone helper unchanged in meaning; the SoaeCandidates
        // getter treats a null buffer as no candidates.
        _candidates = EntityFrameworkHelper.CloneByteArray(value);
      }
    }

    /// <summary>
    /// Gets the soae SoaeCandidates.
    /// </summary>
    /// <value>The candidates medatata instance.</value>
    public SoaeCandidates SoaeCandidates
    {
      get
      {
        // Each candidate takes 16 bytes, so the buffer must hold at least 16 * NumberCandidates
        // bytes; for 5 candidates that is 80 bytes. A shorter buffer leaves the result null, and
        // the check is retried on every read until it passes.
        if (_soaeCandidates == null && Candidates != null && (Candidates.Length >= (16 * NumberCandidates)))
        {
          _soaeCandidates = new SoaeCandidates(Candidates, NumberCandidates);
        }
        return _soaeCandidates;
      }
    }

    /// <summary>
    /// Gets the candidate indeces.
    /// </summary>
    public int[] CandidateIndeces
    {
      get
      {
        // Null when the candidate buffer is missing or too short for NumberCandidates.
        return SoaeCandidates?.Index;
      }
    }

    /// <summary>
    /// Gets the candidate frequencies.
    /// </summary>
    public float[] CandidateFrequencies
    {
      get
      {
        return SoaeCandidates?.Frequency;
      }
    }
    
    /// <summary>
    /// Gets the candidate levels.
    /// </summary>
    public short[] CandidateLevels
    {
      get
      {
        return SoaeCandidates?.Level;
      }
    }


    /// <summary>
    /// Gets the candidate statistical values [percent (of a criteria value)].
    /// </summary>
    public short[] CandidateStatValues
    {
      get
      {
        var sc = SoaeCandidates;
        // Expresses each raw stat value as a percentage of CriterionMax, truncated to short; a
        // value of 45 with CriterionMax 180 gives 25.
        return sc?.StatValue.Select(d =>
          {
            float v = d;
            float? m = CriterionMax;
            // A null CriterionMax leaves p null, and p.Value then throws
            // InvalidOperationException, so this property needs parameters whenever candidates
            // exist.
            double? p = m == null ? (double?)null : (v / m) * 100.0;
            // A CriterionMax of 0 gives infinity or NaN here, and the cast to short then yields an
            // unspecified value.
            return (short)p.Value;
          }
        ).ToArray();
      }
    }
  }


  /// <summary>
  /// SOAE test manager singleton class.
  /// </summary>
  public class SoaeTestManager : IModel
  {
    private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(SoaeTestManager));
    private readonly SingleSelectionModelHelper<SoaeTestInformation, TestInformationAdapter> detailDataModelHelper;

    /// <summary>
    /// Gets the singleton event instance used for notification.
    /// </summary>
    /// <value>The event instance.</value>
    public static SoaeTestManager Instance
    {
      get { return Singleton<SoaeTestManager>.Instance; }
    }

    private SoaeTestManager()
    {
      // The helper reports its own changes through OnModelChanged, which forwards them to the
      // Changed subscribers.
      detailDataModelHelper = new SingleSelectionModelHelper<SoaeTestInformation, TestInformationAdapter>(OnModelChanged);
    }


    /// <summary>
    /// Reloads the detail test matching the audiology test selected in patient management; changes
    /// of other types or of other test signatures are ignored.
    /// </summary>
    private void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
    {
      if (e != null && e.Type == typeof(AudiologyTestInformation) && e.ChangedObject is AudiologyTestInformation)
      {
        var audiologyTest = e.ChangedObject as AudiologyTestInformation;
        if (audiologyTest.TestTypeSignature == SoaeTestInformation.TestTypeSignature)
        {
          // Detail rows are linked to the general test through AudiologyTestId, which
          // CreateAudiologyTestInformation sets to the new TestDetailId.
          detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));
          // If no matching detail row exists, the selection becomes null.
          detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
        }
      }
    }

    private void OnModelChanged(object sender, ModelChangedEventArgs e)
    {
      // Forwards only SOAE detail changes and always sends the currently selected item, not the
      // object named in the incoming event.
      if (ModelChanged != null && e.Type == typeof(SoaeTestInformation))
      {
          ModelChanged(sender, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
      }
    }

    /// <summary>
    /// SOAE model changed event.
    /// </summary>
    public event EventHandler<ModelChangedEventArgs> Changed
    {
      add
      {
        // A new subscriber is called once at once with the current selection before it is added,
        // so it starts with the present state.
        value(this, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
        ModelChanged += value;
      }
      remove { ModelChanged -= value; }
    }

    /// <summary>
    /// Soae model changed event.
    /// </summary>
    private event EventHandler<ModelChangedEventArgs> ModelChanged;

    /// <summary>
    /// Refresh controller to newly set patient (objects) data.
    /// </summary>
    public void Refresh()
    {
      // Without a current selection there is no AudiologyTestId to reload by, so nothing happens.
      if (detailDataModelHelper.SelectedItem != null)
      {
        var currentDetailTest = detailDataModelHelper.SelectedItem;
        detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));
        detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
      }
    }

    /// <summary>
    /// Turns a stored SOAE detail record into a general per-ear test record and, as a side effect,
    /// links the detail record to it by setting its AudiologyTestId.
    /// </summary>
    public static AudiologyTestInformation CreateAudiologyTestInformation(SoaeTestInformation soaeTestInformation)
    {
      AudiologyTestResult? testResult;
      switch (soaeTestInformation.TestResult)
      {
        // Only these two result codes map to Pass or Refer; any other code is reported as
        // Empty.
        case (int)T1077AudiologyTestResult.Pass:
          testResult = AudiologyTestResult.Pass;
          break;
        case (int)T1077AudiologyTestResult.Referred:
          testResult = AudiologyTestResult.Refer;
          break;
        default:
          testResult = AudiologyTestResult.Empty;
          break;
      }

      AudiologyTestResult? leftResult = null;
      AudiologyTestResult? rightResult = null;
      TestObject testObject;
      // Any Ear value other than LeftEar, including unknown values, is filed as the right ear; the
      // other ear's result stays null.
      if (soaeTestInformation.Ear == (int) DeviceEarCode.LeftEar)
      {
        leftResult = testResult;
        testObject = TestObject.LeftEar;
      }
      else
      {
        rightResult = testResult;
        testObject = TestObject.RightEar;
      }

      // Duration is multiplied by 1000 on the way to the general record; a missing duration
      // becomes 0.
      var duration = soaeTestInformation.Duration == null ? 0 : soaeTestInformation.Duration.Value*1000;

      var audiologyTestInformation = new AudiologyTestInformation
      {
        TestDetailId = Guid.NewGuid(),
        ETestType = TestType.Soae,
        ETestObject = testObject,
        TestTypeSignature = QuareVel.Soae.SoaeTestInformation.TestTypeSignature,
        PatientId = soaeTestInformation.PatientId,
        TestDate = soaeTestInformation.TestTimeStamp,
        ERightEarTestResult = rightResult,
        ELeftEarTestResult = leftResult,
        Duration = duration
      };
      // Empty GUIDs are not copied, leaving the general record's own defaults for user, location
      // and facility.
      if (soaeTestInformation.UserAccountId != Guid.Empty)
      {
        audiologyTestInformation.UserAccountId = soaeTestInformation.UserAccountId;
      }
      if (soaeTestInformation.LocationId != Guid.Empty)
      {
        audiologyTestInformation.FacilityLocationId = soaeTestInformation.LocationId;
      }
      if (soaeTestInformation.FacilityId != Guid.Empty)
      {
        audiologyTestInformation.FacilityId = soaeTestInformation.FacilityId;
      }

      // Must run before the detail record is saved, or it cannot be found again by
      // AudiologyTestId.
      soaeTestInformation.AudiologyTestId = audiologyTestInformation.TestDetailId;

      // Matches the instrument by serial number compared as text with a case-sensitive
      // ordinal-culture compare; with no match InstrumentId is left unset.
      var instrument =
        InstrumentManager.Instance.Instruments.FirstOrDefault(
          i => string.Compare(i.SerialNumber, Convert.ToString(soaeTestInformation.InstrumentSerialNumber)) == 0);
      if (instrument != null)
      {
        audiologyTestInformation.InstrumentId = instrument.Id;
      }

      if (!string.IsNullOrEmpty(soaeTestInformation.TestName))
      {
        audiologyTestInformation.TestName = soaeTestInformation.TestName;
      }

      return audiologyTestInformation;
    }
  }


  /// <summary>
  /// Test information in Soae test.
  /// </summary>
  public class SoaeViewModel : TestViewModel<SoaeTestInformation, ISoaeContext>
  {
    /// <summary>
    /// Instantiates a new instance of the class. Used by designer.
    /// </summary>
    public SoaeViewModel()
      : this(new UnitOfWorkFactory<ISoaeContext>(SoaeContext.Create), new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
        new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create), QuareVel.Automaton.Command.CommandManager.Instance)
    { }

   /// <summary>
   /// Instantiates a new instance of the class.
   /// </summary>
   /// <param name="testUnitOfWorkFactory">Test context factory.</param>
   /// <param name="applicationModelContextFactory">Application model context factory.</param>
   /// <param name="resourceContextFactory">Resource context factory.</param>
   /// <param name="commandManager">Command manager.</param>
    public SoaeViewModel(UnitOfWorkFactory<ISoaeContext> testUnitOfWorkFactory, UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory, UnitOfWorkFactory<IResourceContext> resourceContextFactory, ICommandManager commandManager)
      : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
    {
    }
  }

  /// <summary>
  /// Database adapter for SOAE test information.
  /// </summary>
  public class TestInformationAdapter : AdapterBase<SoaeTestInformation>
  {
    /// <summary>
    /// Instantiates a new instance of the class.
    /// </summary>
    /// <param name="scope">The database scope.</param>
    public TestInformationAdapter(DBScope scope)
      : base(scope)
    {
    }
  }
}

namespace QuareVel.Soae.PersistenceLayer
{
  using System;
  using System.Collections;
  using System.Collections.ObjectModel;
  using System.Data;
  using System.Data.Entity.Core.EntityClient;
  using System.Data.Entity.Core.Metadata.Edm;
  using System.Data.Entity.Core.Objects;
  using System.Diagnostics.Contracts;
  using System.Linq;
  using System.Linq.Expressions;
  using QuareVel.DatabaseManagement;
  using QuareVel.DataPersistence;
  using QuareVel.Extensions;
  using QuareVel.Logging;

  /// <summary>
  /// Container for soae models.
  /// </summary>
  public class SoaeContext : ObjectContext, ISoaeContext
  {
    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);
    
    /// <summary>
    /// Instantiates a new instance of the class.
    /// </summary>
    public SoaeContext()
      : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.Soae.PersistenceLayer", "Soae.PersistenceLayer.SoaeTestModel", "SoaeEntities", "BRANODEX.Test")))
    {
      // Must be set in the constructor, since every query, add and delete below goes through this
      // set.
      this.SoaeTestInformation = this.CreateObjectSet<SoaeTestInformation>();
    }

    /// <summary>
    /// Test information container.
    /// </summary>
    public IObjectSet<SoaeTestInformation> SoaeTestInformation { get; private set; }

    
    /// <summary>
    /// Gets a value indicating whether the object graph can be saved.
    /// </summary>
    /// <param name="validationErrors">Out parameter listing all validation errors.</param>
    /// <returns>Whether the object graph can be saved.</returns>
    public bool ValidateBeforeSave(out string validationErrors)
    {
      // No validation rules exist yet, so Save never stops here.
      validationErrors = string.Empty;
      return true;
    }


    /// <summary>
    /// Save modifications to the database.
    /// </summary>
    /// <returns>Empty string upon success and error description otherwise.</returns>
    public string Save()
    {
      try
      {
        foreach (var entity in this.AddedAndModifiedEntities<SoaeTestInformation>())
        {
          // Created is filled only when it is missing or DateTime.MinValue, so an existing
          // creation time survives later saves; Modified is updated on every save.
          if (!entity.Created.HasValue || entity.Created == DateTime.MinValue)
            entity.Created = DateTime.Now;
          entity.Modified = DateTime.Now;
        }

        string validationErrors;
        if (!ValidateBeforeSave(out validationErrors))
        {
          return string.Format("Test data not saved due to validation errors: {0}", validationErrors);
        }

        // Timestamps must be set before this call so they are written in the same save.
        this.SaveChanges();
        return string.Empty;
      }
      catch(Exception e)
      {
        Logger.Error(e, "Failure while storing test data for {0}.", GetType());
        // The failure is logged and then rethrown, so callers get an exception rather than an
        // error string for database faults.
        throw;
      }
    }

    /// <summary>
    /// Select all test information objects.
    /// </summary>
    /// <returns>All test information object from storage.</returns>
    public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
    {
      return this.AllManagedEntities<TEntity>();
    }


    /// <summary>
    /// Fetch all entities for a given type from the data storage.
    /// </summary>
    /// <typeparam name="TEntity">The entity type for which all data are fetched.</typeparam>
    /// <param name="navigationPropertyIncluder">The navigation property includer.</param>
    /// <returns>All data of the given type from database.</returns>
    public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
    {
      // Only SoaeTestInformation is served by this context; any other entity type throws
      // NotImplementedException.
      if (typeof(TEntity) == typeof(SoaeTestInformation))
      {
        return
            this.AllManagedEntities<TEntity>().All(this.SoaeTestInformation as IQueryable<TEntity>, navigationPropertyIncluder);
      }

      throw new NotImplementedException();
    }

    /// <summary>
    /// Query database for all objects of a given type that match the given filter expression.
    /// </summary>
    /// <typeparam name="TEntity">The entity type for which all data match the given lambda expression.</typeparam>
    /// <param name="filter">The filter.</param>
    /// <param name="navigationPropertyIncluder">The navigation property includer.</param>
    /// <returns>All data of the given type from database that match the given lambda expression.</returns>
    public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(filter != null, "filter != null");

      ObservableCollection<TEntity> queryResult;

      if (typeof(TEntity) == typeof(SoaeTestInformation))
      {
        queryResult =
            this.AllManagedEntities<TEntity>().Query(this.SoaeTestInformation as IQueryable<TEntity>, filter, navigationPropertyIncluder);

      }
      else
      {
        throw new NotImplementedException();
      }
      return queryResult;
    }

    /// <summary>
    /// Add an entity to database.
    /// </summary>
    /// <typeparam name="TEntity">Entity type.</typeparam>
    /// <param name="entity">The entity to add.</param>
    public void Add<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

      // Entities of other types are ignored without error.
      if (entity is SoaeTestInformation)
        this.SoaeTestInformation.AddObject(entity as SoaeTestInformation);
    }

    /// <summary>
    /// Deletes the given entity.
    /// </summary>
    /// <typeparam name="TEntity">Entity type.</typeparam>
    /// <param name="entity">The entity to delete.</param>
    public void Delete<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

      // Entities of other types are ignored without error.
      if(entity is SoaeTestInformation)
        this.SoaeTestInformation.DeleteObject(entity as SoaeTestInformation);
    }

    /// <summary>
    /// Refresh the given entity type from database.
    /// </summary>
    /// <typeparam name="TEntity">Entity type.</typeparam>
    /// <param name="entity">The entity for which to refresh data.</param>
    /// <returns>The newly loaded entity. I.e. the given entity with all properties refreshed.</returns>
    public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

      var newEntity = this.RefreshData(entity);
      return newEntity;
    }


    /// <summary>
    /// Refresh the given entity set from persistence layer.
    /// </summary>
    /// <typeparam name="TEntity">Entity type.</typeparam>
    public void Refresh<TEntity>() where TEntity : class
    {
      // Refreshes the SOAE set whatever TEntity is.
      this.RefreshData(this.SoaeTestInformation);
    }
    
    /// <summary>
    /// Create a test specific data unit of work.
    /// </summary>
    /// <returns>The new test specific data unit of work instance.</returns>
    public static ISoaeContext Create()
    {
      return new SoaeContext();
    }

    void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable collection)
    {
      Contract.Requires<Exception>(collection != null, "entityCollection != null");
      base.Refresh(refreshMode, collection);
    }

    void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
    {
      Contract.Requires<ArgumentNullException>(entity != null, "entity != null");
      base.Refresh(refreshMode, entity);
    }
  }
}
