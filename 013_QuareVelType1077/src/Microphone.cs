/*
 * Database entity for a microphone, with a primary-key Id, name and serial number columns, and
 * timestamp columns marked OnInsert and OnUpdate.
 */
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;
using System;

namespace QuareVel.Type1077
{
    public class Microphone
    {
        [DbPrimaryKeyColumn]
        public Guid Id { get; set; }

        [DbColumn]
        public string Name { get; set; }

        [DbColumn]
        public string SerialNumber { get; set; }

        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        public DateTime Created { get; set; }

        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        public DateTime Modified { get; set; }

        /// <summary>
        /// Carries no Db attribute, so unlike the properties above it is not marked as a column.
        /// </summary>
        public EntityLoadInformation LoadInformation { get; set; }
    }
}
