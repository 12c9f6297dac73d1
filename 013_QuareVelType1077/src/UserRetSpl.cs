using System;

using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.Type1077
{
    /// <summary>
    /// A saved set of probe sound-level corrections that one user made for one coupler and
    /// transducer type. Only the identifying data lives here; the per-frequency values are separate
    /// rows that point back to this Id. Created is filled once on insert and Modified on each
    /// update, both driven by the timestamp column attributes. LoadInformation carries no column
    /// attribute, so it is never written to the table.
    /// </summary>
    public class UserRetSpl
    {
        #region Public properties

        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>The db ID.</value>
        [DbPrimaryKeyColumn]
        public Guid Id { get; set; }
        /// <summary>
        /// Gets or sets the coupler ID.
        /// </summary>
        /// <value>The db coupler ID.</value>
        [DbColumn]
        public Guid CouplerId { get; set; }
        /// <summary>
        /// Gets or sets the user ID.
        /// </summary>
        /// <value>The db user ID.</value>
        [DbColumn]
        public Guid UserId { get; set; }
        /// <summary>
        /// Gets or sets the type of the transducer.
        /// </summary>
        /// <value>The type of the transducer.</value>
        [DbColumn]
        public Int32 TransducerType { get; set; }
        /// <summary>
        /// Gets or sets the save name.
        /// </summary>
        /// <value>
        /// The save name.
        /// </value>
        [DbColumn]
        public String Name { get; set; }
        /// <summary>
        /// Gets the timestamp of the setting creation.
        /// </summary>
        /// <value>The timestamp of the setting creation.</value>
        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        public DateTime Created { get; set; }
        /// <summary>
        /// Gets or sets the timestamp of the last setting change.
        /// </summary>
        /// <value>The timestamp of the last setting change.</value>
        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        public DateTime Modified { get; set; }
        /// <summary>
        /// Gets or sets the load information.
        /// </summary>
        /// <value>The load information.</value>
        public EntityLoadInformation LoadInformation { get; set; }
        #endregion
    }
}
