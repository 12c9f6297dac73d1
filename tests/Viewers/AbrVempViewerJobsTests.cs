/*
 * Drives the ABR and VEMP viewers end to end through their real WinForms controls on a new
 * database. Each test calls Start to log in and import one ABR and one VEMP record, then Show
 * opens the record of a given date in a form under the ribbon pages of that viewer. Descendants
 * and Find walk the control tree to reach buttons, grids and charts by name or caption, and
 * Answering clicks the message boxes raised while a viewer is left. A stored change is checked by
 * opening the same record again in a new UnitOfWork, so only what Suspend wrote to the database
 * can show there. Dispose logs out after each test.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using QuareVel.Abr.Model;
using QuareVel.Abr.Viewer.WindowsForms.Viewer;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.LatencyDetails;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.LatencyDiagram;
using QuareVel.Abr.Model.NormArea;
using QuareVel.Abr.Service;
using QuareVel.AbrQuick;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.Login;
using QuareVel.PatientManagement;
using QuareVel.Permission;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserProfileManagement;
using QuareVel.Vemp;
using QuareVel.Vemp.Model;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer;
using Xunit;
using static QuareVel.Tests.TestTypes.TestPluginTests;

namespace QuareVel.Tests.Viewers
{
    /// <summary>
    /// The ABR and VEMP viewers (part 019) as the user works in them: chart settings, markers, latency grid and
    /// diagram, leaving with changes, the dock layout.
    /// </summary>
    public class AbrVempViewerJobsTests : IDisposable
    {
        /// <summary>
        /// A damped sine of 200 samples whose size stays under 60, so every value fits an sbyte;
        /// for example, i = 12 gives 60 × sin(1.5) × exp(-0.1) ≈ 54.2, which the cast truncates to
        /// 54. Both ABR traces and the VEMP trace share it.
        /// </summary>
        private static readonly sbyte[] Wave = Enumerable.Range(0, 200).Select(i => (sbyte)(60 * Math.Sin(i / 8.0) * Math.Exp(-i / 120.0))).ToArray();

        /// <summary>
        /// The two dates differ because Show picks a record by its TestDate with Single, which
        /// throws if two records share a date.
        /// </summary>
        private static readonly DateTime AbrDate = new DateTime(2024, 3, 6), VempDate = new DateTime(2024, 3, 7);

        /// <summary>
        /// Logs the administrator out, so that the commands the test leaves behind ask no database for permissions.
        /// </summary>
        public void Dispose()
        {
            // A test that failed before Login succeeded skips this call, because nobody is logged
            // in.
            if (LoginManager.Instance.LoggedInUserData != null)
            {
                LoginManager.Instance.AutoLogin(Guid.Empty);
            }
        }

        /// <summary>
        /// The main program with the administrator logged in and an ABR (right ear, 60 and 40 dB) and a VEMP record imported.
        /// </summary>
        private static void Start()
        {
            // The database comes first, then the login verifier and permission manager are
            // installed before Login runs; the assert stops the test at once if the administrator
            // with an empty password is refused.
            StartMainProgramOnNewDatabase();
            LoginManager.Instance.InitializeLoginVerifier(new UserLoginVerifier());
            PermissionManager.Instance.ConcretePermissionManager = new UserPermissionManager();
            Assert.Equal(LoginResultKind.Successful, LoginManager.Instance.Login("Admin", string.Empty).Kind);
            // Trace 1 is at 60 dB and trace 2 at 40 dB, so UiAbrTraces[0] in the ABR test is the
            // 60 dB trace that the latency diagram plots at X = 60.
            var records = Received(new AbrQuickTestInformation { Id = Guid.NewGuid(), TestTypeCode = (int)RecordIdentifiers.AbrRecord, Ear = 'p', NumberOfTraces = 2, PlotStart = 0, AbrTrace1 = Wave, AbrTrace2 = Wave, StimulusLevel = new byte[] { 60, 40 }, TestTimeStamp = AbrDate });
            // Every per-trace list holds one entry to match NumberOfTraces = 1; the level of 95 is
            // the X value that the VEMP diagram check looks for.
            records.AddResults(new[] { new VempTestInformation { Id = Guid.NewGuid(), TestTypeCode = (int)RecordIdentifiers.VempRecord, Ear = 'p', TestProtocol = 0, NumberOfTraces = 1, PlotStart = 0, VempTrace1 = Wave, ExtraStimulusTypesList = new[] { 0 }, VempTraceWeightSum = new[] { 1f }, VempTraceScalingFactorList = new[] { 1f }, InterStimulusInterval = 200, NumberOfFramesList = new[] { 100 }, StimulusLevel = new byte[] { 95 }, TestTimeStamp = VempDate } });
            // Both records are imported in one batch, so every viewer that is opened later finds
            // them in the database.
            Import(records);
        }

        /// <summary>
        /// The viewer of the test taken on that date, as the patient browser opens it, shown in a window under the
        /// ribbon of its context pages.
        /// </summary>
        private static Form Show(UnitOfWork context, DateTime testDate, out object viewModel)
        {
            // The factory lets the repository create its model context from this unit of work;
            // Single then requires exactly one test taken on testDate.
            context.Register(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create));
            var test = new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => t.TestDate == testDate).Single();
            var plugin = TestPluginHelper.GetTestPlugin(test.TestTypeSignature);
            // The plugin shares the caller's unit of work, so the viewer reads and stores within
            // the context the test disposes.
            plugin.Context = context;
            var testViewModel = TestPluginHelper.GetTestViewerPlugin(test.TestTypeSignature).CreateViewModel();
            var viewer = (UserInterfaceModule)TestPluginHelper.GetTestViewerModuleType(plugin, testViewModel);
            // The VEMP viewer's load command takes the test paired with a collection holding it,
            // while the ABR viewer takes the test alone; the viewer is created first so its type
            // can choose the argument.
            testViewModel.LoadTestCommand.Execute(viewer is VempViewer ? new Tuple<AudiologyTestInformation, ObservableCollection<AudiologyTestInformation>>(test, new ObservableCollection<AudiologyTestInformation> { test }) : (object)test);
            viewModel = testViewModel;

            var ribbon = new RibbonControl();
            var form = new Form { Width = 1000, Height = 740 };
            viewer.Dock = DockStyle.Fill;
            form.Controls.Add(viewer);
            // The ribbon is added after the viewer, so WinForms docks it first and the Fill-docked
            // viewer takes the space left below it.
            form.Controls.Add(ribbon);
            foreach (RibbonPageCategory category in viewer.ContextPageCategories)
            {
                ribbon.PageCategories.Add(category);
                // With several categories, the first page of the last category ends up selected.
                ribbon.SelectedPage = category.Pages[0];
            }

            form.Show();
            // DoEvents runs the pending creation, layout and paint messages, so control state is
            // current before the test reads it.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Pre-order and depth-first: each child comes before its own subtree, and the root itself
        /// is left out.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>
        /// Matches by Name or by Text, so a ribbon button can be found by its caption; with no
        /// name, the first control of type T is returned, and First throws when nothing matches.
        /// </summary>
        private static T Find<T>(Control control, string name = null) where T : Control => Descendants(control).OfType<T>().First(c => name == null || c.Name == name || c.Text == name);

        /// <summary>
        /// Clicks <paramref name="button"/> of the message boxes shown while <paramref name="action"/> runs.
        /// </summary>
        private static void Answering(string button, Action action)
        {
            // A WinForms timer ticks on the UI thread, so its ticks reach the modal loop of a
            // message box shown by action; every 100 ms it clicks each button captioned with the
            // given text in any open form, and disposing the timer stops it once action returns.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var answer in Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<Button>()).Where(b => b.Text == button).ToList())
                    {
                        answer.PerformClick();
                    }
                };
                timer.Start();
                action();
            }
        }

        /// <summary>
        /// Clicks Revert Last of the viewer's ribbon, which must be enabled.
        /// </summary>
        private static void RevertLast(Form form)
        {
            var revertLast = Find<Button>(form, "Revert Last");
            // Enabled is true only if the preceding marker move was recorded as an undoable
            // change.
            Assert.True(revertLast.Enabled);
            revertLast.PerformClick();
        }

        [Fact]
        public void AbrViewerChartSettingsAndAMovedMarkerReachItsLatencyGridAndDiagramAndAreSavedOnLeaving()
        {
            Start();
            using (var context = new UnitOfWork())
            using (var form = Show(context, AbrDate, out var viewModel))
            {
                var abr = (AbrViewModel)viewModel;

                // The settings panel: zoom in (500 to 400 nV), traces by stimulus level.
                Find<SimpleButton>(form, "_buttonZoomIn").PerformClick();
                Assert.Equal(400, abr.ScalingFactor);
                Find<CheckButton>(form, "_buttonAbrTraceOrderByLevel").Checked = true;
                Assert.Equal(AbrTraceSortOption.ByStimulusLevel, abr.AbrTraceSortOption);

                // Weighted averages have no norm areas to switch: the wave switches are off until another order is chosen.
                Find<CheckButton>(form, "_buttonAbrTraceOrderWeighted").Checked = true;
                Assert.False(Find<ToggleSwitch>(form, "_toggleSwtichNormAreaWave1").Enabled);
                Find<CheckButton>(form, "_buttonAbrTraceOrderByLevel").Checked = true;
                Assert.True(Find<ToggleSwitch>(form, "_toggleSwtichNormAreaWave1").Enabled);

                // Wave V of the 60 dB trace dragged to sample 90 and set, as the chart viewer hands it on.
                var trace = abr.UiAbrTraces[0];
                // The arrays are cloned so the trace keeps its own markers until the command runs;
                // index 2 is wave V.
                var indices = (int[])trace.JewettMarkerIndices.Clone();
                var flags = (JewettMarkerState[])trace.AbrTraceJewettValidFlags.Clone();
                indices[2] = 90;
                flags[2] = JewettMarkerState.Active;
                // Kept for the element-wise comparison after Revert Last, which passes whether the
                // revert restores this array or an equal copy.
                var before = trace.JewettMarkerIndices;
                abr.SetJewettsCommand.Execute(Tuple.Create(0, indices, flags, (Dictionary<int, JewettMarkerState[]>)null));

                // The move enables Revert Last, which sets the markers back; then moved again.
                RevertLast(form);
                Assert.Equal(before, trace.JewettMarkerIndices);
                // The move is done again so that it, not the reverted state, is what gets saved on
                // leaving.
                abr.SetJewettsCommand.Execute(Tuple.Create(0, indices, flags, (Dictionary<int, JewettMarkerState[]>)null));
                // The diagram check below expects this value divided by 16 as the Y of the point
                // at 60 dB.
                int latency = AbrQuickTestHelper.ConvertSeriesIndexToJewettMs(90, trace.PlotStart);

                // The latency grid shows it in the row of the trace, the level-latency diagram plots it at 60 dB.
                var grid = Find<GridControl>(Find<AbrLatencyDetailsView>(form)).MainView as DevExpress.XtraGrid.Views.Base.ColumnView;
                // The row is picked by TraceNumber 0, not by position, so sorting by level cannot
                // make the check read another trace.
                var row = Enumerable.Range(0, grid.RowCount).Select(i => (AbrDetailsUiData)grid.GetRow(i)).Single(r => r.TraceNumber == 0);
                Assert.Equal(latency, row.Jewett5);
                // Single also requires that the moved marker of trace 0 is the only wave V point
                // in the diagram.
                var point = Find<Chart>(Find<AbrLatencyDiagramView>(form)).Series["Wave V"].Points.Single();
                Assert.Equal(new[] { 60, latency / 16d }, new[] { point.XValue, point.YValues[0] });

                // Switched off, the marker leaves the diagram.
                abr.ToggleJewettCommand.Execute(Tuple.Create(0, 2));
                Assert.Empty(Find<Chart>(Find<AbrLatencyDiagramView>(form)).Series["Wave V"].Points);

                // Leaving asks to store the changes: Cancel stays, Yes stores and leaves.
                var viewer = Find<AbrViewer>(form);
                // Cancel makes Suspend return false, so the viewer stays open with the change
                // still unsaved; Yes stores it, returns true and clears IsDataUnsaved.
                Answering("Cancel", () => Assert.False(viewer.Suspend()));
                Answering("Yes", () => Assert.True(viewer.Suspend()));
                Assert.False(abr.IsDataUnsaved);
            }

            using (var context = new UnitOfWork())
            using (var form = Show(context, AbrDate, out var viewModel))
            {
                var abr = (AbrViewModel)viewModel;
                // A new unit of work reads from the database, so the zoom, the order and the
                // marker at 90 shown here were all stored by the Yes above.
                Assert.Equal(new object[] { 400, AbrTraceSortOption.ByStimulusLevel, 90 }, new object[] { abr.ScalingFactor, abr.AbrTraceSortOption, abr.UiAbrTraces[0].JewettMarkerIndices[2] });

                // Zoom in stops at 100 nV; No drops the change: the next viewer shows the stored scaling.
                for (int i = 0; i < 5; i++)
                {
                    Find<SimpleButton>(form, "_buttonZoomIn").PerformClick();
                }

                Assert.Equal(100, abr.ScalingFactor);
                // No still lets the viewer close, but nothing is stored.
                Answering("No", () => Assert.True(Find<AbrViewer>(form).Suspend()));
            }

            using (var context = new UnitOfWork())
            using (Show(context, AbrDate, out var viewModel))
            {
                var abr = (AbrViewModel)viewModel;
                // 400 rather than 100 shows that the answer No dropped the zoom.
                Assert.Equal(400, abr.ScalingFactor);

                // A trace without an axis label (as one of 0 dB has none) is hidden and shown again.
                abr.UiAbrTraces[0].CustomLabel = null;
                abr.SetAbrTraceNumberVisibleCommand.Execute(false);
                abr.SetAbrTraceNumberVisibleCommand.Execute(true);
                Assert.True(abr.UiAbrTraces[0].IsVisible);
            }

            // The ABR test viewer offers the norm areas of a test loaded into it and shows the one chosen by its age group.
            var transducers = new[] { (int)ProbeTypes.Er3A, (int)ProbeTypes.B81 };
            // Here the ABR test viewer is built straight from a new view model, outside the
            // patient browser.
            var abrViewModel = new AbrViewModel();
            using (var viewer = new AbrQuickTestViewer(abrViewModel))
            {
                var test = new AbrQuickTestInformation { TestTypeCode = (int)RecordIdentifiers.AbrRecord, TransducerTypeList = transducers, StimulusType = (int)AbrStimulusType.Click, AgeGroup = 4 };
                // Setting TestEntity is what fills the norm area lookup from the test's
                // transducers, stimulus type and age group.
                abrViewModel.TestEntity = test;
                var lookup = Find<LookUpEdit>(viewer, "lookupNormAreaSelection");
                // Assert.Equal compares the sequences in order, so the lookup lists the provider's
                // norm areas in the provider's order.
                Assert.Equal(StandardNormAreasProviderService.Instance.GetNormAreas(transducers, AbrStimulusType.Click).Select(n => n.Id), ((IEnumerable<NormAreaSet>)lookup.Properties.DataSource).Select(n => n.Id));
                // The lookup's value and the test's NormAreaId are the same id, so the viewer
                // writes its choice back into the test.
                Assert.Equal(new object[] { new Guid("F684BC47-D9E4-4BCF-83EF-9C1C9674C145"), new Guid("F684BC47-D9E4-4BCF-83EF-9C1C9674C145") }, new object[] { lookup.EditValue, test.NormAreaId });
            }
        }

        [Fact]
        public void VempViewerChartSettingsAndAMovedPeakReachItsLatencyGridAndDiagramAndAreSaved()
        {
            Start();
            int scaling;
            using (var context = new UnitOfWork())
            using (var form = Show(context, VempDate, out var viewModel))
            {
                var vemp = (VempViewModel)viewModel;
                // Only a change of scaling is required, not its direction; the new value is kept
                // for the check after reopening.
                scaling = vemp.ScalingFactor;
                Find<SimpleButton>(form, "_buttonZoomIn").PerformClick();
                Assert.NotEqual(scaling, vemp.ScalingFactor);
                scaling = vemp.ScalingFactor;

                // P1 dragged to sample 40, as the chart viewer hands it on.
                var trace = vemp.UiVempTraces[0].Values.Single();
                var indices = (int[])trace.PeakMarkerIndices.Clone();
                var flags = (PeakMarkerState[])trace.VempTracePeakValidFlags.Clone();
                indices[0] = 40;
                flags[0] = PeakMarkerState.Active;
                var before = trace.PeakMarkerIndices;
                vemp.SetPeaksCommand.Execute(Tuple.Create(0, trace.TraceNumber, indices, flags));
                RevertLast(form);
                Assert.Equal(before, trace.PeakMarkerIndices);
                vemp.SetPeaksCommand.Execute(Tuple.Create(0, trace.TraceNumber, indices, flags));
                Assert.True(vemp.IsDataUnsaved);

                var grid = Find<GridControl>(Find<QuareVel.Vemp.Viewer.WindowsForms.Viewer.LatencyDetails.VempLatencyDetailsView>(form)).MainView as DevExpress.XtraGrid.Views.Base.ColumnView;
                // The record has a single trace, so row 0 is its row.
                var row = (QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer.VempDetailsUiData)grid.GetRow(0);
                Assert.Equal(trace.VempTracePeaks[0], row.Peak1);
                var chart = Find<Chart>(Find<QuareVel.Vemp.Viewer.WindowsForms.Viewer.LatencyDiagram.VempLatencyDiagramView>(form));
                // The diagram plots P1 at X = 95, the stimulus level given in Start, with Y equal
                // to the stored peak divided by 10.
                Assert.Contains(chart.Series.SelectMany(s => s.Points), p => p.XValue == 95 && p.YValues[0] == trace.VempTracePeaks[0] / 10.0);

                // P1 (13 ms) dragged right to 30 ms or N1 (23 ms) left to 10 ms would cross the other marker: refused.
                var chartViewer = Find<QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempChartViewer.VempChartViewer>(form);
                bool Move(string direction, int marker, double target) => (bool)chartViewer.GetType().GetMethod("TryToMovePeak" + direction, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(chartViewer, new object[] { marker, target, new[] { 13.0, 23.0 }, 0.0, 50.0 });
                // P1 to 30 would pass N1 at 23 and N1 to 10 would pass P1 at 13, so both are
                // refused; P1 to 20 and N1 to 16 keep the order and are allowed.
                Assert.Equal(new[] { false, false, true, true }, new[] { Move("Right", 0, 30), Move("Left", 1, 10), Move("Right", 0, 20), Move("Left", 1, 16) });

                Answering("Yes", () => Assert.True(Find<VempViewer>(form).Suspend()));
                Assert.False(vemp.IsDataUnsaved);
            }

            using (var context = new UnitOfWork())
            using (Show(context, VempDate, out var viewModel))
            {
                var vemp = (VempViewModel)viewModel;
                // The reopened viewer shows the stored zoom and P1 at sample 40.
                Assert.Equal(new[] { scaling, 40 }, new[] { vemp.ScalingFactor, vemp.UiVempTraces[0].Values.Single().PeakMarkerIndices[0] });
            }
        }

        [Fact]
        public void VempViewerTraceOrderByStimulusLevelIsAChangeSavedOnLeaving()
        {
            Start();
            using (var context = new UnitOfWork())
            using (var form = Show(context, VempDate, out var viewModel))
            {
                // Choosing the order by stimulus level alone counts as unsaved data.
                Find<CheckButton>(form, "_buttonVempTraceOrderByLevel").Checked = true;
                Assert.True(((VempViewModel)viewModel).IsDataUnsaved);
                Answering("Yes", () => Assert.True(Find<VempViewer>(form).Suspend()));
            }

            using (var context = new UnitOfWork())
            using (Show(context, VempDate, out var viewModel))
            {
                // The order comes back from the database because Yes stored it.
                Assert.Equal(VempTraceSortOption.ByStimulusLevel, ((VempViewModel)viewModel).VempTraceSortOption);
            }
        }

        [Fact]
        public void VempViewerRevertAllListsTheTestSettingsOnceAgain()
        {
            Start();
            using (var context = new UnitOfWork())
            using (var form = Show(context, VempDate, out var viewModel))
            {
                // The row count is taken before any change, to be compared once Revert All has
                // run.
                var settings = Find<DevExpress.XtraVerticalGrid.VGridControl>(form, "_testSettingsGrid");
                int rows = settings.Rows.Count;
                var vemp = (VempViewModel)viewModel;
                var trace = vemp.UiVempTraces[0].Values.Single();
                var indices = (int[])trace.PeakMarkerIndices.Clone();
                indices[0] = 40;
                // The trace's own flags array is passed unchanged; only P1 moves.
                vemp.SetPeaksCommand.Execute(Tuple.Create(0, trace.TraceNumber, indices, trace.VempTracePeakValidFlags));
                // Revert All must clear the unsaved state and list the test settings again with
                // neither lost nor duplicated rows.
                Find<Button>(form, "Revert All").PerformClick();
                Assert.False(vemp.IsDataUnsaved);
                Assert.Equal(rows, settings.Rows.Count);
            }
        }

        [Fact]
        public void AbrAndVempViewersSaveAndResetTheirDockLayoutFromTheRibbon()
        {
            Start();
            // The same steps run for the ABR viewer and then for the VEMP viewer.
            foreach (var date in new[] { AbrDate, VempDate })
            {
                // One unit of work serves both viewers of a date, so the second one reads the
                // layout that the first one saved.
                using (var context = new UnitOfWork())
                {
                    // The settings panel is the only DockPanel that holds a control whose type
                    // name ends in ChartViewerSettingsView.
                    DockPanel Settings(Form form) => Descendants(form).OfType<DockPanel>().Single(p => Descendants(p).Any(c => c.GetType().Name.EndsWith("ChartViewerSettingsView", StringComparison.Ordinal)));
                    using (var form = Show(context, date, out _))
                    {
                        Settings(form).Width = 333;
                        Find<Button>(form, PathTestResources.DockLayout_Button_Save_Caption).PerformClick();
                    }

                    using (var form = Show(context, date, out var viewModel))
                    {
                        // The width of 333 survived closing the viewer, so the save button stored
                        // the layout.
                        Assert.Equal(333, Settings(form).Width);
                        Find<Button>(form, PathTestResources.DockLayout_Reset_Save_Caption).PerformClick();
                        // Reset brings the panel back to 200, and the view model's DockLayoutData
                        // becomes that viewer type's factory layout.
                        Assert.Equal(200, Settings(form).Width);
                        Assert.Equal(date == AbrDate ? PathTestResources.AbrViewerFactoryDockLayout : PathTestResources.VempViewerFactoryDockLayout, viewModel is AbrViewModel abr ? abr.DockLayoutData : ((VempViewModel)viewModel).DockLayoutData);
                    }
                }
            }
        }
    }
}
