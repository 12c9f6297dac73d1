/*
 * Exercises patient-related components through the import and export paths of data exchange and
 * through helper services. The areas covered are patient import and search, GDT export of selected
 * patients' tests, site and facility import, risk indicator activation, print file names and the
 * password-protected support file. Import wraps the records in a result set, feeds it to a
 * component built on a fresh unit of work, saves that unit and returns the event log. The
 * assertions then read the stored state through new contexts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using Ionic.Zip;
using QuareVel.AudiologyTest;
using QuareVel.Automaton.Command;
using QuareVel.CustomerSupport;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.GDT;
using QuareVel.DataExchange.GDT.PersistenceLayer;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.FileSystem;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.Services;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.SiteAndFacilityManagement;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.SystemConfiguration.Services;
using QuareVel.SystemInformation;
using QuareVel.Tests.DataExchange;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using Xunit;

namespace QuareVel.Tests.PatientManagement
{
    /// <summary>
    /// Patient data beside the browser (part 012): the patient search, patients, risk indicators,
    /// sites and facilities through data exchange, print file names and the support file.
    /// </summary>
    public class PatientDataTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this initializer gives every test a new
        /// database. The returned folder serves both as the GDT exchange folder and as the place
        /// for the support file.
        /// </summary>
        private readonly string folder = GdtTests.StartOnNewDatabase();

        /// <summary>
        /// The search keeps a dialog service of the mobile contracts that it never calls, and that no screen of the parts implements.
        /// </summary>
        private class NoDialogs : QuareVel.Contracts.Services.IDialogService
        {
            public void ShowDialog(string message) { }

            public void ShowDeleteConfirmation() { }

            public void ShowAddToFavoriteConfirmation() { }

            public void ShowPushNotificationQuestion() { }
        }

        /// <summary>
        /// Delegates to the builder in HearingCoachTests, so patients here have the same shape: one
        /// Patient-relation contact and a new Id.
        /// </summary>
        private static Patient Patient(string number, string surname, string forename, DateTime birth)
        {
            return HearingCoachTests.Patient(number, surname, forename, birth);
        }

        /// <summary>
        /// Hands the records to <paramref name="component"/> as an import does, in one unit of work saved after.
        /// </summary>
        private static EventLog Import(Func<UnitOfWork, IImportDataExchangeResultSet> component, DataExchangeOverwriteOptions options, params object[] received)
        {
            var resultSet = new DataExchangeResultSet();
            // GroupBy keeps the order in which each type first appears in received. Each group is
            // copied into an array of its exact runtime type, so AddResults gets, for example, a
            // Patient[] or a RiskIndicator[] rather than an object[].
            foreach (var group in received.GroupBy(r => r.GetType()))
            {
                var records = Array.CreateInstance(group.Key, group.Count());
                group.ToArray().CopyTo(records, 0);
                resultSet.AddResults((IEnumerable<object>)records);
            }

            var session = new DataExchangeSessionConfiguration();
            // Only the default overwrite option is set; the tests pass either None or
            // AlwaysOverwrite.
            session.Options.DefaultOverwriteOptions = options;
            var eventLog = EventLogHelper.Create();
            using (var unitOfWork = new UnitOfWork())
            {
                // The transmission is always created with the DataExchangePathTrackLevel2
                // signature and the Import type, whichever component receives the records.
                component(unitOfWork).ImportDataExchangeResultSet(resultSet, session, DataExchangeTransmissionFactory.Create(Signatures.DataExchangePathTrackLevel2, DataExchangeType.Import, Guid.Empty), eventLog);
                // Save runs only after the whole result set has gone through the component.
                // Nothing of the import is stored before that point.
                unitOfWork.Save();
            }

            return eventLog;
        }

        private static IImportDataExchangeResultSet Patients(UnitOfWork unitOfWork)
        {
            // The import target for patients and their risk indicators: the patient management
            // component working on the given unit of work.
            return new QuareVel.PatientManagement.Mira.WindowsForms.PatientManagementComponent { Context = unitOfWork };
        }

        [Fact]
        public void ImportsPatientsMatchingTheKnownOnesAndFindsThemByRecordNumberSurnameAndAddress()
        {
            // The second import brings the same person again, with the record number padded by
            // spaces. The search below expects exactly one stored R-100, so the import must match
            // the padded number to the known patient instead of adding a second one.
            Import(Patients, DataExchangeOverwriteOptions.None, Patient("R-100", "Muster", "Anna", new DateTime(2020, 2, 1)));
            var ben = Patient("R-200", "Beispiel", "Ben", new DateTime(2021, 3, 4));
            ben.ContactOfPatient.ContactToContactAddressAssociations = new List<ContactToContactAddressAssociation> { new ContactToContactAddressAssociation { ContactAddress = new ContactAddress { Id = Guid.NewGuid(), Address1 = "Musterweg 5" } } };
            Import(Patients, DataExchangeOverwriteOptions.None, Patient(" R-100 ", "Muster", "Anna", new DateTime(2020, 2, 1)), ben);

            var search = new PatientSearchService(new NoDialogs(), ApplicationModelContext.Create());
            // Muster matches the surname of R-100 and, as a substring, the street Musterweg 5 of
            // R-200. A duplicated R-100 would make this sequence three long.
            Assert.Equal(new[] { "R-100", "R-200" }, search.GetByCommonFieldsAsync("Muster").Result.Select(p => p.PatientRecordNumber).OrderBy(n => n));
            // -10 is found only inside a record number, and weg only inside the address.
            Assert.Equal("R-100", search.GetByCommonFieldsAsync("-10").Result.Single().PatientRecordNumber);
            Assert.Equal("R-200", search.GetByCommonFieldsAsync("weg").Result.Single().PatientRecordNumber);
            // A blank search text is expected to fail with ArgumentNullException.
            // GetAwaiter().GetResult() rethrows that exception directly, whereas Result would wrap
            // it in an AggregateException.
            Assert.Throws<ArgumentNullException>(() => search.GetByCommonFieldsAsync(" ").GetAwaiter().GetResult());

            // The patient data manager lists the stored patients that its text filter matches.
            var manager = new PatientDataManager { Context = new UnitOfWork(), TextFilter = "Muster" };
            object listed = null;
            // Refresh reports its list through the Changed event, so the handler captures
            // ChangedObject.
            manager.Changed += (sender, e) => listed = e.ChangedObject;
            manager.Refresh();
            // The same filter text Muster lists only R-100 here, so the address of R-200 does not
            // count for this filter.
            Assert.Equal("R-100", Assert.IsAssignableFrom<IEnumerable<Patient>>(listed).Single().PatientRecordNumber);
        }

        [Fact]
        public void ExportsTheTestsOfTheSelectedPatientsAndRefusesPatientsWithoutTests()
        {
            var anna = Patient("R-100", "Muster", "Anna", new DateTime(2020, 2, 1));
            var ben = Patient("R-200", "Beispiel", "Ben", new DateTime(2021, 3, 4));
            Import(Patients, DataExchangeOverwriteOptions.None, anna, ben);
            using (var context = ApplicationModelContext.Create())
            {
                // Only the first patient gets a test. It is written straight to the database as a
                // tympanometry entry with a new TestDetailId.
                context.AudiologyTestInformation.AddObject(new AudiologyTestInformation { TestDetailId = Guid.NewGuid(), TestTypeSignature = Signatures.TestTymp, PatientId = anna.Id, TestName = "Tymp", TestDate = new DateTime(2024, 3, 5, 14, 7, 9) });
                context.Save();
            }

            var viewModel = new GdtConfigurationViewModel(new NavigationService(), new DialogService(),
                new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create), CommandManager.Instance);
            // The GDT configuration is loaded, given sender and receiver ids, pointed at the test
            // folder and saved. The file checked below is named by the receiver id followed by the
            // sender id, with a .GDT extension.
            viewModel.LoadGdtConfigurationCommand.Execute(null);
            viewModel.GdtConfiguration.SenderId = "QUAREVEL";
            viewModel.GdtConfiguration.ReceiverId = "PRAXIS01";
            viewModel.GdtConfiguration.Folder = this.folder;
            viewModel.GdtConfiguration.SpoolFolder = this.folder;
            viewModel.SaveCommand.Execute(null);

            // As the export of the data exchange screens joins them: the exporter asks the patient management for the selected patients' tests.
            var component = new QuareVel.PatientManagement.Mira.WindowsForms.PatientManagementComponent { Context = new UnitOfWork() };
            // Each call builds a new manager. Its callback forwards the exporter, selector, map
            // and report to the component and names only this patient's Id under the key Patients.
            // The callback takes report before map, while PrepareAndExportDataExchangeEntities
            // takes map before report.
            Action<Patient> export = patient => new GdtDataExchangeManager
                    {
                        CallBack = (exporter, selector, report, map) => component.PrepareAndExportDataExchangeEntities(exporter, selector, map, report, new Dictionary<string, List<Guid>> { { "Patients", new List<Guid> { patient.Id } } })
                    }.StartDataExchange(PatientDataExchangeSourceSelectors.AllAudiologyTestInformationSelectedPatient, EventLogHelper.Create());

            export(anna);
            // The GDT file is expected to contain 3000 immediately followed by the exported
            // patient's record number.
            Assert.Contains("3000R-100", File.ReadAllText(Path.Combine(this.folder, "PRAXIS01QUAREVEL.GDT")));
            // The second patient has no tests, and exporting that patient is expected to throw
            // DataExchangeException.
            Assert.Throws<DataExchangeException>(() => export(ben));
        }
        [Fact]
        public void ImportsSitesLocationTypesAndFacilitiesAndExportsAFacility()
        {
            var site = new Site { Id = Guid.NewGuid(), Name = "Klinikum", Code = "K1" };
            var ward = new LocationType { Id = Guid.NewGuid(), Name = "Ward", Code = "W" };
            var neonatal = new Facility { Id = Guid.NewGuid(), Name = "Neonatal", SiteId = site.Id, LocationTypes = new ObservableCollection<LocationType> { ward } };
            // The second facility points to a site Id that appears in no imported record.
            var elsewhere = new Facility { Id = Guid.NewGuid(), Name = "Elsewhere", SiteId = Guid.NewGuid() };

            // The arguments list the facilities before the location type. Because Import keeps
            // first-appearance order, the Facility group reaches the component before the
            // LocationType group.
            var eventLog = Import(unitOfWork => new SiteAndFacilityComponent { Context = unitOfWork }, DataExchangeOverwriteOptions.AlwaysOverwrite, site, neonatal, elsewhere, ward);

            var component = new SiteAndFacilityComponent { Context = new UnitOfWork() };
            // The exported facility is read by property name: Name, SiteId and the LocationTypes
            // collection.
            var exported = component.ExportFacility(neonatal.Id, null);
            Assert.Equal(new object[] { "Neonatal", site.Id }, new[] { exported["Name"], exported["SiteId"] });
            Assert.Equal("Ward", ((IEnumerable<LocationType>)exported["LocationTypes"]).Single().Name);
            // The facility with the unknown site is expected not to be stored, so exporting it
            // yields null. Its name is expected in the import's event log.
            Assert.Null(component.ExportFacility(elsewhere.Id, null));
            Assert.Contains("Elsewhere", EventLogHelper.Dump(eventLog));
        }

        [Fact]
        public void ImportsThePatientsRiskIndicatorsAndActivatesOnlyTheListedOnes()
        {
            var anna = Patient("R-100", "Muster", "Anna", new DateTime(2020, 2, 1));
            var hereditary = new RiskIndicator { Id = Guid.NewGuid(), Name = "Hereditary", IsActive = false };
            var infection = new RiskIndicator { Id = Guid.NewGuid(), Name = "Infection", IsActive = true };
            var unrated = new RiskIndicator { Id = Guid.NewGuid(), Name = "Unrated" };
            // The three indicators have IsActive false, true and unset. One PatientRiskIndicator
            // links the patient to the first of them with value 1.
            Import(Patients, DataExchangeOverwriteOptions.None, anna, hereditary, infection, unrated, new PatientRiskIndicator { PatientId = anna.Id, RiskIndicatorId = hereditary.Id, RiskIndicatorValue = 1 });

            var eventLog = EventLogHelper.Create();
            using (var unitOfWork = new UnitOfWork())
            {
                // Besides the imported indicator, the list holds one with a new Id that was never
                // imported. The event log is passed by ref.
                new QuareVel.PatientManagement.Mira.WindowsForms.PatientManagementComponent { Context = unitOfWork }.ActivateEntities(new[] { hereditary, new RiskIndicator { Id = Guid.NewGuid(), Name = "Unknown" } }, ref eventLog, true);
                unitOfWork.Save();
            }

            using (var context = new ApplicationModelContext())
            {
                // Afterwards only the listed indicator is active. The one that was active becomes
                // false and the unset one stays null, so activation switches off unlisted
                // indicators that have a value and leaves null ones alone.
                Assert.Equal(new bool?[] { true, false, null }, new[] { hereditary.Id, infection.Id, unrated.Id }.Select(id => context.RiskIndicators.Single(r => r.Id == id).IsActive));
                Assert.Equal(hereditary.Id, context.PatientRiskIndicators.Single(r => r.PatientId == anna.Id).RiskIndicatorId);
            }

            // The unknown indicator is expected to be reported in the event log rather than to
            // cause a throw.
            Assert.Contains("Unknown", EventLogHelper.Dump(eventLog));

            // A second indicator of the patient gets its own row; all answered No gives No overall.
            Import(Patients, DataExchangeOverwriteOptions.None, new PatientRiskIndicator { PatientId = anna.Id, RiskIndicatorId = infection.Id, RiskIndicatorValue = 1 });
            using (var context = new ApplicationModelContext())
            {
                // Two rows show that the second import added a row for the same patient instead of
                // replacing the first one.
                Assert.Equal(2, context.PatientRiskIndicators.Count(r => r.PatientId == anna.Id));
                Assert.Equal((short?)1, context.Patients.Single(p => p.Id == anna.Id).OverallRiskIndicator);
            }
        }

        /// <summary>
        /// The clock of the print file names at a fixed afternoon.
        /// </summary>
        private class Afternoon : QuareVel.Contracts.Services.IProvideDateTimeInformation
        {
            /// <summary>
            /// Now is a fixed instant, so the timestamp in a default file name is known in advance.
            /// </summary>
            public DateTime Now => new DateTime(2024, 12, 5, 14, 5, 0);

            public DateTime Today => Now.Date;

            /// <summary>
            /// One tick before the next midnight, which is the last instant that still belongs to
            /// Today.
            /// </summary>
            public DateTime EndOfToday => Today.AddDays(1).AddTicks(-1);
        }

        [Fact]
        public void NamesPrintFilesAfterTheConfiguredPattern()
        {
            var anna = Patient("R/100", "Muster", "Anna", new DateTime(2020, 2, 1));
            Func<TestObject, int, AudiologyTestInformation> test = (ear, hour) => new AudiologyTestInformation { TestName = "Tymp", ETestObject = ear, TestDate = new DateTime(2024, 3, 5, hour, 0, 0) };
            var service = new PrintFileNameProviderService(new Afternoon(), new FileSystemHelperService());
            // Without a configured pattern, the name is the patient's Id, an underscore and Now as
            // yyyyMMddHHmmss; the tests argument may be null.
            Assert.Equal(anna.Id + "_20241205140500", service.GetFileName(anna, null));

            // The pattern goes into the system configuration, and finally undoes it through
            // ResetConfigurationChanges. A failed assertion therefore does not leave the pattern
            // in place for other tests.
            SystemConfigurationManager.Instance.SetSystemConfigurationValue(Signatures.ComponentPathSystemConfiguration, "KeyPrintFileNamePattern", "{PatientId}_{PatientDob}_{TestName}_{TestedEar}_{ExaminationDate}");
            try
            {
                // The slash in R/100 is expected to become @, and the birth date to be written
                // yyyyMMdd. One test is on the right ear and one on the left, so the ear
                // placeholder takes the both-ears text. Both tests fall on the same day, so one
                // examination date in yyyy-MM-dd form follows.
                Assert.Equal("R@100_20200201_Tymp_" + AppResources.QuareVel__AudiologyTest__DeviceEarCode__BothEarsObsolete + "_2024-03-05",
                    service.GetFileName(anna, new[] { test(TestObject.RightEar, 9), test(TestObject.LeftEar, 14) }));
                // With neither a patient nor tests, every placeholder turns into [MISSING].
                Assert.Equal("[MISSING]_[MISSING]_[MISSING]_[MISSING]_[MISSING]", service.GetFileName(null, null));
            }
            finally
            {
                SystemConfigurationManager.Instance.ResetConfigurationChanges();
            }
        }

        [Fact]
        public void PacksTheSupportFileUnderItsPassword()
        {
            var supportFile = new SupportFile();
            // Two blobs share the name FlashData, one blob is empty and one text is blank. The zip
            // is expected to hold three entries and the first FlashData bytes, so the empty blob
            // and the blank text are left out and the first blob of a duplicate name is kept.
            SupportFileHelper.AttachBlob(supportFile, "FlashData", new byte[] { 1, 2, 3 });
            SupportFileHelper.AttachBlob(supportFile, "FlashData", new byte[] { 9 });
            SupportFileHelper.AttachBlob(supportFile, "Empty", new byte[0]);
            SupportFileHelper.AttachTextData(supportFile, " ");
            SupportFileHelper.AttachTextData(supportFile, "Serial 4711");
            var eventLog = EventLogHelper.Create();
            eventLog.Add(EventSeverity.Error, "Download failed");
            SupportFileHelper.AttachEventLog(supportFile, eventLog);

            // Pack returns the path of the archive it wrote, which the test then opens with
            // DotNetZip.
            string file = SupportFileHelper.Pack(supportFile, Path.Combine(this.folder, "support.dump"), "secret", true, CancellationToken.None);

            using (var zip = ZipFile.Read(file))
            {
                Assert.Equal(new[] { "EventLog_0", "FlashData", "TextFile_0" }, zip.Entries.Select(e => e.FileName).OrderBy(n => n));
                // The entries are encrypted with WinZip AES-256, so extracting with the wrong
                // password raises BadPasswordException.
                Assert.Equal(EncryptionAlgorithm.WinZipAes256, zip["FlashData"].Encryption);
                var flashData = new MemoryStream();
                zip["FlashData"].ExtractWithPassword(flashData, "secret");
                Assert.Equal(new byte[] { 1, 2, 3 }, flashData.ToArray());
                Assert.Throws<BadPasswordException>(() => zip["TextFile_0"].ExtractWithPassword(new MemoryStream(), "guess"));
            }

            // Packing a null support file is expected to return an empty string.
            Assert.Equal(string.Empty, SupportFileHelper.Pack(null, file, "secret", true, CancellationToken.None));
        }
    }
}
