namespace QuareVel.SiteAndFacilityManagement
{
	using System;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;
	using System.Runtime.Serialization;
	using System.Security.Permissions;

	using QuareVel.DatabaseManagement.Adapter;
	using QuareVel.DatabaseManagement.Attributes;
	using QuareVel.DataExchange;
	using QuareVel.DataExchange.Description;
	using QuareVel.PatientManagement;
	using QuareVel.Property;
	using QuareVel.Reflection;

	/// <summary>
	///     <para>
	///         Represents a location type, e.g. <c>POC</c>.
	///     </para>
	/// </summary>
	[ Serializable ]
	[ DebuggerDisplay( "Name={Name}, Code={Code}" ) ]
	[ DataExchangeRecord( DataExchangeSystem.Type1077Instrument, "Location" ) ]
	public class LocationType : ISerializable
	{
		#region -	Properties	-

		#region -	Id	-

		/// <summary>
		///     <para>
		///         Gets or sets the unique id.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         The unique id.
		///     </para>
		/// </value>
		[ DbPrimaryKeyColumn ]
		[ DataExchangeColumn( "LocationId" ) ]
		public virtual Guid Id { get; set; }
		#endregion -	Id	-
		#region -	Name	-

		/// <summary>
		///     <para>
		///         Gets or sets the name.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         The name.
		///     </para>
		/// </value>
		[ DbColumn ]
		[ DataExchangeColumn ]
		public virtual string Name { get; set; }
		#endregion -	Name	-

		#region -	Description	-

		/// <summary>
		///     <para>
		///         Gets or sets the description.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         Text, that describes the LocationType.
		///     </para>
		/// </value>
		[ DbColumn ]
		[ DataExchangeColumn ]
		public virtual string Description { get; set; }
		#endregion -	Description	-

		#region -	Code	-

		/// <summary>
		///     <para>
		///         Gets or sets the Code.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         The Code of the LocationType.
		///     </para>
		/// </value>
		[ DbColumn ]
		[ DataExchangeColumn ]
		public virtual string Code { get; set; }
		#endregion -	Code	-
		#region -	Inactive	-

		/// <summary>
		///     <para>
		///         Gets or sets the inactive.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         when nonempty, this location type should not be used.
		///     </para>
		/// </value>
		[ DbColumn ]
		[ DataExchangeColumn ]
		public virtual DateTime? Inactive { get; set; }
		#endregion -	Inactive	-

		#region -	OrderNumber	-

		/// <summary>
		///     <para>
		///         Gets or sets the orderNumber for sorting.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         The order number for sorting for this location type.
		///     </para>
		///     <para>
		///         Nullable.
		///     </para>
		/// </value>
		[ DbColumn ]
		[ DataExchangeColumn ]
		public virtual int? OrderNumber { get; set; }
		#endregion -	OrderNumber	-
		#region -	Created	-

		/// <summary>
		///     <para>
		///         Gets or sets the created timestamp.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         The timestamp of the creation of this record.
		///     </para>
		/// </value>
		[ DbTimestampColumn( TimestampSetOption.OnInsert )]
		public virtual DateTime Created { get; set; }
		#endregion -	Created	-
		#region -	Modified	-

		/// <summary>
		///     <para>
		///         Gets or sets the modified timestamp.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         The timestamp of the last modification of this record.
		///     </para>
		/// </value>
		[ DbTimestampColumn( TimestampSetOption.OnUpdate )]
		public virtual DateTime Modified { get; set; }
		#endregion -	Modified	-
		#region -	CollectionProperties	-

		#region -	Facilities	-

		/// <summary>
		///     <para>
		///         Gets or sets the facilities.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         The facilities of this type.
		///     </para>
		/// </value>
		public virtual ObservableCollection<Facility> Facilities { get; set; }
		#endregion -	Facilities	-
		#region -	AudiologyTestInformations	-

