using System;
using QuareVel.DataExchange.ResultSet;

namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// Configures an instrument.
    /// </summary>
    public interface ISupportInstrumentConfiguration
    {
        /// <summary>
        /// Each capability is its own interface, so an implementation offers only the operations
        /// its instrument supports.
        /// </summary>
        void ConfigureInstrument(Instrument instrument);
    }

    /// <summary>
    /// Downloads the data of an instrument.
    /// </summary>
    public interface ISupportInstrumentDataDownload
    {
        void DownloadInstrumentData(Instrument instrument);
    }

    /// <summary>
    /// Uploads data to an instrument.
    /// </summary>
    public interface ISupportInstrumentDataUpload
    {
        void UploadInstrumentData(Instrument instrument, DataExchangeResultSet uploadEntities);
    }

    /// <summary>
    /// Updates the firmware of an instrument.
    /// </summary>
    public interface ISupportInstrumentFirmwareUpdate
    {
        void UpdateFirmware(Instrument instrument, byte[] image);
    }

    /// <summary>
    /// Searches for available instruments.
    /// </summary>
    public interface ISupportInstrumentSearch
    {
        /// <summary>
        /// Occurs when an instrument was found.
        /// </summary>
        event EventHandler<InstrumentAvailableEventArgs> InstrumentFound;

        /// <summary>
        /// Found instruments are reported through InstrumentFound, once per instrument, not as a
        /// return value.
        /// </summary>
        void SearchInstruments();
    }
}
