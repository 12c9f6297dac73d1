/*
 * Saves a report from a sequence of print parameters and returns a string.
 */
using System.Collections.Generic;

namespace QuareVel.Reporting
{
    public interface ISupportReportPrinting
    {
        string SaveReport(IEnumerable<QuareVel.UserInterface.PrintParameter> printParameters);
    }
}
