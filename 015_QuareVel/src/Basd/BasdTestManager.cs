/*
 * Keeps the BASD test detail that belongs to the audiology test currently chosen, and reports it
 * to views as a model. A single selection helper holds the loaded items and the selected one.
 * Loads go through the adapter, and each change the helper reports is passed on to Changed
 * subscribers as a selection change.
 */
using System.Linq;
using QuareVel.PatientManagement;
using QuareVel.Singleton;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.Logging;

namespace QuareVel.Basd
{
	public class BasdTestManager : IModel
	{
	    private static readonly ILogger Logger = LogFactory.Instance.Create(typeof (BasdTestManager));
        public static BasdTestManager Instance
		{
            get { return Singleton<BasdTestManager>.Instance; }
		}

        readonly SingleSelectionModelHelper<BasdTestInformation, TestInformationAdapter> detailDataModelHelper;

		#region Constructors

	    /// <summary>
	    /// Private, so instances come only through the Singleton accessor behind Instance.
	    /// </summary>
	    BasdTestManager()
        {
            detailDataModelHelper = new SingleSelectionModelHelper<BasdTestInformation, TestInformationAdapter>(OnModelChanged);
        }

        void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            // Reacts only to changes whose object is an AudiologyTestInformation and whose
            // signature is the BASD signature. Other test types leave the current selection alone.
            if ((e != null) && (e.Type == typeof(AudiologyTestInformation)) && (e.ChangedObject is AudiologyTestInformation))
            {
                var audiologyTest = e.ChangedObject as AudiologyTestInformation;
                if (audiologyTest.TestTypeSignature == BasdTestInformation.TestTypeSignature)
                {
                    // Loads the details whose AudiologyTestId equals the test's TestDetailId. The
                    // first one is selected, or null when none match.
                    detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));
                    detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
                }
            }
        }

        #endregion
        
		#region Public Events

        public event System.EventHandler<ModelChangedEventArgs> Changed
		{
			add
			{
				// A new subscriber is called at once with the current selection, which may be
				// null, before it joins the event. It never misses the state that was there before
				// it subscribed.
				value(this, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
				ModelChanged += value;
			}

			remove
			{
				ModelChanged -= value;
			}
		}

        private event System.EventHandler<ModelChangedEventArgs> ModelChanged;

        void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            // Forwards only changes about BasdTestInformation. Whatever the original change type,
            // it is always re-raised as SelectionChanged carrying the current selection.
            if ((ModelChanged != null) && (e.Type == typeof(BasdTestInformation)))
            {
				ModelChanged(sender, ModelChangedEventArgs.Create(detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
            }
        }

		#endregion

		#region Public Methods

		public void Refresh()
		{
            // Does nothing when nothing is selected. Otherwise it reloads every detail of the same
            // audiology test and selects the first one, which need not be the item selected
            // before.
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
