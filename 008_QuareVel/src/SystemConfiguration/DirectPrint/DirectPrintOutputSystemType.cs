/*
 * Serializable output targets for direct printing; PrintPreview is zero and so the default.
 */
using System;

namespace QuareVel.SystemConfiguration.DirectPrint
{
    [Serializable]
    public enum DirectPrintOutputSystemType
    {
        PrintPreview = 0,
        Audbase = 1,
        OhcScan = 2,
        DefaultPrinter = 3
    }
}
