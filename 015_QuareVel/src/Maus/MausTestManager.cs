/*
 * Keeps one application-wide selection of a MausTestInformation record and tells views when it
 * changes. A SingleSelectionModelHelper loads records through a TestInformationAdapter, filtered
 * by the owning audiology test's id. It reports its changes to OnModelChanged, which re-raises
 * them as SelectionChanged events for subscribers of Changed. Patient manager notifications about
 * a MAUS audiology test, and calls to Refresh, both reload the records and select the first one.
 * Separately, the static CreateAudiologyTestInformation builds the generic audiology test record
 * for a MAUS record and writes the new id back into that MAUS record.
 */
namespace QuareVel.Maus
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using QuareVel.AudiologyTest;
    using QuareVel.DataExchange;
    using QuareVel.DataExchange.Map;
    using QuareVel.InstrumentManagement;
    using QuareVel.Logging;
    using QuareVel.PatientManagement;
    using QuareVel.Singleton;
    using QuareVel.UserInterface.ModelViewController;

    /// <summary>
    /// MAUS test manager.
    /// </summary>
    public class MausTestManager : IModel
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(MausTestManager));
        /// <summary>
        /// Holds the loaded MAUS records and the single selection; its change callback is
        /// OnModelChanged.
        /// </summary>
        private readonly SingleSelectionModelHelper<MausTestInformation, TestInformationAdapter> detailDataModelHelper;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static MausTestManager Instance
        {
            // Resolved through the shared Singleton helper; the constructor is private, so callers
            // reach the manager through this property.
            get { return Singleton<MausTestManager>.Instance; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MausTestManager"/> class.
        /// </summary>
        private MausTestManager()
        {
            // Passing OnModelChanged here is what lets loads and selection changes inside the
            // helper reach subscribers.
            this.detailDataModelHelper = new SingleSelectionModelHelper<MausTestInformation, TestInformationAdapter>(this.OnModelChanged);
        }

        /// <summary>
        /// Handles the patient manager changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            // if the current active audilogical test becomes selected then ...
            if (e != null && e.Type == typeof(AudiologyTestInformation) && e.ChangedObject is AudiologyTestInformation)
            {
                // The type checks above guarantee this cast succeeds, so the value is not null
                // here.
                AudiologyTestInformation currentAudiologicalTest = e.ChangedObject as AudiologyTestInformation;

                // .. if audiological test is a MAUS test then
                if (currentAudiologicalTest.TestTypeSignature == MausTestInformation.TestTypeSignature)
                {
                    // load the detailed MAUS test of the current active audiological test
                    this.detailDataModelHelper.LoadItems(
                       adapter =>
                       adapter.FetchEntities(
                                                              t =>
                                                              t.AudiologyTestId == currentAudiologicalTest.TestDetailId));

                    // Selects the first loaded record, or null when the audiology test has no
                    // stored MAUS detail, which clears the selection.
                    this.detailDataModelHelper.SelectedItem = this.detailDataModelHelper.Items.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Handles the model changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            if (ModelChanged != null)
            {
                // Only changes about MausTestInformation are forwarded. Whatever the original
                // change type, subscribers receive the helper's current selected item as a
                // SelectionChanged event, together with the original sender.
                if (e.Type == typeof(MausTestInformation))
                {
                    // forward change event
                    ModelChanged(
                        sender,
                        ModelChangedEventArgs.Create(
                            this.detailDataModelHelper.SelectedItem,
                            ChangeType.SelectionChanged));
                }
            }
        }

        /// <summary>
        /// Occurs when a change has been detected.
        /// </summary>
        public event EventHandler<ModelChangedEventArgs> Changed
        {
            add
            {
                // A new subscriber is called at once with the current selection, even when that is
                // null, and only then attached, so a view can show the present state without
                // waiting for the next change. Removing a handler only detaches it.
                value(
                    this,
                    ModelChangedEventArgs.Create(
                        this.detailDataModelHelper.SelectedItem,
                        ChangeType.SelectionChanged));

                this.ModelChanged += value;
            }

            remove
            {
                this.ModelChanged -= value;
            }
        }

        /// <summary>
        /// The event if new selected item arrives.
        /// </summary>
        private event EventHandler<ModelChangedEventArgs> ModelChanged;

        /// <summary>
        /// Performs a refresh on all model views.
        /// </summary>
        public void Refresh()
        {
            // Without a selection there is no audiology test id to filter on, so nothing reloads.
            // Otherwise records are fetched again by the selected record's AudiologyTestId and the
            // first is selected, which may be a newly loaded instance rather than the one selected
            // before.
            if (this.detailDataModelHelper.SelectedItem != null)
            {
                MausTestInformation currentDetailTest = this.detailDataModelHelper.SelectedItem;

                // load the detailed MAUS test of the current active audiological test
                this.detailDataModelHelper.LoadItems(
                    adapter =>
                    adapter.FetchEntities(
                        t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));

                this.detailDataModelHelper.SelectedItem = this.detailDataModelHelper.Items.FirstOrDefault();
            }
        }

        /// <summary>
        /// Creates the audiology test information.
        /// </summary>
        /// <returns>The audiology test information.</returns>
        /// <param name="mausTestInformation">Maus test information.</param>
        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "Can only be reduced by splitting up into two loops and do the itemization somehow different.")]
        public static AudiologyTestInformation CreateAudiologyTestInformation(MausTestInformation mausTestInformation)
        {
            // Only these two device codes map to pass or fail; every other code becomes
            // Empty.
            AudiologyTestResult? testResultValue = null;
            // After this switch testResultValue always holds a value, so an ear result below stays
            // null only for an ear that was not tested.
            switch (mausTestInformation.TestResult)
            {
                case (int)T1077AudiologyTestResult.Pass:
                    testResultValue = AudiologyTestResult.Pass;
                    break;

                case (int)T1077AudiologyTestResult.Referred:
                    testResultValue = AudiologyTestResult.Refer;
                    break;

                default:
                    testResultValue = AudiologyTestResult.Empty;
                    break;
                    
            }

            AudiologyTestResult? rightEarTestResult = null;
            AudiologyTestResult? leftEarTestResult = null;

            TestObject testObject;

            // Any ear code other than LeftEar first goes to the right-ear branch, and the BothEars
            // check after it overwrites both results and the test object. So LeftEar fills only
            // the left result, BothEars fills both, and every other code fills only the right.
            if (mausTestInformation.Ear == (int)DeviceEarCode.LeftEar)
            {
                leftEarTestResult = testResultValue;
                testObject = TestObject.LeftEar;
            }
            else
            {
                rightEarTestResult = testResultValue;
                testObject = TestObject.RightEar;
            }

            if (mausTestInformation.Ear == (int)DeviceEarCode.BothEars)
            {
                rightEarTestResult = testResultValue;
                leftEarTestResult = testResultValue;
                testObject = TestObject.BothEars;
            }

            // A null duration becomes 0; otherwise it is multiplied by 1000, so 45 becomes 45000.
            int duration = (mausTestInformation.Duration == null) ? 0 : mausTestInformation.Duration.Value * 1000;

            AudiologyTestInformation newStandardTestDetail = new AudiologyTestInformation
                                                                        {
                                                                            TestDetailId = Guid.NewGuid(),
                                                                            ETestType = TestType.Maus,
                                                                            ETestObject = testObject,
                                                                            TestTypeSignature = MausTestInformation.TestTypeSignature,
                                                                            PatientId = mausTestInformation.PatientId,
                                                                            TestDate = mausTestInformation.TestTimeStamp,
                                                                            ERightEarTestResult = rightEarTestResult,
                                                                            ELeftEarTestResult = leftEarTestResult,
                                                                            Duration = duration
                                                                        };
            
            // Guid.Empty counts as not set, so the user, location and facility ids are copied only
            // when the MAUS record has them.
            if (mausTestInformation.UserAccountId != Guid.Empty)
            {
                newStandardTestDetail.UserAccountId = mausTestInformation.UserAccountId;
            }

            if (mausTestInformation.LocationId != Guid.Empty)
            {
                newStandardTestDetail.FacilityLocationId = mausTestInformation.LocationId;
            }

            if (mausTestInformation.FacilityId != Guid.Empty)
            {
                newStandardTestDetail.FacilityId = mausTestInformation.FacilityId;
            }

            // remember reference
            mausTestInformation.AudiologyTestId = newStandardTestDetail.TestDetailId;

            // The record's serial number is converted to a string and compared with each known
            // instrument's serial number. The first match supplies InstrumentId, and no match
            // leaves InstrumentId unset.
            Instrument instrument =
                InstrumentManager.Instance.Instruments.FirstOrDefault(
                    i => string.Compare(i.SerialNumber, Convert.ToString(mausTestInformation.InstrumentSerialNumber)) == 0);

            if (instrument != null)
            {
                newStandardTestDetail.InstrumentId = instrument.Id;
            }

            // A null or empty test name leaves the new record's TestName as it was initialized.
            if (!string.IsNullOrEmpty(mausTestInformation.TestName))
            {
                newStandardTestDetail.TestName = mausTestInformation.TestName;
            }

            // Builds and returns the record without storing it; the input record's AudiologyTestId
            // has already been changed to the new id as a side effect.
            return newStandardTestDetail;
        }

        /// <summary>
        /// Export data.
        /// </summary>
        /// <param name="dataExchangeEntities">Data exchange entities.</param>
        /// <param name="map">Provide the map.</param>
        public static void Export(IEnumerable<DataExchangeEntity> dataExchangeEntities, RecordMap map)
        {
        }
    }
}
