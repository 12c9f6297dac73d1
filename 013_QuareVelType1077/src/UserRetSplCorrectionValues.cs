using System;

using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.Type1077
{
    /// <summary>
    /// One correction value of a user RETSPL set at a single frequency, linked to its set through
    /// UserRetSplId. A set is made of several such rows, one per frequency; nothing in this class
    /// prevents two rows for the same set and frequency. The property name Freuquency is what the
    /// column mapping sees, so renaming it changes the stored column.
    /// </summary>
    public class UserRetSplCorrectionValues
    {
        #region Public properties

        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>The db ID.</value>
        [DbPrimaryKeyColumn]
        public Guid Id { get; set; }
        /// <summary>
        /// Gets or sets the ID of the user RETSPL set.
        /// </summary>
        /// <value>The db user RETSPL set ID.</value>
        [DbColumn]
        public Guid UserRetSplId { get; set; }
        /// <summary>
        /// Gets or sets the frequency.
        /// </summary>
        /// <value>The frequency.</value>
        [DbColumn]
        public Int32 Freuquency { get; set; }
        /// <summary>
        /// Gets or sets the correction value.
        /// </summary>
        /// <value>The correction value.</value>
        [DbColumn]
        public Single CorrectionValue { get; set; }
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
