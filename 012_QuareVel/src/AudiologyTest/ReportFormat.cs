using System;

namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Type of layout adopted for a print out of a report
    /// </summary>
    public enum ReportFormat
    {
        /// <summary>Basic report, just the main info.</summary>
        Basic=0,
        /// <summary>Detail report.</summary>
        Detail=1,
        /// <summary>Left, Right report side by side.</summary>
        SideBySide=2
    }
}
