/*
 * Returns a PrintParameterDictionary for one ReportCategory value.
 */
using QuareVel.Reporting;

namespace QuareVel.UserInterface
{
    public interface IProvidePrintParameters
    {
        PrintParameterDictionary GetPrintParameters(ReportCategory reportCategory);
    }
}
