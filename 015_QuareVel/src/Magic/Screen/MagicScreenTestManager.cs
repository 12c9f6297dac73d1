using System;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.Logging;
using QuareVel.Singleton;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.PatientManagement;

namespace QuareVel.Magic.Screen
{
    public class MagicScreenTestManager : IModel
    {
        /// <summary>
        /// Shared through the Singleton helper, which is why the constructor is private.
        /// </summary>
        public static MagicScreenTestManager Instance
        {
            get { return Singleton<MagicScreenTestManager>.Instance; }
        }

        /// <summary>
        /// The model helper for the test selected within the hierarchical tree.
        /// </summary>
        private readonly SingleSelectionModelHelper<MagicScreenTestInformation, TestInformationAdapter> detailDataModelHelper;

        /// <summary>
        /// The model manager constructor
        /// </summary>
        private MagicScreenTestManager()
        {
            detailDataModelHelper = new SingleSelectionModelHelper<MagicScreenTestInformation, TestInformationAdapter>(OnModelChanged);
        }

        /// <summary>
        /// The test information had changed, load the corresponding information
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            if (e != null &&
                e.Type == typeof(AudiologyTestInformation) &&
                e.ChangedObject is AudiologyTestInformation)
            {
                
                var audiologyTest = e.ChangedObject as AudiologyTestInformation;

                if (audiologyTest.TestTypeSignature == MagicScreenTestInformation.TestTypeSignature)
                {
                    // load all screen test information with the same detail 
                   detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));

                    // select the test with the initial key 
                    detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
                }
            }
        }

         /// <summary>
        /// The test information model has changed for the selected test information.
        /// Let UI controls know about the updated model.
        /// </summary>
        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            // The incoming event only acts as a trigger. Listeners always receive the current
            // selection, not the object that changed.
            if (ModelChanged != null &&
                e.Type == typeof (MagicScreenTestInformation))
            {
                ModelChanged(sender, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
            }
        }

        /// <summary>
        /// Add listeners to the changed events
        /// </summary>
        public event EventHandler<ModelChangedEventArgs> Changed
        {
            add
            {
                // A new handler is called right away with the current selection, which may be
                // null, before it is subscribed. This lets a view fill itself without waiting for
                // the next change.
                value(this, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
                ModelChanged += value;
            }
            remove { ModelChanged -= value; }
        }

        private event EventHandler<ModelChangedEventArgs> ModelChanged;

        private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(MagicScreenTestManager));


        /// <summary>
        /// Refresh the test information and patient data from the database
        /// </summary>
        public void Refresh()
        {
            // Does nothing until some test has been selected. After reloading, the first matching
            // item is selected, not necessarily the one that was selected before.
            if (detailDataModelHelper.SelectedItem != null)
            {
                // get detail data of currently selected test information
                var currentDetailTest = detailDataModelHelper.SelectedItem;
                // load test information with the same detail from database
                detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));
                // select the initial test
                detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
            }
        }
    }
    
}
