/*
 * Supplies the header columns shared by every derived exchange record, and tags each property with
 * its column identifier and wire data type. The Guid, firmware and date columns are nullable so a
 * record can leave them unset, while the plain UInt16 columns always carry a value. The protected
 * constructor runs before each derived constructor and seeds the defaults a new record starts
 * with.
 */
using System;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange;
using Column = QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077
{
	public abstract class Type1077RecordBase
	{
		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Sync, DataType = DataTypes.UInt16)]
		public UInt16 Sync { get; set; }

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.IdentifierOfRecord, DataType = DataTypes.UInt16)]
		public UInt16 RecordIdentifier { get; set; }

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.LengthOfDataBlock, DataType = DataTypes.UInt16)]
		public UInt16 DataBlockLength { get; set; }

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.ObsolationState, DataType = DataTypes.UInt16)]
		public UInt16 ObsolationState { get; set; }

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.PrimaryRecordId, DataType = DataTypes.Guid)]
		public Guid? PrimaryRecordId { get; set; }

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.ReferenceRecordId, DataType = DataTypes.Guid)]
		public Guid? ReferenceId { get; set; }

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.OperatorIdOfPrimaryRecord, DataType = DataTypes.Guid)]
		public Guid? UserId { get; set; }

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.DeviceFirmwareVersionOfPrimaryRecord, DataType = DataTypes.UInt16)]
		public UInt16? FirmwareVersion { get; set; }

		[DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.DateOfPrimaryRecord, DataType = DataTypes.DateTime)]
		public DateTime? CreationDate { get; set; }

		/// <summary>
		/// RecordIdentifier and DataBlockLength stay at zero here, since nothing in this class sets
		/// them.
		/// </summary>
		protected Type1077RecordBase()
		{
			Sync = (UInt16)Column.DefaultDataValues.Sync; // Sync always 0xC3C3
			ObsolationState = (UInt16)Column.DefaultDataValues.RecordIsValid;
			// A fixed creation date replaces null, so CreationDate starts out set unless a caller
			// overwrites it.
			CreationDate = new DateTime(2013, 1, 1);
		}
	}
}
