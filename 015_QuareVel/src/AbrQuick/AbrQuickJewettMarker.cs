using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuareVel.DataExchange;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange.Description;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.Infrastructure;
using QuareVel.Login;
using QuareVel.Property;
using QuareVel.Annotations;


using System.Runtime.CompilerServices;



namespace QuareVel.AbrQuick
{
	/// <summary>
	/// AbrQuick marker data
	/// </summary>
	[DbTable]
	[DataExchangeRecord(Identifier = Type1077.DataExchange.Column.RecordIdentifiers.AbrJewettRecord)]
	public class AbrQuickJewettMarker: IExchangeEntityData, INotifyPropertyChanging, INotifyPropertyChanged, INotifyPropertyValueChanged
	{
		/// <summary>
		/// Bit 30 (1073741824) tells get_marker_array whether a stored value is to be left
		/// unscaled. For negative values the meaning is inverted: the bit is cleared to mark them.
		/// </summary>
		public int sample_base_flag = 1 << 30;

		/// <summary>
		/// Returned by DataExchangeEntitySignature and passed to every DataExchangeEntity built
		/// here to identify this type.
		/// </summary>
		public static readonly Guid EntitySignature = new Guid("AFA4E05D-EC98-4CCA-B677-535FC2B40DB1");

		public AbrQuickJewettMarker()
		{
		} // constructor

		// Data exchange and management //

		#region Database Table structure

		private Guid _id;

