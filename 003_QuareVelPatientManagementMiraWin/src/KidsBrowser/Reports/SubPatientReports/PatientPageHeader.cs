using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTest;
using QuareVel.UserInterface;

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubPatientReports
{
    using QuareVel.UserInterface.WindowsForms.Reports;

    /// <summary>
    /// SubReport that is designed to display patient details in the page header of a larger report.
    /// </summary>
    /// <remarks>
    /// The designed report should use data bindings based on <see cref="Patient"/>.
    /// </remarks>
    public partial class PatientPageHeader : ReportBase
    {
        #region Fields

        /// <summary>
        /// Used for xr label binding of the patient object.
        /// </summary>
        private readonly XrBindingHelper<Patient> _patientBindingHelper;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public PatientPageHeader()
            : base()
        {
            InitializeComponent();

            ReportHelper.ApplyPreConfiguredPaperFormat(this);
            ReportHelper.ApplyPreConfiguredCompanyLogo(logoPictureBox);
            // The logo is aligned at print time, after the report layout is known.
            logoPictureBox.BeforePrint += (o, args) =>
                {
                    XRPictureBox pictureBox = o as XRPictureBox;
                    if (pictureBox != null)
                    {
                        ReportHelper.AlignPictureBox(pictureBox);
                    }
                };

            _patientBindingHelper = new XrBindingHelper<Patient>();
            // Only the record number and the contact's full name are bound here. The other patient
            // labels get no data from this helper.
            _patientBindingHelper.AddText(xrLabelPatientPatientRecordNumber, (p => p.PatientRecordNumber));
            _patientBindingHelper.AddText(xrLabelPatientContactFullName, (p => p.ContactOfPatient.FullName));

            CanShrink = true;

            // The side-by-side test footer is hidden unless a caller sets this to true before
            // printing.
            ShowSideBySideHeader = false;

            // Event Registration
            BeforePrint += OnBeforePrint;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the side by side header of the test history patient grid should be visible on the
        /// report.
        /// </summary>
        public bool ShowSideBySideHeader { get; set; }

        #endregion

        #region Event Implementation

        private readonly string sessionPatient = "session";

        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Hide Group Header for side by side tests if show is disabled
            if (!ShowSideBySideHeader && Bands.Contains(this.GroupFooter1))
            {
                Bands.Remove(this.GroupFooter1);
            }

            // Check whether patient details should be hidden (for e.g. allow multiple details report to be printed without personal details)
            PrintParameter hidePatientDemographics = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics);
            // Patient details are shown unless the parameter exists and holds the boolean true.
            bool hidePatient = false;
            if (hidePatientDemographics?.Value is bool)
            {
                hidePatient = (bool)hidePatientDemographics.Value;
            }

            // Check if patient is anonymous and set-up print header with empty fields

            // Use test box as an input area.
            var patientParameter = GetPrintParameterValue<Patient>(Signatures.PrintParameterPatient);
            // The header is left blank for the anonymous patient ids, for a first forename
            // containing "session" (case-sensitive), or when demographics are hidden.
            if (patientParameter.Id == Signatures.PatientAnonymous ||
                patientParameter.Id == WellKnownPatientIds.Anonymous || 
                (!string.IsNullOrEmpty(patientParameter.ContactOfPatient?.Forename1) && patientParameter.ContactOfPatient.Forename1.Contains(sessionPatient)) || 
                hidePatient) 
            {
                // Dashed bottom borders turn the empty labels into lines to fill in by hand. The
                // early return skips data binding, so no patient data is printed.
                xrLabelPatientPatientRecordNumber.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                xrLabelPatientPatientRecordNumber.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
                xrLabelPatientContactFullName.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                xrLabelPatientContactFullName.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
                return;
            }

            var patientBindingSource = new BindingSource
            {
                DataSource = patientParameter
            };

            // Binding happens only for identified patients, after the anonymous check has
            // returned.
            _patientBindingHelper.ApplyDataSource(patientBindingSource);
        }

        #endregion
    }
}
