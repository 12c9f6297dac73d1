using System;
using System.Linq;
using System.Runtime.CompilerServices;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.Singleton;
using QuareVel.Ust;

namespace QuareVel.Tymp
{
    /// <summary>
    /// Tympanometry test logic.
    /// </summary>
    public class TympTestManager : IModel
    {
		/// <summary>
		/// Gets the singleton instance of the <see cref="T:TympTestManager" /> class.
		/// </summary>
		/// <value>
		/// The singleton instance.
		/// </value>
		public static TympTestManager Instance {
			// A single shared instance is created through Singleton, which is why the constructor
			// is private.
			get { return Singleton<TympTestManager>.Instance; }
		}

		#region Fields
		private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(TympTestManager));

		/// <summary>
        /// Tymp (detail) data model, encapsulates the details of the data access model and routines for managing the current test of given type.
        /// </summary>
        private readonly SingleSelectionModelHelper<TympTestInformation, TestInformationAdapter> detailDataModelHelper;
		#endregion /**       Fields       **/
      
        /// <summary>
        /// Initializes a new instance of the <see cref="TympTestManager" /> class.
        /// </summary>
        private TympTestManager ()
		{
			this.detailDataModelHelper = new SingleSelectionModelHelper<TympTestInformation, TestInformationAdapter> (this.OnModelChanged);
		}

        /// <summary>
        /// Called when the patient changed; refresh the detail model.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ModelChangedEventArgs" /> instance containing the event data.</param>
        private void OnPatientManagerChanged (object sender, ModelChangedEventArgs e)
        {
            // Only audiology tests of the tympanometry type trigger a reload. Other model changes
            // are ignored.
            if (e != null && e.Type == typeof (AudiologyTestInformation) && 
				e.ChangedObject is AudiologyTestInformation)
            {
                var audiologyTest = e.ChangedObject as AudiologyTestInformation;
                if (audiologyTest.TestTypeSignature == TympTestInformation.TestTypeSignature)
                {
                    // Get all related Tymp results, populate 
                    this.detailDataModelHelper.LoadItems ((adapter) => @adapter.FetchEntities (
                        t => t.AudiologyTestId == audiologyTest.TestDetailId));

                    // The first loaded result becomes the selection. If there are no results, the
                    // selection is null.
                    this.detailDataModelHelper.SelectedItem = this.detailDataModelHelper.Items.FirstOrDefault ();
                }
            }
        }

		/// <summary>
		/// Called when the model has changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ModelChangedEventArgs"/> instance containing the event data.</param>
		void OnModelChanged (object sender, ModelChangedEventArgs e)
		{
			// Only tympanometry model changes are forwarded, always as a SelectionChanged change
			// carrying the current selection.
			if (this.ModelChanged != null && e.Type == typeof (TympTestInformation))
			{
				this.ModelChanged (sender, ModelChangedEventArgs.Create(this.detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));
			}
		}

		/// <summary>
		/// Occurs when the model changed.
		/// </summary>
		public event EventHandler<ModelChangedEventArgs> Changed
		{
			// Each new subscriber is called straight away with the current selection before it is
			// registered, so it does not have to wait for the next change.
			add {
				// Signal the client that the data model is available:
				value (this, ModelChangedEventArgs.Create(this.detailDataModelHelper.SelectedItem, ChangeType.SelectionChanged));

				this.ModelChanged += value;

			}
			remove { this.ModelChanged -= value; }
		}

		/// <summary>
		/// Required by the IModel interface.
		/// </summary>
		public void Refresh()
        {
            // With nothing selected, Refresh does nothing, because there is no audiology test to
            // reload results for.
            if (this.detailDataModelHelper.SelectedItem != null)
            {
                var currentDetailTest = this.detailDataModelHelper.SelectedItem;

                // Get all related Tymp results, populate 
                this.detailDataModelHelper.LoadItems ((adapter) => adapter.FetchEntities (
                    t => t.AudiologyTestId == currentDetailTest.AudiologyTestId));

                this.detailDataModelHelper.SelectedItem = this.detailDataModelHelper.Items.FirstOrDefault ();
            }
		}

		#region Events

		/// <summary>
		/// A model change event store, used to implement the logic of adding notification events.
		/// </summary>
		private event EventHandler<ModelChangedEventArgs> ModelChanged;
		#endregion /**       Events      **/        
	}
}
