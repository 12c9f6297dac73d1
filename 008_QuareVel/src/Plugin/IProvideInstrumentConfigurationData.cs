using System;

namespace QuareVel.Plugin
{
    /// <summary>
    /// Defines a contract providing instrument data, which are necessary to identify a certain instrument
    /// </summary>
    public interface IProvideInstrumentConfigurationData
    {
        /// <summary>
        /// Gets the instrument configuration data for a certain instrument.
        /// </summary>
        /// <param name="instrumentSignature">The instrument signature.</param>
        /// <param name="instrumentSerialNumber">The instrument serial number.</param>
        /// <returns></returns>
        byte[] GetInstrumentConfigurationData(Guid instrumentSignature, string instrumentSerialNumber);
    }
}
