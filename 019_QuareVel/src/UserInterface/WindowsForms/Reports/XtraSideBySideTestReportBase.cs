#region Using directives

using System.ComponentModel;

#endregion

namespace QuareVel.UserInterface.WindowsForms.Reports
{
    /// <summary>
    /// The base of the reports of one test that the side-by-side report prints in one of its two
    /// columns (left ear, right ear), <see cref="ReportHelper.SideBySideReportWidth"/> wide.
    /// </summary>
    [ToolboxItem(false)]
    public class XtraSideBySideTestReportBase : XtraTestSubReportBase
    {
    }
}
