using System.Linq;
using QuareVel.DpoaeThreshold;
using QuareVel.Singleton;
using QuareVel.UserInterface.ModelViewController;
using System;
using QuareVel.PatientManagement;
using QuareVel.Logging;

namespace QuareVel.DpoaeDiagnostic
{
    /// <summary>
    /// Manager handling sweep test information, controlling related commands and providing feedback to the presentation layer.
    /// </summary>
    public class DpoaeDiagnosticTestManager : IModel
    {
        #region Properties
        /// <summary>
        /// Singleton implementation with thread-safe acess to the single singleton instance.
        /// </summary>
        public static DpoaeDiagnosticTestManager Instance
        {
            get { return Singleton<DpoaeDiagnosticTestManager>.Instance; }
        }
        private readonly SingleSelectionModelHelper<DpoaeDiagnosticTestInformation, DpoaeDiagnosticTestInformationAdapter> _detailDataModelHelper;

        #endregion
       
        #region Constructors
        /// <summary>
        /// Prevents a default instance of the <see cref="DpoaeDiagnosticTestManager" /> class from being created.
        /// </summary>
        private DpoaeDiagnosticTestManager()
        {
            _detailDataModelHelper = new SingleSelectionModelHelper<DpoaeDiagnosticTestInformation, DpoaeDiagnosticTestInformationAdapter>(this.OnModelHelperChanged);
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Called when <see cref="IModel.Changed"/> indicates a model change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ModelChangedEventArgs" /> instance containing the event data.</param>
        private void OnPatientManagerChanged(object sender, ModelChangedEventArgs e)
        {
            // Only changes to audiology test records are handled; all other model changes are
            // ignored.
            if (e.Type != typeof(AudiologyTestInformation) || !(e.ChangedObject is AudiologyTestInformation))
            {
                return;
            }

            AudiologyTestInformation audiologyTest = e.ChangedObject as AudiologyTestInformation;
            // Tests of other types are skipped, so only DPOAE diagnostic tests cause a reload.
            if (audiologyTest.TestTypeSignature != DpoaeDiagnosticTestInformation.TestTypeSignature)
            {
                return;
            }

            ////update test detail with current data from database
            this._detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == audiologyTest.TestDetailId));
            // If the query finds nothing, the selection becomes null.
            this._detailDataModelHelper.SelectedItem = this._detailDataModelHelper.Items.FirstOrDefault();
        }

        /// <summary>
        /// Called when [model helper changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ModelChangedEventArgs" /> instance containing the event data.</param>
        private void OnModelHelperChanged(object sender, ModelChangedEventArgs e)
        {
            // This forwards only changes to DpoaeDiagnosticTestInformation, and always reports the
            // current selection rather than the changed object.
            if (this.ModelChanged != null && e.ChangedObject is DpoaeDiagnosticTestInformation)
            {
                this.ModelChanged(sender, ModelChangedEventArgs.Create<DpoaeDiagnosticTestInformation>(this._detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
            }
        }
        #endregion

        /// <summary>
        ///     Indicates a change of the data model.
        /// </summary>
        public event EventHandler<ModelChangedEventArgs> Changed
        {
            add
            {
                // A new subscriber is called once right away with the current selection, which may
                // be null, before it is added to the event.
                value(this, ModelChangedEventArgs.Create<DpoaeDiagnosticTestInformation>(this._detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));

                this.ModelChanged += value;
            }

            remove { this.ModelChanged -= value; }
        }

        /// <summary>
        /// Reloads the selected test detail from the database.
        /// </summary>
        public void Refresh()
        {
            ///// Load test detail with current data from database        
            if (this._detailDataModelHelper.SelectedItem != null)
            {
                DpoaeDiagnosticTestInformation currentDetailTest = this._detailDataModelHelper.SelectedItem;
                // The key is copied into a local before reloading, because LoadItems replaces the
                // selected item.
                this._detailDataModelHelper.LoadItems(adapter => adapter.FetchEntities(t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));
                this._detailDataModelHelper.SelectedItem = this._detailDataModelHelper.Items.FirstOrDefault();
            }
        }

        #region Fields
        /// <summary>
        ///     Indicates a change of the data model.
        /// </summary>
        private event EventHandler<ModelChangedEventArgs> ModelChanged;

        /// <summary>
        ///     The logger used for this type.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);
        #endregion
    }
}
