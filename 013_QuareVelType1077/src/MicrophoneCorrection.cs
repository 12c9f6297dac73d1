/*
 * Database entity with one correction per row: a float CorrectionValue for an integer Freuquency,
 * tied to a microphone through the MicrophoneId Guid column, plus insert and update timestamps.
 */
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;
using System;

namespace QuareVel.Type1077
{
    public class MicrophoneCorrection
    {
        [DbPrimaryKeyColumn]
        public Guid Id { get; set; }

        [DbColumn]
        public Guid MicrophoneId { get; set; }

        [DbColumn]
        public int Freuquency { get; set; }

        [DbColumn]
        public float CorrectionValue { get; set; }

        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        public DateTime Created { get; set; }

        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        public DateTime Modified { get; set; }

        public EntityLoadInformation LoadInformation { get; set; }
    }
}
