/*
 * Exercises the base framework through xUnit: command-line and ini parsing, setting a property
 * from text, the read-only registry helper, signature uniqueness, maintenance configuration,
 * assembly and type loading, entity serialization, the binary record writer, the job queue, mutex
 * checks, logging, event logs, relay commands and the program start-up. Many tests go through
 * process-wide singletons such as AssemblyManager, TypeManager, LogFactory, ComponentManager and
 * SystemConfigurationManager, and several write the program's data folder into HKEY_LOCAL_MACHINE,
 * so state left by one test is seen by the next. Temporary folders come from NewFolder, and a few
 * tests start the csharp interpreter as a second process that references the framework assembly.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using QuareVel.DataExchange;
using QuareVel.DataExchange.EntityTransformation;
using QuareVel.DataExchange.Stream;
using QuareVel.Events;
using QuareVel.FileSystem;
using QuareVel.Infrastructure;
using QuareVel.JobQueue;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.Reflection;
using QuareVel.RegistryManagement;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Assembly;
using QuareVel.SystemConfiguration.Component;
using QuareVel.SystemConfiguration.Maintenance;
using QuareVel.Tap;
using Xunit;

[assembly: System.Reflection.AssemblyFileVersion("5.0.0.17")]

namespace QuareVel.Tests.Base
{
    /// <summary>
    /// The tests load assemblies and start the program: they run alone, since Mono
    /// crashes now and then when two threads load referenced assemblies at once.
    /// </summary>
    [CollectionDefinition("BaseFramework", DisableParallelization = true)]
    public class BaseFrameworkCollection
    {
    }

    /// <summary>
    /// The jobs of the base framework (part 008).
    /// </summary>
    [Collection("BaseFramework")]
    public class BaseFrameworkTests
    {
        /// <summary>
        /// Returns a new, empty folder under the system temp path; the GUID in "N" format (32 hex
        /// digits) keeps the folders of different tests and runs apart. These tests never delete
        /// them.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "quarevel-base-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ParsesTheCommandLine()
        {
            var parser = new CommandLineParser();

            // Mixes the switch styles "-", "/" and "--" with "=" and ":" separators and a quoted
            // value. The lookups below show that keys match regardless of case and that the quotes
            // are stripped. "--Mode:silent" and "-mode=upload" name the same key, and the later
            // value "upload" is kept.
            Assert.True(parser.TryParse(new[] { "-load=\"/data/request.gdt\"", "/Noah", "--Mode:silent", "-mode=upload" }));
            Assert.True(parser.TryGet("LOAD", out string file));
            Assert.Equal("/data/request.gdt", file);
            // The valueless switch is only checked for presence.
            Assert.True(parser.IsAvailable("noah"));
            Assert.Equal("upload", parser.Arguments["mode"]);

            // This list, which ends in a bare file name, is refused as a whole.
            Assert.False(parser.TryParse(new[] { "-silent", "request.gdt" }));
        }

        [Fact]
        public void ReadsAndWritesAnIniFile()
        {
            string folder = NewFolder();
            string file = Path.Combine(folder, "gdt.ini");
            // The content has a comment line, a key before any section, a [Main] section, and a
            // value that itself holds "=".
            File.WriteAllText(file, "; comment\nVersion=2\n[Main]\nPath=c:\\data\\in\nIds=A=B\n");

            var ini = new IniFileParser(file);
            // Section and key names match regardless of case, and values come back in upper case:
            // "c:\data\in" is read as "C:\DATA\IN".
            Assert.Equal("C:\\DATA\\IN", ini.GetSetting("main", "path"));
            // Only the first "=" separates key from value, so "Ids=A=B" gives the value "A=B".
            Assert.Equal("A=B", ini.GetSetting("Main", "Ids"));
            // The key written before any section is found under the section name "root".
            Assert.Equal("2", ini.GetSetting("root", "version"));
            Assert.Equal("C:\\DATA\\IN", ini.GetSection("Main")["PATH"]);

            // The edits change the parser's memory; SaveSettings writes them to the given file,
            // and only the reread copy below proves them.
            ini.AddSetting("MAIN", "RECEIVER", "Mira");
            ini.DeleteSetting("MAIN", "IDS");
            ini.SaveSettings(Path.Combine(folder, "saved.ini"));

            var saved = new IniFileParser(Path.Combine(folder, "saved.ini"));
            // The saved section lists its keys in upper case: the added RECEIVER and the remaining
            // PATH, without the deleted IDS. Sorting makes the check independent of the order in
            // the file.
            Assert.Equal(new[] { "PATH", "RECEIVER" }, saved.EnumSection("main").OrderBy(k => k));
            Assert.Equal("MIRA", saved.GetSetting("Main", "Receiver"));
            // A missing file fails already in the constructor.
            Assert.Throws<FileNotFoundException>(() => new IniFileParser(Path.Combine(folder, "missing.ini")));
        }

        [Fact]
        public void SetsAPropertyByNameFromTheTextOfItsValue()
        {
            var context = new DataConversionContext();

            // The dotted path walks from the context to its SourceSettings object, and the text
            // "True" is converted to the bool type of TrimSpaces; the context is passed by
            // reference.
            Assert.True(InstanceAccessHelper.TrySetValue("SourceSettings.TrimSpaces", "True", ref context));
            Assert.True(context.SourceSettings.TrimSpaces);
        }

        [Fact]
        public void RefusesToWriteTheRegistryThatItOnlyReads()
        {
            // The helper made for the program's key under HKEY_LOCAL_MACHINE only reads: writing a
            // string value throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => RegistryHelper.CreateMiraHKeyLocalMachineRegistryHelper().SetStringRegistryValue("DatabaseName", "Mira.sdf"));
        }

        [Fact]
        public void GivesEachTestComponentAndViewerItsOwnSignature()
        {
            // Collects the values of the public fields of Signatures whose names start with
            // TestComponent or Viewer; GetValue(null) reads them as static fields.
            var signatures = typeof(Signatures).GetFields().Where(f => f.Name.StartsWith("TestComponent") || f.Name.StartsWith("Viewer")).Select(f => f.GetValue(null)).ToList();

            // Equal counts before and after Distinct mean that no two of these signatures are the
            // same.
            Assert.Equal(signatures.Count, signatures.Distinct().Count());
            // Two viewer components, created through their constructors, must also report
            // different fingerprints.
            Assert.NotEqual(new QuareVel.DpoaeDiagnostic.Viewer.WindowsForms.DpoaeDiagnosticUiComponent().Fingerprint, new QuareVel.Assr.Viewer.WindowsForms.AssrUiComponent().Fingerprint);
        }

        [Fact]
        public void ReadsBackTheMaintenanceComponentsAddedToItsList()
        {
            string configFile = Path.Combine(NewFolder(), "Mira.exe.config");
            File.WriteAllText(configFile,
                "<configuration><configSections>" +
                "<section name=\"MaintenanceConfiguration\" type=\"QuareVel.SystemConfiguration.Maintenance.MaintenanceConfiguration, QuareVel\" />" +
                "</configSections><MaintenanceConfiguration>" +
                "<MaintenanceComponent Name=\"QuareVel.PersistenceLayer.ApplicationModelDatabaseUpdater\" Assembly=\"QuareVel.dll\" />" +
                "<MaintenanceComponent Name=\"QuareVel.PersistenceLayer.AudiologyTestUpdater\" Assembly=\"QuareVel.dll\" />" +
                "</MaintenanceConfiguration></configuration>");
            // Opens the written file as an exe configuration, so the test runner's own
            // configuration is left alone.
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFile }, ConfigurationUserLevel.None);
            var components = new MaintenanceConfigurationCollection();

            // Copies every element of the configured section into a new collection, which is then
            // indexed by name and by position.
            foreach (MaintenanceConfigurationElement element in ((MaintenanceConfiguration)configuration.GetSection("MaintenanceConfiguration")).MaintenanceComponents)
            {
                components.Add(element);
            }

            Assert.Equal("QuareVel.dll", components["QuareVel.PersistenceLayer.AudiologyTestUpdater"].AssemblyName);
            // Removing the element at position 0, the first listed updater, leaves only the second
            // one.
            components.Remove(components[0]);
            Assert.Equal("QuareVel.PersistenceLayer.AudiologyTestUpdater", Assert.Single(components.Cast<MaintenanceConfigurationElement>()).Name);
        }

        [Fact]
        public void LoadsAListedAssemblyAndCreatesARegisteredType()
        {
            // The folder the framework assembly was loaded from becomes a search path, so Register
            // finds QuareVel.dll by its bare file name.
            string folder = Path.GetDirectoryName(typeof(CommandLineParser).Assembly.Location);
            AssemblyManager.Instance.AddAssemblySearchPath(folder);
            AssemblyManager.Instance.Register("QuareVel.dll");

            // Registering an assembly that is already loaded gives back that same Assembly object.
            Assert.Same(typeof(CommandLineParser).Assembly, AssemblyManager.Instance.Get("QuareVel.dll"));
            // RegisterType returns true for a type found in the registered assembly, after which
            // CreateInstance builds it by its full name.
            Assert.True(TypeManager.Instance.RegisterType("QuareVel.dll", "QuareVel.FileSystem.CommandLineParser"));
            Assert.IsType<CommandLineParser>(TypeManager.Instance.CreateInstance("QuareVel.FileSystem.CommandLineParser"));

            // A type name missing from the assembly is not registered, and creating it afterwards
            // throws InvalidOperationException.
            Assert.False(TypeManager.Instance.RegisterType("QuareVel.dll", "QuareVel.NoSuchType"));
            Assert.Throws<InvalidOperationException>(() => TypeManager.Instance.CreateInstance("QuareVel.NoSuchType"));
            // An assembly that cannot be found raises AssemblyLoadException rather than returning
            // false.
            Assert.Throws<AssemblyLoadException>(() => AssemblyManager.Instance.Register("NoSuchAssembly.dll"));
        }

        [Fact]
        public void SerializesEntitiesToACompressedStreamAndBack()
        {
            // Two new event logs, of which only the first gets a name and a warning, so the round
            // trip must keep them apart and in order.
            var logs = new[] { EventLogHelper.Create(), EventLogHelper.Create() };
            logs[0].Name = "Import";
            EventLogHelper.Add(logs[0], EventSeverity.Warning, "Patient without birth date");

            byte[] compressed = EntitySerializer.ConvertToBinaries(logs, SerializerType.Compressed);
            // The compressed form starts with the gzip signature bytes 0x1F 0x8B.
            Assert.Equal(new byte[] { 0x1F, 0x8B }, compressed.Take(2));

            // DataExchangeCompressedSerializer reads what EntitySerializer wrote, so both use the
            // same compressed format.
            var read = DataExchangeCompressedSerializer.ConvertToEntities<EventLog>(compressed).ToList();
            // The ids come back in the order they were written.
            Assert.Equal(logs.Select(l => l.Id), read.Select(l => l.Id));
            Assert.Equal("Import", read[0].Name);
            Assert.Equal("Patient without birth date", read[0].EventInformations.Single().Text);

            // The single-entity calls round-trip one entity in the same compressed format.
            var single = EntitySerializer.ConvertToEntity<EventLog>(EntitySerializer.ConvertToBinary(logs[1], SerializerType.Compressed), SerializerType.Compressed);
            Assert.Equal(logs[1].Id, single.Id);

            // Both serializers read the program's blobs (a reflex test's traces) and refuse a type foreign to them.
            var traces = new List<byte[]> { new byte[] { 1, 2 }, new byte[] { 3 } };
            // Each of the two serializer types must round-trip a list of blobs, both as one object
            // and as items written one by one, and must reject a StringBuilder in either form.
            foreach (var serializerType in new[] { SerializerType.Standard, SerializerType.Compressed })
            {
                Assert.Equal(traces, EntitySerializer.ConvertToEntity<List<byte[]>>(EntitySerializer.ConvertToBinary(traces, serializerType), serializerType));
                Assert.Equal(traces, EntitySerializer.ConvertToEntities<byte[]>(EntitySerializer.ConvertToBinaries(traces, serializerType), serializerType));
                // ThrowsAny also accepts exceptions derived from SerializationException.
                Assert.ThrowsAny<SerializationException>(() => EntitySerializer.ConvertToEntity<StringBuilder>(EntitySerializer.ConvertToBinary(new StringBuilder("text"), serializerType), serializerType));
                Assert.ThrowsAny<SerializationException>(() => EntitySerializer.ConvertToEntities(EntitySerializer.ConvertToBinaries(new[] { new StringBuilder("text") }, serializerType), serializerType));
            }
        }

        [Fact]
        public void WritesARecordWithNullAndNumericFieldsToABinaryFile()
        {
            string file = Path.Combine(NewFolder(), "resources.bin");
            // Writes one ResourceTranslation record as ASCII; the second argument is passed as
            // false.
            var writer = new BinaryFileStreamWriter<ResourceManager.ResourceTranslation>(file, false, Encoding.ASCII);
            writer.Write(new ResourceManager.ResourceTranslation { ResourceId = 7, Culture = "de" });
            writer.Close();

            // Only the set fields appear, each as its text with no separator: ResourceId 7 and
            // Culture "de" give "7de", and the fields left null add nothing.
            Assert.Equal("7de", File.ReadAllText(file, Encoding.ASCII));
        }

        [Fact]
        public void RunsQueuedJobsOneAfterTheOther()
        {
            // Filled by the command on the daemon's thread and read on the test thread, so every
            // change takes the lock.
            var done = new List<object>();
            var allDone = new ManualResetEventSlim();
            var command = new RelayCommand(p =>
            {
                lock (done)
                {
                    done.Add(p);
                    // The third job sets the event the test waits on.
                    if (done.Count == 3)
                    {
                        allDone.Set();
                    }
                }
            });
            var daemon = new JobQueueDaemon();

            // The daemon is started before anything is queued.
            daemon.Start();
            for (int i = 1; i <= 3; i++)
            {
                // Each job carries this test as sender and its number as parameter.
                daemon.Queue(this, command, i);
            }

            // Waits at most 5000 ms for all three jobs, so a stuck queue fails the test instead of
            // hanging it.
            Assert.True(allDone.Wait(5000));
            daemon.Stop();
            // The parameters arrive as 1, 2, 3, the order they were queued in.
            Assert.Equal(new object[] { 1, 2, 3 }, done);
        }

        [Fact]
        public void ChecksForASingleInstanceAndWatchesTheMutex()
        {
            // A unique mutex name keeps this test apart from other runs and from any mutex already
            // on the machine.
            string name = "QuareVel-" + Guid.NewGuid().ToString("N");
            var spy = new MutexSpy(new[] { name });
            var changes = new List<bool>();
            var changed = new ManualResetEventSlim();
            // Each change records whether the watched mutex exists at that moment and releases the
            // wait.
            spy.Changed += (s, e) => { changes.Add(spy.DoesMutexExist); changed.Set(); };

            Assert.False(MutexHelper.DoesMutexExist(name));
            Assert.True(MutexHelper.CreateMutex(out Mutex mutex, name));
            Assert.True(MutexHelper.DoesMutexExist(name));
            // A second create of the same name fails and yields no mutex.
            Assert.False(MutexHelper.CreateMutex(out Mutex second, name));
            Assert.Null(second);

            // The spy starts only after the mutex exists and stops before it is destroyed, so
            // exactly one change, reporting true, can be seen.
            spy.Start();
            Assert.True(changed.Wait(8000));
            spy.Stop();
            MutexHelper.DestroyMutex(mutex);

            // The destruction at the end is not reported because the spy was already stopped.
            Assert.Equal(new[] { true }, changes);
        }

        [Fact]
        public void SeesTheProgramThatAnotherProcessMarkedActive()
        {
            string name = "QuareVel-" + Guid.NewGuid().ToString("N");
            string script = Path.Combine(NewFolder(), "active.cs");
            // The script run by the second process marks the name as active and then blocks on
            // ReadLine, holding its mutex until its input is closed.
            File.WriteAllText(script, "QuareVel.SystemConfiguration.ApplicationHelper.Instance.IsApplicationAlreadyActive(\"" + name + "\"); System.Console.ReadLine();");
            // Input is redirected so the test can end the script by closing it; the script gets
            // the framework assembly as a reference.
            using (var other = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("csharp", "-r:" + typeof(ApplicationHelper).Assembly.Location + " " + script) { UseShellExecute = false, RedirectStandardInput = true }))
            {
                // Polls for up to 30000 ms until the other process has created the mutex.
                Assert.True(SpinWait.SpinUntil(() => MutexHelper.DoesMutexExist(name), 30000));
                // Closing the input ends ReadLine, so the script finishes and the process exits.
                other.StandardInput.Close();
                other.WaitForExit();
            }

            // Once the other process has exited, its mutex no longer exists.
            Assert.False(MutexHelper.DoesMutexExist(name));
        }

        [Fact]
        public void AProgramThatStartsKeepsTheLogOfTheProgramRunning()
        {
            // Points the program's data folder at a new folder, so the log file of this test lands
            // there.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Signatures.MiraRegistryPath))
            {
                key.SetValue("ProgramDataFolder", NewFolder());
            }
            string programFolder = Path.GetDirectoryName(typeof(CommandLineParser).Assembly.Location);
            // Start-up takes this test assembly as the program's assembly and the framework
            // assembly's folder as program folder.
            SystemStartUpHelper.CreateNew(ApplicationSystem.Mira, typeof(BaseFrameworkTests).Assembly, programFolder).StartLogging();
            LogFactory.Instance.Create(Log.PatientManagement).Warning("Mira runs");
            // A second start of logging must keep the warning already in the log file instead of
            // starting it over.
            SystemStartUpHelper.CreateNew(ApplicationSystem.Mira, typeof(BaseFrameworkTests).Assembly, programFolder).StartLogging();

            // The log file path is taken from SystemConfigurationManager after the second start.
            Assert.Contains("Mira runs", File.ReadAllText(SystemConfigurationManager.Instance.ApplicationLogFile));
        }

        [Fact]
        public void TwoProgramsLoggingAtOnceKeepEachOthersLines()
        {
            string file = Path.Combine(NewFolder(), "Mira_Undefined.txt");
            string script = Path.Combine(NewFolder(), "tray.cs");
            // The second process writes through its own NetTraceLogger named "Tray" to the same
            // file, with the same second argument true.
            File.WriteAllText(script, "var logger = new QuareVel.Logging.NetTraceLogger(\"Tray\"); logger.LogTo(\"" + file + "\", true); logger.Info(\"Tray prints\");");
            var logger = new NetTraceLogger("Mira");
            logger.LogTo(file, true);
            // This logger writes its first line before the other process starts and its last after
            // it has exited, which fixes the expected order.
            logger.Info("Starting logging...");
            using (var other = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("csharp", "-r:" + typeof(NetTraceLogger).Assembly.Location + " " + script) { UseShellExecute = false }))
            {
                // Waiting for the exit puts the other process's line between the two lines of this
                // logger.
                other.WaitForExit();
            }
            logger.Info("Mira closes");

            // Other tests of this process may log meanwhile, to the same listener.
            var lines = File.ReadAllLines(file).Select(l => l.Substring(l.IndexOf('['))).Where(l => l.StartsWith("[Mira]") || l.StartsWith("[Tray]"));
            // Each line is cut to start at its first "[", so only the bracketed logger name and
            // the text are compared.
            Assert.Equal(new[] { "[Mira] Starting logging...", "[Tray] Tray prints", "[Mira] Mira closes" }, lines);
        }

        [Fact]
        public void CollectsEventMessages()
        {
            // A parent log and a child log, each with one entry; the child's error carries an
            // exception.
            EventLog log = EventLogHelper.Create();
            EventLog child = EventLogHelper.Create();
            EventLogHelper.Add(log, EventSeverity.Information, "Download started");
            EventLogHelper.Add(child, EventSeverity.Error, "Test 4711 not converted", new InvalidDataException("bad block"));
            // Adds the child log into the parent.
            EventLogHelper.Add(log, child);

            Assert.True(EventLogHelper.Any(log));
            // The count covers only the parent's own information entry, so it is 1; Contains finds
            // no warning in the parent.
            Assert.Equal(1, EventLogHelper.NumberOf(log, EventSeverity.Information));
            Assert.False(EventLogHelper.Contains(log, EventSeverity.Warning));
            // The dump includes the entries of the child log, so both texts appear.
            string dump = EventLogHelper.Dump(log);
            Assert.Contains("Download started", dump);
            Assert.Contains("Test 4711 not converted", dump);
        }

        [Fact]
        public async Task RunsRelayCommandsAndTellsWhenTheyCanRun()
        {
            bool allowed = false;
            int executed = 0;
            // The predicate reads allowed at each call, so CanExecute follows the variable without
            // any event.
            var command = new RelayCommand(p => executed += (int)p, p => allowed);
            int changes = 0;
            command.CanExecuteChanged += (s, e) => changes++;

            Assert.False(command.CanExecute(null));
            allowed = true;
            Assert.True(command.CanExecute(null));
            command.Execute(5);
            Assert.Equal(5, executed);
            // Only the existence of a change notification is checked, not how many there were.
            Assert.True(changes >= 1);

            // A requery reaches the handlers of a live command; a command dropped with its handler
            // is not kept alive by the requery events, nor is its handler called any more.
            int before = changes;
            // The requery raises CanExecuteChanged exactly once on this live command.
            GlobalCommandManager.Requery(this);
            Assert.Equal(before + 1, changes);
            int staleCalls = 0;
            var dropped = new List<WeakReference>();
            // The dropped commands are made on a separate thread, so no local variable of this
            // method holds them when the garbage collector runs.
            var thread = new Thread(() =>
            {
                foreach (System.Windows.Input.ICommand droppedCommand in new System.Windows.Input.ICommand[] { new RelayCommand(p => { }, p => true), new AsyncRelayCommand(p => Task.Delay(0), p => true) })
                {
                    droppedCommand.CanExecuteChanged += (s, e) => staleCalls++;
                    dropped.Add(new WeakReference(droppedCommand));
                }
            });
            thread.Start();
            thread.Join();
            // Collect, wait for finalizers, collect again, so objects released by finalizers are
            // gone as well.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.All(dropped, d => Assert.False(d.IsAlive));
            GlobalCommandManager.Requery(this);
            // Both the framework's requery and the WPF requery are raised; neither may reach the
            // collected handlers.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            Assert.Equal(0, staleCalls);

            var completed = new TaskCompletionSource<bool>();
            // The async command adds its parameter after a short delay, and its Completed event
            // ends the wait.
            var asyncCommand = new AsyncRelayCommand(async p => { await Task.Delay(10); executed += (int)p; });
            asyncCommand.Completed += (s, e) => completed.TrySetResult(true);
            asyncCommand.Execute(2);
            // WhenAny with a 5000 ms delay turns a command that never completes into a failed
            // assert instead of a hang.
            Assert.True(await Task.WhenAny(completed.Task, Task.Delay(5000)) == completed.Task);
            // 5 from the first command plus 2 from this one gives 7.
            Assert.Equal(7, executed);
        }

        [Fact]
        public void StartsTheProgramFromItsAppConfigAndLogsToAFile()
        {
            string dataFolder = NewFolder();
            // The data folder named in the registry also receives the configuration file and the
            // log.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Signatures.MiraRegistryPath))
            {
                key.SetValue("ProgramDataFolder", dataFolder);
            }
            string configFile = Path.Combine(dataFolder, "Mira.exe.config");
            // Loads QuareVel.dll and lists two components: a core component and one guarded by the
            // registry switch LicensedModule, which this test never sets.
            File.WriteAllText(configFile,
                "<configuration><configSections>" +
                "<section name=\"AssemblyLoaderConfiguration\" type=\"QuareVel.SystemConfiguration.Assembly.AssemblyLoaderConfiguration, QuareVel\" />" +
                "<section name=\"ComponentLoaderConfiguration\" type=\"QuareVel.SystemConfiguration.Component.ComponentLoaderConfiguration, QuareVel\" />" +
                "</configSections>" +
                "<AssemblyLoaderConfiguration><Assembly Name=\"QuareVel.dll\" /></AssemblyLoaderConfiguration>" +
                "<ComponentLoaderConfiguration>" +
                "<Component Name=\"QuareVel.SystemConfiguration.SystemConfigurationComponent\" Assembly=\"QuareVel.dll\" Role=\"Core\" />" +
                "<Component Name=\"QuareVel.Licensed.Module\" Assembly=\"QuareVel.dll\" RegistrySwitch=\"LicensedModule\" />" +
                "</ComponentLoaderConfiguration></configuration>");
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFile }, ConfigurationUserLevel.None);
            string programFolder = Path.GetDirectoryName(typeof(CommandLineParser).Assembly.Location);

            // Logging starts first, so the later steps are written to Mira.log; Configure then
            // loads the listed assemblies and components.
            SystemStartUpHelper.CreateNew(ApplicationSystem.Mira, configuration, typeof(BaseFrameworkTests).Assembly, programFolder)
                .StartLogging("Mira.log")
                .AddAssemblySearchPath(programFolder)
                .Configure();
            // The arguments are formatted into the message: 42 gives "Patient 42 not found".
            LogFactory.Instance.Create(Log.PatientManagement).Warning("Patient {0} not found", 42);

            // The data directory comes from the registry value set above.
            Assert.Equal(dataFolder, SystemConfigurationManager.Instance.ApplicationDataDirectory);
            // The revision 17 is the last part of the file version declared for this assembly,
            // which is passed in as the program's assembly.
            Assert.Equal(17, SystemConfigurationManager.Instance.ApplicationRevisionNumber);
            Assert.NotNull(AssemblyManager.Instance.Get("QuareVel.dll"));
            // The core component is loaded exactly once.
            Assert.Single(ComponentManager.Instance.Plugins, p => p is SystemConfigurationComponent);
            string log = File.ReadAllText(Path.Combine(dataFolder, "Mira.log"));
            Assert.Contains("Starting logging...", log);
            // The log reports the component behind the unset registry switch as switched off.
            Assert.Contains("switched off", log);
            Assert.Contains("Patient 42 not found", log);
        }
    }
}
