/*
 * Binds the generic AdapterBase to FirmwareImage records; the constructor only hands the supplied
 * DBScope to the base class.
 */
using QuareVel.InstrumentManagement.FirmwareManagement;
using System;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.Type1077.Firmware
{
    [CLSCompliant(false)]
    public class FirmwareImageAdapter : AdapterBase<FirmwareImage>
    {
        public FirmwareImageAdapter(DBScope scope) : base(scope) { }
    }
}
