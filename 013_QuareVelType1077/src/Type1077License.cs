/*
 * Plain license data holder whose properties are all virtual and carry no Db attributes. Serial,
 * timestamp and required firmware build are long values, and module name and license code are
 * strings.
 */
using System;

namespace QuareVel.Type1077
{
    public class Type1077License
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
