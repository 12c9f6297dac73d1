using System;

using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.Type1077
{
    /// <summary>
    /// A voltmeter that can be chosen for calibration work. NextCalibrationDate is a plain column
    /// that the caller sets, unlike Created and Modified, which the timestamp attributes fill on
    /// insert and on each update. Because it is a non-nullable DateTime, a record without a date
    /// holds DateTime.MinValue rather than null. LoadInformation has no column attribute and is
    /// never persisted.
    /// </summary>
    public class Voltmeter
    {
        #region Public properties

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        [DbPrimaryKeyColumn]
        public Guid Id { get; set; }
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The name.</value>
        [DbColumn]
        public String Name { get; set; }
        /// <summary>
        /// Gets or sets the name of the model.
        /// </summary>
        /// <value>The name of the model.</value>
        [DbColumn]
        public String ModelName { get; set; }
        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        [DbColumn]
        public String SerialNumber { get; set; }
        /// <summary>
        /// Gets or sets the next calibration date.
        /// </summary>
        /// <value>The next calibration date.</value>
        [DbColumn]
        public DateTime NextCalibrationDate { get; set; }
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
