/*
 * Fills the report section for one UST test shown side by side. Before printing, the base report's
 * test detail is cast to UstTestInformation; on success, CreateGraph fills the header, the chart
 * and three caption/value label pairs. The constructor records the designer captions so that each
 * fill restores them before the NVA or Freiburger branches replace them.
 */
using System;
using System.Drawing.Printing;

using DevExpress.XtraReports.UI;

using QuareVel.UserInterface.WindowsForms.Reports;
using QuareVel.UST.Viewer.WindowsForms;

using System.Diagnostics.Contracts;

namespace QuareVel.Ust.Viewer.WindowsForms.Report
{
    /// <summary>
    /// Classe for single UST Test side by side report. 
    /// Used in SideBySideOverview as Subsubreport.
    /// </summary>
    public partial class SideBySideUstDetailSubSubReport : XtraSideBySideTestReportBase
    {
        #region Properties

        public UstTestInformation UstTestInformation { get; private set; }

        /// <summary>
        /// These hold the captions as loaded from resources. They are restored at the start of
        /// every CreateGraph call, so a later print does not keep captions that a test-specific
        /// branch set earlier.
        /// </summary>
        private string defaultSpeechThresholdCaption;
        private string defaultVoiceHearingCaption;
        private string defaultWordUnderstandingCaption;

        #endregion

        #region Constructors

        public SideBySideUstDetailSubSubReport()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because the labels and their resource text
            // exist only once it has run.
            defaultSpeechThresholdCaption = speechThresholdLabel.Text;
            defaultVoiceHearingCaption = voiceHearingText.Text;
            defaultWordUnderstandingCaption = wordUnderstandingText.Text;
        }

        #endregion

        #region Events

        private void OnUstDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(AudiologyTestInformation != null);
            Contract.Requires<ArgumentNullException>(TestDetailId != null);

            // The as cast gives null when the detail belongs to another test type. In that case
            // nothing is filled, and the labels keep whatever text they already hold.
            UstTestInformation = TestDetailInformation as UstTestInformation;

            if (UstTestInformation == null)
            {
                return;
            }

            CreateGraph(UstTestInformation);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Create graph into report from a ust Testresult.
        /// </summary>
        /// <param name="ustTestInformation">Ust test result.</param>
        private void CreateGraph(UstTestInformation ustTestInformation)
        {
            // BeforePrint already returns on null, so this check only matters if CreateGraph is
            // called from elsewhere.
            if (ustTestInformation == null)
            {
                return;
            }

            ReportHelper.ApplySideBySideHeader(resultGraphHeader,
                    AudiologyTestInformation.TestName,
                    ustTestInformation.TestTimeStamp,
                    ustTestInformation.Ear,
                    ustTestInformation.TestResult,
                    ustTestInformation.TransducerTypeList,
                    ustTestInformation.TransducerSerialNumberList);

            UstTestViewer.DrawUstChart(ustResultChart, ustTestInformation, true, false);

            // The captions are reset first because the branches below overwrite them; otherwise
            // text from a previous test would carry over.
            speechThresholdLabel.Text = defaultSpeechThresholdCaption;
            voiceHearingText.Text = defaultVoiceHearingCaption;
            wordUnderstandingText.Text = defaultWordUnderstandingCaption;
            speachThresholdValue.Text = UstViewerHelper.SetThresholdText(ustTestInformation);
            voiceHearingValue.Text = UstViewerHelper.GetLevelTextWithDb(ustTestInformation.VoiceHearingLevel);
            wordUnderstandingValue.Text = UstViewerHelper.GetLevelTextWithDb(ustTestInformation.WordUnderstandingLevel);

            // For the NVA category, the header text from ApplySideBySideHeader is replaced. The
            // two lower values are then taken from GetMaxScore instead of the dB levels assigned
            // above.
            if (ustTestInformation.TestCategory == (int)UstTestInformation.SpeechTestCategories.ust_dutch_nva_test)
            {
                resultGraphHeader.Text = UstViewerHelper.ustNvaTestName;
                speechThresholdLabel.Text = UstViewerHelper.ustNvaThresh;
                voiceHearingText.Text = UstViewerHelper.ustNvaMaxScore;
                wordUnderstandingText.Text = UstViewerHelper.ustNvaDbOpt;
                string stimulusA, stimulusB;
                UstViewerHelper.GetMaxScore(ustTestInformation, out stimulusA, out stimulusB);
                voiceHearingValue.Text = stimulusA;  
                wordUnderstandingValue.Text = stimulusB;
            }
            // This is a separate if, not an else-if. A test that matches both checks gets the
            // Freiburger captions and values, because they are written last, while the NVA header
            // text stays.
            if (UstViewerHelper.isFreiburger(ustTestInformation.TestName))
            {
                speechThresholdLabel.Text = UstViewerHelper.ustFbgThresh;
                voiceHearingText.Text = UstViewerHelper.ustFbgMaxScore;
                wordUnderstandingText.Text = UstViewerHelper.ustFbgDbOpt;
                string stimulusA, stimulusB;
                UstViewerHelper.GetMaxScore(ustTestInformation, out stimulusA, out stimulusB);
                voiceHearingValue.Text = stimulusA;
                wordUnderstandingValue.Text = stimulusB;
            }
        }
        #endregion
    }
}
