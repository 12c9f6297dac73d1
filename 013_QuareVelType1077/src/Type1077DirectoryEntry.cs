#region Usings

using System.Diagnostics;

#endregion

namespace QuareVel.Type1077
{
    /// <summary>
    /// Represents an item of instrument file directory.
    /// </summary>
    [DebuggerDisplay("{FileName} {FileSize}")]
    public class Type1077DirectoryEntry
    {
        /// <summary>
        /// Gets or sets the name of a directory entry.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the size of a directory entry.
        /// </summary>
        /// <value>The size of the file.</value>
        public uint FileSize { get; set; }
    }
}
