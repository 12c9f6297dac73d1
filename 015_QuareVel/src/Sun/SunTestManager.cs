/*
 * Singleton model that holds the currently selected Sun test detail and notifies views when it
 * changes. A single-selection helper loads SunTestInformation rows through TestInformationAdapter
 * and reports its changes to OnModelChanged, which re-raises them to Changed subscribers with the
 * selected item. Refresh and the patient-change handler both reload the detail matching an
 * audiology test id and select the first match. The static CreateAudiologyTestInformation builds
 * the overview record for a Sun result and links the two through a new id.
 */
namespace QuareVel.Sun
{
    #region Using Directives

    using QuareVel;
    using QuareVel.AudiologyTest;
    using QuareVel.DataExchange;
    using QuareVel.DataExchange.Map;
    using QuareVel.DataPersistence;
    using QuareVel.InstrumentManagement;
    using QuareVel.Logging;
    using QuareVel.PatientManagement;
    using QuareVel.Singleton;
    using QuareVel.UserInterface.ModelViewController;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using QuareVel.Type1077.DataExchange.Column;
    using QuareVel.Sun.PersistenceLayer;

    #endregion Using Directives

    public class SunTestManager : IModel
    {
        #region Constructors

        /// <summary>
        /// Private, so other code gets the shared instance through Instance, and the helper calls
        /// OnModelChanged when its data changes.
        /// </summary>
        private SunTestManager()
        {
            this.detailDataModelHelper = new SingleSelectionModelHelper<SunTestInformation, TestInformationAdapter>(
                OnModelChanged);
        }

        #endregion Constructors

        #region Public Events

        public event EventHandler<ModelChangedEventArgs> Changed
        {
            add
            {
                // A new handler is invoked right away with the current selection, which may be
                // null, before it is subscribed, so a view gets the state without waiting for the
                // next change.
                value.Invoke(this, ModelChangedEventArgs.Create(
                    this.detailDataModelHelper.SelectedItem,
                    ChangeType.SelectionChanged));

                this.ModelChanged += value;
            }

            // Removal only unsubscribes, and no final notification is sent.
            remove
            {
                this.ModelChanged -= value;
            }
        }

        #endregion Public Events

        #region Public Properties
        #endregion Public Properties

        #region Public Methods

        public void Refresh()
        {
            // With nothing selected there is no test id to reload, so the call does nothing.
            if (this.detailDataModelHelper.SelectedItem != null)
            {
                // The selection is copied to a local first, so the filter below uses this test's
                // id rather than whatever SelectedItem holds when the adapter runs it.
                SunTestInformation currentDetailTest = this.detailDataModelHelper.SelectedItem;

                this.detailDataModelHelper.LoadItems(adapter =>
                    adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));
                // Selects the first reloaded row, or null when none match.
                this.detailDataModelHelper.SelectedItem = this.detailDataModelHelper.Items.FirstOrDefault();
            }
        }

