/*
 * Singleton model that keeps the selected PtaTestInformation for the audiology test being viewed
 * and tells subscribers when that selection changes. A SingleSelectionModelHelper loads items
 * through TestInformationAdapter and calls OnModelChanged. OnModelChanged re-raises the change to
 * the Changed subscribers, carrying the selected item.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.Logging;
using QuareVel.Singleton;
using QuareVel.PatientManagement;
using QuareVel.AudiologyTest;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.PTA
{
    public class PtaTestManager : IModel
    {
        #region Singleton Members

        private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(PtaTestManager));
        
        public static PtaTestManager Instance { get { return Singleton<PtaTestManager>.Instance; } }

        #endregion Singleton Members
        

        private readonly SingleSelectionModelHelper<PtaTestInformation, TestInformationAdapter> detailDataModelHelper;
        /// <summary>
        /// Private, so code outside this class reaches the manager only through Instance.
        /// </summary>
        private PtaTestManager()
        {
            detailDataModelHelper = new SingleSelectionModelHelper<PtaTestInformation, TestInformationAdapter>(OnModelChanged);
        }

        /// <summary>
        /// Reacts only to AudiologyTestInformation changes whose signature matches
        /// PtaTestInformation.TestTypeSignature. It then loads the PTA rows whose AudiologyTestId
        /// equals that test's TestDetailId and selects the first row, or null when there are none.
        /// </summary>
        private void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            if (e.Type == typeof(AudiologyTestInformation) && e.ChangedObject is AudiologyTestInformation)
            {
                var audiologyTest = e.ChangedObject as AudiologyTestInformation;

                if (audiologyTest.TestTypeSignature == PtaTestInformation.TestTypeSignature)
                {
                    detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));
                    detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Changes about other objects are dropped. For a PTA entity the event is rebuilt as
        /// SelectionChanged, carrying the helper's selected item rather than the original event's
        /// object.
        /// </summary>
        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            if (ModelChanged != null && e.ChangedObject is PtaTestInformation)
            {
                ModelChanged(sender, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
            }
        }
        

        #region Implementation of IModel

        private event EventHandler<ModelChangedEventArgs> ModelChanged;

        public event EventHandler<ModelChangedEventArgs> Changed
        {
            add
            {
                // A new handler is called at once with the current selection, which may be null,
                // before it is subscribed, so it starts in step without waiting for the next
                // change.
                value(this, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
                ModelChanged += value;
            }
            remove
            {
                ModelChanged -= value;
            }
        }

        #endregion


        /// <summary>
        /// Does nothing when no item is selected. Otherwise it reloads the rows for the selected
        /// item's AudiologyTestId and selects the first one, which may differ from the row selected
        /// before.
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
    }
}
