/*
 * Keeps the single process-wide selection of DPOAE threshold detail records and reports changes to
 * it through the Changed event. A SingleSelectionModelHelper loads the records through the adapter
 * and calls OnModelChanged when they change. That method re-raises the change as a selection
 * change carrying the currently selected item. The list is loaded by OnPatientManagerChanged for
 * DPOAE threshold audiology tests, and reloaded by Refresh.
 */
using System;
using System.Linq;

using QuareVel.PatientManagement;
using QuareVel.Singleton;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.Logging;

namespace QuareVel.DpoaeThreshold
{
    public class DpoaeThresholdTestManager : IModel
    {
        #region Felder

        private readonly SingleSelectionModelHelper<DpoaeThresholdTestInformation, DpoaeThresholdTestInformationAdapter> _detailDataModelHelper;

        #endregion 

        #region Konstanten

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        #endregion

        #region Eigenschaften

        public static DpoaeThresholdTestManager Instance
        {
            get { return Singleton<DpoaeThresholdTestManager>.Instance; }
        }

        #endregion Eigenschaften

        #region Konstruktoren

        private DpoaeThresholdTestManager()
        {
            // The helper reports its changes through OnModelChanged, which is the only path by
            // which subscribers of Changed are notified after they first subscribe.
            _detailDataModelHelper = new SingleSelectionModelHelper<DpoaeThresholdTestInformation, DpoaeThresholdTestInformationAdapter>(OnModelChanged, new string[0]);
        }
        #endregion

        #region Methoden


        private void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            // Only audiology test changes are handled here, and only those whose signature matches
            // DPOAE threshold tests lead to a load.
            if (e.Type == typeof(AudiologyTestInformation) && e.ChangedObject is AudiologyTestInformation)
            {
                AudiologyTestInformation audiologyTest = e.ChangedObject as AudiologyTestInformation;
                if (audiologyTest.TestTypeSignature == DpoaeThresholdTestInformation.TestTypeSignature)
                {
                    // Loads the detail records whose AudiologyTestId equals the test's
                    // TestDetailId, then selects the first one, or null when none match.
                    _detailDataModelHelper.LoadItems((adapter) => adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));
                    _detailDataModelHelper.SelectedItem = _detailDataModelHelper.Items.FirstOrDefault();
                }
            }
        }

        #endregion

        #region Events

        private event System.EventHandler<QuareVel.UserInterface.ModelViewController.ModelChangedEventArgs> ModelChanged;

        public event System.EventHandler<QuareVel.UserInterface.ModelViewController.ModelChangedEventArgs> Changed
        {
            add
            {
                // A new subscriber is called at once with the current selection, which may be
                // null, before it is added, so it starts from the current state.
                value(this, ModelChangedEventArgs.Create(_detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
                ModelChanged += value;
            }
            remove
            {
                ModelChanged -= value;
            }
        }

        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            if (ModelChanged != null)
            {
                if (e.ChangedObject is DpoaeThresholdTestInformation)
                {
                    // Subscribers always receive the current selection as a SelectionChanged
                    // event, not the object from e, and the original sender is kept.
                    ModelChanged(sender, QuareVel.UserInterface.ModelViewController.ModelChangedEventArgs.Create(_detailDataModelHelper.SelectedItem, QuareVel.UserInterface.ModelViewController.ChangeType.SelectionChanged));
                }
            }
        }

        public void Refresh()
        {
            if (_detailDataModelHelper.SelectedItem != null)
            {
                // The selection is copied into a local so the query filter stays fixed to that
                // item's AudiologyTestId.
                DpoaeThresholdTestInformation currentDetailTest = _detailDataModelHelper.SelectedItem;
                _detailDataModelHelper.LoadItems((adapter) => adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));
                // Selects the first reloaded record, so the previous item is not reselected by
                // identity; the selection becomes null if nothing comes back.
                _detailDataModelHelper.SelectedItem = _detailDataModelHelper.Items.FirstOrDefault();
            }
        }

        #endregion Events
    }
}
