using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using QuareVel.DeviceCommunication;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// The Instrument class represents the Instrument database table: an instrument (client) registered
    /// with the system. What an instrument reports when it is connected, but which is not stored, is
    /// held in the properties after the database columns.
    /// </summary>
    [DbTable]
    [DebuggerDisplay("Instrument {Name} {SerialNumber}")]
    [DataExchangeRecord(EntitySignature = "B7D03E56-1F8A-4C29-A4E1-6C9F2B5D8E03")]
    public class Instrument : IClient
    {
        #region Database columns

        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Database column <c>Name</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Name { get; set; }

        /// <summary>
        /// Database column <c>SerialNumber</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string SerialNumber { get; set; }

        /// <summary>
        /// Database column <c>Description</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Description { get; set; }

        /// <summary>
        /// Database column <c>Code</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Code { get; set; }

        /// <summary>
        /// Database column <c>ClientSignature</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid? ClientSignature { get; set; }

        /// <summary>
        /// Database column <c>InstrumentTypeSignature</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid InstrumentTypeSignature { get; set; }

        /// <summary>
        /// Database column <c>InstrumentType</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? InstrumentType { get; set; }

        /// <summary>
        /// Database column <c>FirmwareBuildNumber</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual long? FirmwareBuildNumber { get; set; }

        /// <summary>
        /// Database column <c>HardwareVersion</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string HardwareVersion { get; set; }

        /// <summary>
        /// Database column <c>SoftwareVersion</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string SoftwareVersion { get; set; }

        /// <summary>
        /// Database column <c>Language</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Language { get; set; }

        /// <summary>
        /// Database column <c>LanguagePackName</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string LanguagePackName { get; set; }

        /// <summary>
        /// Database column <c>LastServiceDate</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime? LastServiceDate { get; set; }

        /// <summary>
        /// Database column <c>NextServiceDate</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime? NextServiceDate { get; set; }

        /// <summary>
        /// Database column <c>LastConnected</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime? LastConnected { get; set; }

        /// <summary>
        /// Database column <c>LastUpdated</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime? LastUpdated { get; set; }

        /// <summary>
        /// Database column <c>SiteId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid? SiteId { get; set; }

        /// <summary>
        /// Database column <c>FacilityId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid? FacilityId { get; set; }

        /// <summary>
        /// Database column <c>Manufacturer</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual short? Manufacturer { get; set; }

        /// <summary>
        /// Database column <c>IntendedUse</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual short? IntendedUse { get; set; }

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
        /// The users known on the instrument
        /// </summary>
        public virtual ObservableCollection<InstrumentUserAssociation> InstrumentUserAssociations { get; set; }

        #endregion

        #region Reported by the connected instrument

        /// <summary>
        /// The licence flags of the instrument's software
        /// </summary>
        public uint? SoftwareLicense { get; set; }

        /// <summary>
        /// The battery state
        /// </summary>
        public uint? BatteryState { get; set; }

        /// <summary>
        /// The total storage
        /// </summary>
        public uint? TotalStorage { get; set; }

        /// <summary>
        /// The used storage
        /// </summary>
        public uint? UsedStorage { get; set; }

        /// <summary>
        /// The free storage: total less used storage
        /// </summary>
        public uint? FreeStorage
        {
            get { return TotalStorage.HasValue && UsedStorage.HasValue && TotalStorage >= UsedStorage ? TotalStorage - UsedStorage : null; }
        }

        /// <summary>
        /// The detailed description of the instrument
        /// </summary>
        public string DetailDescription { get; set; }

        /// <summary>
        /// The port the instrument is connected at
        /// </summary>
        public CommunicationPort CommunicationPort { get; set; }

        /// <summary>
        /// The picture of the instrument
        /// </summary>
        public Bitmap Image { get; set; }

        #endregion
    }
}
