/*
 * Hands a result set of two patients and one tympanometry test to the PathTrack Level 2 component
 * as an import, then checks that all of it reached the database. The component gets a unit of work
 * as its Context and writes into it during ExchangeResultSet; the Save after that call stores the
 * data. New contexts then read the patients and the test back.
 */
using System.Linq;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.PathTrackLevel2;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration.Component;
using QuareVel.Tymp;
using QuareVel.Tymp.PersistenceLayer;
using Xunit;

namespace QuareVel.Tests.DataExchange
{
    /// <summary>
    /// PathTrack Level 2 (part 009): a result set handed to the import plug-ins (patients, then
    /// the test types), i.e. loaded into the local database.
    /// </summary>
    public class PathTrackLevel2Tests
    {
        [Fact]
        public void LoadsTheResultSetsPatientsAndTestsIntoTheDatabase()
        {
            TestTypes.TestPluginTests.StartMainProgramOnNewDatabase();
            // The patient management component is added to the main program's components, so the
            // patients of the result set have an import plug-in.
            ComponentManager.Instance.Add(new PatientManagementComponent());
            var resultSet = new DataExchangeResultSet();
            var anna = HearingCoachTests.Patient("P-1", "Müller", "Anna", new System.DateTime(1980, 12, 24));
            resultSet.AddResults(new[] { anna, HearingCoachTests.Patient("P-2", "Schmidt", "Ben", new System.DateTime(1975, 1, 2)) });
            // The test belongs to Anna and is found again by its AudiologyTestId; its PeakdaPa of
            // -40 is the value checked.
            var test = new TympTestInformation { Id = System.Guid.NewGuid(), AudiologyTestId = System.Guid.NewGuid(), PatientId = anna.Id, TestTimeStamp = new System.DateTime(2024, 3, 5), ECV = 1.25, PeakdaPa = -40 };
            resultSet.AddResults(new[] { test });
            // Single fails unless exactly one such component has been registered.
            var component = ComponentManager.Instance.Plugins.OfType<PathTrackLevel2DataExchangeComponent>().Single();

            ExchangeResult result;
            // As the caller of an import does: the result set goes into one unit of work, saved after.
            using (var unitOfWork = new UnitOfWork())
            {
                component.Context = unitOfWork;
                result = component.ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(),
                    DataExchangeTransmissionFactory.Create(Signatures.DataExchangePathTrackLevel2, DataExchangeType.Import, System.Guid.Empty), EventLogHelper.Create());
                // Save runs only after ExchangeResultSet returns, and the checks below open new
                // contexts, so they see only what was saved.
                unitOfWork.Save();
            }

            Assert.Equal(ExchangeResult.Successfully, result);
            using (var context = new ApplicationModelContext())
            {
                // The numbers are sorted before the comparison, so the check does not depend on
                // the order the database returns.
                Assert.Equal(new[] { "P-1", "P-2" }, context.Patients.Select(p => p.PatientRecordNumber).OrderBy(n => n).ToArray());
                Assert.Equal("Müller", context.Patients.Single(p => p.PatientRecordNumber == "P-1").PatientContactAssociations.Single().Contact.Surname);
            }
            using (var context = new TympContext())
            {
                Assert.Equal(-40, context.TympTestInformation.Single(t => t.AudiologyTestId == test.AudiologyTestId).PeakdaPa);
            }
        }
    }
}
