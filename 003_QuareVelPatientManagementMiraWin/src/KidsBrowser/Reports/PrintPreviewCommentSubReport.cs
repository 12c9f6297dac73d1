/*
 * Prints a comment section: either the text of the PrintPreviewComment print parameter, or, when
 * that text is empty, two dotted blank lines for a handwritten comment. The static
 * CreateGroupHeaderBand wraps a new instance in an XRSubreport inside a detail report band, so a
 * parent report can embed it at a chosen level. At print time, OnBeforePrint binds the comment
 * label and chooses which labels are visible.
 */
#region Using Directives

using System;
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.Reports;

#endregion

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports
{
    /// <summary>
    /// Defines the comment sub report. It prints the entered comment or, if there is none, empty lines for a handwritten comment.
    /// </summary>
    public class PrintPreviewCommentSubReport : ReportBase
    {
        #region Fields

        private IContainer components;
        /// <summary>
        /// Repeated on every page and kept together, as set in InitializeComponent; it holds no
        /// controls.
        /// </summary>
        private GroupHeaderBand GroupHeader1;
        /// <summary>
        /// Multiline, shrinkable label bound to the comment text; it is shown only when a comment
        /// exists.
        /// </summary>
        private XRLabel xrCommentPreviewLine;
        /// <summary>
        /// This label and the one below have a dotted bottom border and serve as blank lines for
        /// writing by hand.
        /// </summary>
        private XRLabel xrCommentLine2;
        private XRLabel xrCommentLine1;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PrintPreviewCommentSubReport()
        {
            InitializeComponent();

            BeforePrint += OnBeforePrint;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called before being printed.
        /// </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e"> A <see cref="System.Drawing.Printing.PrintEventArgs"/> that contains the event data. </param>
        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var commentParameter = GetPrintParameter("PrintPreviewComment");
            // A binding is added each time BeforePrint fires, taking the label text from the
            // parameter's Value property.
            xrCommentPreviewLine.DataBindings.Add(new XRBinding("Text", commentParameter, "Value"));

            // The null-conditional covers a missing parameter: no parameter, or a null, empty or
            // non-string Value, shows the blank lines. A Value of "Follow-up needed" instead hides
            // the dotted lines and shows the text.
            if (!string.IsNullOrEmpty(commentParameter?.Value as string))
            {
                xrCommentLine1.Visible = false;
                xrCommentLine2.Visible = false;
                xrCommentPreviewLine.Visible = true;
            }
            else
            {
                xrCommentLine1.Visible = true;
                xrCommentLine2.Visible = true;
                xrCommentPreviewLine.Visible = false;
            }
        }

        #endregion

        #region Public methods


        /// <summary>
        /// Creates the group header band.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="printParameters">The print parameters.</param>
        /// <returns></returns>
        public static DetailReportBand CreateGroupHeaderBand(int level, PrintParameterDictionary printParameters = null)
        {
            // Level sets where this band sits among the parent's detail report bands; the new sub
            // report gets the given print parameters, which may be null.
            var detailBand = new DetailReportBand {Level = level};

            // Create a new sub report
            var subreport = new PrintPreviewCommentSubReport {PrintParameters = printParameters};

            // Create a new XrSubreport
            var xrSubreport = new XRSubreport { 
                ReportSource = subreport
            };

            // Create a new detail band
            var heightBand = new DetailBand {HeightF = 10.0F};
            heightBand.Controls.Add(xrSubreport);
            detailBand.Controls.Add(heightBand);

            // The returned band is not attached to any report here; the caller adds it to a parent
            // report's bands.
            return detailBand;
        }

        #endregion  // Public methods

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose and only if one
            // exists; the base disposal always follows.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the bands and labels of the report.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PrintPreviewCommentSubReport));
            GroupHeader1 = new GroupHeaderBand();
            xrCommentPreviewLine = new XRLabel();
            xrCommentLine2 = new XRLabel();
            xrCommentLine1 = new XRLabel();
            ((ISupportInitialize)this).BeginInit();

            // DetailBand
            DetailBand.Controls.AddRange(new XRControl[] {xrCommentLine2, xrCommentLine1, xrCommentPreviewLine});
            resources.ApplyResources(DetailBand, "DetailBand");
            resources.ApplyResources(TopMargin, "TopMargin");
            resources.ApplyResources(BottomMargin, "BottomMargin");

            // GroupHeader1
            resources.ApplyResources(GroupHeader1, "GroupHeader1");
            GroupHeader1.KeepTogether = true;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.RepeatEveryPage = true;

            // xrCommentPreviewLine
            xrCommentPreviewLine.CanShrink = true;
            resources.ApplyResources(xrCommentPreviewLine, "xrCommentPreviewLine");
            xrCommentPreviewLine.Multiline = true;
            xrCommentPreviewLine.Name = "xrCommentPreviewLine";
            xrCommentPreviewLine.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrCommentPreviewLine.StylePriority.UseFont = false;
            xrCommentPreviewLine.StylePriority.UseTextAlignment = false;

            // xrCommentLine2
            xrCommentLine2.BorderDashStyle = BorderDashStyle.Dot;
            xrCommentLine2.Borders = BorderSide.Bottom;
            resources.ApplyResources(xrCommentLine2, "xrCommentLine2");
            xrCommentLine2.Name = "xrCommentLine2";
            xrCommentLine2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrCommentLine2.StylePriority.UseBorderDashStyle = false;
            xrCommentLine2.StylePriority.UseBorders = false;
            xrCommentLine2.StylePriority.UseFont = false;

            // xrCommentLine1
            xrCommentLine1.BorderDashStyle = BorderDashStyle.Dot;
            xrCommentLine1.Borders = BorderSide.Bottom;
            resources.ApplyResources(xrCommentLine1, "xrCommentLine1");
            xrCommentLine1.Name = "xrCommentLine1";
            xrCommentLine1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrCommentLine1.StylePriority.UseBorderDashStyle = false;
            xrCommentLine1.StylePriority.UseBorders = false;
            xrCommentLine1.StylePriority.UseFont = false;

            // PrintPreviewCommentSubReport
            Bands.AddRange(new Band[] {DetailBand, TopMargin, BottomMargin, GroupHeader1});
            resources.ApplyResources(this, "$this");
            Version = "13.2";
            Controls.SetChildIndex(GroupHeader1, 0);
            Controls.SetChildIndex(BottomMargin, 0);
            Controls.SetChildIndex(TopMargin, 0);
            Controls.SetChildIndex(DetailBand, 0);
            ((ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
