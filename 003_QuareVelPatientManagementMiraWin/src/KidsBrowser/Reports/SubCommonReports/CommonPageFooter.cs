/*
 * Builds a report footer whose label shows the label text loaded from resources, the construction
 * time, and the application's product name and version.
 */
using System;
using System.Windows.Forms;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubCommonReports
{
    public partial class CommonPageFooter : ReportBase
    {
        private readonly string _commonInformation;

        public CommonPageFooter()
        {
            InitializeComponent();
            ReportHelper.ApplyPreConfiguredPaperFormat(this);
            // Must run after InitializeComponent so the resource text is there to become the
            // prefix, followed by the time in short "g" format.
            _commonInformation = String.Format(
                "{0} {1:g} - {2} {3}",
                xrLabelPrinted.Text,
                DateTime.Now,
                Application.ProductName,
                Application.ProductVersion);
            xrLabelPrinted.Text = _commonInformation;
        }
    }
}
