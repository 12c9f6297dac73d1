/*
 * Drives the direct-print tray's view model against the simulated instrument and checks the output
 * that each direct-print output system produces. It also checks that closing the tray window
 * leaves the daemons running. The theory first configures the output system and the data folder.
 * It then adds the instrument, tympanometry and patient management components, starts the daemons
 * and drops a print request file into the simulator folder. It waits on the view model's
 * PropertyChanged, and afterwards restores the plugin list it found, so later tests in the
 * collection see the same components.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using QuareVel.Communication;
using QuareVel.Mira.View;
using QuareVel.Mira.ViewModel;
using Patient = QuareVel.PatientManagement.Patient;
using QuareVel.PatientManagement.Mira.WindowsForms;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.Tests.DataExchange;
using QuareVel.Type1077;
using QuareVel.Type1077.Channel;
using QuareVel.Tymp;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using Xunit;

namespace QuareVel.Tests.Programs
{
    /// <summary>
    /// The direct-print tray of the main program (part 001) over the simulated instrument of
    /// stubs/FTD2XX_NET: an instrument's print request becomes the output that the setting
    /// DirectPrintOutputSystem selects (an export file, or the print preview that the tray window shows).
    /// </summary>
    [Collection("Type1077 instruments")]
    public class DirectPrintTrayTests
    {
        [Theory]
        [InlineData("ohcscan", "OHCscan export successful: ", "ILOAsciiExport.Txt")]
        [InlineData("audbase", "AudBase export successful: ", "QuareVelExport.xml")]
        [InlineData("printpreview", "Preparing Report for Patient 'Max Mustermann' [HOSP-1002]...", null)]
        public void APrintRequestOfTheInstrumentIsExportedByTheSelectedOutputSystem(string outputSystem, string report, string file)
        {
            string folder = GdtTests.StartOnNewDatabase();
            string simulator = Path.Combine(folder, "instruments");
            // The simulated instrument works in this folder; the print request file is later
            // written into it.
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATOR_DIRECTORY", simulator);
            // The components that read the print request's records: patients and tympanograms.
            if (!ComponentManager.Instance.Plugins.OfType<Type1077InstrumentComponent>().Any())
            {
                // Added only when absent, because ComponentManager is shared with the collection's
                // other tests, which may already have added it.
                ComponentManager.Instance.Add(new Type1077InstrumentComponent());
            }

            if (!ComponentManager.Instance.Plugins.OfType<TympComponent>().Any())
            {
                ComponentManager.Instance.Add(new TympComponent());
            }

            // The USB channel is registered with its port lookup and activated, so the daemons
            // have a channel to the simulated instrument.
            CommunicationChannelProvider.Instance.Register<UniversalSerialBusChannel>(UniversalSerialBusChannel.GetAvailableCommunicationPorts);
            CommunicationChannelProvider.Instance.Activate<UniversalSerialBusChannel>(true);
            SystemConfigurationManager.Instance.SetSystemConfigurationValue(Signatures.ComponentPathSystemConfiguration, "DirectPrintOutputSystem", outputSystem);
            SystemConfigurationManager.Instance.SetSystemConfigurationValue(Signatures.ComponentPathSystemConfiguration, "DirectPrintDataFolder", folder);
            // Both values are stored before the tray view model is created below.
            SystemConfigurationManager.Instance.StoreConfigurationChanges();

            // The report provider of the print preview: Mira's patient management (for this test only).
            var components = ComponentManager.Instance.Plugins.ToList();
            // The snapshot taken just above is what the finally block restores, which removes this
            // component again.
            ComponentManager.Instance.Add(new PatientManagementComponent());
            var tray = new TrayViewModel(PrintService.Instance);
            SystemConfigurationManager.Instance.DocumentPrintManager = PrintService.Instance; // as Mira's start sets it
            string preview = null;
            using (var reported = new ManualResetEventSlim())
            {
                // A preview run counts as done once PrintJob changes and an export once
                // ReportInformation changes; other property changes are ignored.
                tray.PropertyChanged += (sender, e) => { if (e.PropertyName == (file == null ? "PrintJob" : "ReportInformation")) reported.Set(); };
                // The print preview is the tray window's (shown on its thread, this one), as Mira -directprint runs it.
                var window = file == null ? new MiraPrintTray(tray) : null;
                // Only the preview case creates and shows a window; the exports run without any
                // UI.
                window?.Show();
                tray.StartDaemonsCommand.Execute(null);
                try
                {
                    // The callback stores the preview form's text, or a marker string when the
                    // form is on another thread. The later check of the text therefore also fails
                    // if the preview was not created on this thread.
                    Viewers.ViewerTests.PreviewPages(() =>
                    {
                        // The pause lets the started daemons settle before the request file
                        // appears.
                        Thread.Sleep(2000);
                        // An empty file named for the instrument is the print request that the
                        // simulator picks up.
                        File.WriteAllText(Path.Combine(simulator, "instrument-1.print"), string.Empty);
                        // With a window, the message loop is pumped for up to 60 seconds until the
                        // preview callback has stored the text. The preview is shown on this
                        // thread and could not appear while the thread blocks.
                        for (var watch = Stopwatch.StartNew(); window != null && preview == null && watch.ElapsedMilliseconds < 60000; Thread.Sleep(50))
                        {
                            Application.DoEvents();
                        }

                        // Then waits up to another 60 seconds for the awaited property change.
                        Assert.True(reported.Wait(60000));
                    }, f => preview = f.InvokeRequired ? "off the tray's thread" : f.Text);
                }
                finally
                {
                    tray.StopDaemonsCommand.Execute(null);
                    window?.Dispose();
                    tray.Dispose();
                    // Resetting and re-adding the snapshot removes the patient management
                    // component that this test added, and nothing else.
                    ComponentManager.Instance.Reset();
                    components.ForEach(ComponentManager.Instance.Add);
                }
            }

            // For an export, ReportInformation ends with the full path of the exported file in the
            // data folder; for the preview it is the preparing message alone.
            Assert.Equal(file == null ? report : report + Path.Combine(folder, file), tray.ReportInformation);
            if (file == null)
            {
                // The print preview of the report the Mira patient management provides, with the patient printed.
                Assert.Equal("SingleTestReportMira", tray.PrintJob.ReportType.Name);
                Assert.Equal("SingleTestReportMira", preview);
                // The print job's patient carries the record number that the simulated instrument
                // sent.
                Assert.Equal("HOSP-1002", tray.PrintJob.PrintParameters.Get<Patient>(Signatures.PrintParameterPatient).PatientRecordNumber);
            }
            else if (outputSystem == "ohcscan")
            {
                // The OHCscan export also writes a spreadsheet of the tympanograms into the data
                // folder.
                Assert.True(File.Exists(Path.Combine(folder, "dataTYMP.xlsx")));
            }
            else
            {
                // The patient the instrument printed, with the trace of its tympanogram.
                var data = XDocument.Load(Path.Combine(folder, file)).Root;
                Assert.Equal("Mustermann", data.Descendants(data.Name.Namespace + "LastName").Single().Value);
                // 41 XYZData points under the first tympanometry's recorded data is the trace
                // length expected from the simulated instrument.
                Assert.Equal(41, data.Descendants(data.Name.Namespace + "Tympanometry").First().Ancestors(data.Name.Namespace + "RecordedData").First().Descendants(data.Name.Namespace + "XYZData").Count());
            }
        }

        [Fact]
        public void ClosingTheTrayWindowOnlyHidesItAndTheDaemonsKeepListening()
        {
            GdtTests.StartOnNewDatabase();
            using (var tray = new TrayViewModel(PrintService.Instance))
            using (var window = new MiraPrintTray(tray))
            {
                window.Show();
                window.Close();
                // Close only hides the window; it is disposed when the using block ends.
                Assert.False(window.Visible);
                // Only the tray menu's Close stops them.
                Assert.Equal(string.Format(QuareVel.Mira.Properties.Resources.DirectPrint_StartedListening, Application.ProductName), tray.DaemonStateInformation);
                // No StartDaemonsCommand runs here, yet the listening state is expected, so
                // creating or showing the tray window has started the daemons; Start stays
                // disabled while they run.
                Assert.False(tray.StartDaemonsCommand.CanExecute(null));
                // Stopped explicitly so that the listening daemons do not outlive the test.
                tray.StopDaemonsCommand.Execute(null);
            }
        }
    }
}
