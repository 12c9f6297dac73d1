using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;

using QuareVel.AudiologyTest;
using QuareVel.Login;
using QuareVel.Reporting;
using QuareVel.UserInterface;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// The patient management model of the patient commands (namespace Command): cut and paste,
    /// delete, comments, search and print, carried out on the patient browser's view model, as its
    /// own buttons do.
    /// </summary>
    public class PatientManager
    {
        #region Fields

        private readonly PatientViewModel _viewModel;

        private readonly IPrintService _printService;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientManager"/> class.
        /// </summary>
        /// <param name="viewModel">The patient browser's view model.</param>
        /// <param name="printService">The print service of the reports.</param>
        public PatientManager(PatientViewModel viewModel, IPrintService printService)
        {
            Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");
            Contract.Requires<ArgumentNullException>(printService != null, "printService != null");

            this._viewModel = viewModel;
            this._printService = printService;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the tests cut last, which a paste assigns to another patient.
        /// </summary>
        public IEnumerable<AudiologyTestInformation> TestToCopy { get; set; }

        /// <summary>
        /// Gets the first of the selected tests; <c>null</c> when none is selected.
        /// </summary>
        public AudiologyTestInformation SelectedAudiologyTest
        {
            get { return this._viewModel.SelectedAudiologyTestInformation?.FirstOrDefault(); }
        }

        /// <summary>
        /// Gets or sets the period filter of the patient list; setting it reloads the list.
        /// </summary>
        public CreationTimeStampFilterType CreationTimeStampFilterType
        {
            get { return this._viewModel.DefaultPeriodSelection; }
            set { this._viewModel.ChangeDateOfBirthFilterCommand.Execute(value); }
        }

        #endregion

        #region Patients and tests

        /// <summary>
        /// Lists the patients that <paramref name="searchText"/> finds.
        /// </summary>
        public void SearchPatients(string searchText)
        {
            this._viewModel.ChangeFilterPatientCommand.Execute(searchText);
        }

        /// <summary>
        /// Lists all patients of the period filter again.
        /// </summary>
        public void ResetFilter()
        {
            this._viewModel.ChangeFilterPatientCommand.Execute(string.Empty);
        }

        /// <summary>
        /// Deletes the tests (after the user's confirmation).
        /// </summary>
        public void DeleteTest(IEnumerable<AudiologyTestInformation> tests)
        {
            this._viewModel.ChangeSelectedTestCommand.Execute(tests == null ? null : new ObservableCollection<AudiologyTestInformation>(tests));
            this._viewModel.DeleteTestCommand.Execute(null);
        }

        /// <summary>
        /// Moves the tests to <paramref name="patient"/> (after the user's confirmation).
        /// </summary>
        public void AssignCopiedTestToNewPatient(Patient patient, IEnumerable<AudiologyTestInformation> tests)
        {
            this._viewModel.ChangeSelectedTestCommand.Execute(tests == null ? null : new ObservableCollection<AudiologyTestInformation>(tests));
            this._viewModel.CutTestCommand.Execute(null);
            this._viewModel.ChangeFocusedPatientCommand.Execute(patient);
            this._viewModel.PasteTestCommand.Execute(null);
        }

        #endregion

        #region Comments

        /// <summary>
        /// Adds the free-text comment to the patient in the editor.
        /// </summary>
        public void AddComment(FreeTextComment comment)
        {
            if (comment.Id == Guid.Empty)
            {
                comment.Id = Guid.NewGuid();
                comment.ReferenceId = this._viewModel.PatientToAddOrEdit.Id;
                comment.UserAccountId = LoginManager.Instance.LoggedInUserData?.Id;
                comment.CreationDate = comment.Created = comment.Modified = DateTime.Now;
            }

            this._viewModel.AddFreeTextComment(comment);
        }

        /// <summary>
        /// Deletes the free-text comment from the patient in the editor.
        /// </summary>
        public void DeleteComment(FreeTextComment comment)
        {
            this._viewModel.DeleteFreeTextComment(comment);
        }

        /// <summary>
        /// Adds the predefined comment to the patient in the editor.
        /// </summary>
        public void AddPredefinedComment(PredefinedComment comment)
        {
            this._viewModel.AddCommentToPatientCommand.Execute((Guid?)comment.Id);
        }

        /// <summary>
        /// Deletes the predefined comment from the patient in the editor.
        /// </summary>
        public void DeletePredefinedComment(PredefinedComment comment)
        {
            var association = this._viewModel.PatientToAddOrEdit.PredefinedCommentAssociations?.FirstOrDefault(a => a.PredefinedCommentId == comment.Id);
            if (association != null)
            {
                this._viewModel.DeletePredefinedCommentAssociation(association);
            }
        }

        #endregion

        #region Print

        /// <summary>
        /// Shows the report of <paramref name="patient"/> in the print preview.
        /// </summary>
        public void Print(Type reportType, Patient patient, params PrintParameter[] printParameters)
        {
            this._printService.DataSource = patient;
            try
            {
                this.Print(reportType, printParameters);
            }
            finally
            {
                this._printService.DataSource = null;
            }
        }

        /// <summary>
        /// Shows the report in the print preview.
        /// </summary>
        public void Print(Type reportType, params PrintParameter[] printParameters)
        {
            var parameters = new PrintParameterDictionary();
            foreach (var printParameter in printParameters)
            {
                parameters.Add(printParameter);
            }

            this._printService.PrintParameters = parameters;
            this._printService.ShowPreviewDialog(reportType);
        }

        /// <summary>
        /// Shows the report of the tests in the print preview.
        /// </summary>
        public void PrintMultipleTests(Type reportType, ReportFormat reportFormat, IEnumerable<AudiologyTestInformation> tests)
        {
            var parameters = PatientViewModel.GetReportPrintParameter(tests, ReportCategory.MasterSelectedDetails, this._viewModel.Context);
            parameters.Add(new PrintParameter { Name = "ReportFormat", Value = reportFormat });
            this._printService.PrintParameters = parameters;
            this._printService.ShowPreviewDialog(reportType);
        }

        #endregion
    }
}
