/*
 * Facility record for data exchange: name, code and up to five location-type GUIDs each map to an
 * exchange column through attributes. The location types live in a ten-slot array. The five
 * properties read and write fixed slots in it, and AssignLocationTypeIds replaces the whole array
 * from a list of ids.
 */
#region Usings

using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange.Column;

#endregion

namespace QuareVel.Type1077
{
    [DebuggerDisplay("{PrimaryRecordId} {Name}")]
    [DataExchangeRecord(Identifier = RecordIdentifiers.FacilityIdentifier)]
    internal class Type1077Facility : Type1077RecordBase
    {
        /// <summary>
        /// The array holds ten slots, but only slots 0 to 4 are exposed as columns. Ids stored in
        /// slots 5 to 9 are kept but never exchanged.
        /// </summary>
        private const int MaxNumberOfLocationTypes = 10;

        private Guid?[] _locationTypes;

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityName, DataType = DataTypes.String)]
        public string Name { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityCode, DataType = DataTypes.String)]
        public string Code { get; set; }

        /// <summary>
        /// Each LocationTypeN property indexes the current array, so after AssignLocationTypeIds it
        /// reads the new values.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityLocationType0, DataType = DataTypes.Guid)]
        public Guid? LocationType0 { get { return _locationTypes[0]; } set { _locationTypes[0] = value; } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityLocationType1, DataType = DataTypes.Guid)]
        public Guid? LocationType1 { get { return _locationTypes[1]; } set { _locationTypes[1] = value; } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityLocationType2, DataType = DataTypes.Guid)]
        public Guid? LocationType2 { get { return _locationTypes[2]; } set { _locationTypes[2] = value; } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityLocationType3, DataType = DataTypes.Guid)]
        public Guid? LocationType3 { get { return _locationTypes[3]; } set { _locationTypes[3] = value; } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityLocationType4, DataType = DataTypes.Guid)]
        public Guid? LocationType4 { get { return _locationTypes[4]; } set { _locationTypes[4] = value; } }

        public Type1077Facility()
        {
            _locationTypes = new Guid?[MaxNumberOfLocationTypes];
        }

        /// <summary>
        /// Contract.Requires rejects a null array with ArgumentNullException.
        /// </summary>
        public void AssignLocationTypeIds(Guid[] locationTypeIds)
        {
            Contract.Requires<ArgumentNullException>(locationTypeIds != null);

            // An empty array returns early and leaves the existing location types as they are,
            // rather than clearing them.
            if (!locationTypeIds.Any())
            {
                return; //nothing to do
            }

            // reset
            _locationTypes = new Guid?[MaxNumberOfLocationTypes];

            // Copies at most ten ids in order, and slots without an id stay null. For example,
            // three ids fill slots 0 to 2 and leave 3 to 9 null, while twelve ids keep only the
            // first ten.
            for (int index = 0; index < MaxNumberOfLocationTypes; index++)
            {
                if (index >= locationTypeIds.Length)
                {
                    break;
                }
                _locationTypes[index] = locationTypeIds[index];
            }
        }
    }
}