		/// <summary>
		///     <para>
		///         Gets or sets the AudiologyTestInformations.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         A list of AudiologyTestInformation, which are referenced by this Location.
		///     </para>
		/// </value>
		public virtual ObservableCollection< AudiologyTestInformation > AudiologyTestInformations { get; set; }
		#endregion -	AudiologyTestInformations	-

		#endregion -	CollectionProperties	-
		#endregion -	Properties	-

		#region -	Constructors	-

		/// <summary>
		///     <para>
		///         Creates a new LocationType type instance.
		///     </para>
		/// </summary>
		public LocationType()
		{
		}

		#region -	De-/Serialization	-

		/// <summary>
		///     <para>
		///         Creates a new instance from a serialization info.
		///     </para>
		/// </summary>
		/// 
		/// <param name="info">
		///     <para>
		///         The serialization info to take in account.
		///     </para>
		/// </param>
		/// <param name="context">
		///     <para>
		///         The streaming context to take in account.
		///     </para>
		/// </param>
		public LocationType( SerializationInfo info, StreamingContext context )
		{
			// Both directions are keyed by DataExchangeColumnAttribute, which only Id, Name,
			// Description, Code, Inactive and OrderNumber carry. Keep this filter the same as the
			// one in GetObjectData so the properties written are the ones read back.
			info.Create<DataExchangeColumnAttribute>( context, this );
		}

		#endregion -	De-/Serialization	-
		#endregion -	Constructors	-

		#region -	Operators	-

		#region -	this[propertyName]	-

		/// <summary>
		///     <para>
		///         Gets or sets the property referenced by the property name.
		///     </para>
		/// </summary>
		/// 
		/// <param name="propertyName">
		///     <para>
		///         The name of the property to get or set.
		///     </para>
		/// </param>
		/// 
		/// <returns>
		///     <para>
		///         The value of the property referenced by property name.
		///     </para>
		/// </returns>
		internal object this[ string propertyName ]
		{
			get
			{
				try
				{
					// Reads by name through reflection, so the name must match a property of this
					// class exactly.
					return NativePropertyHelper.GetPropertyValue( propertyName, this );
				}
				catch( PropertyNotFoundException )
				{
					// An unknown name yields null instead of throwing, so it cannot be told apart
					// from a property whose value is null. Other exceptions still propagate.
					return null;
				}
			}
			set
			{
				// SetValue takes the target by ref, and this cannot be passed by ref inside a
				// class, so it goes through an object local first.
				var that = (object)this;
				try
				{
					// An unknown name is silently ignored, so a mistyped column name on import
					// drops the value without an error.
					NativePropertyHelper.SetValue( propertyName, value, ref that );
				}
				catch( PropertyNotFoundException )
				{
				}
			}
		}
		#endregion -	this[propertyName]	-
		#endregion -	Operators	-

		#region -	Data exchange	-

		#region -	DataExchangeEntitySignature	-

		/// <summary>
		///     <para>
		///         Gets the signature of the corresponding data exchange entity.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         The signature of the corresponding data exchange entity.
		///     </para>
		/// </value>
		public Guid DataExchangeEntitySignature { get { return EntitySignature; }}
		#endregion -	DataExchangeEntitySignature	-

		#region -	GetDataExchangeEntity()	-

		/// <summary>
		///     <para>
		///         Wraps instance in a data exchange entity.
		///     </para>
		/// </summary>
		/// 
		/// <param name="entityPrefix">
		///     <para>
		///         The optional entity prefix to add.
		///     </para>
		/// </param>
		/// <param name="parent">
		///     <para>
		///         The optional parent to take in account.
		///     </para>
		/// </param>
		/// 
		/// <returns>
		///     <para>
		///         The instance as a data exchange entity.
		///     </para>
		/// </returns>
		public DataExchangeEntity GetDataExchangeEntity( string entityPrefix = null, DataExchangeEntity parent = null )
		{
			// Every LocationType shares the one static signature, and only Id tells instances
			// apart. Reads and writes go through the indexer, so an unknown column reads as null
			// and writing to one has no effect.
			return new DataExchangeEntity( EntitySignature, Id, entityPrefix,
				name => this[ name ], ( name, value ) => this[ name ] = value );
		}
		#endregion -	GetDataExchangeEntity()	-

