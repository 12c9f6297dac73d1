using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.Events;

namespace QuareVel.DataExchange.ResultSet
{
  /// <summary>
  /// Provides the entities of one type to import together with the merge registry of the import.
  /// </summary>
  /// <typeparam name="TEntity">The type of the entity.</typeparam>
  public class DataExchangeResultSetImporterParameter<TEntity>
    : IRegisterEntityMerge<TEntity>
    where TEntity : class
  {
    /// <summary>
    /// Holds a dictionary of references per entity type - the source id is the key - the merge result is the value
    /// </summary>
    private readonly Dictionary<Type, Dictionary<Guid, DataMergeResult>> _globalMergeDictionary;

    /// <summary>
    /// Holds the instance of <see cref="DataExchangeResultSet"/> which holds all currently existing exchange results.
    /// </summary>
    private readonly DataExchangeResultSet _dataExchangeResultSet;

    #region Properties

    /// <summary>
    /// Gets the products which should be imported.
    /// </summary>
    /// <value>The prodcuts to import.</value>
    public IEnumerable<TEntity> ImportEntities
    {
      // Marked pure, yet each get copies the bucket. Later additions to the result set do not
      // affect an earlier copy.
      [ Pure ]
      get
      {
        if ( _dataExchangeResultSet != null )
          return _dataExchangeResultSet.Get<TEntity> ( ).ToList ( );
        return new List<TEntity> ( );
      } // get
    } // ImportEntities

    /// <summary>
    /// Gets or sets the data exchange session configuration.
    /// </summary>
    /// <value>The data exchange session configuration.</value>
    public DataExchangeSessionConfiguration DataExchangeSessionConfiguration { get; set; }

    /// <summary>
    /// Gets or sets the data exchange transmission.
    /// </summary>
    /// <value>The data exchange transmission.</value>
    public DataExchangeTransmission DataExchangeTransmission { get; set; }

    /// <summary>
    /// Gets or sets the event log.
    /// </summary>
    /// <value>The event log.</value>
    public EventLog EventLog { get; set; }

    #endregion

    /// <summary>
    /// Initializes a new instance of this class
    /// </summary>
    /// <param name="dataExchangeResultSet">The data exchange result set.</param>
    public DataExchangeResultSetImporterParameter( DataExchangeResultSet dataExchangeResultSet )
    {
      Contract.Requires<ArgumentNullException> ( dataExchangeResultSet != null );

      this._dataExchangeResultSet = dataExchangeResultSet;
      // Finds the registry stored earlier as an entity of this dictionary type. If several were
      // stored, the first one is used.
      this._globalMergeDictionary = dataExchangeResultSet.Get<System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.Dictionary<System.Guid, DataMergeResult>>>().FirstOrDefault();

      if ( this._globalMergeDictionary == null )
      {
        this._globalMergeDictionary = new Dictionary<System.Type, System.Collections.Generic.Dictionary<System.Guid, DataMergeResult>> ( );
        // The registry is added as a result, keyed by its compile-time type, so the next parameter
        // finds it above. It then also counts in TotalNumberOfEntities and appears in the
        // enumerated types.
        dataExchangeResultSet.AddResult ( this._globalMergeDictionary );
      } // if
    } // DataExchangeResultSetImporterParameter

    #region IRegisterEntityMerge Members

    /// <summary>
    /// Registers the entity mapping.
    /// </summary>
    /// <param name="sourceId">The source entity id.</param>
    /// <param name="source">The source entity.</param>
    /// <param name="targetId">The target entity id.</param>
    /// <param name="target">The target entity.</param>
    public void RegisterEntityImport( Guid sourceId
                                    , TEntity source
                                    , Guid targetId
                                    , TEntity target
                                    )
    {
      // An unchanged id needs no entry, because GetReference already returns the source id when
      // nothing is registered.
      if ( sourceId == targetId )
        return;

      Dictionary<Guid, DataMergeResult> referenceDictionary = null;

      // The per-type map is created on first use and keyed by the compile-time TEntity. Lookups
      // must use that exact type.
      if ( this._globalMergeDictionary.TryGetValue ( typeof ( TEntity )
                                                   , out referenceDictionary ) == false )
      {
        referenceDictionary = new Dictionary<Guid, DataMergeResult> ( );
        this._globalMergeDictionary.Add ( typeof ( TEntity )
                                        , referenceDictionary );
      } // if

      DataMergeResult resultValue;
      // The first registration for a source id wins. Later ones with other targets are ignored.
      if ( referenceDictionary.TryGetValue ( sourceId
                                           , out resultValue ) == false )
      {
        referenceDictionary.Add ( sourceId
                                , new DataMergeResult ( sourceId
                                                      , source
                                                      , targetId
                                                      , target
                                                      ) );
      } // if
    } // RegisterEntityImport

    /// <summary>
    /// Gets the reference Entity id.
    /// </summary>
    /// <param name="entityType">The type of the entity.</param>
    /// <param name="sourceId">The source entity id.</param>
    /// <returns>The merged entity id, or the source id if none is registered.</returns>
    public Guid GetReference(Type entityType, Guid sourceId)
    {
      // With no map for the type or no entry for the id, the source id is returned unchanged. For
      // example, if A was registered, A resolves to its stored merge id, while an unregistered C
      // resolves to C.
      Guid referencedId = sourceId;

      Dictionary<Guid, DataMergeResult> referenceDictionary = null;
      DataMergeResult resultValue;
      if (this._globalMergeDictionary.TryGetValue(entityType
                                                       , out referenceDictionary)
       && (referenceDictionary.TryGetValue(sourceId, out resultValue)))
      {
        referencedId = resultValue.MergeEntityId;
      } // if

      return referencedId;
    }

    #endregion
  } // DataExchangeResultSetImporterParameter
} // QuareVel.DataExchange.ResultSet
