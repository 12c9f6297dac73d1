/*
 * Imports audiology records into a new database with the administrator logged in, then opens each
 * record's viewer the way the patient browser does and checks its tabs, chart series, report pages
 * and saved edits. StartWith prepares the program, the login and the permissions before importing.
 * Open then finds a record by its test date inside a unit of work, picks the plugin and view model
 * for its type signature, and loads the test. PreviewPages counts report pages by closing each
 * preview from a timer. Dispose logs the user out after each test.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraTab;
using QuareVel.Abr.Viewer.WindowsForms.Viewer;
using QuareVel.AbrQuick;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.DpoaeDiagnostic;
using QuareVel.DpoaeDiagnostic.Viewer.WindowsForms;
using QuareVel.Login;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Permission;
using QuareVel.PersistenceLayer;
using QuareVel.Reporting;
using QuareVel.TeoaeQuick;
using QuareVel.TeoaeQuick.Viewer.WindowsForms;
using QuareVel.Tymp;
using QuareVel.Tymp.Viewer.WindowsForms;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserProfileManagement;
using QuareVel.Vemp;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer;
using Xunit;
using static QuareVel.Tests.TestTypes.TestPluginTests;

namespace QuareVel.Tests.Viewers
{
    /// <summary>
    /// The viewers of the tests (part 019), opened from a record as the patient browser opens them.
    /// </summary>
    public partial class ViewerTests : IDisposable
    {
        /// <summary>
        /// Logs the administrator out, so that the commands the test leaves behind ask no database for permissions.
        /// </summary>
        public void Dispose()
        {
            // Skipped when nobody is logged in, for example when a test stopped before StartWith
            // reached its login.
            if (LoginManager.Instance.LoggedInUserData != null)
            {
                LoginManager.Instance.AutoLogin(Guid.Empty);
            }
        }

        /// <summary>
        /// A damped sine shared by the ABR, VEMP and TEOAE records: 200 samples, amplitude 60
        /// shrinking by exp(-i/120), one cycle about every 50 samples; at i = 13 it is about
        /// 60·sin(1.625)·exp(-0.108) ≈ 53. The values stay within ±60, so the sbyte cast, which
        /// truncates toward zero, never overflows.
        /// </summary>
        private static readonly sbyte[] Wave = Enumerable.Range(0, 200).Select(i => (sbyte)(60 * Math.Sin(i / 8.0) * Math.Exp(-i / 120.0))).ToArray();

        /// <summary>
        /// The main program with the administrator logged in and the records imported.
        /// </summary>
        internal static void StartWith(QuareVel.DataExchange.ResultSet.DataExchangeResultSet records)
        {
            StartMainProgramOnNewDatabase();
            // The login verifier and the permission manager are set before Login, so the "Admin"
            // login with an empty password can be checked and asserted successful.
            LoginManager.Instance.InitializeLoginVerifier(new UserLoginVerifier());
            PermissionManager.Instance.ConcretePermissionManager = new UserPermissionManager();
            Assert.Equal(LoginResultKind.Successful, LoginManager.Instance.Login("Admin", string.Empty).Kind);
            // The records are imported only once the login has succeeded.
            Import(records);
        }

        /// <summary>
        /// The viewer of the test taken on that date, as the patient browser focuses it (PatientViewModel.ChangeFocusedTest).
        /// </summary>
        internal static Control Open(UnitOfWork context, DateTime testDate, out object viewModel)
        {
            // Registers the factory for the application model context on this unit of work, so the
            // repository below and the plugin can create their context from it.
            context.Register(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create));
            // Single throws unless exactly one record has this date, so each test gives its
            // records distinct time stamps.
            var test = new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => t.TestDate == testDate).Single();
            var plugin = TestPluginHelper.GetTestPlugin(test.TestTypeSignature);
            // The plugin works on the same unit of work as the lookup above.
            plugin.Context = context;
            var testViewModel = TestPluginHelper.GetTestViewerPlugin(test.TestTypeSignature).CreateViewModel();
            var viewer = TestPluginHelper.GetTestViewerModuleType(plugin, testViewModel);
            // The VEMP view model is loaded with a tuple of the test and a collection of tests
            // (here only the test itself); every other view model is given the test alone.
            testViewModel.LoadTestCommand.Execute(testViewModel.GetType().Name == "VempViewModel" ? new Tuple<AudiologyTestInformation, ObservableCollection<AudiologyTestInformation>>(test, new ObservableCollection<AudiologyTestInformation> { test }) : (object)test);
            viewModel = testViewModel;
            return (Control)viewer;
        }

        /// <summary>
        /// Previews the single test report of <paramref name="tests"/> as the patient browser prints it and
        /// gives the number of its pages (the preview is closed at once).
        /// </summary>
        internal static int PreviewedPages(List<AudiologyTestInformation> tests, ReportCategory category, UnitOfWork context)
        {
            // The print parameters are set on the shared PrintService first, and the preview of
            // SingleTestReportMira is then shown with them.
            PrintService.Instance.PrintParameters = PatientViewModel.GetReportPrintParameter(tests, category, context);
            return PreviewPages(() => PrintService.Instance.ShowPreviewDialog(typeof(SingleTestReportMira)));
        }

        /// <summary>
        /// Runs <paramref name="show"/> while each report preview it shows is closed at once (after
        /// <paramref name="seen"/>, if given, looked at it), and gives the number of pages of the last one.
        /// </summary>
        internal static int PreviewPages(Action show, Action<Form> seen = null)
        {
            int pages = 0;
            // A Windows Forms timer ticks through the message loop, so its handler runs while
            // show() pumps messages, for example inside a modal dialog; every 100 ms it looks for
            // open previews.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Previews are matched by type name, and the list is copied first because
                    // closing a form changes Application.OpenForms.
                    foreach (var preview in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "ReportPreviewForm").ToList())
                    {
                        seen?.Invoke(preview);
                        // A page is a PictureBox in the preview's first control; each preview
                        // overwrites the count, so the last one wins, and the result is 0 if no
                        // preview was seen.
                        pages = preview.Controls[0].Controls.OfType<PictureBox>().Count();
                        preview.Close();
                    }
                };
                // Started before show() so it is already running when the dialog opens; the using
                // block disposes it after show() returns.
                timer.Start();
                show();
            }

            return pages;
        }

        /// <summary>
        /// Pre-order, depth-first and recursive: each child comes before its own descendants, and
        /// the control itself is left out.
        /// </summary>
        internal static IEnumerable<Control> Descendants(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        [Fact]
        public void PlainTypeViewersShowTheirTabsAndChartTheRecord()
        {
            // Twenty bytes of conversion constants: the ushort 226 in bytes 0–1 and the float 100
            // in bytes 12–15, the rest zero.
            var constants = new byte[20];
            BitConverter.GetBytes((ushort)226).CopyTo(constants, 0);
            BitConverter.GetBytes(100f).CopyTo(constants, 12);
            // Forty-one pressures from 200 down to -200 in steps of 10, matching TraceLen.
            var pressures = Enumerable.Range(0, 41).Select(i => 200 - (10 * i)).ToArray();
            // Real parts are 80 + |p + 20|, so 200 daPa gives 300 and -20 gives 80; imaginary
            // parts are all zero.
            var tymp = new TympTestInformation { Id = Guid.NewGuid(), Ear = 1, TestTimeStamp = new DateTime(2024, 3, 5), ECV = 1.1, Peakml = 1.2, PeakdaPa = -20, TraceLen = 41, ConversionConstantsDB = constants, TracedaPaList = pressures, TraceReList = pressures.Select(p => 80 + Math.Abs(p + 20)).ToArray(), TraceImList = new int[41] };
            var f2 = new[] { 1000, 1500, 2000, 3000, 4000, 6000 };
            // Six f2 points at nominal level 55; the last point's single result is 0, the others
            // 1.
            var dpoae = new DpoaeDiagnosticTestInformation { Id = Guid.NewGuid(), Ear = 1, TestTimeStamp = new DateTime(2024, 3, 6), DpDiagnosticMode = DpoaeDiagnosticMode.Diagnostic, NumberOfPoints = 6, Frequency2Elements = f2, Frequency2NominalLevelElements = f2.Select(f => 55).ToArray(), DpoaeElements = new[] { 8.0, 10, 12, 9, 6, 3 }, NoiseElements = new[] { -5.0, -6, -8, -9, -10, -12 }, SingleResultElements = new[] { 1, 1, 1, 1, 1, 0 } };
            // GraphList holds two copies of Wave plus 112 zeros, 512 samples in all.
            var teoae = new TeoaeQuickTestInformation { Id = Guid.NewGuid(), Ear = 1, TestResult = (int)TeoaeQuickTestResult.ValidResponse, TestTimeStamp = new DateTime(2024, 3, 7), Artefact = 5, Stability = 90, FrequencySamplingRate = 25000, GraphList = Wave.Concat(Wave).Concat(new sbyte[112]).ToArray(), GraphScaleList = new[] { 1.0, 1.0 }, FftBinsSignalList = new[] { 10, 14, 16, 12, 9, 6 }, FftBinsNoiseList = new int[6] };
            // All three records go into one result set with distinct dates, so Open can find each
            // one by date.
            var records = Received(tymp);
            records.AddResults(new[] { dpoae });
            records.AddResults(new[] { teoae });
            StartWith(records);

            using (var context = new UnitOfWork())
            {
                // The result, device information and comments tabs; DPOAE adds its DP-gram and I/O functions, TEOAE its calibration.
                var viewers = new[] { tymp.TestTimeStamp, dpoae.TestTimeStamp, teoae.TestTimeStamp }.Select(date => Open(context, date.Value, out _)).ToList();
                Assert.Equal(new[] { typeof(TympTestViewer), typeof(DpoaeDiagnosticTestViewer), typeof(TeoaeQuickTestViewer) }, viewers.Select(v => v.GetType()));
                // Tab counts in the same order as the viewer types above.
                Assert.Equal(new[] { 3, 5, 4 }, viewers.Select(v => Descendants(v).OfType<XtraTabControl>().Single().TabPages.Count));

                // Tymp: the admittance trace, highest at the peak pressure; TEOAE: both channels of the response wave.
                var trace = Descendants(viewers[0]).OfType<Chart>().SelectMany(c => c.Series).Single(s => s.Points.Count == 41);
                Assert.Equal(-20, trace.Points.OrderByDescending(p => p.YValues[0]).First().XValue);
                // Both response channels must be charted with 216 points each.
                Assert.Equal(2, Descendants(viewers[2]).OfType<Chart>().SelectMany(c => c.Series).Count(s => s.Points.Count == 216));

                // The DPOAE viewer shown again (as it is reused for the next test) builds its DP-gram, bar chart and I/O curves anew.
                var charts = Descendants(Open(context, dpoae.TestTimeStamp.Value, out var dpoaeModel)).OfType<Chart>().ToList();
                // Series counts are taken before the reload, so the assertion below fails if a
                // reload adds series instead of rebuilding them.
                var series = charts.Select(c => c.Series.Count).ToList();
                ((ITestViewModel)dpoaeModel).LoadTestCommand.Execute(new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => t.TestDate == dpoae.TestTimeStamp).Single());
                Assert.Equal(series, charts.Select(c => c.Series.Count));
            }
        }

        [Fact]
        public void AssrDetailTableLabelsItsResponseNoiseAndImpedanceRowsAsTheLegend()
        {
            // The point buffer has the marshalled size of AssrPoint; it is all zero except the
            // right-ear code in its first four bytes.
            var point = new byte[System.Runtime.InteropServices.Marshal.SizeOf(typeof(QuareVel.Assr.AssrPoint))];
            BitConverter.GetBytes((int)DeviceEarCode.RightEar).CopyTo(point, 0);
            var table = QuareVel.Assr.Viewer.WindowsForms.AssrViewHelper.CreateDetailXrTable(DeviceEarCode.RightEar, new QuareVel.Assr.AssrTestInformation { AssrPointData = point }, new System.Drawing.Font("Arial", 8));
            // The labels are read from cell 1 of rows 1 to 3.
            Assert.Equal(new[] { "Resp.", "Noise", "Imp." }, new[] { 1, 2, 3 }.Select(r => table.Rows[r].Cells[1].Text));
        }

        [Fact]
        public void AbrViewerMovesAJewettMarkerAndSavesItAndVempViewerChartsItsTraces()
        {
            // Two ABR traces of the same wave at stimulus levels 60 and 40.
            var abr = new AbrQuickTestInformation { Id = Guid.NewGuid(), TestTypeCode = (int)RecordIdentifiers.AbrRecord, Ear = 1, NumberOfTraces = 2, PlotStart = 0, AbrTrace1 = Wave, AbrTrace2 = Wave, StimulusLevel = new byte[] { 60, 40 }, TestTimeStamp = new DateTime(2024, 3, 6) };
            var vemp = new VempTestInformation { Id = Guid.NewGuid(), TestTypeCode = (int)RecordIdentifiers.VempRecord, Ear = 112, TestProtocol = 0, NumberOfTraces = 1, PlotStart = 0, VempTrace1 = Wave, ExtraStimulusTypesList = new[] { 0 }, VempTraceWeightSum = new[] { 1f }, VempTraceScalingFactorList = new[] { 1f }, InterStimulusInterval = 200, NumberOfFramesList = new[] { 100 }, StimulusLevel = new byte[] { 95 }, TestTimeStamp = new DateTime(2024, 3, 7) };
            var records = Received(abr);
            records.AddResults(new[] { vemp });
            StartWith(records);

            using (var context = new UnitOfWork())
            {
                Assert.IsType<AbrViewer>(Open(context, abr.TestTimeStamp.Value, out var viewModel));
                var abrViewModel = (AbrViewModel)viewModel;
                Assert.Equal(2, abrViewModel.UiAbrTraces.Count);

                // Jewett V of the first trace dragged to sample 90.
                var trace = abrViewModel.UiAbrTraces[0];
                // The indices are cloned, so the trace's own array stays unchanged until the
                // command applies the edit.
                var indices = (int[])trace.JewettMarkerIndices.Clone();
                indices[indices.Length - 1] = 90;
                // Arguments: trace index 0, the edited indices, the trace's existing valid flags,
                // and no marker states.
                abrViewModel.SetJewettsCommand.Execute(Tuple.Create(0, indices, trace.AbrTraceJewettValidFlags, (Dictionary<int, JewettMarkerState[]>)null));
                // The edit marks the view model unsaved, and SaveCommand clears that flag.
                Assert.True(abrViewModel.IsDataUnsaved);
                abrViewModel.SaveCommand.Execute(null);
                Assert.False(abrViewModel.IsDataUnsaved);
            }

            using (var context = new UnitOfWork())
            {
                // A new unit of work reloads the record from the database, so the marker at sample
                // 90 shows that the save was stored.
                Open(context, abr.TestTimeStamp.Value, out var viewModel);
                Assert.Equal(90, ((AbrViewModel)viewModel).UiAbrTraces[0].JewettMarkerIndices.Last());

                Assert.IsType<VempViewer>(Open(context, vemp.TestTimeStamp.Value, out viewModel));
                // The VEMP trace keeps the stimulus level 95 from its record.
                Assert.Equal(95, ((VempViewModel)viewModel).UiVempTraces[0].Values.Single().StimulusLevel);

                // An ear's setting with peaks but no flags is left out of the latencies and charts no amplitude.
                var settings = ((VempViewModel)viewModel).ViewerSettings;
                // Clears the flags of the first setting that is not null.
                settings.First(s => s != null).VempTraceFlags = null;
                var chart = new Chart();
                // The plot service is called directly on a new chart, with null for its first two
                // arguments.
                new QuareVel.Vemp.Viewer.WindowsForms.Services.VempAmplitudeLatencyDiagramPlotService().PlotLatenciesAndAmplitudes(null, null, settings, chart);
                // One series with no points is expected.
                Assert.Equal(new[] { 0 }, chart.Series.Select(s => s.Points.Count));
            }
        }
    }
}
