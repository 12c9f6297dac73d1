/*
 * Stored record for one imported speech file: its module name, language and numeric version come
 * from the entry's file name, and its bytes sit in the linked SpeechImageBlob.
 */
using System;

namespace QuareVel.InstrumentManagement.SpeechFileManagement
{
    public class SpeechImage
    {
        public virtual Guid Id { get; set; }

        public virtual string ModuleName { get; set; }

        public virtual string Language { get; set; }

        /// <summary>
        /// The importer compares this value numerically to decide whether a stored image is older
        /// than a new one.
        /// </summary>
        public virtual long Version { get; set; }
            
        public virtual DateTime Created { get; set; }

        public virtual DateTime Modified { get; set; }

        public virtual SpeechImageBlob SpeechImageBlob { get; set; }
    }
}
