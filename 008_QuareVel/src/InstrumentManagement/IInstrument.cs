/*
 * Instrument description with a settable optional type signature, name, serial, communication port
 * and image, plus a read-only site name.
 */
using System;
using System.Drawing;

using QuareVel.DeviceCommunication;

namespace QuareVel.InstrumentManagement
{
    public interface IInstrument
    {
        Guid? InstrumentTypeSignature { get; set; }

        string Name { get; set; }

        string SerialNumber { get; set; } 

        CommunicationPort CommuniationPort { get; set; }

        Bitmap Image { get; set; }

        string SiteName { get; }
    }
}
