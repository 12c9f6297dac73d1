using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.Exception;
using QuareVel.Reflection;
using Properties=QuareVel.Properties;

namespace QuareVel.DataExchange.ResultSet
{
  /// <summary>
  /// Contains all data which are available for  an import through import plugins.
  /// </summary>
  /// <remarks>To iterate all existing result sets - use the Iterations operations from <see cref="IEnumerable{T}"/>.</remarks>
  /// <example>
  /// <code>
  /// DataExchangeResultSet resultSet = this.CreateAnImportInformation( );
  /// 
  /// foreach (Type type in resultSet)
  /// {
  ///   MessageBox.Show ( string.Format ( "Type:{0}", type.ToString ( ) ) );
  /// } // foreach
  /// </code>
  /// </example>
  public class DataExchangeResultSet : IEnumerable<Type>
  {
    /// <summary>
    /// Contains a register of all existing entity/result sets.
    /// </summary>
    private readonly Dictionary<Type, DataExchangeResultSetEntity> _resultSetRegistry;

    /// <summary>
    /// Locker object to prepare the entity register for thread safe usage.
    /// </summary>
    private readonly object _resultSetRegistryLocker;

    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    public DataExchangeResultSet( )
    {
      _resultSetRegistryLocker = new object( );
      _resultSetRegistry       = new Dictionary<Type
                                              , DataExchangeResultSetEntity> ( );
    } // DataExchangeResultSet

    /// <summary>
    /// Provides adding a entity to the result set.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    /// <param name="result">The result which should be added.</param>
    public void AddResult<TEntity>( TEntity result )
      where TEntity : class
    {
      // With the Code Contracts rewriter this only informs the static checker. It adds no runtime
      // check.
      Contract.Assume ( ( result == null ) || ( this._resultSetRegistry != null ) );

      // A null result is ignored, and its type is not registered.
      if ( result == null )
        return;

      // This takes the lock itself, so it runs before the lock below. The key is the compile-time
      // TEntity, not the runtime type of the result. A derived instance added as its base type
      // lands in the base type's bucket.
      RegisterEntityType<TEntity> ( );
      
      lock ( _resultSetRegistryLocker )
      {
        DataExchangeResultSetEntity dataExchangeResultSetEntity;
        // If the type is unregistered between registration and this lookup, the result is not
        // added.
        if ( this._resultSetRegistry.TryGetValue ( typeof ( TEntity )
                                                 , out dataExchangeResultSetEntity ) )
        {
          // A registered type whose bucket is null is reported as an invalid result set rather
          // than ignored.
          if ( dataExchangeResultSetEntity != null )
            dataExchangeResultSetEntity.Add ( result );
          else
            throw ExceptionFactory.Instance.CreateException<InvalidOperationException> ( QuareVel.Properties.Resources.DataExchange_InvalidResultSet );
        } // if
      } // lock
    } // AddResult

    /// <summary>
    /// Adds the results.
    /// </summary>
    /// <param name="results">The results.</param>
    public void AddResults(IEnumerable<object> results)
    {
      // Every item is filed under this one type, whatever its own runtime type.
      Type baseType = ReflectionHelper.GetBaseTypeFromIEnumerableInstance ( results );
      // Unlike the generic overload, an empty sequence is not skipped. Its type is still
      // registered with an empty bucket and shows up when the result set is enumerated.
      RegisterEntityType(baseType);

      lock (_resultSetRegistryLocker)
      {
        DataExchangeResultSetEntity dataExchangeResultSetEntity;
        if (this._resultSetRegistry.TryGetValue(baseType
                                                 , out dataExchangeResultSetEntity))
        {
          if (dataExchangeResultSetEntity != null)
            dataExchangeResultSetEntity.AddRange(results);
          else
            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(QuareVel.Properties.Resources.DataExchange_InvalidResultSet);
        }
      }
    }

