using System;
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.Tracking
{
    /// <summary>
    /// The TrackingRole class represents the TrackingRole database table: a role (level, follow-up ...)
    /// under which a patient's status is tracked.
    /// </summary>
    [DbTable]
    [DebuggerDisplay("TrackingRole {Number} {Description}")]
    [DataExchangeRecord(EntitySignature = "2F6D8A41-93B7-4C0E-A5D2-7E1B4C9F3A60")]
    public class TrackingRole
    {
        #region Database columns

        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Database column <c>Number</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? Number { get; set; }

        /// <summary>
        /// Database column <c>Description</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Description { get; set; }

        /// <summary>
        /// Database column <c>State</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? State { get; set; }

        /// <summary>
        /// Database column <c>OrderNumber</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? OrderNumber { get; set; }

        /// <summary>
        /// Database column <c>Created</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        [DataExchangeColumn]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Database column <c>Modified</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        [DataExchangeColumn]
        public virtual DateTime Modified { get; set; }

        #endregion
    }
}
