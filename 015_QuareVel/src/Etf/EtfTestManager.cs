/*
 * Tracks the ETF test record selected for the current audiology test and notifies subscribers when
 * that selection changes. A SingleSelectionModelHelper loads ETF records and reports its changes
 * to OnModelChanged. OnModelChanged republishes them through the private ModelChanged event as
 * SelectionChanged notifications carrying the selected item. OnPatientManagerChanged reloads the
 * records when an audiology test of the ETF type is reported, and Refresh reloads them for the
 * audiology test of the current selection. The one shared instance is reached through Instance.
 */
using System;
using System.Linq;
using QuareVel.PatientManagement;
using QuareVel.Singleton;
using QuareVel.UserInterface.ModelViewController;

// ReSharper disable once CheckNamespace
namespace QuareVel.Etf
{
    public class EtfTestManager : IModel
    {
        #region Singleton

        public static EtfTestManager Instance => Singleton<EtfTestManager>.Instance;

        /// <summary>
        /// The constructor is private, so callers go through Instance. The helper is given
        /// OnModelChanged as its change callback.
        /// </summary>
        private EtfTestManager()
        {
            detailDataModelHelper = new SingleSelectionModelHelper<EtfTestInformation, TestInformationAdapter>(OnModelChanged);
        }

        #endregion

        #region Logger

        private static readonly Logging.ILogger Logger = Logging.LogFactory.Instance.Create(typeof(EtfTestManager));

        #endregion

        #region Model handling

        readonly SingleSelectionModelHelper<EtfTestInformation, TestInformationAdapter> detailDataModelHelper;

        /// <summary>
        /// Acts only on events about an AudiologyTestInformation whose signature is the ETF test
        /// type; all other events, including a null argument, are ignored.
        /// </summary>
        void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            if (e != null)
            {
                if (e.Type == typeof(AudiologyTestInformation))
                {
                    AudiologyTestInformation audiologyTest = e.ChangedObject as AudiologyTestInformation;
                    if (audiologyTest != null)
                    {
                        if (audiologyTest.TestTypeSignature == EtfTestInformation.TestTypeSignature)
                        {
                            // Loads records whose AudiologyTestId equals the audiology test's
                            // TestDetailId, then selects the first one, or null when none match.
                            detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));
                            detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
                        }
                    }
                }
            }
        }

        public event EventHandler<ModelChangedEventArgs> Changed
        {
            add
            {
                // A new subscriber is called immediately with the current selection, which may be
                // null, and only then added. It therefore starts in sync without waiting for the
                // next change.
                value(this, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
                ModelChanged += value;
            }
            remove
            {
                ModelChanged -= value;
            }
        }

        private event EventHandler<ModelChangedEventArgs> ModelChanged;

        /// <summary>
        /// Every detail-model change is passed on as a SelectionChanged of the current item.
        /// </summary>
        void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            if (ModelChanged != null)
            {
                // Changes the helper reports for any other type are dropped.
                if (e.Type == typeof(EtfTestInformation))
                {
                    ModelChanged(sender, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
                }
            }
        }

        /// <summary>
        /// Update model and signal model selection event
        /// </summary>
        public void Refresh()
        {
            // Does nothing when nothing is selected. The selected record is captured in a local so
            // the filter uses the test selected before the reload. Afterwards the first reloaded
            // record is selected, which need not be the same record.
            if (detailDataModelHelper.SelectedItem != null)
            {
                var currentDetailTest = detailDataModelHelper.SelectedItem;
                detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));
                detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
            }
        }
        #endregion
    }
}
