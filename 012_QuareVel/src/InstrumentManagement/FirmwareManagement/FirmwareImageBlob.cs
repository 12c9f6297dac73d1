/*
 * Persistence entity that stores a firmware image's raw bytes under its own Guid key and links
 * back to its FirmwareImage.
 */
using System;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.InstrumentManagement.FirmwareManagement
{
    public class FirmwareImageBlob
    {
        [DbPrimaryKeyColumn]
        public virtual Guid Id { get; set; }
        [DbColumn]
        public virtual byte[] Image { get; set; }
        public virtual FirmwareImage FirmwareImage { get; set; }
    }
}
