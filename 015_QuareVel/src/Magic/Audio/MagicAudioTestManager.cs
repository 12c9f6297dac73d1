/*
 * Tracks the Magic audio test record selected for the current audiology test and broadcasts
 * changes to that selection. A SingleSelectionModelHelper holds the loaded records and forwards
 * its changes to OnModelChanged, which re-raises them on the private ModelChanged event as
 * SelectionChanged notifications for the selected item. OnPatientManagerChanged loads records when
 * a Magic audio test is reported, and Refresh reloads for the current selection's audiology test.
 * Access goes through the shared Instance.
 */
using System;
using System.Linq;
using QuareVel.PatientManagement;
using QuareVel.Singleton;
using QuareVel.UserInterface.ModelViewController;

// ReSharper disable once CheckNamespace
namespace QuareVel.Magic.Audio
{
    public class MagicAudioTestManager : IModel
    {
        private static readonly Logging.ILogger Logger = Logging.LogFactory.Instance.Create(typeof(MagicAudioTestManager));

        private readonly SingleSelectionModelHelper<MagicAudioTestInformation, TestInformationAdapter> _detailDataModelHelper;

        public static MagicAudioTestManager Instance => Singleton<MagicAudioTestManager>.Instance;

        private MagicAudioTestManager()
        {
            // The helper is created with OnModelChanged as its callback, so its changes reach
            // ModelChanged subscribers.
            _detailDataModelHelper = new SingleSelectionModelHelper<MagicAudioTestInformation, TestInformationAdapter>(OnModelChanged);
        }

        /// <summary>
        /// Returns early unless the event is about an AudiologyTestInformation whose signature is
        /// the Magic audio test type.
        /// </summary>
        void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            if (e.Type != typeof(AudiologyTestInformation))
                return;
            if (!(e.ChangedObject is AudiologyTestInformation audiologyTest))
                return;
            if (audiologyTest.TestTypeSignature == MagicAudioTestInformation.TestTypeSignature)
            {
                // Matches records whose AudiologyTestId equals the test's TestDetailId, then
                // selects the first match, or null when there is none.
                _detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));
                _detailDataModelHelper.SelectedItem = _detailDataModelHelper.Items.FirstOrDefault();
            }
        }

        public event EventHandler<ModelChangedEventArgs> Changed
        {
            add
            {
                // A subscriber is first called with the current selection, possibly null, so it
                // does not wait for a later change to learn the state.
                value(this, ModelChangedEventArgs.Create(_detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
                ModelChanged += value;
            }
            remove => ModelChanged -= value;
        }

        private event EventHandler<ModelChangedEventArgs> ModelChanged;

        /// <summary>
        /// Every detail-model change is passed on as a SelectionChanged of the current item, not the changed
        /// object.
        /// </summary>
        void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            if (ModelChanged != null && e.Type == typeof(MagicAudioTestInformation))
            {
                ModelChanged(sender, ModelChangedEventArgs.Create(_detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
            }
        }

        public void Refresh()
        {
            // Without a selection nothing is reloaded. Otherwise records for the selected item's
            // AudiologyTestId are reloaded and the first becomes the new selection.
            if (_detailDataModelHelper.SelectedItem != null)
            {
                var currentDetailTest = _detailDataModelHelper.SelectedItem;
                _detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));
                _detailDataModelHelper.SelectedItem = _detailDataModelHelper.Items.FirstOrDefault();
            }
        }
    }
}
