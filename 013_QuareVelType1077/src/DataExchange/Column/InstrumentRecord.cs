/*
 * Builds one binary record from InstrumentColumn objects keyed by identifier. ToByteArray splits
 * the added columns into three identifier ranges, replaces the data of some identifiers with fixed
 * or computed values, and joins the block-type columns, then the special columns, then all others.
 * The special and other parts are serialized first because their byte counts feed the record
 * length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DataExchange;

namespace QuareVel.Type1077.DataExchange.Column
{
	[CLSCompliant(false)]
	public class InstrumentRecord
	{
		#region Private and Internal properties

		/// <summary>
		/// These identifiers are used as ranges: 24576 to 24578 is the block-type group and 24579
		/// to 24585 the special group, so every column falls in exactly one of the three groups.
		/// </summary>
		private const ushort BlockTypeFieldIdentifier = 24576;
		private const ushort ConditionalBlockFieldIdentifier = 24577;
		private const ushort RecordLengthFieldIdentifier = 24578;
		private const ushort NameFieldIdentifier = 24579;
		private const ushort ParameterFieldIdentifier = 24584;
		private const ushort DateFieldIdentifier = 24585;

		private const int TxtFileIdentifier = 65535;
		private const int FileParameters = 7;
		private const int FileDataStorageType = 50115;
		private const int HeaderLength = 18;

		/// <summary>
		/// Dictionary of columns with data to write to the instrument
		/// </summary>
		private readonly Dictionary<ushort, InstrumentColumn> instrumentColumns;

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the columns of the SubGroup.
		/// </summary>
		public IEnumerable<InstrumentColumn> Columns
		{
			// Returns a new list of the stored columns in the dictionary's own order, not sorted
			// by identifier.
			get { return instrumentColumns.Values.ToList(); }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public InstrumentRecord()
		{
			instrumentColumns = new Dictionary<ushort, InstrumentColumn>();
		}

		#endregion        

		#region public methods

		/// <summary>
		/// Adds an instrument column to the record  
		/// </summary>
		/// <param name="instrumentColumn"></param>
		/// <returns></returns>
		public InstrumentRecord Add(InstrumentColumn instrumentColumn)
		{
			// A null column is ignored, and a column whose identifier is already present is
			// dropped, so the first one added wins. Returning the record lets calls be chained.
			if (instrumentColumn != null && !instrumentColumns.ContainsKey(instrumentColumn.UniqueFieldIdentifier))
			{
				instrumentColumns.Add(instrumentColumn.UniqueFieldIdentifier, instrumentColumn);
			}
			return this;
		}

		/// <summary>
		/// Returns the byte array for all InstrumentColumns in the record
		/// </summary>
		/// <returns></returns>
		public byte[] ToByteArray()
		{
			var converted = new List<byte>();
			// Columns outside the 24576 to 24585 range, written last in ascending identifier
			// order.
			var regularColumns = instrumentColumns.Values.Where(ic => ic.UniqueFieldIdentifier < BlockTypeFieldIdentifier || ic.UniqueFieldIdentifier > DateFieldIdentifier).OrderBy(ic => ic.UniqueFieldIdentifier);
			var regularColumnBytes = new List<byte>();
			foreach (InstrumentColumn ic in regularColumns)
			{
				regularColumnBytes.AddRange(ic.ToByteArray());
			}

			var specialInstrumentColumns = instrumentColumns.Values.Where(ic => ic.UniqueFieldIdentifier >= NameFieldIdentifier && ic.UniqueFieldIdentifier <= DateFieldIdentifier).OrderBy(ic => ic.UniqueFieldIdentifier);
			var specialInstrumentColumnBytes = new List<byte>();
			foreach (InstrumentColumn ic in specialInstrumentColumns)
			{
				switch (ic.UniqueFieldIdentifier)
				{
					// For the name, parameter and date identifiers the added column only marks
					// that the field is present. Its data is replaced, the date by the current
					// time, so repeated calls can yield different bytes. Other identifiers in this
					// range are written as given.
					case NameFieldIdentifier:
						specialInstrumentColumnBytes.AddRange(new InstrumentColumn(NameFieldIdentifier, DataTypes.UInt32, TxtFileIdentifier).ToByteArray());
						break;
					case ParameterFieldIdentifier:
						specialInstrumentColumnBytes.AddRange(new InstrumentColumn(ParameterFieldIdentifier, DataTypes.UInt32, FileParameters).ToByteArray());
						break;
					case DateFieldIdentifier:
						specialInstrumentColumnBytes.AddRange(new InstrumentColumn(DateFieldIdentifier, DataTypes.DateTime, DateTime.Now).ToByteArray());
						break;
					default:
						specialInstrumentColumnBytes.AddRange(ic.ToByteArray());
						break;
				}
			}

            #region InstrumentColumn-FieldIDs nach Record-Aspekten sortiert verarbeiten

			//Blocktyp-FieldIDs
			var blockTypeColumns = instrumentColumns.Values.Where(ic => ic.UniqueFieldIdentifier >= BlockTypeFieldIdentifier && ic.UniqueFieldIdentifier <= RecordLengthFieldIdentifier).OrderBy(ic => ic.UniqueFieldIdentifier);
			var blockTypeColumnBytes = new List<byte>();
			// The length counts the 18 header bytes plus the special and regular bytes, not the
			// block-type bytes; for example 20 special and 30 regular bytes give 68.
			int recordLength = HeaderLength + specialInstrumentColumnBytes.Count() + regularColumnBytes.Count();
			foreach (InstrumentColumn ic in blockTypeColumns)
			{
				switch (ic.UniqueFieldIdentifier)
				{
					// Block-type and record-length columns get fixed or computed data in place of
					// their own, while the conditional-block column is written as added.
					case BlockTypeFieldIdentifier:
						blockTypeColumnBytes.AddRange(new InstrumentColumn(BlockTypeFieldIdentifier, DataTypes.UInt32, FileDataStorageType).ToByteArray());
						break;
					case RecordLengthFieldIdentifier:
						blockTypeColumnBytes.AddRange(new InstrumentColumn(RecordLengthFieldIdentifier, DataTypes.UInt32, recordLength).ToByteArray());
						break;
					case ConditionalBlockFieldIdentifier:
						blockTypeColumnBytes.AddRange(ic.ToByteArray());
						break;
				}
			}

			#endregion

			converted.AddRange(blockTypeColumnBytes);
			converted.AddRange(specialInstrumentColumnBytes);
			converted.AddRange(regularColumnBytes);
			return converted.ToArray();
		}

        #endregion
	}
}
