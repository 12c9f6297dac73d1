using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

namespace QuareVel.DataExchange.ResultSet
{
  /// <summary>
  /// Represents a result set which holds all entities of the same type.
  /// </summary>
  internal class DataExchangeResultSetEntity
  {
    /// <summary>
    /// Collection of all entity results handled by this result set.
    /// </summary>
    private readonly List<Object> _entities;

    #region Properties

    /// <summary>
    /// Gets the type of the entity.
    /// </summary>
    /// <value>The type of the entity.</value>
    public Type EntityType { get; private set; }

    #endregion

    /// <summary>
    /// Initializes a new instance of this class
    /// </summary>
    /// <param name="entityType">The type of the entitites hold by this instance.</param>
    public DataExchangeResultSetEntity( Type entityType )
    {
      EntityType = entityType;
      _entities = new List<object> ( );
    } // DataExchangeResultSetEntity

    /// <summary>
    /// Adds the specified item.
    /// </summary>
    /// <param name="entity">The item.</param>
    public void Add( Object entity )
    {
      Contract.Requires<ArgumentNullException> ( entity != null );

      this._entities.Add ( entity );
    } // Add

    /// <summary>
    /// Adds the range.
    /// </summary>
    /// <param name="entities">The collection of entities.</param>
    public void AddRange( IEnumerable<Object> entities )
    {
      Contract.Requires<ArgumentNullException> ( entities != null );

      // Enumerates the sequence twice, once for Any and once for AddRange.
      if ( entities.Any ( ) )
        this._entities.AddRange ( entities );
    } // AddRange

    /// <summary>
    /// Gets the list of entrities of type <typeparam name="TEntity">TEntity</typeparam>.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    /// <returns>The fitered list of entites which are inherited from <typeparam name="TEntity"></typeparam>.</returns>
    public IEnumerable< TEntity > OfType< TEntity >( )
    {
      // A lazy filter over the live list. Items not assignable to TEntity are skipped.
      return this._entities.OfType< TEntity > ( );
    } // OfType

    /// <summary>
    /// Gets the entites of a specific type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns>The result set.</returns>
    public IEnumerable<Object> OfType(Type type)
    {
      // Exact type equality only. A base or interface type gets an empty list, and a match returns
      // the internal list itself.
      if (type == this.EntityType)
        return this._entities;

      return new List<object>();
    } // OfType

    /// <summary>
    /// Count the number of entities.
    /// </summary>
    /// <returns>The number of entities.</returns>
    public int Count( )
    {
      return this._entities.Count;
    } // Count
  } // DataExchangeResultSetEntity
} // QuareVel.DataExchange.ResultSet
