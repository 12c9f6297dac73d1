// Stand-in of the Noah host program and its module QuareVel.Noah4Module.exe, see README "Stand-ins".
// Noah, the audiology host system, is not rebuilt. This module is the server end of the local named pipe
// that the parts use: the Noah export (009, NoahXmlExporter through XmlNamedPipeCommunicationService)
// connects, writes one XML document and closes; each such message is written whole to a file. The GDT
// assistant started with "noah" (009, GdtDataExchangeViewModel) writes the line "getGdtDataStream" and
// reads the GDT data of the current patient until the pipe closes: the stand-in answers with a GDT file.
namespace QuareVel.Noah4Module
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.IO.Pipes;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// The module: serves one client of the pipe after the other until it is stopped.
    /// </summary>
    internal static class Program
    {
        #region Constants

        /// <summary>
        /// The name of the pipe (the parts' <c>Signatures.DefaultNoahNamedPipeName</c>).
        /// </summary>
        private const string PipeName = "B8BA37E884F74E1A97EF7A705E2F9FE9";

        /// <summary>
        /// The request line of the GDT assistant for the GDT data of the current patient.
        /// </summary>
        private const string GdtDataStreamRequest = "getGdtDataStream";

        #endregion

        #region Methods

        /// <summary>
        /// Arguments <c>out=&lt;folder&gt;</c> and <c>gdt=&lt;file&gt;</c> override the settings
        /// <c>ExportFolder</c> and <c>GdtRequestFile</c> of the config file; both default to the folder
        /// of the exe.
        /// </summary>
        private static void Main(string[] args)
        {
            var exportFolder = GetSetting(args, "out", "ExportFolder", AppDomain.CurrentDomain.BaseDirectory);
            var gdtRequestFile = GetSetting(args, "gdt", "GdtRequestFile", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NoahPatient.gdt"));
            Directory.CreateDirectory(exportFolder);
            // One module serves the pipe. Under Mono a second server would take the pipe's name
            // over (the exports start the module each time, as they can't see it running), so the
            // module holds a lock (released when its process ends) and a second one leaves at once.
            var instanceLock = new FileStream(Path.Combine(Path.GetTempPath(), PipeName + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            if (!TryLock(instanceLock) || IsPipeServed())
            {
                Console.WriteLine("Noah module stand-in: pipe {0} is served already", PipeName);
                return;
            }

            Console.WriteLine("Noah module stand-in: pipe {0}, messages to {1}, GDT data from {2}", PipeName, exportFolder, gdtRequestFile);

            while (true)
            {
                using (var pipe = new NamedPipeServerStream(PipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte))
                {
                    pipe.WaitForConnection();
                    try
                    {
                        Serve(pipe, exportFolder, gdtRequestFile);
                    }
                    catch (IOException ex)
                    {
                        Console.WriteLine("Pipe failure: {0}", ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Serves one client: answers the GDT request, or writes the message to a new file (a client that
        /// sent nothing leaves none).
        /// </summary>
        private static void Serve(Stream pipe, string exportFolder, string gdtRequestFile)
        {
            var message = new MemoryStream();
            int next;
            while ((next = pipe.ReadByte()) != -1)
            {
                message.WriteByte((byte)next);
                if (next == '\n')
                {
                    break;
                }
            }

            if (Encoding.UTF8.GetString(message.ToArray()).Trim('\uFEFF', '\r', '\n', ' ') == GdtDataStreamRequest)
            {
                var gdtData = File.Exists(gdtRequestFile) ? File.ReadAllBytes(gdtRequestFile) : new byte[0];
                pipe.Write(gdtData, 0, gdtData.Length);
                pipe.Flush();
                Console.WriteLine("GDT request answered with {0} bytes of {1}", gdtData.Length, gdtRequestFile);
                return;
            }

            pipe.CopyTo(message);
            if (message.Length == 0)
            {
                return;
            }

            var fileName = Path.Combine(exportFolder, string.Format("Noah-{0:yyyyMMdd-HHmmss-fff}.xml", DateTime.Now));
            File.WriteAllBytes(fileName, message.ToArray());
            Console.WriteLine("Message of {0} bytes written to {1}", message.Length, fileName);
        }

        /// <summary>
        /// Whether a module serves the pipe already: one is started for each export where the caller
        /// can't see that one runs (under Mono every process run by mono is named "mono-sgen"). The
        /// probe sends nothing, so the serving module writes no file for it.
        /// </summary>
        private static bool TryLock(FileStream instanceLock)
        {
            try
            {
                instanceLock.Lock(0, 1);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private static bool IsPipeServed()
        {
            using (var probe = new NamedPipeClientStream(".", PipeName, PipeDirection.Out))
            {
                try
                {
                    probe.Connect(200);
                    return true;
                }
                catch (TimeoutException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The value of argument <paramref name="argument"/>=…, else of the setting
        /// <paramref name="setting"/>, else <paramref name="defaultValue"/>.
        /// </summary>
        private static string GetSetting(string[] args, string argument, string setting, string defaultValue)
        {
            var value = args.Where(a => a.StartsWith(argument + "=", StringComparison.OrdinalIgnoreCase))
                            .Select(a => a.Substring(argument.Length + 1))
                            .LastOrDefault() ?? ConfigurationManager.AppSettings[setting];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        #endregion
    }
}
