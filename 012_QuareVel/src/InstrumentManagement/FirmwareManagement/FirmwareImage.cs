using System;
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.InstrumentManagement.FirmwareManagement
{
    /// <summary>
    /// The FirmwareImage class represents the FirmwareImage database table: one firmware build of an
    /// instrument type and language pack. The image itself is the <see cref="FirmwareImageBlob"/>
    /// stored in the same row, loaded only when asked for.
    /// </summary>
    [DbTable]
    [DebuggerDisplay("Firmware {InternalName} {Version} Build {BuildNumber} {LanguagePack}")]
    public class FirmwareImage
    {
        #region Database columns

        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Database column <c>InstrumentTypeSignature</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid InstrumentTypeSignature { get; set; }

        /// <summary>
        /// Database column <c>InternalName</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string InternalName { get; set; }

        /// <summary>
        /// Database column <c>Version</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Version { get; set; }

        /// <summary>
        /// Database column <c>BuildNumber</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual long BuildNumber { get; set; }

        /// <summary>
        /// Database column <c>Date</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime Date { get; set; }

        /// <summary>
        /// Database column <c>LanguagePack</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string LanguagePack { get; set; }

        /// <summary>
        /// Database column <c>Languages</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Languages { get; set; }

        /// <summary>
        /// Database column <c>CheckSum</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string CheckSum { get; set; }

        /// <summary>
        /// Database column <c>UrgentBelow</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual long? UrgentBelow { get; set; }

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

        /// <summary>
        /// The image of the firmware
        /// </summary>
        public virtual FirmwareImageBlob FirmwareImageBlob { get; set; }

        #endregion
    }
}
