#region Using directives

using System.Drawing;
using System.Windows.Forms;
using QuareVel.DataExchange;
using QuareVel.UserInterface.WindowsForms.Properties;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls
{
    /// <summary>
    /// The window that shows the progress of a long operation, with a button to cancel it.
    /// </summary>
    internal sealed class ProgressDialog : Form
    {
        #region Fields

        private readonly Label overallStepLabel;
        private readonly Label currentStepLabel;
        private readonly ProgressBar progressBar;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressDialog"/> class.
        /// </summary>
        public ProgressDialog()
        {
            this.Text = Application.ProductName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(420, 130);
            this.overallStepLabel = new Label { Location = new Point(12, 12), Size = new Size(396, 20) };
            this.currentStepLabel = new Label { Location = new Point(12, 36), Size = new Size(396, 20) };
            this.progressBar = new ProgressBar { Location = new Point(12, 60), Size = new Size(396, 20), Style = ProgressBarStyle.Marquee };
            var cancelButton = new Button { Text = Resources.ProgressDialog_Cancel, Location = new Point(333, 92), Size = new Size(75, 26) };
            cancelButton.Click += (s, e) =>
            {
                this.CancelRequested = true;
                cancelButton.Enabled = false;
            };
            this.Controls.AddRange(new Control[] { this.overallStepLabel, this.currentStepLabel, this.progressBar, cancelButton });
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether the user asked to cancel.
        /// </summary>
        public bool CancelRequested { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Shows a report of progress: the steps and how far the current step got.
        /// </summary>
        /// <param name="e">The progress.</param>
        public void ShowProgress(ProgressingEventArgs e)
        {
            if (e.OverallStepDescription != null)
            {
                this.overallStepLabel.Text = e.OverallStepDescription;
            }

            if (e.CurrentStepDescription != null)
            {
                this.currentStepLabel.Text = e.CurrentStepDescription;
            }

            if (e.TotalSubSteps > 0)
            {
                this.progressBar.Style = ProgressBarStyle.Continuous;
                this.progressBar.Value = System.Math.Max(0, System.Math.Min(100, e.CurrentStepCompletion));
            }

            // The operation keeps the thread of the window busy, so the window is drawn at once.
            this.Refresh();
        }

        #endregion
    }
}
