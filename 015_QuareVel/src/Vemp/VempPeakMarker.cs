/*
 * Holds one set of peak markers: per-trace peak values and validity flags for two peaks, sixteen
 * trace labels, trace visibility flags and bookkeeping columns, persisted through the database
 * attributes and exposed to data exchange by field identifiers. Peak values and flags are stored
 * as byte arrays and read or written as int arrays through wrapper properties. The per-peak and
 * per-trace accessors reach those wrappers by a peak number of 1 or 2. Every notifying setter
 * raises PropertyChanging before storing, then PropertyChanged plus PropertyValueChanged
 * afterwards, with the property name supplied by the caller attribute. Data exchange reaches any
 * property by name through the string indexer.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.Login;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.Vemp.Model;

namespace QuareVel.Vemp
{
	/// <summary>
	/// Entity mapped to a table and to the peak record of the exchange format; its setters raise
	/// the three change events declared at the end of the class.
	/// </summary>
	[DbTable]
	[DataExchangeRecord( Identifier = RecordIdentifiers.VempPeakRecord )]
	public class VempPeakMarker : IExchangeEntityData, INotifyPropertyChanging, INotifyPropertyChanged, INotifyPropertyValueChanged
	{
		#region Primary Key Members

		/// <summary>
		/// Primary key, exchanged under the primary record identifier.
		/// </summary>
		private Guid _id;

		[ DbPrimaryKeyColumn( )]
		[ DataMember( )]
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.PrimaryRecordId, DataType = DataTypes.Guid )]
		public virtual Guid Id
		{
			get
			{
				return _id;
			}
			set
			{
				// Changing is raised before the field is written and changed after it, so
				// listeners can still see the old state first and then receive both old and new
				// values in PropertyValueChanged.
				NotifyPropertyChanging( );

				var oldValue = Id;
				_id = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}
		#endregion
		#region Database column members

		/// <summary>
		/// Backing fields for the notifying properties below; the four byte arrays are the raw
		/// storage that the int wrappers in the data wrappers region convert from and to.
		/// </summary>
		private Guid _referenceId;
		private DateTime? _creationDate;
		private Guid? _userAccountId;
		private int? _firmwareVersion;
		private byte[] _peak1Values;
		private byte[] _peak2Values;
		private byte[] _peak1ValidFlags;
		private byte[] _peak2ValidFlags;

		[ DbColumn( )]
		[ DataMember( )]
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.ReferenceId, DataType = DataTypes.Guid )]
		public virtual Guid ReferenceId
		{
			get
			{
				return _referenceId;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _referenceId;
				_referenceId = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}

		[ DbColumn( )]
		[ DataMember( )]
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.CreationDate, DataType = DataTypes.DateTime )]
		public virtual DateTime? CreationDate
		{
			get
			{
				return _creationDate;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _creationDate;
				_creationDate = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}

		[ DbColumn( )]
		[ DataMember( )]
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.UserId, DataType = DataTypes.Guid )]
		public virtual Guid? UserAccountId
		{
			get
			{
				return _userAccountId;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _userAccountId;
				_userAccountId = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}

		/// <summary>
		/// Exchanged under its field number but carries no DbColumn attribute, unlike the columns
		/// above it.
		/// </summary>
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.FirmwareVersion, DataType = DataTypes.Int32 )]
		public virtual int? FirmwareVersion
		{
			get
			{
				return _firmwareVersion;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _firmwareVersion;
				_firmwareVersion = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}
		/// <summary>
		/// Resolves the login name for UserAccountId through the login manager singleton on every
		/// read. Returns an empty string when no account is set, no verifier is present, or the
		/// verifier returns no user information. It is neither stored nor exchanged.
		/// </summary>
		public virtual string Examiner
		{
			get
			{
				if ( UserAccountId != null && LoginManager.Instance.LoginVerifier != null )
				{
					var userInformation = LoginManager.Instance.LoginVerifier.GetUserInformation( UserAccountId.Value );

					if ( userInformation != null )
						return userInformation.LoginName;
				}

				return String.Empty;
			}
		}

		public virtual EntityLoadInformation LoadInformation { get; set; }
		#endregion
		#region Data members

		/// <summary>
		/// Measured peak values for trace 1 thru n.
		/// </summary>
		[ DataMember( ) ]
		public virtual byte[] Peak1Values
		{
			get
			{
				return _peak1Values;
			}
			// Stores the array as given; a write through Peak1ValueList converts first and then
			// lands here, so this property's own events fire nested inside the wrapper's.
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _peak1Values;
				_peak1Values = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}
		/// <summary>
		/// Measured peak values for trace 1 thru n.
		/// </summary>
		[ DataMember( ) ]
		public virtual byte[] Peak2Values
		{
			get
			{
				return _peak2Values;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _peak2Values;
				_peak2Values = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}
		/// <summary>
		/// Valid flags for peak 1 for each trace.
		/// </summary>
		[ DataMember( ) ]
		public virtual byte[] Peak1ValidFlags
		{
			get
			{
				return _peak1ValidFlags;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _peak1ValidFlags;
				_peak1ValidFlags = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}
		/// <summary>
		/// Valid flags for peak 2 for each trace.
		/// </summary>
		[ DataMember( ) ]
		public virtual byte[] Peak2ValidFlags
		{
			get
			{
				return _peak2ValidFlags;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _peak2ValidFlags;
				_peak2ValidFlags = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}
		/// <summary>
		/// The sixteen labels are exchange-only auto-properties with no DbColumn and no change
		/// events, so listeners are not told when SetTraceLabel changes them.
		/// </summary>
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel1, DataType = DataTypes.String )]
		public virtual string VempTraceLabel1 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel2, DataType = DataTypes.String )]
		public virtual string VempTraceLabel2 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel3, DataType = DataTypes.String )]
		public virtual string VempTraceLabel3 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel4, DataType = DataTypes.String )]
		public virtual string VempTraceLabel4 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel5, DataType = DataTypes.String )]
		public virtual string VempTraceLabel5 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel6, DataType = DataTypes.String )]
		public virtual string VempTraceLabel6 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel7, DataType = DataTypes.String )]
		public virtual string VempTraceLabel7 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel8, DataType = DataTypes.String )]
		public virtual string VempTraceLabel8 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel9, DataType = DataTypes.String )]
		public virtual string VempTraceLabel9 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel10, DataType = DataTypes.String )]
		public virtual string VempTraceLabel10 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel11, DataType = DataTypes.String )]
		public virtual string VempTraceLabel11 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel12, DataType = DataTypes.String )]
		public virtual string VempTraceLabel12 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel13, DataType = DataTypes.String )]
		public virtual string VempTraceLabel13 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel14, DataType = DataTypes.String )]
		public virtual string VempTraceLabel14 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel15, DataType = DataTypes.String )]
		public virtual string VempTraceLabel15 { get; set; }
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempWaveLabel16, DataType = DataTypes.String )]
		public virtual string VempTraceLabel16 { get; set; }

		/// <summary>
		/// Stores the result of CloneByteArray rather than the caller's array, and reports that
		/// stored array, not the argument, as the new value in the notification.
		/// </summary>
		private byte[] _vempTraceVisibilityFlags;
		[ DbColumn( )]
		[ DataMember( )]
		[ DataExchangeColumn( Identifier = UniqueFieldNumbers.VempTraceHideFlags, DataType = DataTypes.UInt8Array )]
		public virtual byte[] VempTraceVisibilityFlags
		{
			get
			{
				return _vempTraceVisibilityFlags;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _vempTraceVisibilityFlags;
				_vempTraceVisibilityFlags = EntityFrameworkHelper.CloneByteArray( value );

				NotifyPropertyChanged( oldValue, _vempTraceVisibilityFlags );
			}
		}
		#endregion
		#region Timestamps

		/// <summary>
		/// Stamped on insert by the timestamp column option, while Modified below is stamped on
		/// update.
		/// </summary>
		[DbTimestampColumn(TimestampSetOption.OnInsert)]
		[DataExchangeColumn]
		[DataMember]
		public virtual DateTime Created
		{
			get
			{
				return _created;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _created;
				_created = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}

		[DbTimestampColumn(TimestampSetOption.OnUpdate)]
		[DataExchangeColumn]
		[DataMember]
		public virtual DateTime Modified
		{
			get
			{
				return _modified;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _modified;
				_modified = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}

		#endregion
		#region Navigation properties

		private DateTime _created;
		private DateTime _modified;

		/// <summary>
		/// Navigation property to related test information; it notifies like the columns but has no
		/// column or exchange attribute.
		/// </summary>
		private VempTestInformation _vempTestInformation;

		public virtual VempTestInformation VempTestInformation
		{
			get
			{
				return _vempTestInformation;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = _vempTestInformation;
				_vempTestInformation = value;

				NotifyPropertyChanged( oldValue, value );
			}
		}

		#endregion
		

		#region Data wrappers

		/// <summary>
		/// Returns peak value list as array of integers.
		/// </summary>
		[ DbColumn( Name = nameof( Peak1Values ) )]
		[DataExchangeColumn(Identifier = UniqueFieldNumbers.VempPeak1Values, DataType = DataTypes.Int32Array)]
		public virtual int[] Peak1ValueList
		{
			// Shares the database column named Peak1Values, so the int view and the byte storage
			// are one column; each read converts the stored bytes through the helper again.
			get
			{
				return EntityFrameworkHelper.CastInt32Array( Peak1Values );
			}
			set
			{
				// Raises Changing for Peak1ValueList, then assigning Peak1Values raises that
				// property's Changing and Changed, then Changed for Peak1ValueList with the int
				// view read before the write as old value.
				NotifyPropertyChanging( );

				var oldValue = Peak1ValueList;
				Peak1Values = EntityFrameworkHelper.CastByteArray( value );

				NotifyPropertyChanged( oldValue, value );
			}
		}
		/// <summary>
		/// Returns peak value list as array of integers.
		/// </summary>
		[ DbColumn( Name = nameof( Peak2Values ) )]
		[DataExchangeColumn(Identifier = UniqueFieldNumbers.VempPeak2Values, DataType = DataTypes.Int32Array)]
		public virtual int[] Peak2ValueList
		{
			get
			{
				// Same conversion and shared column as Peak1ValueList, for the second peak.
				return EntityFrameworkHelper.CastInt32Array( Peak2Values );
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = Peak2ValueList;
				Peak2Values = EntityFrameworkHelper.CastByteArray( value );

				NotifyPropertyChanged( oldValue, value );
			}
		}
		/// <summary>
		/// Returns peak valid flags for peak 1 as array of integers.
		/// </summary>
		[ DbColumn( Name = nameof( Peak1ValidFlags ) )]
		[DataExchangeColumn(Identifier = UniqueFieldNumbers.VempPeak1ValidFlags, DataType = DataTypes.UInt8Array)]
		public virtual int[] Peak1ValidFlagList
		{
			get
			{
				// Converts only when the flag bytes exist and their length is a multiple of 8; a
				// null array makes the nullable length null, the comparison false and the result
				// null. Example: 16 stored bytes convert, 12 give null.
				if ( Peak1ValidFlags?.Length % 8  == 0 )
					return EntityFrameworkHelper.CastInt32Array( Peak1ValidFlags );

				return null;
			}
			set
			{
				// Same nested events as Peak1ValueList; the old value comes through the getter, so
				// it is null when the stored bytes fail the length check.
				NotifyPropertyChanging( );

				var oldValue = Peak1ValidFlagList;
				Peak1ValidFlags = EntityFrameworkHelper.CastByteArray( value );

				NotifyPropertyChanged( oldValue, value );
			}
		}
		/// <summary>
		/// Returns peak valid flags for peak 2 as array of integers.
		/// </summary>
		[ DbColumn( Name = nameof( Peak2ValidFlags ) )]
		[DataExchangeColumn(Identifier = UniqueFieldNumbers.VempPeak2ValidFlags, DataType = DataTypes.UInt8Array)]
		public virtual int[] Peak2ValidFlagList
		{
			get
			{
				// Same length rule as the first peak's flags.
				if ( Peak2ValidFlags?.Length % 8  == 0 )
					return EntityFrameworkHelper.CastInt32Array( Peak2ValidFlags );
				
				return null;
			}
			set
			{
				NotifyPropertyChanging( );

				var oldValue = Peak2ValidFlagList;
				Peak2ValidFlags = EntityFrameworkHelper.CastByteArray( value );

				NotifyPropertyChanged( oldValue, value );
			}
		}
		#endregion

		/// <summary>
		/// Maps trace numbers 1 to 16 to the label properties; any other number, including 0,
		/// returns null.
		/// </summary>
		public string GetTraceLabel( int traceNumber )
		{
			switch ( traceNumber )
			{
				case 1:
					return VempTraceLabel1;
				case 2:
					return VempTraceLabel2;
				case 3:
					return VempTraceLabel3;
				case 4:
					return VempTraceLabel4;
				case 5:
					return VempTraceLabel5;
				case 6:
					return VempTraceLabel6;
				case 7:
					return VempTraceLabel7;
				case 8:
					return VempTraceLabel8;
				case 9:
					return VempTraceLabel9;
				case 10:
					return VempTraceLabel10;
				case 11:
					return VempTraceLabel11;
				case 12:
					return VempTraceLabel12;
				case 13:
					return VempTraceLabel13;
				case 14:
					return VempTraceLabel14;
				case 15:
					return VempTraceLabel15;
				case 16:
					return VempTraceLabel16;
			}

			return null;
		}
		public void SetTraceLabel( int traceNumber, string text )
		{
			// Trace numbers outside 1 to 16 change nothing; case 0 behaves the same as an
			// unmatched number.
			switch ( traceNumber )
			{
				case 0:
					break;
				case 1:
					VempTraceLabel1 = text;
					break;
				case 2:
					VempTraceLabel2 = text;
					break;
				case 3:
					VempTraceLabel3 = text;
					break;
				case 4:
					VempTraceLabel4 = text;
					break;
				case 5:
					VempTraceLabel5 = text;
					break;
				case 6:
					VempTraceLabel6 = text;
					break;
				case 7:
					VempTraceLabel7 = text;
					break;
				case 8:
					VempTraceLabel8 = text;
					break;
				case 9:
					VempTraceLabel9 = text;
					break;
				case 10:
					VempTraceLabel10 = text;
					break;
				case 11:
					VempTraceLabel11 = text;
					break;
				case 12:
					VempTraceLabel12 = text;
					break;
				case 13:
					VempTraceLabel13 = text;
					break;
				case 14:
					VempTraceLabel14 = text;
					break;
				case 15:
					VempTraceLabel15 = text;
					break;
				case 16:
					VempTraceLabel16 = text;
					break;
			}
		}




		/// <summary>
		/// The trace number is a zero-based index into the peak's int view. An index at or past the
		/// end yields 0. For non-negative traces, peak numbers other than 1 or 2 also yield 0
		/// because their list is empty. Example: peak 2 holding 3 values, trace 5 gives 0.
		/// </summary>
		public int GetPeakValue( int peakNumber, int vempTraceNumber )
		{
			var peakValueList = GetPeakValueList( peakNumber );

			if ( peakValueList == null || vempTraceNumber >= peakValueList.Length )
				return 0;

			return peakValueList[ vempTraceNumber ];
		}

		public int[] GetPeakValueList( int peakNumber )
		{
			// Picks the wrapper for peak 1 or 2; any other number, or a null from the wrapper,
			// becomes an empty array so callers can read Length without a null check.
			return ( peakNumber == 1 ? Peak1ValueList : peakNumber == 2 ? Peak2ValueList : null ) ?? new int[ 0 ];
		}

		/// <summary>
		/// Peak numbers other than 1 or 2 are ignored; a write goes through the wrapper setter, so
		/// it is converted to bytes and raises both the wrapper's and the storage property's
		/// events.
		/// </summary>
		public void SetPeakValueList( int peakNumber, int[] peakValueList )
		{
			switch ( peakNumber )
			{
				case 1:
					Peak1ValueList = peakValueList;
					break;
				case 2:
					Peak2ValueList = peakValueList;
					break;
			}
		}

		public void SetPeakValue( int peakNumber, int vempTraceNumber, int value )
		{
			// Changes reach storage only through the write-back to SetPeakValueList below, which
			// also raises the events. A trace at or past the end returns before writing back. For
			// non-negative traces, that includes peak numbers other than 1 or 2, whose list is
			// empty.
			var peakValueList = GetPeakValueList( peakNumber );
			
			if ( vempTraceNumber >= peakValueList.Length )
				return;

			peakValueList[ vempTraceNumber ] = value;
			
			SetPeakValueList( peakNumber, peakValueList );
		}

		/// <summary>
		/// Collects peaks 1 to numberOfPeaksPerTrace for one trace. For non-negative traces, peaks
		/// beyond 2 read 0 because their list is empty. Example: trace 4 with 3 peaks gives peak 1
		/// at index 4, peak 2 at index 4, then 0, each also 0 where that list has fewer than 5
		/// entries.
		/// </summary>
		public int[] GetPeakValuesForTrace( int vempTraceNumber, int numberOfPeaksPerTrace )
		{
			var peakValues = new int[ numberOfPeaksPerTrace ];

			for ( var i = 1; i <= numberOfPeaksPerTrace; i++ )
			{
				peakValues[ i - 1 ] = GetPeakValue( i, vempTraceNumber );
			}

			return peakValues;
		}
		
		/// <summary>
		/// Same selection rule as GetPeakValueList, applied to the flag wrappers; flags whose
		/// stored length fails the multiple-of-8 check come back as an empty array.
		/// </summary>
		public int[] GetPeakValidFlagList( int peakNumber )
		{
			return ( peakNumber == 1 ? Peak1ValidFlagList : peakNumber == 2 ? Peak2ValidFlagList : null ) ?? new int[ 0 ];
		}
		
		public void SetPeakValidFlags( int peakNumber, int[] peakValidFlags )
		{
			switch ( peakNumber )
			{
				case 1:
					Peak1ValidFlagList = peakValidFlags;
					break;
				case 2:
					Peak2ValidFlagList = peakValidFlags;
					break;
			}
		}
		
		/// <summary>
		/// Casts the stored int to PeakMarkerState; a trace at or past the end of the list, which
		/// for non-negative traces includes every trace when the list is empty, gives Inactive.
		/// </summary>
		public PeakMarkerState GetPeakValidFlag( int peakNumber, int vempTraceNumber )
		{
			var peakValidFlags = GetPeakValidFlagList( peakNumber );
			
			if ( vempTraceNumber >= peakValidFlags.Length )
				return PeakMarkerState.Inactive;
			
			return (PeakMarkerState)peakValidFlags[ vempTraceNumber ];
		}

		/// <summary>
		/// Builds one state per peak for the trace, so with numberOfPeaksPerTrace of 3 the third
		/// entry is Inactive for non-negative traces.
		/// </summary>
		public PeakMarkerState[] GetPeakValidFlagsForTrace( int traceNumber, int numberOfPeaksPerTrace )
		{
			var peakValidFlags = new PeakMarkerState[ numberOfPeaksPerTrace ];

			for ( var i = 1; i <= numberOfPeaksPerTrace; i++ )
			{
				peakValidFlags[ i - 1 ] = GetPeakValidFlag( i, traceNumber );
			}

			return peakValidFlags;
		}
		
		public void SetPeakValidFlag( int peakNumber, int vempTraceNumber, byte value )
		{
			var peakValidFlags = GetPeakValidFlagList( peakNumber );
			
			if ( vempTraceNumber >= peakValidFlags.Length )
				return;
			
			// Writes into a clone so the array returned by the getter is not changed in place;
			// SetPeakValidFlags then converts the clone back to bytes and raises the events.
			peakValidFlags = (int[])peakValidFlags.Clone();
			peakValidFlags[ vempTraceNumber ] = value;
			
			SetPeakValidFlags( peakNumber, peakValidFlags );
		}

		/// <summary>
		/// Each stored peak value scaled by 0.1, for example 125 gives 12.5; empty when the peak's
		/// list is empty.
		/// </summary>
		public float[] Peak1MsValueList
		{
			get
			{
				return PeakValuesToFloatArray( 1 );
			}
		}
		public float[] Peak2MsValueList
		{
			get
			{
				return PeakValuesToFloatArray( 2 );
			}
		}

		/// <summary>
		/// Reads through GetPeakValueList, so peak numbers other than 1 or 2 produce an empty
		/// array.
		/// </summary>
		private float[] PeakValuesToFloatArray( int peakNumber )
		{
			return GetPeakValueList( peakNumber ).Select(x => x*0.1f).ToArray();
		}


		#region Dynamic properties

		/// <summary>
		/// Getter and setter for all data properties
		/// </summary>
		/// <param name="propertyName">name of the property</param>
		/// <returns>the property value, or null if the property does not exist</returns>
		public object this[ string propertyName ]
		{
			// Looks the name up through the native property helper; a name the helper cannot find
			// returns null, while any other exception from the helper propagates.
			get
			{
				try
				{
					return Property.NativePropertyHelper.GetPropertyValue( propertyName, this );
				}
				catch ( Property.PropertyNotFoundException )
				{
					return null;
				}
			}
			// The entity is passed by reference as the helper's signature requires; an unknown
			// property name is ignored without error, so the assignment simply has no effect.
			set
			{
				object entity = this;
				try
				{
					Property.NativePropertyHelper.SetValue( propertyName, value, ref entity );
				}
				catch(Property.PropertyNotFoundException)
				{
				}
			}
		}
		#endregion


		#region IExchangeEntityData

		public virtual Guid DataExchangeEntitySignature => EntitySignature;

		/// <summary>
		/// Wraps the entity for data exchange with the type signature, its Id and the prefix, and
		/// routes every exchange read and write through the string indexer, so values are resolved
		/// by property name.
		/// </summary>
		public DataExchangeEntity GetDataExchangeEntity( string entityPrefix = null, DataExchangeEntity parent = null )
		{
			return new DataExchangeEntity(
				EntitySignature,
				Id,
				entityPrefix,
				name => this[ name ],
				( name, value ) => this[ name ] = value
			);
		}

		#endregion

		#region INotifyPropertyChanged

		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// CallerMemberName fills in the calling property's name, so each setter names itself
		/// without passing a string.
		/// </summary>
		private void NotifyPropertyChanging( [ System.Runtime.CompilerServices.CallerMemberName ] string propertyName = null )
		{
			PropertyChanging?.Invoke( this, new System.ComponentModel.PropertyChangingEventArgs( propertyName ) );
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged on every call, then PropertyValueChanged with old and new values
		/// only when a listener exists and a property name is present.
		/// </summary>
		[Annotations.NotifyPropertyChangedInvocator]
		private void NotifyPropertyChanged( object oldValue, object newValue, [ System.Runtime.CompilerServices.CallerMemberName ] string propertyName = null )
		{
			PropertyChanged?.Invoke( this, new System.ComponentModel.PropertyChangedEventArgs( propertyName ) );

			if ( PropertyValueChanged != null && !String.IsNullOrEmpty( propertyName ) )
				PropertyValueChanged( this, new PropertyValueChangedEventArgs( propertyName, oldValue, newValue ) );
		}

		public event PropertyValueChangedEventHandler PropertyValueChanged;
		#endregion

		/// <summary>
		/// Fixed identifier of this entity type, returned by DataExchangeEntitySignature and passed
		/// into each exchange entity built by GetDataExchangeEntity.
		/// </summary>
		public static readonly Guid EntitySignature = new Guid("20121AFF-A57F-4436-AB5D-4273BD9D8458");
	}
}
