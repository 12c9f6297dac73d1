namespace QuareVel.Match
{
    using System;
    using System.Linq;
    using UserInterface.ModelViewController;
    using DatabaseManagement;
    using PatientManagement;
    using Logging;

    /// <summary>
    /// Test Manager handling the "Match the image" Test
    /// </summary>
    public class MatchTestManager : IModel
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(MatchTestManager));

        /// <summary>
        /// Helper handling the data model items
        /// </summary>
        private readonly SingleSelectionModelHelper<MatchTestInformation, TestInformationAdapter> detailDataModelHelper;

        /// <summary>
        /// Gets the singleton instance
        /// </summary>
        /// <value>the instance</value>
        public static MatchTestManager Instance
        {
            get { return Singleton.Singleton<MatchTestManager>.Instance; }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="MatchTestManager"/> class from being created.
        /// </summary>
        private MatchTestManager()
        {
            // The helper calls OnModelChanged whenever its items or selection change.
            this.detailDataModelHelper = new SingleSelectionModelHelper<MatchTestInformation, TestInformationAdapter>(
                this.OnModelChanged, new string[0]);
        }

        /// <summary>
        /// Called when patient manager changed. E.g. when the test result is
        /// transferred to the patient database. This method loads the data
        /// into the current data model.
        /// </summary>
        /// <param name="sender">the sender (patient manager)</param>
        /// <param name="e">the event args</param>
        private void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            if (e != null && e.Type == typeof(AudiologyTestInformation))
            {
                var audiologyTest = e.ChangedObject as AudiologyTestInformation;
                // Only audiology tests of the match type are loaded; other test types leave the
                // current selection as it is.
                if (audiologyTest != null && audiologyTest.TestTypeSignature == MatchTestInformation.TestTypeSignature)
                {
                    // Detail rows are found through the audiology test's TestDetailId compared
                    // with AudiologyTestId.
                    this.detailDataModelHelper.LoadItems(adapter =>
                        adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));

                    // Only the first matching row is selected; with no rows the selection becomes
                    // null.
                    this.detailDataModelHelper.SelectedItem = this.detailDataModelHelper.Items.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Called when model changed (called from model helper).
        /// This method tells the listeners that something changed.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event args</param>
        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            // Listeners always get the currently selected item, not the changed object from the
            // helper's event.
            if (this.ModelChanged != null && e.Type == typeof(MatchTestInformation))
            {
                this.ModelChanged(sender, ModelChangedEventArgs.Create(this.detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
            }
        }

        /// <summary>
        /// Handles the model.
        /// </summary>
        public event EventHandler<ModelChangedEventArgs> Changed
        {
            add
            {
                // call initially to provide access to the model
                value.Invoke(this, ModelChangedEventArgs.Create(this.detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
                this.ModelChanged += value;
            }

            remove
            {
                this.ModelChanged -= value;
            }
        }

        /// <summary>
        /// Occurs when [model changed].
        /// </summary>
        private event EventHandler<ModelChangedEventArgs> ModelChanged;

        /// <summary>
        /// Refreshes this instance (data from database).
        /// </summary>
        public void Refresh()
        {
            // With nothing selected there is no test id to reload from, so Refresh does nothing.
            if (this.detailDataModelHelper.SelectedItem != null)
            {
                var currentDetailTest = this.detailDataModelHelper.SelectedItem;
                // The id is read from the old selection before the reload replaces the items.
                this.detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));

                this.detailDataModelHelper.SelectedItem = this.detailDataModelHelper.Items.FirstOrDefault();
            }
        }
    }
}
