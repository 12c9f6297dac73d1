using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using QuareVel.Communication;
using QuareVel.DataExchange.GDT;
using QuareVel.DataExchange.GDT.Assistant.WindowsForms;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.TeoaeQuick;
using QuareVel.Tests.DataExchange;
using QuareVel.Type1077;
using QuareVel.Type1077.Channel;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using Xunit;

namespace QuareVel.Tests.Programs
{
    /// <summary>
    /// The GDT Assistant (part 016) in silent mode, over the simulated instrument of stubs/FTD2XX_NET:
    /// a request file's patient uploaded, measured on the instrument, its measurements fetched.
    /// </summary>
    [Collection("Type1077 instruments")]
    public class GdtAssistantTests
    {
        [Fact]
        public void UploadsTheRequestedPatientThenFetchesItsMeasurementsIntoAGdtResultFile()
        {
            string folder = GdtTests.StartOnNewDatabase();
            GdtTests.Configure(folder);
            SystemConfigurationManager.Instance.DocumentPrintManager = PrintService.Instance;
            string simulator = Path.Combine(folder, "instruments");
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATOR_DIRECTORY", simulator);
            SystemConfigurationManager.Instance.SupportUsbOnly = SupportUsb.Yes;
            CommunicationChannelProvider.Instance.Register<UniversalSerialBusChannel>(UniversalSerialBusChannel.GetAvailableCommunicationPorts);

            // The patients are imported before the test types import their tests, as in the assistant's App.config.
            var components = ComponentManager.Instance.Plugins.ToList();
            ComponentManager.Instance.Reset();
            ComponentManager.Instance.Add(new PatientManagementComponent());
            components.ForEach(ComponentManager.Instance.Add);
            ComponentManager.Instance.Add(new TeoaeQuickComponent());
            if (!components.OfType<Type1077InstrumentComponent>().Any())
            {
                ComponentManager.Instance.Add(new Type1077InstrumentComponent());
            }

            try
            {
                string request = Run(folder, "upload");
                Assert.False(File.Exists(request));
                Assert.Contains("appended record 0x7100", File.ReadAllLines(Path.Combine(simulator, "instrument-1.log")).Single(l => l.Contains("patient Anna Müller")));

                // The patient is measured on the instrument, then the assistant fetches the measurements.
                File.WriteAllText(Path.Combine(simulator, "instrument-1.measure"), string.Empty);
                request = Run(folder, "fetch");
                Assert.False(File.Exists(request));
            }
            finally
            {
                ComponentManager.Instance.Reset();
                components.ForEach(ComponentManager.Instance.Add);
            }

            GdtParser.Instance.Encoding = Encoding.GetEncoding(437);
            var records = GdtParser.Instance.Parse(new MemoryStream(File.ReadAllBytes(Path.Combine(folder, "PRAXIS01QUAREVEL.GDT")))).ToList();
            // A result record per measurement: the TEOAE of each ear.
            Assert.Equal(new[] { "6310", "6310" }, records.Select(r => r.RecordDescription.Identifier));
            Assert.All(records, r => Assert.Equal(new object[] { "P-4711", "Müller", "Anna", "TEOAE" }, r.Tokens.Where(t => new[] { "3000", "3101", "3102", "8410" }.Contains(t.UniqueIdentifier)).Select(t => t.Data)));

            // The instrument kept its own patients beside the uploaded one: they are fetched, with their tests
            // (of the test types loaded here: Jane Doe's TEOAEs).
            var context = new UnitOfWork();
            context.Register(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create));
            var patients = new Repository<IApplicationModelContext, Patient>(context).All().ToList();
            Assert.Equal(new[] { "HOSP-1001", "HOSP-1002", "P-4711" }, patients.Select(p => p.PatientRecordNumber).Where(n => n != null).OrderBy(n => n));
            Assert.Contains(new Repository<IApplicationModelContext, AudiologyTestInformation>(context).All().ToList(), t => t.PatientId == patients.Single(p => p.PatientRecordNumber == "HOSP-1001").Id);

            // The assistant ends with Application.Exit (more than once): no message loop took its quit messages here, and
            // each would end a later test's next loop (a message box answering Cancel). They are taken up to a marker.
            bool taken = false;
            using (var marker = new Control())
            {
                marker.CreateControl();
                marker.BeginInvoke(new Action(() => taken = true));
                while (!taken)
                {
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Runs the silent assistant on a new request file for Anna Müller (P-4711) until it has
        /// taken the file (at most a minute); returns the file.
        /// </summary>
        private static string Run(string folder, string mode)
        {
            string request = Path.Combine(folder, "MIRNOH.GDT");
            File.WriteAllBytes(request, Encoding.GetEncoding(437).GetBytes(string.Concat(new[] { "80006302", "921802.10", "3000P-4711", "3101Müller", "3102Anna", "310324121980" }.Select(f => string.Format("{0:000}{1}\r\n", f.Length + 5, f)))));
            SystemConfigurationManager.Instance.CommandLineArguments = new Dictionary<string, string> { { "load", request }, { mode, "true" }, { "silent", "true" } };
            new SilentModeAssistant();
            // The message loop going idle starts the assistant (as Application.Run in the program);
            // it works on worker threads until it has taken the request file.
            Application.RaiseIdle(EventArgs.Empty);
            var deadline = DateTime.Now.AddMinutes(1);
            while (File.Exists(request) && DateTime.Now < deadline)
            {
                Thread.Sleep(100);
            }

            return request;
        }
    }
}
