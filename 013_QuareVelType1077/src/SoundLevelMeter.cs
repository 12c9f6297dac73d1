/*
 * Database entity for a sound level meter, with a primary-key Id, name, model name and serial
 * number strings, a NextCalibrationDate column, and insert and update timestamp columns.
 * LoadInformation carries no Db attribute.
 */
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;
using System;

namespace QuareVel.Type1077
{
    public class SoundLevelMeter
    {
        [DbPrimaryKeyColumn]
        public Guid Id { get; set; }

        [DbColumn]
        public string Name { get; set; }

        [DbColumn]
        public string ModelName { get; set; }

        [DbColumn]
        public string SerialNumber { get; set; }

        [DbColumn]
        public DateTime NextCalibrationDate { get; set; }

        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        public DateTime Created { get; set; }

        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        public DateTime Modified { get; set; }

        public EntityLoadInformation LoadInformation { get; set; }
    }
}
