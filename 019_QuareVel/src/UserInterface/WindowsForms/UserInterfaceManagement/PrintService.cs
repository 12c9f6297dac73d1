#region Using directives

using System;
using System.Globalization;
using System.IO;
using DevExpress.XtraReports.UI;
using QuareVel.Exception;
using QuareVel.Reporting;
using QuareVel.Singleton;
using QuareVel.UserInterface.WindowsForms.Reports;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceManagement
{
    /// <summary>
    /// Prints the reports of the program: creates a report of the type asked for with the data
    /// and print parameters set here, and previews it, prints it on the default printer, or saves
    /// it as a PDF file into the spool folder.
    /// </summary>
    public class PrintService : IPrintService
    {
        #region Constructor

        /// <summary>
        /// Only <see cref="Singleton{T}"/> creates the instance.
        /// </summary>
        private PrintService()
        {
            this.PrintParameters = new PrintParameterDictionary();
        }

        #endregion

        #region Singleton Instance Accessor

        /// <summary>
        /// Gets the one instance.
        /// </summary>
        public static PrintService Instance
        {
            get { return Singleton<PrintService>.Instance; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the data of the next report.
        /// </summary>
        public object DataSource { get; set; }

        /// <summary>
        /// Gets or sets the folder that saved reports go to (the temporary folder when unset).
        /// </summary>
        public string SpoolDirectory { get; set; }

        /// <summary>
        /// Gets or sets the print parameters of the next report.
        /// </summary>
        public PrintParameterDictionary PrintParameters { get; set; }

        #endregion

        #region IPrintService

        /// <summary>
        /// Shows a report in the print preview and waits until it is closed.
        /// </summary>
        /// <param name="reportType">The type of the report.</param>
        public void ShowPreviewDialog(Type reportType)
        {
            using (var report = this.CreateReport(reportType))
            {
                report.ShowPreviewDialog();
            }
        }

        /// <summary>
        /// Prints a report on the default printer.
        /// </summary>
        /// <param name="reportType">The type of the report.</param>
        public void PrintToDefaultPrinter(Type reportType)
        {
            using (var report = this.CreateReport(reportType))
            {
                report.Print();
            }
        }

        /// <summary>
        /// Saves the report that the print parameter "ReportType" selects as a PDF file into the
        /// spool folder, named by the print parameter "FileName" (else by the report and the time).
        /// </summary>
        /// <returns>The path of the file.</returns>
        public string Save()
        {
            var reportSelector = this.PrintParameters == null ? null : this.PrintParameters.Get<ReportSelector>(Signatures.PrintParameterReportType);
            if (reportSelector == null || reportSelector.ReportType == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>("No report is selected by the print parameter " + Signatures.PrintParameterReportType + ".");
            }

            var folder = string.IsNullOrEmpty(this.SpoolDirectory) ? Path.GetTempPath() : this.SpoolDirectory;
            Directory.CreateDirectory(folder);
            var fileName = this.PrintParameters.Get<string>(Signatures.PrintParameterFileName);
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = string.Format(CultureInfo.InvariantCulture, "{0}_{1:yyyyMMdd_HHmmss_fff}", reportSelector.ReportType.Name, DateTime.Now);
            }

            if (string.IsNullOrEmpty(Path.GetExtension(fileName)))
            {
                fileName += ".pdf";
            }

            var path = Path.Combine(folder, fileName);
            using (var report = this.CreateReport(reportSelector.ReportType))
            {
                report.ExportToPdf(path);
            }

            return path;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a report of <paramref name="reportType"/> with the data and print parameters set.
        /// </summary>
        private XtraReport CreateReport(Type reportType)
        {
            var report = reportType == null ? null : Activator.CreateInstance(reportType) as XtraReport;
            if (report == null)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentException>(string.Format(CultureInfo.InvariantCulture, "{0} is no report.", reportType));
            }

            var reportBase = report as ReportBase;
            if (reportBase != null)
            {
                reportBase.AddPrintParameter(this.PrintParameters);
            }

            if (this.DataSource != null)
            {
                report.DataSource = this.DataSource;
            }

            return report;
        }

        #endregion
    }
}
