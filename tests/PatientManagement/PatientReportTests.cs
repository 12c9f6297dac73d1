/*
 * Checks that every patient report prints a non-empty print preview for a patient whose audiogram,
 * tympanogram and ABR results came in by import, and that side-by-side sub reports stay inside
 * their column. The constructor starts the main program on a new database and logs in as
 * administrator, and Dispose resets the command manager again, so each test runs between the two.
 * The first test stores a patient, imports its results, opens the test browser in a shown form and
 * focuses the patient. It then runs each print command through PreviewPages and collects the page
 * counts by report name. The second test creates each plugin's side-by-side report type and walks
 * its control tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using ICommand = System.Windows.Input.ICommand;
using QuareVel.AbrQuick;
using QuareVel.AudiologyTest;
using QuareVel.Automaton.Command;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.Login;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser;
using QuareVel.Permission;
using QuareVel.Reporting;
using QuareVel.SystemConfiguration.Component;
using QuareVel.PersistenceLayer;
using QuareVel.PTA;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.Tests.TestTypes;
using QuareVel.Tests.Viewers;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.Tymp;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Services;
using QuareVel.UserInterface.WindowsForms.Docking.Services;
using QuareVel.UserInterface.WindowsForms.Reports;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserProfileManagement;
using Xunit;

namespace QuareVel.Tests.PatientManagement
{
    /// <summary>
    /// The patient reports (part 003) as the patient browser prints them, into the print preview,
    /// for a patient whose tests came in through the instrument's import.
    /// </summary>
    public class PatientReportTests : IDisposable
    {
        public PatientReportTests()
        {
            TestPluginTests.StartMainProgramOnNewDatabase();
            LoginManager.Instance.InitializeLoginVerifier(new UserLoginVerifier());
            PermissionManager.Instance.ConcretePermissionManager = new UserPermissionManager();
            LoginManager.Instance.AutoLogin(Signatures.AdministratorUserId);
            // Clears commands left registered by earlier tests before this test's browser adds its
            // own.
            CommandManager.Instance.Reset();
        }

        public void Dispose()
        {
            CommandManager.Instance.Reset();
            LoginManager.Instance.AutoLogin(Guid.Empty);
        }

        /// <summary>
        /// The pages of the print preview that <paramref name="print"/> shows.
        /// </summary>
        private static int PreviewPages(ICommand print)
        {
            // A disabled command fails here instead of being reported as a report with zero pages.
            Assert.True(print.CanExecute(null));
            // The count is whatever ViewerTests.PreviewPages finds in the preview opened while the
            // command executes.
            return Viewers.ViewerTests.PreviewPages(() => print.Execute(null));
        }

        [Fact]
        public void PrintsTheOverviewDetailSideBySideImmittanceAudiogramAndInterAuralReportsOfAPatientsTests()
        {
            // The patient is saved in its own unit of work first, so it is in the database when
            // the imported results refer to its id.
            var patient = PatientFactory.CreatePatient(Guid.NewGuid(), "Anna", "Muster");
            using (var context = new UnitOfWork())
            {
                context.Register(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create));
                new Repository<IApplicationModelContext, Patient>(context, c => c.Patients).Add(patient);
                context.Save();
            }

            var resultSet = new DataExchangeResultSet();
            // Each audiogram has a threshold at each of these four frequencies.
            var frequencies = new[] { 500, 1000, 2000, 4000 };
            foreach (var ear in new[] { DeviceEarCode.RightEar, DeviceEarCode.LeftEar })
            {
                // Every threshold is tagged as air conduction for the ear being built.
                var side = ear == DeviceEarCode.RightEar ? AudiogramThresholdResult.AirConductRight : AudiogramThresholdResult.AirConductLeft;
                // Two audiogram visits per ear, a month apart: visit 0 gives thresholds of 20+10*0
                // = 20 and visit 1 gives 30.
                for (var visit = 0; visit < 2; visit++)
                {
                    resultSet.AddResults(new[] { new PtaTestInformation { Id = Guid.NewGuid(), PatientId = patient.Id, Ear = (int)ear, TestTypeCode = (int)RecordIdentifiers.PtaRecord, TestTimeStamp = new DateTime(2024, 3 + visit, 5), AudiogramFrequencyList = frequencies, AudiogramThresholdList = frequencies.Select(f => 20 + 10 * visit).ToArray(), AudiogramThresholdResultList = frequencies.Select(f => (int)side).ToArray() } });
                }

                resultSet.AddResults(new[] { new TympTestInformation { Id = Guid.NewGuid(), PatientId = patient.Id, Ear = (int)ear, TestTimeStamp = new DateTime(2024, 5, 5), TracedaPaList = new[] { -200, 0, 200 }, TraceReList = new[] { 100, 120, 100 }, TraceImList = new[] { 10, 20, 10 } } });
                // An ABR result with one trace of 100 zero samples and one stimulus level.
                resultSet.AddResults(new[] { new AbrQuickTestInformation { Id = Guid.NewGuid(), PatientId = patient.Id, Ear = (int)ear, TestTypeCode = (int)RecordIdentifiers.AbrRecord, NumberOfTraces = 1, PlotStart = 0, StimulusLevel = new byte[] { 60 }, AbrTrace1 = new sbyte[100], TestTimeStamp = new DateTime(2024, 5, 6) } });
            }

            // Per ear: 2 audiograms, 1 tympanogram and 1 ABR, so 8 results for the patient, which
            // line up with the count checked after focusing.
            TestPluginTests.Import(resultSet);

            // Each context gets its own unit-of-work factory, built the same way as the one that
            // saved the patient.
            var viewModel = new PatientViewModel(new NavigationService(), new DialogService(), PrintService.Instance,
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create),
                DockLayoutProviderService.Create(), CommandManager.Instance);
            using (var browser = new KidsTestBrowser(viewModel, new DockLayoutService()))
            using (var form = new Form { Controls = { browser } })
            {
                // The form is shown before the browser is started and a patient is focused.
                form.Show();
                browser.Start();
                // Focusing the patient fills PatientTests from the imported results.
                viewModel.ChangeFocusedPatientCommand.Execute(viewModel.Patients.Single(p => p.Id == patient.Id));
                Assert.Equal(8, viewModel.PatientTests.Count());

                // Keeping the counts by name lets a failure report which reports printed nothing,
                // not just that one did.
                var pages = new Dictionary<string, int>
                {
                    { "overview", PreviewPages(viewModel.PrintBasicPatientTestOverviewReportCommand) },
                    { "audiogram per ear", PreviewPages(viewModel.PrintAudiogramReportCommand) },
                    { "audiogram combined", PreviewPages(viewModel.PrintCombinedAudiogramReportCommand) },
                    { "immittance", PreviewPages(viewModel.PrintImmittanceReportCommand) },
                    { "ABR inter-aural", PreviewPages(viewModel.PrintAbrInterAuralReportCommand) },
                };
                // The tests but the audiograms selected in the browser's test grid.
                var testGridView = (GridView)ViewerTests.Descendants(browser).OfType<GridControl>().Single(g => g.Name == "testGrid").MainView;
                // Selects every row that is not an audiogram: of the 8 tests, the tympanogram and
                // ABR of each ear, 4 rows.
                foreach (var row in Enumerable.Range(0, testGridView.RowCount).Where(r => ((AudiologyTestInformation)testGridView.GetRow(r)).TestTypeSignature != Signatures.TestPta))
                {
                    testGridView.SelectRow(row);
                }

                // These two commands print only the selected tests, so they run after the
                // selection above.
                pages.Add("detail", PreviewPages(viewModel.PrintDetailReportSelectedTestsCommand));
                pages.Add("side by side", PreviewPages(viewModel.PrintSideBySideReportSelectedTestsCommand));

                // Comparing with an empty array puts the names of the empty reports into the
                // failure message.
                Assert.Equal(new string[0], pages.Where(p => p.Value == 0).Select(p => p.Key).ToArray());
            }

            // Each patient report is listed under its own name.
            var names = new QuareVel.PatientManagement.Mira.WindowsForms.PatientManagementComponent().ReportSelectors.Select(s => s.ReportName).ToList();
            // Distinct keeps first occurrences in order, so the lists are equal only when no
            // report name repeats.
            Assert.Equal(names.Distinct(), names);
        }

        [Fact]
        public void TheSideBySideSubReportsOfTheTestTypesFitTheirColumn()
        {
            // Flattens a control tree depth-first, each control followed by all of its
            // descendants.
            IEnumerable<XRControl> Controls(XRControl control) => control.Controls.Cast<XRControl>().SelectMany(c => new[] { c }.Concat(Controls(c)));

            // The side-by-side report places each sub report in a column of this width, but VEMP's,
            // which shows both ears from the left edge (SideBySideHelper).
            var tooWide = ComponentManager.Instance.Get<IProvideTestPlugin>().Where(p => p.TestTypeSignature != Signatures.TestVemp).OfType<IProvideTestReportType>()
                .Select(c => c.GetTestReport(ReportCategory.SideBySide)).Where(t => t != null).Distinct()
                .Where(t => Controls((XtraReport)Activator.CreateInstance(t)).Any(c => !(c is Band) && c.LeftF + c.WidthF > ReportHelper.SideBySideReportWidth))
                .Select(t => t.Name);
            // A control counts as too wide when it is not a band and its right edge, LeftF +
            // WidthF, is beyond the column width: for example, a control at 200 that is 300 wide
            // ends at 500. Duplicate and missing report types were dropped first, and any report
            // type left over is named here.
            Assert.Empty(tooWide);
        }
    }
}
