/*
 * Builds a patient header subreport with a logo, hospital address, patient demographics, a
 * caregiver address block and comment lines. The constructor registers Patient-to-label bindings
 * in a binding helper. OnBeforePrint then reads print parameters on each print: the patient, a
 * flag that hides demographics, and an optional preview comment. Anonymous or hidden patients get
 * dashed blank fields instead of bound data; otherwise the patient is wrapped in a BindingSource
 * and applied through the helper. The side-by-side footer band is dropped at print time unless
 * ShowSideBySideHeader is true.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.WindowsForms.Reports;
using QuareVel.PatientManagement;
using BindingSource = System.Windows.Forms.BindingSource;
using QuareVel.UserInterface;
using QuareVel.AudiologyTest;

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubPatientReports
{
    public partial class PatientReportHeader : ReportBase
    {
        #region Data
        private readonly XrBindingHelper<Patient> _patientBindingHelper;
        /// <summary>
        /// Substring looked for in the patient's first forename; a match makes OnBeforePrint treat
        /// the patient like an anonymous one.
        /// </summary>
        private readonly string sessionPatient = "session";
        #endregion

        #region Properties
        /// <summary>
        /// Set to false in the constructor, so callers must set it to true before printing.
        /// OnBeforePrint removes GroupFooter1 when it is false and never adds the band back.
        /// </summary>
        public bool ShowSideBySideHeader { get; set; }
        #endregion
        
        #region Lifetime
        public PatientReportHeader()
        {
            InitializeComponent();

            this.ApplyPreConfiguredPaperFormat();
            ReportHelper.ApplyPreConfiguredCompanyLogo(logoPictureBox);
            // On each print of the logo, the picture box is aligned and the hospital address is
            // moved right-aligned below it, so the address tracks the logo's position.
            logoPictureBox.BeforePrint += (o, args) =>
            {
                var pictureBox = o as XRPictureBox;
                if (pictureBox != null)
                {
                    ReportHelper.AlignPictureBox(pictureBox);
                    xrHospitalAddress.AlignRightBelowControl(pictureBox);
                }
            };
            ReportHelper.ApplyHospitalAddress(xrHospitalAddress);

            _patientBindingHelper = new XrBindingHelper<Patient>();
            _patientBindingHelper.AddText(xrLabelPatientPatientRecordNumber, p => p.PatientRecordNumber);
            _patientBindingHelper.AddText(xrLabelPatientContactFullName, p => p.ContactOfPatient.FullName);
            _patientBindingHelper.AddText(xrLabelPatientContactDateOfBirth, p => p.ContactOfPatient.DateOfBirth, "{0:d}");
            _patientBindingHelper.AddText(xrLabelPatientContactGender, p => p.ContactOfPatient.GenderAsString);
            // The caregiver name, address and city labels each get up to three candidate bindings:
            // patient contact, mother and caregiver. Each one is guarded by an availability
            // predicate. The mother and caregiver name bindings also require that no patient
            // address is available, so no other person's name appears above the patient's own
            // address.
            _patientBindingHelper.AddText(xrReportHeaderCaregiverContactPrimaryAddress1, p => p.ContactOfPatient.PrimaryContactAddress.Address1, null, PatientHelper.IsPatientAddressAvailable);
            _patientBindingHelper.AddText(xrReportHeaderCaregiverContactPrimaryAddressCity, p => p.ContactOfPatient.PrimaryContactAddress.ZipCity, null, PatientHelper.IsPatientAddressAvailable);
            _patientBindingHelper.AddText(xrReportHeaderCaregiverName, p => p.ContactOfMother.FullName,null,patient => PatientHelper.IsMotherAddressAvailable(patient) && !PatientHelper.IsPatientAddressAvailable(patient));
            _patientBindingHelper.AddText(xrReportHeaderCaregiverContactPrimaryAddress1, p => p.ContactOfMother.PrimaryContactAddress.Address1, null, PatientHelper.IsMotherAddressAvailable);
            _patientBindingHelper.AddText(xrReportHeaderCaregiverContactPrimaryAddressCity, p => p.ContactOfMother.PrimaryContactAddress.ZipCity, null, PatientHelper.IsMotherAddressAvailable);
            _patientBindingHelper.AddText(xrReportHeaderCaregiverName, p => p.ContactOfCaregiver.FullName, null, patient => PatientHelper.IsCaregiverAddressAvailable(patient) && !PatientHelper.IsPatientAddressAvailable(patient));
            _patientBindingHelper.AddText(xrReportHeaderCaregiverContactPrimaryAddress1, p => p.ContactOfCaregiver.PrimaryContactAddress.Address1, null, PatientHelper.IsCaregiverAddressAvailable);
            _patientBindingHelper.AddText(xrReportHeaderCaregiverContactPrimaryAddressCity, p => p.ContactOfCaregiver.PrimaryContactAddress.ZipCity, null, PatientHelper.IsCaregiverAddressAvailable);

            // Together with the labels' SuppressAndShrink setting, this lets the header collapse
            // lines whose bound value is null.
            CanShrink = true;
            ShowSideBySideHeader = false;
            this.BeforePrint += OnBeforePrint;
        }
        #endregion

        #region Methods
        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // The removal is one-way. If the property is later set to true on the same instance,
            // the footer will not reappear.
            if (!ShowSideBySideHeader && Bands.Contains(GroupFooter1))
            {
                Bands.Remove(GroupFooter1);
            }

            Patient patient = this.GetPrintParameterValue<Patient>(Signatures.PrintParameterPatient);

            bool hidePatientDemographics = false;
            var hidePatientParameter = this.GetPrintParameter(Signatures.PrintParameterHidePatientDemographics);
            // Demographics are hidden only when the parameter holds a bool. A missing parameter or
            // a value of another type leaves the flag false.
            if (hidePatientParameter?.Value is bool)
            {
                hidePatientDemographics = (bool) hidePatientParameter.Value;
            }

            // Anonymous patient?
            if (patient.Id == Signatures.PatientAnonymous || patient.Id == WellKnownPatientIds.Anonymous || 
                (!string.IsNullOrEmpty(patient.ContactOfPatient?.Forename1) && patient.ContactOfPatient.Forename1.Contains(sessionPatient))
                || hidePatientDemographics)
            {
                // Show empty dashed lines instead of patient demographics
                xrLabelPatientPatientRecordNumber.Borders = BorderSide.Bottom;
                xrLabelPatientPatientRecordNumber.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
                xrLabelPatientContactFullName.Borders = BorderSide.Bottom;
                xrLabelPatientContactFullName.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
                xrLabelPatientContactDateOfBirth.Borders = BorderSide.Bottom;
                xrLabelPatientContactDateOfBirth.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
                xrLabelPatientContactGender.Borders = BorderSide.Bottom;
                xrLabelPatientContactGender.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            }
            else
            {
                // The helper's bindings are applied only in this branch, so anonymous or hidden
                // patients never have their data bound to the labels.
                var patientSource = new BindingSource {DataSource = patient};
                _patientBindingHelper.ApplyDataSource(patientSource);
            }

            
            var printPreviewComment = this.GetPrintParameter("PrintPreviewComment");
            // Any earlier Text binding is removed before a new one is added, so printing the
            // report again does not stack bindings on the label.
            var existingPreviewBinding = xrCommentPreviewLine.DataBindings["Text"];
            if (existingPreviewBinding != null)
            {
                xrCommentPreviewLine.DataBindings.Remove(existingPreviewBinding);
            }
            xrCommentPreviewLine.DataBindings.Add(new XRBinding("Text", printPreviewComment, "Value"));
            // A non-empty comment shows the multiline preview label in place of the two dashed
            // comment lines. A null, empty or non-string value shows the dashed lines instead.
            if (!string.IsNullOrEmpty(printPreviewComment?.Value as string))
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
    }
}
