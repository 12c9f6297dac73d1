namespace QuareVel.ABR.Quick.Viewer.WindowsForms.Report
{
    /// <summary>
    /// The table of the traces of a quick ABR or ECochG test in its detail report, printed like
    /// that of an ABR test; these tests have no Jewett markers, so the latency columns stay empty.
    /// </summary>
    public class AbrQuickShortDetailDataReport : AbrDetailInformationSubReport
    {
    }
}
