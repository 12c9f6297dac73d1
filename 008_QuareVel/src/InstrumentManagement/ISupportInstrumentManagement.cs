/*
 * Looks up a client by serial number; the serial is marked non-localizable.
 */
using System.ComponentModel;

namespace QuareVel.InstrumentManagement
{
    public interface ISupportInstrumentManagement
    {
        IClient GetInstrument([Localizable(false)] string serial);
    }
}
