using System;
using System.Linq;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.Singleton;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.TeoaeDiagnostic
{
    /// <summary>
    /// Class that manages a TeoaeDiagnostic test
    /// </summary>
    public class TeoaeDiagnosticTestManager : IModel
    {
        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(TeoaeDiagnosticTestManager));

        /// <summary>
        /// The data model helper for detail test information
        /// </summary>
        private readonly SingleSelectionModelHelper<TeoaeDiagnosticTestInformation, TestInformationAdapter> detailDataModelHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="TeoaeDiagnosticTestManager" /> class.
        /// </summary>
        private TeoaeDiagnosticTestManager()
        {
            // create new data model helper
            this.detailDataModelHelper = new SingleSelectionModelHelper<TeoaeDiagnosticTestInformation, TestInformationAdapter>(this.OnModelChanged );
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static TeoaeDiagnosticTestManager Instance
        {
            get { return Singleton<TeoaeDiagnosticTestManager>.Instance; }
        }

        /// <summary>
        /// Called when [patient manager changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="QuareVel.UserInterface.ModelViewController.ModelChangedEventArgs"/> instance containing the event data.</param>
        private void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            // ignore invalid event args
            if (e == null || e.Type != typeof(AudiologyTestInformation) || !(e.ChangedObject is AudiologyTestInformation) )
            {
                return;
            }

            var audiologyTest = e.ChangedObject as AudiologyTestInformation;
            // Only audiology tests that carry this plug-in's signature lead to a reload; tests
            // without a signature are ignored.
            if ( audiologyTest.TestTypeSignature != TeoaeDiagnosticTestInformation.TestTypeSignature )
            {
                return;
            }

            // load detail test data
            detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));
            detailDataModelHelper.SelectedItem = detailDataModelHelper.Items.FirstOrDefault();
        }

        #region IModel Members
        /// <summary>
        /// Occurs when [changed].
        /// </summary>
        public event EventHandler<ModelChangedEventArgs> Changed
        {
            add
            {
                // A new subscriber is called at once with the current selection, so it starts in
                // sync without waiting for the next change.
                value(
                    this,
                    ModelChangedEventArgs.Create(
                        this.detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));

                // The subscriber is added after that first call, so it is not notified twice for
                // the same state.
                this.ModelChanged += value;
            }

            remove
            {
                this.ModelChanged -= value;
            }
        }

        /// <summary>
        /// Occurs when model has changed.
        /// </summary>
        private event EventHandler<ModelChangedEventArgs> ModelChanged;
        #endregion

        /// <summary>
        /// Called when [model changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="QuareVel.UserInterface.ModelViewController.ModelChangedEventArgs"/> instance containing the event data.</param>
        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            // Changes of other types are dropped; subscribers always receive the current
            // selection, whatever object the change carried.
            if (this.ModelChanged != null && e.Type == typeof(TeoaeDiagnosticTestInformation))
            {
                this.ModelChanged(sender, ModelChangedEventArgs.Create(this.detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
            }
        }

        /// <summary>
        /// Force a data reload
        /// </summary>
        public void Refresh()
        {
            // Without a current selection there is no test id to reload, so Refresh does nothing.
            if (this.detailDataModelHelper.SelectedItem != null)
            {
                // The selected item is kept before loading, because LoadItems replaces the items
                // and the id is still needed in the filter.
                var currentDetailTest = this.detailDataModelHelper.SelectedItem;

                this.detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));
                this.detailDataModelHelper.SelectedItem = this.detailDataModelHelper.Items.FirstOrDefault();
            }
        }
    }
}
