using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuareVel.Communication;
using QuareVel.DataExchange.GDT.Assistant.WindowsForms;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.Tests.DataExchange;
using QuareVel.Type1077;
using QuareVel.Type1077.Channel;
using Xunit;

namespace QuareVel.Tests.Programs
{
    /// <summary>
    /// The GDT Assistant (part 016) in silent mode, over the simulated instrument of stubs/FTD2XX_NET.
    /// </summary>
    [Collection("Type1077 instruments")]
    public class GdtAssistantTests
    {
        [Fact]
        public void UploadsThePatientOfTheRequestFileToTheInstrumentAndRemovesTheRequest()
        {
            string folder = GdtTests.StartOnNewDatabase();
            string simulator = Path.Combine(folder, "instruments");
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATOR_DIRECTORY", simulator);
            if (!ComponentManager.Instance.Plugins.OfType<Type1077InstrumentComponent>().Any())
            {
                ComponentManager.Instance.Add(new Type1077InstrumentComponent());
            }

            SystemConfigurationManager.Instance.SupportLowSpeed = SupportUsb.Yes;
            CommunicationChannelProvider.Instance.Register<UniversalSerialBusChannel>(UniversalSerialBusChannel.GetAvailableCommunicationPorts);
            string request = Path.Combine(folder, "MIRNOH.GDT");
            File.WriteAllBytes(request, Encoding.GetEncoding(437).GetBytes(string.Concat(new[] { "80006302", "921802.10", "3000P-4711", "3101Müller", "3102Anna", "310324121980" }.Select(f => string.Format("{0:000}{1}\r\n", f.Length + 5, f)))));
            SystemConfigurationManager.Instance.CommandLineArguments = new Dictionary<string, string> { { "load", request }, { "upload", "true" }, { "silent", "true" } };

            new SilentModeAssistant();
            // The assistant ends with Application.Exit, which closes the open forms. Mono posts its quit
            // message to the first thread that ran a message loop only, so the test waits in a dialog.
            using (var waiting = new Form { ShowInTaskbar = false, Opacity = 0 })
            using (var timeout = new Timer { Interval = 60000 })
            {
                timeout.Tick += (sender, e) => waiting.Close();
                waiting.Shown += (sender, e) => timeout.Start();
                waiting.ShowDialog();
            }

            Assert.False(File.Exists(request));
            Assert.Contains("appended record 0x7100", File.ReadAllLines(Path.Combine(simulator, "instrument-1.log")).Single(l => l.Contains("patient Anna Müller")));
        }
    }
}
