/*
 * Builds the small DevExpress report that lists, as caption and value rows, the facts shared by
 * every test. The static factory makes a report and calls Fill. Fill takes each value from the
 * test detail where it has one, otherwise from the test information, and hands caption and text to
 * AddRow. AddRow drops empty values and, for each row it keeps, resets the table and detail band
 * heights from the row count, so the report is only as tall as its rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using AudiologyTest.Viewer.WindowsForms.Properties;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTest;
using QuareVel.PatientManagement;
using QuareVel.UserInterface.Formatter;

namespace AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport
{
    /// <summary>
    /// Subreport that heads the detail report of one test with what all tests have in common:
    /// date, ear, result, examiner, duration, instrument and transducers, one caption/value row
    /// each. Rows without a value are left out.
    /// </summary>
    public class CommonTestInformationSubReport : XtraReport
    {
        /// <summary>
        /// The width of the table (1/100 inch), that of a portrait page's body.
        /// </summary>
        private const float TableWidth = 650F;

        /// <summary>
        /// The height of one row (1/100 inch); rows grow with their text.
        /// </summary>
        private const float RowHeight = 18F;

        private DetailBand CommonTestInformation;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRTable xrCommonTestInformationTable;

        public CommonTestInformationSubReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the subreport of <paramref name="audiologyTestInformation"/> and its
        /// <paramref name="testDetailInformation"/>; either may be null, the other fills the rows.
        /// </summary>
        public static XtraReport CreateCommonTestInformationSubReport(AudiologyTestInformation audiologyTestInformation, ITestInformation testDetailInformation)
        {
            var report = new CommonTestInformationSubReport();
            report.Fill(audiologyTestInformation, testDetailInformation);
            return report;
        }

        private void Fill(AudiologyTestInformation audiologyTestInformation, ITestInformation testDetail)
        {
            // The detail's time stamp wins; without it the test information's date is used, and
            // with neither the date is null and its row is dropped.
            DateTime? testDate = testDetail != null && testDetail.TestTimeStamp.HasValue ? testDetail.TestTimeStamp : audiologyTestInformation?.TestDate;
            // The "g" format is the current culture's short date with short time.
            AddRow(Resources.CommonTestInformation_Date, testDate.HasValue ? testDate.Value.ToString("g", CultureInfo.CurrentCulture) : null);

            // Without a detail, only the date and examiner rows can appear.
            if (testDetail == null)
            {
                AddRow(Resources.CommonTestInformation_Examiner, audiologyTestInformation?.Examiner);
                return;
            }

            AddRow(Resources.CommonTestInformation_Ear, EnumFormatter.Format<DeviceEarCode>(testDetail.Ear));
            AddRow(Resources.CommonTestInformation_Result, TestHelper.GetTestResultString(testDetail.TestResult));
            // A present test information supplies the examiner even when its examiner is empty;
            // that row is then dropped rather than falling back to the user name.
            AddRow(Resources.CommonTestInformation_Examiner, audiologyTestInformation != null ? audiologyTestInformation.Examiner : testDetail.UserName);

            // The duration is stored in milliseconds: 125000 prints as 2 min 5 s.
            if (testDetail.Duration.HasValue)
            {
                AddRow(Resources.CommonTestInformation_Duration, string.Format(CultureInfo.CurrentCulture, Resources.CommonTestInformation_DurationFormat,
                    testDetail.Duration.Value / 1000 / 60, testDetail.Duration.Value / 1000 % 60));
            }

            if (testDetail.InstrumentSerialNumber.HasValue)
            {
                AddRow(Resources.CommonTestInformation_Instrument, string.Format(CultureInfo.CurrentCulture, Resources.CommonTestInformation_InstrumentFormat,
                    testDetail.InstrumentSerialNumber, testDetail.FirmwareVersion));
            }

            // Each transducer as "<type> <serial number>", the type where the type list has one.
            var serials = testDetail.TransducerSerialNumberList;
            // Example: serials 123 and 456 with a type list of one entry give "<name of that type>
            // 123, 456"; a null type list leaves bare serial numbers, and no serials add no row.
            if (serials != null && serials.Length > 0)
            {
                var types = testDetail.TransducerTypeList;
                AddRow(Resources.CommonTestInformation_Transducers, string.Join(", ", serials.Select((serial, i) =>
                    (types != null && i < types.Length ? TransducerTypeHelper.GetProbeTypeName(types[i]) + " " : string.Empty) +
                    serial.ToString(CultureInfo.CurrentCulture))));
            }
        }

        /// <summary>
        /// Null or empty values add no row. The bold caption cell takes a quarter of the table
        /// width (162.5); the value cell takes the other three quarters (487.5) and may grow across
        /// lines.
        /// </summary>
        private void AddRow(string caption, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            var row = new XRTableRow { HeightF = RowHeight };
            row.Cells.AddRange(new[]
            {
                new XRTableCell { Text = caption, WidthF = TableWidth / 4, Font = new Font("Arial", 8.25F, FontStyle.Bold) },
                new XRTableCell { Text = value, WidthF = TableWidth * 3 / 4, CanGrow = true, Multiline = true }
            });
            xrCommonTestInformationTable.Rows.Add(row);
            // Three rows set the table to 3 × 18 = 54 and the band to 59, keeping the 5 units the
            // band has below the table.
            xrCommonTestInformationTable.HeightF = xrCommonTestInformationTable.Rows.Count * RowHeight;
            CommonTestInformation.HeightF = xrCommonTestInformationTable.HeightF + 5F;
        }

        /// <summary>
        /// The table starts at zero height and the band at 5, and both grow in AddRow. Page margins
        /// and margin bands are zero.
        /// </summary>
        private void InitializeComponent()
        {
            CommonTestInformation = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            xrCommonTestInformationTable = new XRTable();
            ((ISupportInitialize)xrCommonTestInformationTable).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // CommonTestInformation
            // 
            CommonTestInformation.Controls.AddRange(new XRControl[] {xrCommonTestInformationTable});
            CommonTestInformation.HeightF = 5F;
            CommonTestInformation.Name = "CommonTestInformation";
            CommonTestInformation.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrCommonTestInformationTable
            // 
            xrCommonTestInformationTable.LocationF = new PointF(0F, 0F);
            xrCommonTestInformationTable.SizeF = new SizeF(TableWidth, 0F);
            xrCommonTestInformationTable.Name = "xrCommonTestInformationTable";
            xrCommonTestInformationTable.Padding = new PaddingInfo(4, 0, 2, 0, 100F);
            xrCommonTestInformationTable.Font = new Font("Arial", 8.25F);
            // 
            // TopMargin
            // 
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            // 
            // CommonTestInformationSubReport
            // 
            Bands.AddRange(new Band[] {CommonTestInformation, TopMargin, BottomMargin});
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            Version = "13.2";
            ((ISupportInitialize)xrCommonTestInformationTable).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
