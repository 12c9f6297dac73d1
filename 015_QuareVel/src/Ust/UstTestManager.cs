/*
 * Keeps the currently selected UST test detail for the user interface and converts UST details
 * into the AudiologyTestInformation summary. A single instance comes from Singleton, and its
 * SingleSelectionModelHelper loads details by audiology test id. Selection changes flow through
 * OnModelChanged to the subscribers of Changed. OnPatientManagerChanged and Refresh both reload
 * the details and then pick the first loaded item. The static members register the embedded
 * data-exchange descriptions and maps under the QuareVel.Ust prefix and build summary records,
 * writing the new summary's id into the detail's AudiologyTestId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Map;
using QuareVel.DataPersistence;
using QuareVel.Exception;
using QuareVel.InstrumentManagement;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.Singleton;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Ust
{
    public class UstTestManager : IModel
    {
        #region Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(UstTestManager));
        /// <summary>
        /// Holds the loaded details and the selection; its change callback is OnModelChanged.
        /// </summary>
        private readonly SingleSelectionModelHelper<UstTestInformation, TestInformationAdapter> detailDataModelHelper;
        public static UstTestManager Instance { get { return Singleton<UstTestManager>.Instance; } }
        #endregion

        #region Constructor
        /// <summary>
        /// Private, so instances are obtained only through Instance.
        /// </summary>
        private UstTestManager()
        {
            this.detailDataModelHelper = new SingleSelectionModelHelper<UstTestInformation, TestInformationAdapter>(OnModelChanged);
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Reacts only to changes whose object is an AudiologyTestInformation with the UST
        /// signature. It loads the details whose AudiologyTestId equals that test's TestDetailId
        /// and selects the first one, or null when none match.
        /// </summary>
        private void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            if (e != null && e.Type == typeof(AudiologyTestInformation) && e.ChangedObject is AudiologyTestInformation)
            {
                var audiologyTest = e.ChangedObject as AudiologyTestInformation;
                if (audiologyTest.TestTypeSignature == UstTestInformation.TestTypeSignature)
                {
                    detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));
                    detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
                }
            }
        }

        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            // Forwards only UstTestInformation changes and always reports them as SelectionChanged
            // with the current selection, whatever change type arrived.
            if (ModelChanged != null && e.Type == typeof(UstTestInformation))
            {
                ModelChanged(sender, ModelChangedEventArgs.Create<UstTestInformation>(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
            }
        }

        public event EventHandler<ModelChangedEventArgs> Changed
        {
            add
            {
                // A new subscriber is called at once with the current selection, which may be
                // null, before it is added, so it gets the initial state without a separate query.
                value(this, ModelChangedEventArgs.Create<UstTestInformation>(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
                ModelChanged += value;
            }
            remove
            {
                ModelChanged -= value;
            }
        }

        private event EventHandler<ModelChangedEventArgs> ModelChanged;
        #endregion

        #region Methods
        /// <summary>
        /// Does nothing when there is no selection. Otherwise it reloads every detail that shares
        /// the selected one's AudiologyTestId and selects the first, which need not be the entity
        /// that was selected before.
        /// </summary>
        public void Refresh()
        {
            if (detailDataModelHelper.SelectedItem != null)
            {
                var currentDetailTest = detailDataModelHelper.SelectedItem;

                detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));
                detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
            }
        }

        /// <summary>
        /// Registers three descriptions and then two maps, in this order; if one fails, the ones
        /// already registered stay registered. Only InvalidOperationException is logged and
        /// rethrown as a ModelException that wraps it; other exceptions pass through unchanged.
        /// </summary>
        public static void RegisterForDataExchange()
        {
            try
            {
                var executingAssembly = Assembly.GetExecutingAssembly();
                DataExchangeHelper.RegisterDescription(XmlHelper.GetResourceEmbeddedDocument(executingAssembly, "QuareVel.Ust.DataExchange.PluginDataDescription.xml"));
                DataExchangeHelper.RegisterDescription(XmlHelper.GetResourceEmbeddedDocument(executingAssembly, "QuareVel.Ust.DataExchange.InstrumentDataDescription.xml"));
                DataExchangeHelper.RegisterDescription(XmlHelper.GetResourceEmbeddedDocument(executingAssembly, "QuareVel.Ust.DataExchange.ExcelDataDescription.xml"));
                DataExchangeHelper.RegisterMap(XmlHelper.GetResourceEmbeddedDocument(executingAssembly, "QuareVel.Ust.DataExchange.PluginDataMapping.xml"));
                DataExchangeHelper.RegisterMap(XmlHelper.GetResourceEmbeddedDocument(executingAssembly, "QuareVel.Ust.DataExchange.ExcelDataMapping.xml"));
            }
            catch (InvalidOperationException e)
            {
                var message = Properties.Resources.TestManager_RegisterForDataExchange_Failure;
                Logger.Error(e, message);
                throw ExceptionFactory.Instance.CreateException<ModelException>(message, e);
            }
        }

        /// <summary>
        /// Maps the detail's TestResult as follows: Pass becomes Pass, Referred becomes Refer, and
        /// any other value becomes Incomplete.
        /// </summary>
        public static AudiologyTestInformation CreateAudiologyTestInformation(UstTestInformation ustTestInformation)
        {
            AudiologyTestResult testResult;
            switch (ustTestInformation.TestResult)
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

            var latestRightEarTestResult = default(AudiologyTestResult?);
            var latestLeftEarTestResult = default(AudiologyTestResult?);

            TestObject testObject;
            // Any ear code other than LeftEar first goes to the right ear, and the BothEars check
            // below then overrides this, setting both results and TestObject.BothEars. So BothEars
            // ends with both ears set, and any unrecognized code is treated as the right ear.
            if (ustTestInformation.Ear == (int)DeviceEarCode.LeftEar)
            {
                latestLeftEarTestResult = testResult;
                testObject = TestObject.LeftEar;
            }
            else
            {
                latestRightEarTestResult = testResult;
                testObject = TestObject.RightEar;
            }

            if (ustTestInformation.Ear == (int)DeviceEarCode.BothEars)
            {
                latestRightEarTestResult = testResult;
                latestLeftEarTestResult = testResult;
                testObject = TestObject.BothEars;
            }

            // A null Duration gives 0; otherwise the value is multiplied by 1000, so 12 becomes
            // 12000.
            var duration = ustTestInformation.Duration == null ? 0 : ustTestInformation.Duration.Value * 1000;

            var audioTest = new AudiologyTestInformation
            {
                TestDetailId = Guid.NewGuid(),
                ETestType = TestType.Ust,
                ETestObject = testObject,
                TestTypeSignature = UstTestInformation.TestTypeSignature,
                PatientId = ustTestInformation.PatientId,
                TestDate = ustTestInformation.TestTimeStamp,
                ERightEarTestResult = latestRightEarTestResult,
                ELeftEarTestResult = latestLeftEarTestResult,
                Duration = duration
            };

            // Empty GUIDs are skipped here and in the two checks below, leaving the summary's own
            // values for user account, location and facility in place.
            if (ustTestInformation.UserAccountId != Guid.Empty)
            {
                audioTest.UserAccountId = ustTestInformation.UserAccountId;
            }

            if (ustTestInformation.LocationId != Guid.Empty)
            {
                audioTest.FacilityLocationId = ustTestInformation.LocationId;
            }

            if (ustTestInformation.FacilityId != Guid.Empty)
            {
                audioTest.FacilityId = ustTestInformation.FacilityId;
            }

            // Writes into the input detail, linking it to the new summary; callers get this side
            // effect along with the return value.
            ustTestInformation.AudiologyTestId = audioTest.TestDetailId;

            // Set device
            var instrument = InstrumentManager.Instance.Instruments.FirstOrDefault(i => string.Compare(i.SerialNumber, Convert.ToString(ustTestInformation.InstrumentSerialNumber)) == 0);
            // The instrument is found by comparing each SerialNumber with the detail's
            // InstrumentSerialNumber converted to a string, using the culture-sensitive,
            // case-sensitive string.Compare. When nothing matches, InstrumentId stays unset.
            if (instrument != null)
            {
                audioTest.InstrumentId = instrument.Id;
            }

            // TestName is copied only when it is non-empty.
            if (!string.IsNullOrEmpty(ustTestInformation.TestName))
            {
                audioTest.TestName = ustTestInformation.TestName;
            }
            return audioTest;
        }

        public static void Export(IEnumerable<DataExchangeEntity> dataExchangeEntities, RecordMap map)
        {
        }
        #endregion
    }
}