		/// <summary>
		/// Identifier of the marker data. Contains a unique guid. Is the same as the id inside the tables for database storage.
		/// </summary>
		[DbPrimaryKeyColumn]
		[DataMember]
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.PrimaryRecordId, DataType = DataTypes.Guid)]
		public virtual Guid Id
		{
			get { return _id; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = Id;
				_id = value;
				NotifyPropertyChanged(oldValue, value);
			}
		} // property Id


		private Guid _referenceId;

		/// <summary>
		/// ReferenceId has a foreign key constraint and refers to a exam in the database.
		/// </summary>
		[DbColumn]
		[DataMember]
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.ReferenceId, DataType = DataTypes.Guid)]
		public virtual Guid ReferenceId
		{
			get { return _referenceId; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _referenceId;
				_referenceId = value;
				NotifyPropertyChanged(oldValue, value);
			}
		} // property ReferenceId


		private DateTime? _creationDate;

		/// <summary>
		/// Time when the result was stored
		/// </summary>
		[DbColumn]
		[DataMember]
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.CreationDate, DataType = DataTypes.DateTime)]
		public virtual DateTime? CreationDate
		{
			get { return _creationDate; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _creationDate;
				_creationDate = value;
				NotifyPropertyChanged(oldValue, value);
			}
		} // property CreationDate


		private Guid? _userAccountId;

		/// <summary>
		/// UserAccountId of the test conductor. 
		/// </summary>
		[DbColumn]
		[DataMember]
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.UserId, DataType = DataTypes.Guid)]
		public virtual Guid? UserAccountId
		{
			get { return _userAccountId; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _userAccountId;
				_userAccountId = value;
				NotifyPropertyChanged(oldValue, value);
			}
		} // property UserAccountId


		/// <summary>
		/// Exchanged only: this property carries no DbColumn.
		/// </summary>
		private int? _firmwareVersion;

		/// <summary>
		/// FirmwareVersion
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.FirmwareVersion, DataType = DataTypes.String)]
		public virtual int? FirmwareVersion
		{
			get { return _firmwareVersion; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _firmwareVersion;
				_firmwareVersion = value;
				NotifyPropertyChanged(oldValue, value);
			}
		}

		/// <summary>
		/// Examiner
		/// 
		/// login name of user accout who created the marker data.
		/// </summary>
		public virtual string Examiner
		{
			get
			{
				// Looked up on every read and not stored. Returns an empty string when no account
				// id is set, no login verifier is present, or the account is unknown.
				if (UserAccountId.HasValue && LoginManager.Instance.LoginVerifier != null)
				{
					var info = LoginManager.Instance.LoginVerifier.GetUserInformation(UserAccountId.Value);
					if (info != null)
					{
						return info.LoginName;
					}
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// LoadInformation
		/// </summary>
		public virtual EntityLoadInformation LoadInformation { get; set; }

		/// <summary>
		/// Value byte arrays have no DbColumn of their own; the columns of the same names are on
		/// the int[] views. Unlike the valid flags, the setter keeps the passed array reference
		/// itself.
		/// </summary>
		private byte[] _jewett1Values;

		/// <summary>
		/// Jewett1 values
		/// </summary>
		[DataMember]
		public virtual byte[] Jewett1Values
		{
			get { return _jewett1Values; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _jewett1Values;
				_jewett1Values = value;
				NotifyPropertyChanged(oldValue, value);
			}
		}

		private byte[] _jewett2Values;

		/// <summary>
		/// Jewett2 values
		/// </summary>
		[DataMember]
		public virtual byte[] Jewett2Values
		{
			get { return _jewett2Values; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _jewett2Values;
				_jewett2Values = value;
				NotifyPropertyChanged(oldValue, value);
			}
		}

		private byte[] _jewett3Values;

		/// <summary>
		/// Jewett3 values;
		/// </summary>
		[DataMember]
		public virtual byte[] Jewett3Values
		{
			get { return _jewett3Values; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _jewett3Values;
				_jewett3Values = value;
				NotifyPropertyChanged(oldValue, value);
			}
		}

		private byte[] _jewettSn10Values;

		/// <summary>
		/// JewettSn10 values
		/// </summary>
		[DataMember]
		public virtual byte[] JewettSn10Values
		{
			get { return _jewettSn10Values; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _jewettSn10Values;
				_jewettSn10Values = value;
				NotifyPropertyChanged(oldValue, value);
			}
		}

		private byte[] _ecochgMarkerValues;

		/// <summary>
		/// ECochG marker values.
		/// </summary>
		[DataMember]
		public virtual byte[] EcochgMarkerValues
		{
			get { return _ecochgMarkerValues; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _ecochgMarkerValues;
				_ecochgMarkerValues = value;
				NotifyPropertyChanged(oldValue, value);
			}
		}


		private byte[] _jewett1ValidFlags;

		/// <summary>
		/// Jewett1 valid flags
		/// </summary>
		[DbColumn]
		[DataMember]
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickJewett1ValidFlags, DataType = DataTypes.UInt8Array)]
		public virtual byte[] Jewett1ValidFlags
		{
			get { return _jewett1ValidFlags; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _jewett1ValidFlags;
				// Keeps the CloneByteArray result rather than the caller's array, and the Changed
				// event carries that kept array.
				_jewett1ValidFlags = value.CloneByteArray();
				NotifyPropertyChanged(oldValue, _jewett1ValidFlags);
			}
		} // property Jewett1ValidFlags


		private byte[] _jewett2ValidFlags;

		/// <summary>
		/// Jewett2 valid flags
		/// </summary>
		[DbColumn]
		[DataMember]
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickJewett2ValidFlags, DataType = DataTypes.UInt8Array)]
		public virtual byte[] Jewett2ValidFlags
		{
			get { return _jewett2ValidFlags; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _jewett2ValidFlags;
				_jewett2ValidFlags = value.CloneByteArray();
				NotifyPropertyChanged(oldValue, _jewett2ValidFlags);
			}
		} // property Jewett2ValidFlags


		private byte[] _jewett3ValidFlags;

		/// <summary>
		/// Jewett3 valid flags
		/// </summary>
		[DbColumn]
		[DataMember]
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickJewett3ValidFlags, DataType = DataTypes.UInt8Array)]
		public virtual byte[] Jewett3ValidFlags
		{
			get { return _jewett3ValidFlags; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _jewett3ValidFlags;
				_jewett3ValidFlags = value.CloneByteArray();
				NotifyPropertyChanged(oldValue, _jewett3ValidFlags);
			}
		} // property Jewett3ValidFlags


		private byte[] _jewettSn10ValidFlags;

		/// <summary>
		/// JewettSn10 valid flags
		/// </summary>
		[DbColumn]
		[DataMember]
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickJewettSn10ValidFlags, DataType = DataTypes.UInt8Array)]
		public virtual byte[] JewettSn10ValidFlags
		{
			get { return _jewettSn10ValidFlags; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _jewettSn10ValidFlags;
				_jewettSn10ValidFlags = value.CloneByteArray();
				NotifyPropertyChanged(oldValue, _jewettSn10ValidFlags);
			}
		} // property JewettSn10ValidFlags


		/// <summary>
		/// ECochG valid flags form 4 rows of 7, 28 flags in all. The row index is the trace number
		/// used by GetECochGValidFlagsForTrace.
		/// </summary>
		private const int _ecgRowCount = 4;
		private const int _ecgColumnCount = 7;

		private byte[] _ecochgValidFlags;

		/// <summary>
		/// ECochG valid flags
		/// </summary>
		[DbColumn]
		[DataMember]
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.ECochGMarkersValidFlags, DataType = DataTypes.UInt8Array)]
		public virtual byte[] EcochgValidFlags
		{
			get { return _ecochgValidFlags; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _ecochgValidFlags;
				_ecochgValidFlags = value.CloneByteArray();
				// Drops the cached 2D view so that the next EcochgValidFlags2D read rebuilds it
				// from the new bytes.
				_ecochgValidFlags2D = null; // clear cached valid flags

				NotifyPropertyChanged(oldValue, _ecochgValidFlags);
			}
		} // property EcochgValidFlags

		private byte[][] _ecochgValidFlags2D;

		/// <summary>
		/// Ecochg valid flags as 2D arrays.
		/// </summary>
		public virtual byte[][] EcochgValidFlags2D
		{
			// Built once and then cached until EcochgValidFlags is assigned. The rows are separate
			// arrays, so editing them never changes EcochgValidFlags; write changes back through
			// the setter.
			get
			{
				if (_ecochgValidFlags2D == null)
				{
					_ecochgValidFlags2D = EcochgValidFlags.MakeJaggedArray(_ecgRowCount, _ecgColumnCount);
				} // if

				return _ecochgValidFlags2D;
			}
			set
			{
				// Routed through EcochgValidFlags so the bytes are cloned, the cache is dropped
				// and change events fire. The passed array is not kept as the cache.
				EcochgValidFlags = value.Make1DArray(_ecgRowCount, _ecgColumnCount);
			} // set
		}

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel1, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel1 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel2, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel2 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel3, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel3 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel4, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel4 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel5, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel5 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel6, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel6 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel7, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel7 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel8, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel8 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel9, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel9 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel10, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel10 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel11, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel11 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel12, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel12 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel13, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel13 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel14, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel14 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel15, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel15 { get; set; }

		/// <summary>
		/// AbrTrace label
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveLabel16, DataType = DataTypes.String)]
		public virtual string AbrTraceLabel16 { get; set; }

		private byte[] _abrTraceVisibilityFlags;

		/// <summary>
		/// AbrTrace visibility flags
		/// </summary>
		[DbColumn]
		[DataMember]
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickTraceHide, DataType = DataTypes.UInt8Array)]
		public virtual byte[] AbrTraceVisibilityFlags
		{
			get { return _abrTraceVisibilityFlags; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _abrTraceVisibilityFlags;
				_abrTraceVisibilityFlags = value.CloneByteArray();
				NotifyPropertyChanged(oldValue, _abrTraceVisibilityFlags);
			}
		} // property AbrTraceVisibilityFlags

		/// <summary>
		/// Backing field for Created.
		/// </summary>
		private DateTime _created;

		/// <summary>
		/// UTC timestamp for exam creation.
		/// </summary>
		[DbTimestampColumn(TimestampSetOption.OnInsert)]
		[DataExchangeColumn]
		[DataMember]
		public virtual DateTime Created
		{
			get { return _created; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _created;
				_created = value;
				NotifyPropertyChanged(oldValue, value);
			}
		}

		/// <summary>
		/// Backing field for Modified.
		/// </summary>
		private DateTime _modified;

		/// <summary>
		/// UTC timestamp for last exam modification.
		/// </summary>
		[DbTimestampColumn(TimestampSetOption.OnInsertAndUpdate)]
		[DataExchangeColumn]
		[DataMember]
		public virtual DateTime Modified
		{
			get { return _modified; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _modified;
				_modified = value;
				NotifyPropertyChanged(oldValue, value);
			}
		}

		private AbrQuickTestInformation _abrQuickTestInformation;

		/// <summary>
		/// Optional AbrQuick test information
		/// </summary>
		public virtual AbrQuickTestInformation AbrQuickTestInformation
		{
			get { return _abrQuickTestInformation; }
			set
			{
				NotifyPropertyChanging();
				var oldValue = _abrQuickTestInformation;
				_abrQuickTestInformation = value;
				NotifyPropertyChanged(oldValue, value);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns Jewett1Values as List of Int32
		/// </summary>
        [DbColumn(Name = "Jewett1Values")]
        [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickJewett1Values, DataType = DataTypes.Int32Array)]
		public virtual int[] Jewett1ValueList
		{
			get
			{
				// The DbColumn named Jewett1Values sits on this int[] view, not on the byte[]
				// property. Stored values therefore come in through the setter below and go out
				// through this decoding getter.
				return get_marker_array ( Jewett1Values.CastInt32Array () );
			} // get
			set
			{
				// Raises Changing and Changed for this property around the Jewett1Values setter,
				// which raises its own pair, so listeners see both names. oldValue is the decoded
				// view. The new values are stored without marking, so unless the caller marked
				// them with SetStoreFlags they read back scaled by 1.6.
				NotifyPropertyChanging();
				var oldValue = Jewett1ValueList;
				Jewett1Values = value.CastByteArray();
				NotifyPropertyChanged(oldValue, value);
			} // set
		} // property Jewett1ValueList

        /// <summary>
        /// Returns Jewett2Values as List of Int32
        /// </summary>
        [DbColumn(Name = "Jewett2Values")]
        [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickJewett2Values, DataType = DataTypes.Int32Array)]
		public virtual int[] Jewett3ValueList
		{
			get
			{
				// This view reads and writes Jewett2Values, and GetJewettValueList maps jewett
				// number 2 to it.
				return get_marker_array(Jewett2Values.CastInt32Array());
			} // get
			set
			{
				NotifyPropertyChanging();
				var oldValue = Jewett3ValueList;
				Jewett2Values = value.CastByteArray();
				NotifyPropertyChanged(oldValue, value);
			} // set
		} // property Jewett3ValueList

        /// <summary>
        /// Returns Jewett3Values as List of Int32
        /// </summary>
        [DbColumn(Name = "Jewett3Values")]
        [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickJewett3Values, DataType = DataTypes.Int32Array)]
		public virtual int[] Jewett5ValueList
		{
			get
			{
				// This view reads and writes Jewett3Values, and GetJewettValueList maps jewett
				// number 3 to it.
				return get_marker_array(Jewett3Values.CastInt32Array());
			} // get
			set
			{
				NotifyPropertyChanging();
				var oldValue = Jewett5ValueList;
				Jewett3Values = value.CastByteArray();
				NotifyPropertyChanged(oldValue, value);
			} // set
		} // property Jewett5ValueList

		/// <summary>
		/// Returns JewettSn10Values as List of Int32
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickJewettSn10, DataType = DataTypes.Int32Array)]
		public virtual int[] JewettSn10ValueList
		{
			get
			{
				// Decoded with the same rule as the other value lists. It has no DbColumn and is
				// only exchanged; jewett number 4 maps here.
				return get_marker_array(JewettSn10Values.CastInt32Array());
			} // get
			set
			{
				NotifyPropertyChanging();
				var oldValue = JewettSn10ValueList;
				JewettSn10Values = value.CastByteArray();
				NotifyPropertyChanged(oldValue, value);
			} // set
		} // property JewettSn10ValueList

		/// <summary>
		/// Returns EcochgMarker response as List of Int32
		/// </summary>
		[DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.ECochGMarkersPos, DataType = DataTypes.Int32Array)]
		public virtual int[] EcochgMarkerValueList
		{
			get
			{
				// Decoded with the same marking rule as the Jewett lists. It has no DbColumn and
				// is only exchanged.
				return get_marker_array(EcochgMarkerValues.CastInt32Array());
			} // get
			set
			{
				NotifyPropertyChanging();
				var oldValue = EcochgMarkerValueList;
				EcochgMarkerValues = value.CastByteArray();
				NotifyPropertyChanged(oldValue, value);
			} // set
		} // property EcochgMarkerValueList

		/// <summary>
		/// Decodes a stored marker array for reading. Bit 30 (sample_base_flag) marks a value: a
		/// non-negative value is marked when the bit is set, a negative value when it is clear, the
		/// same rule SetStoreFlags writes. Marked values are returned with the mark removed.
		/// Unmarked values are first multiplied by 1.6 and truncated toward zero. Null input
		/// returns null.
		/// </summary>
		private int[] get_marker_array(int[] arr)
		{
			if (arr == null)
				return null;
			for (int ii = 0; ii < arr.Length; ii++)
			{
				if (arr[ii] < 0)
				{
					// Small negatives such as -5 have bit 30 set in two's complement, so they
					// count as unmarked and are scaled: -5 * 1.6 = -8. Setting the bit afterwards
					// leaves the plain negative form.
					if ((arr[ii] & sample_base_flag) != 0)
						arr[ii] = (int)(arr[ii] * 1.6);

					arr[ii] |= sample_base_flag;
				}
				else
				{
					// Example: a stored 100 (unmarked) reads as 160, and a stored 100 | 1<<30 =
					// 1073741924 (marked) reads as 100.
					if ((arr [ii] & sample_base_flag) != sample_base_flag)
						arr[ii] = (int)(arr[ii] * 1.6);

					arr[ii] &= ~sample_base_flag;
				}
			}

			// The clone is taken before the loop below, so the caller gets the decoded values
			// without any mark.
			var result = arr.Clone () as int[];

			// Writes the marked form of the decoded values back into the input array; for example
			// 160 becomes 1073741984. A second decode of that same array returns 160 rather than
			// scaling again. The returned clone is not affected.
			for (int n = 0; n < arr.Length; n++ ) {
				if (arr [n] < 0)
					arr [n] &= ~sample_base_flag;
				else
					arr [n] |= sample_base_flag;
			}

			return result;
		}// get_marker_array

		/// <summary>
		/// Gets AbrTraceLabel (an ABR trace could have multiple labels) by trace number.
		/// </summary>
		/// <param name="traceNumber">1-based trace number</param>
		/// <returns></returns>
		public string GetTraceLabel(int traceNumber)
		{
			// Trace numbers here run 1..16, unlike the 0-based trace index of the jewett
			// accessors. Any other number returns null.
			switch (traceNumber)
			{
				case 1:
					return AbrTraceLabel1;
				case 2:
					return AbrTraceLabel2;
				case 3:
					return AbrTraceLabel3;
				case 4:
					return AbrTraceLabel4;
				case 5:
					return AbrTraceLabel5;
				case 6:
					return AbrTraceLabel6;
				case 7:
					return AbrTraceLabel7;
				case 8:
					return AbrTraceLabel8;
				case 9:
					return AbrTraceLabel9;
				case 10:
					return AbrTraceLabel10;
				case 11:
					return AbrTraceLabel11;
				case 12:
					return AbrTraceLabel12;
				case 13:
					return AbrTraceLabel13;
				case 14:
					return AbrTraceLabel14;
				case 15:
					return AbrTraceLabel15;
				case 16:
					return AbrTraceLabel16;
				default:
					return null;
			} // switch
		} // GetTraceLabel

		/// <summary>
		/// Sets AbrTraceLabel by trace number.
		/// </summary>
		/// <param name="traceNumber">1-based trace number</param>
		/// <param name="text">new text</param>
		public void SetTraceLabel(int traceNumber, string text)
		{
			// Numbers outside 1..16 are ignored. The labels are auto-properties, so setting them
			// raises no change events.
			switch (traceNumber)
			{
				case 1:
					AbrTraceLabel1 = text;
					break;
				case 2:
					AbrTraceLabel2 = text;
					break;
				case 3:
					AbrTraceLabel3 = text;
					break;
				case 4:
					AbrTraceLabel4 = text;
					break;
				case 5:
					AbrTraceLabel5 = text;
					break;
				case 6:
					AbrTraceLabel6 = text;
					break;
				case 7:
					AbrTraceLabel7 = text;
					break;
				case 8:
					AbrTraceLabel8 = text;
					break;
				case 9:
					AbrTraceLabel9 = text;
					break;
				case 10:
					AbrTraceLabel10 = text;
					break;
				case 11:
					AbrTraceLabel11 = text;
					break;
				case 12:
					AbrTraceLabel12 = text;
					break;
				case 13:
					AbrTraceLabel13 = text;
					break;
				case 14:
					AbrTraceLabel14 = text;
					break;
				case 15:
					AbrTraceLabel15 = text;
					break;
				case 16:
					AbrTraceLabel16 = text;
					break;
			} // switch
		} // SetTraceLabel

		/// <summary>
		/// Gets Jewett value by jewett number and ABR trace number.
		/// </summary>
		/// <param name="jewettNumber">jewett number (1..4)</param>
		/// <param name="abrTraceNumber">ABR trace number (0..3)</param>
		/// <returns>Jewett value</returns>
		public int GetJewettValue(int jewettNumber, int abrTraceNumber)
		{
			var list = GetJewettValueList(jewettNumber);

			// An index past the end gives 0, and a negative trace number throws. Each call decodes
			// the whole list again.
			if (list == null || abrTraceNumber >= list.Length)
			{
				return 0;
			} // if

			return list[abrTraceNumber];
		} // GetJewettValue

		/// <summary>
		/// Gets Jewett value list by jewett number.
		/// </summary>
		/// <param name="jewettNumber">jewett number (1..4)</param>
		/// <returns>list of Jewett value</returns>
		public int[] GetJewettValueList(int jewettNumber)
		{
			int[] list;

			switch (jewettNumber)
			{
				case 1:
					list = Jewett1ValueList;
					break;
				case 2:
					list = Jewett3ValueList;
					break;
				case 3:
					list = Jewett5ValueList;
					break;
				case 4:
					list = JewettSn10ValueList;
					break;
				default:
					list = null;
					break;
			} // switch

			// Never returns null: unknown jewett numbers and unset lists give an empty array.
			return list ?? new int[0];
		} // GetJewettValueList

		/// <summary>
		/// Mark array as stored (only if not previously set to apply divider on DB access). Else return unset flag if values were not set via EF field access
		/// </summary>
		/// <param name="arr"></param>
		/// <returns></returns>
		public int[] SetStoreFlags(int[] arr)
		{
			// Marks every value in place with the rule get_marker_array reads: non-negative values
			// get bit 30 set, negative values get it cleared. The passed array itself is changed
			// and returned, and null returns null. Already marked values stay as they are, so
			// calling this twice does no harm. Example: 100 becomes 1073741924 and reads back as
			// 100.
			if (arr == null) return null;
			for (int ii = 0; ii < arr.Length; ii++)
			{
				if (arr[ii] < 0)
				{
					arr[ii] &= ~sample_base_flag;
				}
				else
				{
					arr[ii] |= sample_base_flag;
				}
			}
			return arr;
		}// SetStoreFlags

		/// <summary>
		/// Sets Jewett value list by jewett number.
		/// </summary>
		/// <param name="jewettNumber">jewett number (1..4)</param>
		/// <param name="jewettValueList">list of jewett values</param>
		/// <param name="setFlag">Determinate if data must be converted</param>
		public void SetJewettValueList(int jewettNumber, int[] jewettValueList, bool setFlag = false)
		{
			// Without setFlag the list is stored unmarked and reads back multiplied by 1.6 (100
			// reads as 160). With setFlag it is marked first and reads back unchanged, and the
			// caller's array is altered in place. Jewett numbers outside 1..4 are ignored.
			if (setFlag)
			{
				jewettValueList = SetStoreFlags(jewettValueList);
			}
			switch (jewettNumber)
			{
				case 1:
					Jewett1ValueList = jewettValueList;
					break;
				case 2:
					Jewett3ValueList = jewettValueList;
					break;
				case 3:
					Jewett5ValueList = jewettValueList;
					break;
				case 4:
					JewettSn10ValueList = jewettValueList;
					break;
			} // switch
		} // SetJewettValueList

		/// <summary>
		/// Gets Jewett values by ABR trace number for all jewetts
		/// </summary>
		/// <param name="abrTraceNumber">ABR trace number (0..3)</param>
		/// <param name="numberOfJewettsPerTrace">number of jewetts</param>
		/// <returns>array of Jewett values</returns>
		public int[] GetJewettValuesForTrace(int abrTraceNumber, int numberOfJewettsPerTrace)
		{
			// Jewett numbers above 4 give 0. A negative count throws OverflowException from the
			// allocation.
			var arr = new int[numberOfJewettsPerTrace];

			for (var i = 1; i <= numberOfJewettsPerTrace; i++)
			{
				arr[i - 1] = GetJewettValue(i, abrTraceNumber);
			} // for

			return arr;
		} // GetJewettValuesForTrace

		/// <summary>
		/// Gets Jewett valid flag list by jewett number.
		/// </summary>
		/// <param name="jewettNumber">jewett number (1..4)</param>
		/// <returns>list of Jewett valid flag</returns>
		public byte[] GetJewettValidFlagList(int jewettNumber)
		{
			byte[] list;

			switch (jewettNumber)
			{
				case 1:
					list = Jewett1ValidFlags;
					break;
				case 2:
					list = Jewett2ValidFlags;
					break;
				case 3:
					list = Jewett3ValidFlags;
					break;
				case 4:
					list = JewettSn10ValidFlags;
					break;
				default:
					list = null;
					break;
			} // switch

			// Never returns null: unknown jewett numbers and unset flag lists give an empty array.
			return list ?? new byte[0];
		} // GetJewettValidFlagList

		/// <summary>
		/// Sets Jewett valid flag list by jewett number.
		/// </summary>
		/// <param name="jewettNumber">jewett number (1..4)</param>
		/// <param name="jewettValidFlags">list of jewett valid flags</param>
		public void SetJewettValidFlags(int jewettNumber, byte[] jewettValidFlags)
		{
			switch (jewettNumber)
			{
				case 1:
					Jewett1ValidFlags = jewettValidFlags;
					break;
				case 2:
					Jewett2ValidFlags = jewettValidFlags;
					break;
				case 3:
					Jewett3ValidFlags = jewettValidFlags;
					break;
				case 4:
					JewettSn10ValidFlags = jewettValidFlags;
					break;
			} // switch
		} // SetJewettValidFlags

		/// <summary>
		/// Gets Jewett valid flag by jewett number and ABR trace number.
		/// </summary>
		/// <param name="jewettNumber">jewett number (1..4)</param>
		/// <param name="abrTraceNumber">ABR trace number (0..3)</param>
		/// <returns>Jewett valid flag</returns>
		public JewettMarkerState GetJewettValidFlag(int jewettNumber, int abrTraceNumber)
		{
			var list = GetJewettValidFlagList(jewettNumber);

			// An index past the end gives Inactive, as does a jewett number outside 1..4, whose
			// list is empty. A negative trace number throws IndexOutOfRangeException.
			return abrTraceNumber < list.Length ? (JewettMarkerState) list[abrTraceNumber] : JewettMarkerState.Inactive;
		} // GetJewettValidFlag

		/// <summary>
		/// Gets Jewett valid flags by ABR trace number for all jewetts
		/// </summary>
		/// <param name="traceNumber">ABR trace number (0..3)</param>
		/// <param name="numberOfJewettsPerTrace">number of jewetts per trace</param>
		/// <returns>array of Jewett valid flags</returns>
		public JewettMarkerState[] GetJewettValidFlagsForTrace(int traceNumber, int numberOfJewettsPerTrace)
		{
			// Jewett numbers above 4 give Inactive. A negative count throws OverflowException.
			var arr = new JewettMarkerState[numberOfJewettsPerTrace];

			for (var i = 1; i <= numberOfJewettsPerTrace; i++)
			{
				arr[i - 1] = GetJewettValidFlag(i, traceNumber);
			} // for

			return arr;
		} // GetJewettValidFlagsForTrace

		/// <summary>
		/// Gets ECochG valid flags by ABR trace number.
		/// </summary>
		/// <param name="traceNumber">ABR trace number (0..3)</param>
		/// <param name="numberOfJewettsPerTrace">number of jewetts per trace</param>
		/// <returns>array of Jewett valid flags</returns>
		public JewettMarkerState[] GetECochGValidFlagsForTrace(int traceNumber, int numberOfJewettsPerTrace)
		{
			var arr = new JewettMarkerState[numberOfJewettsPerTrace];

			var writeIndex = 0;
			var valids = EcochgValidFlags2D;
			// No flags, a trace number past the last row, or a short row leave the remaining slots
			// to the fill loop below. A negative trace number throws.
			if (valids != null && traceNumber < valids.Length)
			{
				var valid = valids[traceNumber];
				if (valid != null)
				{
					var count = Math.Min(numberOfJewettsPerTrace, valid.Length);
					for (var i = 0; i < count; i++)
					{
						arr[i] = (JewettMarkerState) valid[i];
					} // for
					writeIndex = count;
				} // if
			}

			// Filled explicitly because a new enum array holds the enum's zero value, which need
			// not be Inactive.
			for (var i = writeIndex; i < numberOfJewettsPerTrace; i++)
			{
				arr[i] = JewettMarkerState.Inactive;
			} // for

			return arr;
		} // GetECochGValidFlagsForTrace

		/// <summary>
		/// Provides a list of the Jewett 1 values in ms (float).
		/// </summary>
		public float[] Jewett1MsValueList
		{
			get { return JewettValuesToFloatArray(1); }
		}

		/// <summary>
		/// Provides a list of the Jewett 3 values in ms (float).
		/// </summary>
		public float[] Jewett3MsValueList
		{
			// Uses jewett number 2, that is Jewett3ValueList backed by Jewett2Values.
			get { return JewettValuesToFloatArray(2); }
		}

		/// <summary>
		/// Provides a list of the Jewett 5 values in ms (float).
		/// </summary>
		public float[] Jewett5MsValueList
		{
			// Uses jewett number 3, that is Jewett5ValueList backed by Jewett3Values.
			get { return JewettValuesToFloatArray(3); }
		}

		/// <summary>
		/// Converts the Jewett values of the given Jewett number to floats in ms.
		/// </summary>
		/// <param name="jewettNumber"></param>
		/// <returns></returns>
		private float[] JewettValuesToFloatArray(int jewettNumber)
		{
			// The decoded value divided by 16 gives milliseconds, rounded to two decimals with
			// Math.Round's default midpoint-to-even rule. Examples: 160 gives 10.0, and 37 gives
			// 2.3125, which rounds to 2.31.
			return GetJewettValueList(jewettNumber).Select(i => (float)Math.Round(i / 16.0, 2)).ToArray();
		}
		#endregion

		#region Indexer inplementation

		/// <summary>
		/// Gets or sets value of entity object with passed name
		/// </summary>
		/// <param name="propertyName">Property name</param>
		/// <returns>Property value, null if property is missing</returns>
		public object this[string propertyName]
		{
			get
			{
				try
				{
					// Unknown property names read as null instead of throwing.
					return NativePropertyHelper.GetPropertyValue(propertyName, this);
				}
				catch (PropertyNotFoundException)
				{
					return null;
				} // catch
			} // get

			set
			{
				var target = (object) this;
				try
				{
					// Writes to unknown property names are dropped without notice.
					NativePropertyHelper.SetValue(propertyName, value, ref target);
				}
				catch (PropertyNotFoundException) {} // catch
			} // set
		} // property this[propertyName]

		#endregion

		#region DataExchange implementation

        /// <summary>
        /// Entity signature of exchange entity identifies the type of the entity.
        /// </summary>
        public virtual Guid DataExchangeEntitySignature
        {
            get { return EntitySignature; }
        } // property IExchangeEntity.DataExchangeEntitySignature


        /// <summary>
        /// Gets DataExchange entity of type DataExchangeEntity.
        /// </summary>
		/// <returns>DataExchange entity</returns>
		public DataExchangeEntity GetDataExchangeEntity(string entityPrefix = null, DataExchangeEntity parent = null)
        {
            // Exchange reads and writes go through the string indexer, so they use the property
            // getters and setters, including the decoded int views and their change events.
            return new DataExchangeEntity(EntitySignature, Id, entityPrefix, name => this[name], (name, value) => this[name] = value);
        } // method  GetDataExchangeEntity   

		#endregion

		#region Change Notification

		/// <summary>
		/// Event raised before a property changes.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// CallerMemberName supplies the calling property's name, so the setters pass none.
		/// </summary>
		private void NotifyPropertyChanging([CallerMemberName] string propertyName = null)
		{
			PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
		}

		/// <summary>
		/// Called when a property has changed, both internally and externally.
		/// The value change event is only raised if a property name is given.
		/// </summary>
		/// <param name="propertyName">The automatically passed property name which has been changed</param>
		/// <param name="oldValue">Former property value of field identified by <paramref name="propertyName"/></param>
		/// <param name="newValue">New property value to be assigned to field identified by <paramref name="propertyName"/></param>
		[NotifyPropertyChangedInvocator]
		private void NotifyPropertyChanged(object oldValue, object newValue, 
			[CallerMemberName] string propertyName = null)
		{
			// PropertyChanged is raised even when the name is null or empty; PropertyValueChanged
			// is raised only when a name is given.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			if (PropertyValueChanged != null && !string.IsNullOrEmpty(propertyName))
			{ 
				PropertyValueChanged(this, new PropertyValueChangedEventArgs(propertyName, oldValue, newValue));
			} // if
		} // method NotifyPropertyChanged

		/// <summary>
		/// Event raised when a property changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Event raised when a property changes.
		/// </summary>
		public event PropertyValueChangedEventHandler PropertyValueChanged;

		#endregion

	} // class AbrQuickJewettMarker
} // namespace QuareVel.AbrQuick
