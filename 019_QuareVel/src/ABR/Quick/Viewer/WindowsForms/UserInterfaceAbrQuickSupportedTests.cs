namespace QuareVel.ABR.Quick.Viewer.WindowsForms
{
    /// <summary>
    /// Names the ABR Quick tests that a report supports (see
    /// <see cref="QuareVel.UserInterface.WindowsForms.Reports.UserInterfaceReportAttribute"/>).
    /// </summary>
    public static class UserInterfaceAbrQuickSupportedTests
    {
    }
}
