/*
 * Serializable report categories. Each non-zero member is a distinct power of two from 1 up to
 * 131072, so every member sits on its own bit. The enum has no Flags attribute, so a combined
 * value prints as a number.
 */
using System;

namespace QuareVel.Reporting
{
    [Serializable]
    public enum ReportCategory
    {
        /// <summary>
        /// Zero, so this is the value of any unassigned ReportCategory field.
        /// </summary>
        Empty = 0,
        MasterOneDetail = 1,
        MasterDetailOverview = 2,
        MasterSelectedDetails = 4,
        SideBySideDetailReport = 8,
        SideBySide = 16,
        Immittance = 32,
        AudiogramHistoryCombined = 64,
        AudiogramHistorySideBySide = 128,
        ClassicForm = 256,
        A4 = 512,
        A4Graph = 1024,
        A4Compact = 2048,
        A5 = 4096,
        DGHNO = 8192,
        IndividualLabel = 16384,
        IndividualCodeLabel = 32768,
        IndividualCodeReport = 65536,
        GroupReport = 131072
    }
}
