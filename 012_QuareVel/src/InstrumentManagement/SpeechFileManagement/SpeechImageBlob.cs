using System;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.InstrumentManagement.SpeechFileManagement
{

    /// <summary>
    /// Stores the image of a speech file (*.dat)
    /// </summary>
    public class SpeechImageBlob
    {
        [DbPrimaryKeyColumn]
        public virtual Guid Id { get; set; }

        [DbColumn]
        public virtual byte[] Image { get; set; }

        /// <summary>
        /// Reports 0 when no image is loaded instead of throwing.
        /// </summary>
        public int ImageLength => Image?.Length ?? 0;
        public virtual SpeechImage SpeechImage { get; set; }
    }
}
