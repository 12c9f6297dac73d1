/*
 * Shows a chart that is redrawn whenever the view model reports a change to SelectedNormAreaSet or
 * UiAbrTraces. The constructor that takes a view model subscribes to its PropertyChanged. The
 * handler routes both property names through InvokeIfRequired to one plotting method. That method
 * passes the traces, test entity, selected norm area set and the chart to
 * LevelLatencyDiagramPlotService with a false flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;
using QuareVel.Abr.Viewer.WindowsForms.Services;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.UserInterface.WindowsForms;

namespace QuareVel.Abr.Viewer.WindowsForms.Viewer.LatencyDiagram
{
    public partial class AbrLatencyDiagramView : UserControl
    {
        #region Class Members

        private readonly AbrViewModel _viewModel;
        private bool _processViewModelChanges;
        private readonly LevelLatencyDiagramPlotService _latencyDiagramPlotService;
        #endregion

        #region Constructor(s)

        internal AbrLatencyDiagramView()
        {
            InitializeComponent();
            _latencyDiagramPlotService = new LevelLatencyDiagramPlotService();
        }

        public AbrLatencyDiagramView(AbrViewModel viewModel) : this()
        {
            // Requires a non-null view model. The parameterless constructor, by contrast, leaves
            // _viewModel null and never subscribes, which is why the handler checks for null.
            Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");

            _viewModel = viewModel;
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }
        #endregion

        #region Methods

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null || _viewModel == null)
            {
                return;
            }

            try
            {
                // The flag is true only while the switch runs. The finally block clears it even if
                // plotting throws.
                _processViewModelChanges = true;
                switch (e.PropertyName)
                {
                    case "SelectedNormAreaSet" :
                    {
                        this.InvokeIfRequired(PlotLevelLatencyDiagram);
                        break;
                    }
                    case "UiAbrTraces" :
                        {
                            this.InvokeIfRequired(PlotLevelLatencyDiagram);
                            break;
                        }
                }
            }
            finally
            {
                _processViewModelChanges = false;
            }
        }

        private void PlotLevelLatencyDiagram()
        {
            // Plotting is skipped only for a null TestEntity or a non-null but empty trace
            // collection. If UiAbrTraces is null, null?.Any() == false evaluates to false, so Plot
            // is still called and receives null traces.
            if (_viewModel.TestEntity == null || _viewModel.UiAbrTraces?.Any() == false)
            {
                return;
            }

            _latencyDiagramPlotService.Plot(_viewModel.UiAbrTraces, _viewModel.TestEntity, _viewModel.SelectedNormAreaSet, _latencyChart, false);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose and when it exists. The
            // base class then disposes the child chart along with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
