/*
 * Imports a service file through the Service File Integrator's view model into a new database,
 * then checks the stored licence row. The test builds a password-protected zip holding one licence
 * file, next to a plain text file. SetImportFilesCommand splits the two into ServiceFiles and
 * InvalidServiceFiles. The test then starts the asynchronous import and blocks on its completion
 * event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Ionic.Zip;
using QuareVel.Contracts.Command;
using QuareVel.DataPersistence;
using QuareVel.DatabaseUpdateManagement;
using QuareVel.Events;
using QuareVel.PersistenceLayer;
using QuareVel.ServiceFileIntegrator;
using QuareVel.Tests.Database;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using Xunit;

namespace QuareVel.Tests.Programs
{
    /// <summary>
    /// The Service File Integrator (part 002): its view model sorts the files of the command line
    /// and imports the service files (zipped licence files) into the database.
    /// </summary>
    public class ServiceFileIntegratorTests
    {
        [Fact]
        public void ImportsTheLicensesOfAServiceFileAndRefusesAListWithoutServiceFiles()
        {
            // Database updates are applied so that the InstrumentLicense table exists for the
            // import to write into.
            DatabaseTests.StartOnNewDatabase().ApplyDatabaseUpdates(null, null, EventLogHelper.Create());
            string folder = Path.Combine(Path.GetTempPath(), "quarevel-sfi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string serviceFile = Path.Combine(folder, "Service4711.Mira"), otherFile = Path.Combine(folder, "notes.txt");
            File.WriteAllText(otherFile, "no service file");
            using (var zip = new ZipFile { Password = "<zip-password>" })
            {
                zip.AddEntry("4711.palc", "<PathLicenseFile><SerialNumber>4711</SerialNumber><UnixDate>1765700000</UnixDate><RequiredFirmwareBuild>7500</RequiredFirmwareBuild>"
                    + "<Licenses><License><Module>TEOAE</Module><Key>ABCD-1234</Key></License></Licenses></PathLicenseFile>");
                zip.Save(serviceFile);
            }

            var viewModel = new ServiceFileIntegrationViewModel(new StandaloneDialogService(), new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create));
            // An empty file list cannot be set at all.
            Assert.False(viewModel.SetImportFilesCommand.CanExecute(new string[0]));
            viewModel.SetImportFilesCommand.Execute(new[] { otherFile });
            // A list with no service file is accepted but leaves ServiceFiles empty.
            Assert.Empty(viewModel.ServiceFiles);

            viewModel.SetImportFilesCommand.Execute(new[] { serviceFile, otherFile });
            Assert.Equal(new[] { serviceFile }, viewModel.ServiceFiles);
            Assert.Equal(new[] { otherFile }, viewModel.InvalidServiceFiles);
            var completed = new ManualResetEventSlim();
            var status = CommandCompletionStatus.None;
            // The handler is subscribed before the import starts, so the completion cannot be
            // missed; it keeps the status and releases the wait.
            viewModel.CommandCompletionChanged += (sender, e) => { status = e.Status; completed.Set(); };
            viewModel.StartAsyncImportFilesCommand.Execute(null);

            Assert.True(completed.Wait(TimeSpan.FromSeconds(60)));
            Assert.Equal(CommandCompletionStatus.Completed, status);
            // The serial 4711 from the licence's SerialNumber is matched as a long, together with
            // the module and key of its single License entry.
            Assert.True(new DatabaseUpdateManager().DoesRowExist("InstrumentLicense", new Dictionary<string, object> { { "InstrumentSerial", 4711L }, { "ModuleName", "TEOAE" }, { "LicenseCode", "ABCD-1234" } }));
            Directory.Delete(folder, true);
        }
    }
}
