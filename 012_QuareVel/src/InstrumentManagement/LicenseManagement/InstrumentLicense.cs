/*
 * Holds one instrument license record: the instrument type and serial it belongs to, the module
 * and license code, a required firmware build, a numeric timestamp, and creation and modification
 * times.
 */
using System;

namespace QuareVel.InstrumentManagement.LicenseManagement {
    public class InstrumentLicense
    {
        public virtual Guid Id { get; set; }
        public virtual Guid InstrumentTypeSignature { get; set; }
        public virtual long InstrumentSerial { get; set; }
        public virtual long LicenseTimeStamp { get; set; }
        public virtual string ModuleName { get; set; }
        public virtual string LicenseCode { get; set; }
        public virtual long RequiredFirmwareBuild { get; set; }
        public virtual DateTime Created { get; set; }
        public virtual DateTime Modified { get; set; }
    }
}