        public static AudiologyTestInformation CreateAudiologyTestInformation(SunTestInformation sunTestInformation)
        {
            AudiologyTestResult testResult;
            // A TotalNr of exactly 11 counts as a pass whatever TestResult says. Otherwise the
            // Pass and Referred codes map directly, and every other value, including null, becomes
            // Incomplete.
            if (sunTestInformation.TotalNr != null && sunTestInformation.TotalNr == 11)
            {
                testResult = AudiologyTestResult.Pass;
            }
            else
            {
                switch (sunTestInformation.TestResult)
                {
                    case (int)T1077AudiologyTestResult.Pass:
                        testResult = AudiologyTestResult.Pass;
                        break;
                    case (int)T1077AudiologyTestResult.Referred:
                        testResult = AudiologyTestResult.Refer;
                        break;
                    default:
                        testResult = AudiologyTestResult.Incomplete;
                        break;
                }
            }

            // Results are set only for the tested ears. For example, BothEars copies the result to
            // both sides, while an unknown ear code leaves both null and the test object at 0.
            AudiologyTestResult? resultRight = null, resultLeft = null;

            TestObject testObject = 0;

            switch (sunTestInformation.Ear)
            {
                case (int)DeviceEarCode.LeftEar:
                    resultLeft = testResult;

                    testObject = TestObject.LeftEar;
                    break;
                case (int)DeviceEarCode.RightEar:
                    resultRight = testResult;

                    testObject = TestObject.RightEar;
                    break;
                case (int)DeviceEarCode.BothEars:
                    resultRight = testResult;
                    resultLeft = testResult;

                    testObject = TestObject.BothEars;
                    break;
                default:
                    break;
            }

            // Duration is multiplied by 1000 into milliseconds, so 42 becomes 42000, and a null
            // duration gives 0.
            int durationMs = sunTestInformation.Duration == null ? 0 : (int)sunTestInformation.Duration * 1000;

            AudiologyTestInformation audiologyTest = new AudiologyTestInformation
            {
                TestDetailId = Guid.NewGuid(),
                ETestType = TestType.Sun,
                ETestObject = testObject,
                TestTypeSignature = SunTestInformation.TestTypeSignature,
                PatientId = sunTestInformation.PatientId,
                TestDate = sunTestInformation.TestTimeStamp,
                ERightEarTestResult = resultRight,
                ELeftEarTestResult = resultLeft,
                Duration = durationMs
            };

            // Empty Guids are skipped, so the new record keeps its own values for user, location
            // and facility.
            if (sunTestInformation.UserAccountId != Guid.Empty)
            {
                audiologyTest.UserAccountId = sunTestInformation.UserAccountId;
            }

            if (sunTestInformation.LocationId != Guid.Empty)
            {
                audiologyTest.FacilityLocationId = sunTestInformation.LocationId;
            }

            if (sunTestInformation.FacilityId != Guid.Empty)
            {
                audiologyTest.FacilityId = sunTestInformation.FacilityId;
            }

            // As a side effect, the Sun record gets the new TestDetailId as its AudiologyTestId,
            // which is the key that Refresh and OnPatientManagerChanged filter on.
            sunTestInformation.AudiologyTestId = audiologyTest.TestDetailId;

            // Matches instruments by comparing each serial number with the record's serial
            // converted to string, case-sensitively. With no match, InstrumentId stays unset.
            Instrument instrument = InstrumentManager.Instance.Instruments.FirstOrDefault(
                i => string.Compare(i.SerialNumber, Convert.ToString(sunTestInformation.InstrumentSerialNumber)) == 0);

            if (instrument != null)
            {
                audiologyTest.InstrumentId = instrument.Id;
            }

            if (!string.IsNullOrEmpty(sunTestInformation.TestName))
            {
                audiologyTest.TestName = sunTestInformation.TestName;
            }

            return audiologyTest;
        }

        public static void Export(IEnumerable<DataExchangeEntity> dataExchangeEntities, RecordMap map)
        {
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Updates Sun test detail information due to modified patient measurement records (BRANODEX.Core).
        /// </summary>
        private void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            // Reacts only to audiology test changes carrying the Sun signature, then reloads and
            // selects the matching detail record.
            if (e != null && e.Type == typeof(AudiologyTestInformation))
            {
                if (e.ChangedObject is AudiologyTestInformation)
                {
                    AudiologyTestInformation audiologyTest = e.ChangedObject as AudiologyTestInformation;

                    if (audiologyTest.TestTypeSignature != null && audiologyTest.TestTypeSignature == SunTestInformation.TestTypeSignature)
                    {
                        this.detailDataModelHelper.LoadItems(adapter =>
                            adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));
                        this.detailDataModelHelper.SelectedItem = this.detailDataModelHelper.Items.FirstOrDefault();
                    }
                }
            }
        }

        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            // Forwards only SunTestInformation changes, and only when there is a subscriber.
            // Subscribers receive the helper's selected item, not the object carried by e.
            if (this.ModelChanged != null
                && e.Type == typeof(SunTestInformation))
            {
                this.ModelChanged(sender, ModelChangedEventArgs.Create(this.detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
            }
        }

        #endregion Private Methods

        #region Private Fields

        private readonly SingleSelectionModelHelper<SunTestInformation, TestInformationAdapter> detailDataModelHelper;

        private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(SunTestManager));

        #endregion Private Fields

        #region Public Properties

        public static SunTestManager Instance
        {
            get
            {
                return Singleton<SunTestManager>.Instance;
            }
        }

        #endregion Public Properties

        #region Private Events

        private event EventHandler<ModelChangedEventArgs> ModelChanged;

        #endregion Private Events
    }
}
