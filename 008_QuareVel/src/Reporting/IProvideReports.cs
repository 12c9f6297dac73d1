/*
 * Exposes, as an enumerable sequence, the ReportSelector items a component offers.
 */
using System.Collections.Generic;

namespace QuareVel.Reporting
{
    public interface IProvideReports
    {
        IEnumerable<ReportSelector> ReportSelectors { get; }
    }
}