    /// <summary>
    /// Provides adding a collection of entity within one method call.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    /// <param name="results">The results which should be added.</param>
    public void AddResults<TEntity>( IEnumerable<TEntity> results )
      where TEntity : class
    {
      Contract.Requires<ArgumentNullException> ( results != null );
      Contract.Assume ( ( results.Any ( ) == false ) || this._resultSetRegistry != null );

      // Covers builds without the contract rewriter. A lazy sequence is enumerated here and again
      // when it is added.
      if ( ( results == null ) || ( results.Any ( ) == false ) )
        return;

      // Empty collections return above, so they never create an entry for their type.
      RegisterEntityType<TEntity> ( );
      
      lock ( _resultSetRegistryLocker )
      {
        DataExchangeResultSetEntity dataExchangeResultSetEntity;
        if ( this._resultSetRegistry.TryGetValue ( typeof ( TEntity )
                                                 , out dataExchangeResultSetEntity ) )
        {
          if ( dataExchangeResultSetEntity != null )
            dataExchangeResultSetEntity.AddRange ( results );
          else
            throw ExceptionFactory.Instance.CreateException<InvalidOperationException> ( QuareVel.Properties.Resources.DataExchange_InvalidResultSet );
        } // if
      } // lock
    } // AddResults

    /// <summary>
    /// Returns the base type of an generic collection of <see cref="object"/>.
    /// </summary>
    /// <param name="entity">The instance which holds the enumerable object.</param>
    /// <returns>The type parameter.</returns>
    public static Type GetBaseType(object entity )
    {
      Contract.Requires<ArgumentNullException> ( entity != null );

      // Falls back to object when no IEnumerable<T> interface is found.
      Type type = typeof ( object );
      // retrieve correct type without exception
      Type[ ] allImplementedInterfaces = entity.GetType ( ).GetInterfaces ( );
      if ( allImplementedInterfaces != null )
      {
        foreach ( Type interfaceType in allImplementedInterfaces )
        {
          // Takes the first IEnumerable<T> in interface order. For example, a List<string> yields
          // string and a string yields char. For a type implementing several IEnumerable<T>, the
          // result depends on the order GetInterfaces returns.
          if ( interfaceType.IsGenericType && ( interfaceType.GetGenericTypeDefinition ( ) == typeof ( IEnumerable<> ) ) )
          {
            type = interfaceType.GetGenericArguments ( )[ 0 ];
            break;
          } // if
        } // foreach
      } // if

      return type;
    } // GetBaseType


    /// <summary>
    /// Provides getting all entities of a specific type.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    /// <returns>The entities of the given type.</returns>
    public IEnumerable<TEntity> Get<TEntity>( )
    {
      DataExchangeResultSetEntity dataExchangeResultSetEntity;
      lock ( _resultSetRegistryLocker )
      {
        // Matches the key exactly. Entities stored under a derived type's key are not returned.
        if ( this._resultSetRegistry.ContainsKey ( typeof ( TEntity ) )
         &&  this._resultSetRegistry.TryGetValue ( typeof ( TEntity )
                                                 , out dataExchangeResultSetEntity )
         && ( dataExchangeResultSetEntity != null ) )
        {
          // This is a lazy query over the bucket's live list. Items added later appear when it is
          // enumerated, so callers needing a snapshot must copy it.
          return dataExchangeResultSetEntity.OfType<TEntity> ( );
        } // if
      } // lock

      // A missing or null bucket gives an empty list, never null.
      return new List<TEntity> ( );
    } // Get

    /// <summary>
    /// Gets specific entities described by its type.
    /// </summary>
    /// <remarks>
    /// This method can be used within scripted plugins.
    /// </remarks>
    /// <param name="type">The type.</param>
    /// <returns>The result set.</returns>
    public IEnumerable<object> Get(Type type)
    {
      DataExchangeResultSetEntity dataExchangeResultSetEntity;
      if (this._resultSetRegistry.ContainsKey(type)
       && this._resultSetRegistry.TryGetValue(type
                                               , out dataExchangeResultSetEntity)
       && (dataExchangeResultSetEntity != null))
      {
        // On an exact type match this is the stored list itself, not a copy.
        return dataExchangeResultSetEntity.OfType(type);
      } // if

      return new List<object>();
    } // Get

