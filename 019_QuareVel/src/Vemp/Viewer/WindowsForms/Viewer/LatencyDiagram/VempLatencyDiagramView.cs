using System.Linq;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.Vemp.Viewer.WindowsForms.Services;

namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer.LatencyDiagram
{
    /// <summary>
    /// Control storing the latency-amplitude-diagram.
    /// </summary>
    public class VempLatencyDiagramView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Viewmodel containing all the data used for this view.
        /// </summary>
        private readonly VempViewModel _viewModel;

        /// <summary>
        /// Defines, if changes triggered by the viewmodel should be processed. This is
        /// needed to prevent, that changes from the UI are triggering additional
        /// calculations.
        /// </summary>
        private bool _processViewModelChanges;

        /// <summary>
        /// Service used to plot the amplitude-latency-diagram.
        /// </summary>
        private readonly VempAmplitudeLatencyDiagramPlotService _amplitudeLatencyDiagramPlotService;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataVisualization.Charting.Chart _latencyAmplitudeChart;

        internal VempLatencyDiagramView()
        {
            InitializeComponent();
            // Created here because the public constructor chains to this one, so both paths get a
            // plot service.
            _amplitudeLatencyDiagramPlotService = new VempAmplitudeLatencyDiagramPlotService();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VempLatencyDiagramView"/> class.
        /// </summary>
        /// <param name="viewModel">The ViewModel.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public VempLatencyDiagramView(VempViewModel viewModel)
            : this()
        {
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(viewModel != null);
            _viewModel = viewModel;
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e == null || _viewModel == null)
            {
                return;
            }

            // The finally block clears the flag on every exit, including the early return for
            // other properties and an exception from plotting.
            try
            {
                _processViewModelChanges = true;
                var propertyName = e.PropertyName;

                // Only a change of the trace collection triggers a redraw.
                if (propertyName != "UiVempTraces")
                    return;

                this.InvokeIfRequired(PlotLevelLatencyAndAmplitudeDiagram);
            }
            finally
            {
                _processViewModelChanges = false;
            }
        }

        private void PlotLevelLatencyAndAmplitudeDiagram()
        {
            // Returns only when neither side 0 nor side 1 has both a test entity and non-empty
            // traces, so one usable side is enough to redraw. If UiVempTraces is null, the
            // comparison with true is false, so only the test entities decide. Both lists need at
            // least two entries.
            if (_viewModel.TestEntities[0] == null || !_viewModel.UiVempTraces?[0].Any() == true)
            {
                if (_viewModel.TestEntities[1] == null || !_viewModel.UiVempTraces?[1].Any() == true)
                {
                    return;
                }
            }

            _amplitudeLatencyDiagramPlotService.PlotLatenciesAndAmplitudes(_viewModel.UiVempTraces, _viewModel.TestEntities, _viewModel.ViewerSettings, _latencyAmplitudeChart, false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            _latencyAmplitudeChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            ((System.ComponentModel.ISupportInitialize)_latencyAmplitudeChart).BeginInit();
            SuspendLayout();
            // 
            // _latencyAmplitudeChart
            // 
            _latencyAmplitudeChart.Dock = System.Windows.Forms.DockStyle.Fill;
            _latencyAmplitudeChart.Location = new System.Drawing.Point(0, 0);
            _latencyAmplitudeChart.Name = "_latencyAmplitudeChart";
            _latencyAmplitudeChart.Size = new System.Drawing.Size(616, 422);
            _latencyAmplitudeChart.TabIndex = 0;
            // 
            // VempLatencyDiagramView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_latencyAmplitudeChart);
            Name = "VempLatencyDiagramView";
            Size = new System.Drawing.Size(616, 422);
            ((System.ComponentModel.ISupportInitialize)_latencyAmplitudeChart).EndInit();
            ResumeLayout(false);
        }
    }
}
