#region Using directives

using System;
using System.Windows.Forms;
using global::DevExpress.XtraEditors;
using QuareVel.DataExchange;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress
{
    /// <summary>
    /// Shows the progress that a provider reports in a progress bar and two labels, on the
    /// thread of the control that shows them.
    /// </summary>
    public class DevExpressProgressHelper
    {
        #region Fields

        private readonly IProvideProgressInformation provider;
        private readonly Control owner;
        private readonly ProgressBarControl progressBar;
        private readonly LabelControl overallStepLabel;
        private readonly LabelControl currentStepLabel;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DevExpressProgressHelper"/> class.
        /// </summary>
        /// <param name="provider">The provider of the progress.</param>
        /// <param name="owner">The control on whose thread the progress is shown.</param>
        /// <param name="progressBar">The progress bar (percent of the current step), or <c>null</c>.</param>
        /// <param name="overallStepLabel">The label of the overall step, or <c>null</c>.</param>
        /// <param name="currentStepLabel">The label of the current step (the overall step when it has no label of its own), or <c>null</c>.</param>
        public DevExpressProgressHelper(IProvideProgressInformation provider, Control owner, ProgressBarControl progressBar, LabelControl overallStepLabel, LabelControl currentStepLabel)
        {
            this.provider = provider;
            this.owner = owner;
            this.progressBar = progressBar;
            this.overallStepLabel = overallStepLabel;
            this.currentStepLabel = currentStepLabel;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts showing the progress of the provider.
        /// </summary>
        public void Listen()
        {
            if (this.provider != null)
            {
                this.provider.Progressing -= this.OnProgressing;
                this.provider.Progressing += this.OnProgressing;
            }
        }

        /// <summary>
        /// Stops showing the progress of the provider.
        /// </summary>
        public void StopListen()
        {
            if (this.provider != null)
            {
                this.provider.Progressing -= this.OnProgressing;
            }
        }

        /// <summary>
        /// Shows one report of progress.
        /// </summary>
        private void OnProgressing(object sender, ProgressingEventArgs e)
        {
            if (e == null || this.owner == null)
            {
                return;
            }

            this.owner.InvokeIfRequired(() =>
            {
                if (this.progressBar != null && e.TotalSubSteps > 0)
                {
                    this.progressBar.Position = e.CurrentStepCompletion;
                }

                if (this.overallStepLabel != null && e.OverallStepDescription != null)
                {
                    this.overallStepLabel.Text = e.OverallStepDescription;
                }

                var currentStep = e.CurrentStepDescription ?? (this.overallStepLabel == null ? e.OverallStepDescription : null);
                if (this.currentStepLabel != null && currentStep != null)
                {
                    this.currentStepLabel.Text = currentStep;
                }
            });
        }

        #endregion
    }
}