    /// <summary>
    /// Determines the total number of entities.
    /// </summary>
    /// <returns>The number of all registered entities.</returns>
    public int TotalNumberOfEntities( )
    {
      // Counts every bucket, including the merge registry that the importer parameter stores here
      // as an entity.
      return this._resultSetRegistry.Sum ( r => r.Value.Count ( ) );
    } // TotalNumberOfEntities

    #region IEnumerable<Type> Members

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.</returns>
    public IEnumerator<Type> GetEnumerator( )
    {
      // The key enumerator is a struct and is boxed by this cast. Adding a type while it is in use
      // invalidates it.
      var result = ( IEnumerator<Type> )this._resultSetRegistry.Keys.GetEnumerator ( );
      Contract.Ensures ( Contract.Result<IEnumerator<Type>>( ) != null );
      return result;
    } // GetEnumerator

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
    /// </returns>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator( )
    {
      System.Collections.IEnumerator result = GetEnumerator ( );
      Contract.Ensures ( Contract.Result<System.Collections.IEnumerator>( ) != null );
      return result;
    } // IEnumerable.GetEnumerator

    #endregion

    #region Help methods

    /// <summary>
    /// Registers the entity.
    /// </summary>
    private void RegisterEntityType(Type type)
    {
      // The check runs under the lock, which keeps two threads from both calling Add, which
      // would throw on the duplicate key.
      lock (this._resultSetRegistryLocker)
      {
        if (this._resultSetRegistry.ContainsKey(type) == false)
        {
          DataExchangeResultSetEntity dataExchangeResultSetEntity = new DataExchangeResultSetEntity(type);
          this._resultSetRegistry.Add(type
                                      , dataExchangeResultSetEntity);
        } // if
      } // lock
    } // RegisterEntity

    private void RegisterEntityType<TEntity>() where TEntity : class
    {
      RegisterEntityType(typeof (TEntity));
    } // RegisterEntityType

    /// <summary>
    /// Unregisters the entity.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    public void UnregisterEntityType<TEntity>( )
      where TEntity : class
    {
      Type entityType = typeof ( TEntity );
      // Removing drops every collected entity of the type. A later add registers a fresh empty
      // bucket.
      if ( this._resultSetRegistry.ContainsKey ( entityType ) )
      {
        lock ( _resultSetRegistryLocker )
        {
          this._resultSetRegistry.Remove ( entityType );
        } // lock
      } // if
    } // UnregisterEntity

    #endregion

    #region Interface Methods

    /// <summary>
    /// Gets a list of all entities which implementing this interface.
    /// </summary>
    /// <typeparam name="T">The interface type.</typeparam>
    /// <returns>The entities implementing the interface.</returns>
    public IEnumerable<T> OfInterface<T>( ) where T : class
    {
      List<T> returnEntites = new List<T> ( );
      if ( this._resultSetRegistry == null 
        || this._resultSetRegistry.Count == 0 )
      {
        return returnEntites;
      } // if

      List<Type> supportedEntities = new List<Type> ( );
      foreach ( Type entityType in this._resultSetRegistry.Keys )
      {
        // Only matches when T is an interface. For a class T no key matches, so the result is
        // empty.
        if ( entityType.GetInterfaces ( ).Contains ( typeof ( T ) ) )
          supportedEntities.Add ( entityType );
      } // foreach

      if ( supportedEntities == null 
        || supportedEntities.Any ( ) == false )
      {
        return returnEntites;
      } // if

      foreach ( Type entityType in supportedEntities )
      {
        if ( entityType == null )
          continue;

        // Items are copied into a new list, in registry order, so the result is a snapshot.
        IEnumerable<object> entities = this.Get ( entityType );
        if ( entities != null 
          && entities.Any ( ) )
        {
          foreach ( object entity in entities )
          {
            T typedEntity = entity as T;
            if ( typedEntity != null )
              returnEntites.Add ( typedEntity );
          } // foreach
        } // if
      } // foreach

      return returnEntites;
    } // OfInterface

    #endregion
  } // DataExchangeResultSet
} // QuareVel.DataExchange.ResultSet
