/*
 * Internal database entity for one service calibration record. It holds Guid columns named for the
 * coupler, voltmeter, sound level meter, user RetSpl reference and user, the instrument serial and
 * two further serials as strings, the last calibration date, an integer result, and insert and
 * update timestamps.
 */
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;
using System;

namespace QuareVel.Type1077
{
    internal class ServiceCalibration
    {
        [DbPrimaryKeyColumn]
        public Guid Id { get; set; }

        [DbColumn]
        public Guid CouplerId { get; set; }

        [DbColumn]
        public Guid VoltermeterId { get; set; }

        [DbColumn]
        public Guid SoundLevelMeterId { get; set; }

        [DbColumn]
        public Guid UserRetSplReference { get; set; }

        [DbColumn]
        public string InstrumentSerialNumber { get; set; }

        [DbColumn]
        public Guid UserId { get; set; }

        [DbColumn]
        public string SerialNumber1 { get; set; }

        [DbColumn]
        public string SerialNumber2 { get; set; }

        [DbColumn]
        public DateTime LastCalibrationDate { get; set; }

        /// <summary>
        /// Stored as a plain int; no enum or range is enforced here.
        /// </summary>
        [DbColumn]
        public int CalibrationResult { get; set; }

        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        public DateTime Created { get; set; }

        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        public DateTime Modified { get; set; }

        public EntityLoadInformation LoadInformation { get; set; }
    }
}