		#endregion -	Data exchange	-

		#region -	Load information	-

		#region -	LoadInformation	-

		/// <summary>
		///     <para>
		///         Gets or sets the load information.
		///     </para>
		/// </summary>
		/// <value>
		///     <para>
		///         Contains the information, which complex properties of the instance were loaded.
		///     </para>
		/// </value>
		public EntityLoadInformation LoadInformation { get; set; }
		#endregion -	LoadInformation	-

		#endregion -	Load information	-

		#region -	Overrides	-

		#region -	Equals()	-

		/// <summary>
		///     <para>
		///         Determines whether this instance equals the specified object.
		///     </para>
		/// </summary>
		/// 
		/// <param name="obj">
		///     <para>
		///         The object to compare with.
		///     </para>
		/// </param>
		/// 
		/// <returns>
		///     <para>
		///         true when this instance equals the other one; otherwise false.
		///     </para>
		/// </returns>
		/// <seealso cref="M:System.Object.Equals(System.Object)" />
		public override bool Equals( object obj )
		{
			// A subclass instance also passes this cast.
			var other = obj as LocationType;

			// Null and objects of other types are never equal to this instance.
			if( other != null )
			{
				// Identity is the Id alone, so two instances with the same Id but different Name
				// or Code compare equal. Changing Id while the instance sits in a hash-based
				// collection makes it unfindable there.
				return Id.Equals( other.Id );
			}

			return false;
		}
		#endregion -	Equals()	-
		#region -	GetHashCode()	-

		/// <summary>
		///     <para>
		///         Provides a unique hash code for any Object instance.
		///     </para>
		/// </summary>
		/// 
		/// <returns>
		///     <para>
		///         A hash code for the current Object.
		///     </para>
		/// </returns>
		/// <seealso cref="M:System.Object.GetHashCode" />
		public override int GetHashCode()
		{
			// Like Equals, the hash depends on Id and on none of the other properties.
			return Id.GetHashCode();
		}
		#endregion -	GetHashCode()	-
		#region -	ToString()	-

		/// <summary>
		///     <para>
		///         Converts this instance to its text representation.
		///     </para>
		/// </summary>
		/// 
		/// <returns>
		///     <para>
		///         A string containing information about this instance.
		///     </para>
		/// </returns>
		/// <seealso cref="M:System.Object.ToString" />
		public override string ToString()
		{
			Contract.Ensures( Contract.Result<string>() != null );
			// string.Format writes a null Name as an empty string, so the non-null result promised
			// above holds even when Name is not set. For example, Name "POC" gives "POC", and a
			// null Name gives "".
			var result = string.Format( "{0}", Name );
			return result;
		}
		#endregion -	ToString()	-

		#region -	De-/Serialization	-

		/// <summary>
		///     <para>
		///         Gets the serialization object data to use during de-/serialization.
		///     </para>
		/// </summary>
		/// 
		/// <param name="info">
		///     <para>
		///         The serialization info to use.
		///     </para>
		/// </param>
		/// <param name="context">
		///     <para>
		///         The streaming context to use.
		///     </para>
		/// </param>
		[ SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The attribute filter has to stay the same as the one in the deserializing
			// constructor.
			info.Serialize<DataExchangeColumnAttribute>( context, this );
		}
		#endregion -	De-/Serialization	-

		#endregion -	Overrides	-

		#region -	Internal fields	-

		#region -	EntitySignature	-

		/// <summary>
		///     <para>
		///         Contains the entity signature for sync purposes.
		///     </para>
		/// </summary>
		static readonly Guid EntitySignature = new Guid( "1772944E-172E-4CED-B914-071E5ABFEA66" );
		#endregion -	EntitySignature	-

		#endregion -	Internal fields	-
	}
}
