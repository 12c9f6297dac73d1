namespace QuareVel.TeoaeQuick.Viewer.WindowsForms.Report
{
	/// <summary>
	/// The detail sub report of a TEOAE Quick test: its header, result, artefact and stability
	/// values and its response chart, laid out as in the side-by-side report.
	/// </summary>
	public class TeoaeQuickDetailSubReport : SideBySideTeoaeQuickDetailSubSubReport
	{
	}
}
