/*
 * Data-exchange record for instrument information, in which each column property pairs a
 * UniqueFieldNumbers identifier with a DataTypes wire type. The eighteen properties Language0 to
 * Language17 have no fields of their own; they read and write one shared dictionary keyed by slot
 * index, and the class tracks the highest slot ever written. Languages turns that dictionary into
 * a dense array from slot 0 up to that highest slot, filling unset slots with null. The other
 * properties are plain auto-properties.
 */
using System;
using System.Collections.Generic;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077
{
    /// <summary>
    /// Internal and tagged with the InstrumentInformation record identifier; PrimaryRecordId comes
    /// from the base type.
    /// </summary>
    [DataExchangeRecord(Identifier = RecordIdentifiers.InstrumentInformation)]
    internal class Type1077InstrumentInformation : Type1077RecordBase
    {
        /// <summary>
        /// Maps a language slot index to the code last written for it. Only SetLanguage writes
        /// here, so the keys are the indices passed by the Language properties, 0 to 17.
        /// </summary>
        private readonly Dictionary<int, string> _languageMap;
        /// <summary>
        /// Highest slot index ever written, or -1 when none has been. It only grows, and it sets
        /// the length of the Languages array.
        /// </summary>
        private int _maxLanguageIndex;

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentTime, DataType = DataTypes.DateTime)]
        public DateTime InstrumentTime { get; set; }

        /// <remarks>No primitive type </remarks>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentType, DataType = DataTypes.UInt16)]
        public ushort InstrumentType { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentName, DataType = DataTypes.StringAscii)]
        public string Name { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DataSize, DataType = DataTypes.UInt32)]
        public uint UsedMemory { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MemorySize, DataType = DataTypes.UInt32)]
        public uint TotalMemory { get; set; }

        /// <remarks>No primitive type </remarks>            
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.BatteryState, DataType = DataTypes.UInt16)]
        public ushort BatteryState { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FirmewareRevision, DataType = DataTypes.StringAscii)]
        public string FirmewareRevision { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.IsMessagePanelOpen, DataType = DataTypes.UInt8)]
        public byte IsMessagePanelOpen { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.SerialNumber, DataType = DataTypes.UInt32)]
        public uint SerialNumber { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentLanguage, DataType = DataTypes.StringAscii)]
        public string InstrumentLanguage { get; set; }

        /// <remarks>No Primitive Type</remarks>           
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.HardwareVersion, DataType = DataTypes.UInt16)]
        public uint HardwareVersion { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LanguagePackName, DataType = DataTypes.StringAscii)]
        public string LanguagePackName { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FirmwareBuildNumber, DataType = DataTypes.UInt32)]
        public uint FirmwareBuildNumber { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.SoftwareLicense, DataType = DataTypes.UInt32)]
        public uint SoftwareLicense { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NumberOfPatients, DataType = DataTypes.UInt16)]
        public ushort NumberOfPatients { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NumberOfTests, DataType = DataTypes.UInt16)]
        public ushort NumberOfTests { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LastServiceDate, DataType = DataTypes.DateTime)]
        public DateTime LastServiceDate { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NextServiceDate, DataType = DataTypes.DateTime)]
        public DateTime NextServiceDate { get; set; }

        /// <remarks>No Primitive Type</remarks>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentOnlineStatus, DataType = DataTypes.UInt16)]
        public ushort InstrumentStatus { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentCurrentUserId, DataType = DataTypes.Guid)]
        public Guid InstrumentCurrentUserId { get; set; }

        /// <summary>
        /// Declared as signed Int32, unlike the unsigned integer columns above.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentTrackingMember, DataType = DataTypes.Int32)]
        public int InstrumentTrackingMember { get; set; }

        #region Language Definition
        /// <summary>
        /// Each LanguageN property forwards its fixed slot index to GetLanguage and SetLanguage.
        /// Adding a slot means adding a property with the next index and its own UniqueFieldNumbers
        /// entry.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language0, DataType = DataTypes.StringAscii)]
        public string Language0
        {
            get { return GetLanguage(0); }
            set { SetLanguage(0, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language1, DataType = DataTypes.StringAscii)]
        public string Language1
        {
            get { return GetLanguage(1); }
            set { SetLanguage(1, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language2, DataType = DataTypes.StringAscii)]
        public string Language2
        {
            get { return GetLanguage(2); }
            set { SetLanguage(2, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language3, DataType = DataTypes.StringAscii)]
        public string Language3
        {
            get { return GetLanguage(3); }
            set { SetLanguage(3, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language4, DataType = DataTypes.StringAscii)]
        public string Language4
        {
            get { return GetLanguage(4); }
            set { SetLanguage(4, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language5, DataType = DataTypes.StringAscii)]
        public string Language5
        {
            get { return GetLanguage(5); }
            set { SetLanguage(5, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language6, DataType = DataTypes.StringAscii)]
        public string Language6
        {
            get { return GetLanguage(6); }
            set { SetLanguage(6, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language7, DataType = DataTypes.StringAscii)]
        public string Language7
        {
            get { return GetLanguage(7); }
            set { SetLanguage(7, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language8, DataType = DataTypes.StringAscii)]
        public string Language8
        {
            get { return GetLanguage(8); }
            set { SetLanguage(8, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language9, DataType = DataTypes.StringAscii)]
        public string Language9
        {
            get { return GetLanguage(9); }
            set { SetLanguage(9, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language10, DataType = DataTypes.StringAscii)]
        public string Language10
        {
            get { return GetLanguage(10); }
            set { SetLanguage(10, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language11, DataType = DataTypes.StringAscii)]
        public string Language11
        {
            get { return GetLanguage(11); }
            set { SetLanguage(11, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language12, DataType = DataTypes.StringAscii)]
        public string Language12
        {
            get { return GetLanguage(12); }
            set { SetLanguage(12, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language13, DataType = DataTypes.StringAscii)]
        public string Language13
        {
            get { return GetLanguage(13); }
            set { SetLanguage(13, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language14, DataType = DataTypes.StringAscii)]
        public string Language14
        {
            get { return GetLanguage(14); }
            set { SetLanguage(14, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language15, DataType = DataTypes.StringAscii)]
        public string Language15
        {
            get { return GetLanguage(15); }
            set { SetLanguage(15, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language16, DataType = DataTypes.StringAscii)]
        public string Language16
        {
            get { return GetLanguage(16); }
            set { SetLanguage(16, value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Language17, DataType = DataTypes.StringAscii)]
        public string Language17
        {
            get { return GetLanguage(17); }
            set { SetLanguage(17, value); }
        }

        /// <summary>
        /// Stores the code for a slot and raises _maxLanguageIndex when that slot is higher than
        /// any seen so far. A repeated index overwrites the earlier code without changing the
        /// maximum. A null code is stored like any other and still extends the range.
        /// </summary>
        private void SetLanguage(int index, string code)
        {
            // Negative indices are ignored; the Language properties only pass 0 to 17, so calls
            // from them always take this branch.
            if (index >= 0)
            {
                _languageMap[index] = code;
                // Example: writing slot 5 and then slot 1 leaves the maximum at 5.
                _maxLanguageIndex = Math.Max(_maxLanguageIndex, index);
            }
        }

        /// <summary>
        /// Returns the stored code, or null for a slot never written, so an unset slot and one set
        /// to null read the same.
        /// </summary>
        private string GetLanguage(int index)
        {
            string language;
            if (_languageMap.TryGetValue(index, out language))
            {
                return language;
            }
            return null;
        }

        /// <summary>
        /// Builds a new array on every read, so changing its elements does not touch the stored
        /// languages.
        /// </summary>
        public string[] Languages
        {
            get
            {
                // Example: with only Language2 set to "de", count is 3 and the result is [null,
                // null, "de"]. With no language set, count is 0 and an empty array is returned.
                var count = _maxLanguageIndex + 1;
                var array = new string[count];
                // Every slot up to the maximum is included, so gaps between written slots appear
                // as null entries.
                for (int i = 0; i < count; i++)
                {
                    array[i] = GetLanguage(i);
                }
                return array;
            }
        }
        #endregion



        /// <summary>
        /// Sets up the empty language state that SetLanguage and Languages depend on.
        /// </summary>
        public Type1077InstrumentInformation()
        {
            // Sets the inherited PrimaryRecordId to Guid.Empty for each new instance.
            PrimaryRecordId = Guid.Empty;
            _languageMap = new Dictionary<int, string>();
            // Starts at -1 rather than 0, so Languages returns an empty array instead of a single
            // null entry when no language was set.
            _maxLanguageIndex = -1;

        }
    }
}
