/*
 * Shows a PTA test as an audiogram chart filling the control, with a table of thresholds docked
 * below it. The controls are created in field initializers, and the constructor connects the table
 * to its view and adds both controls. Unlike its sibling viewers, it casts the view model with
 * "as". A view model of another type leaves _viewModel null, so nothing is subscribed and the
 * viewer stays empty. Each non-null TestEntity redraws the chart and the table through
 * PtaViewerHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PTA;
using QuareVel.PTA.PersistenceLayer;

namespace QuareVel.Pta.Viewer.WindowsForms
{
    /// <summary>
    /// The PTA viewer: the audiogram of the test and the table of its thresholds.
    /// </summary>
    [ToolboxItem(false)]
    public class PtaTestViewer : global::AudiologyTest.Viewer.WindowsForms.TestDetailViewerBase
    {
        #region Fields

        private readonly Chart _ptaChart = new Chart { Dock = DockStyle.Fill };

        /// <summary>
        /// The table keeps a fixed height of 180 pixels at the bottom; the chart takes whatever
        /// height remains.
        /// </summary>
        private readonly GridControl _resultTable = new GridControl { Dock = DockStyle.Bottom, Height = 180 };

        private readonly BandedGridView _resultTableView = new BandedGridView();

        private readonly TestViewModel<PtaTestInformation, IPtaTestInformationContext> _viewModel;

        #endregion Fields

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PtaTestViewer"/> class for the test of the view model.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public PtaTestViewer(ITestViewModel viewModel)
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);
            // With "as", a view model of any other type gives null instead of throwing.
            _viewModel = viewModel as TestViewModel<PtaTestInformation, IPtaTestInformationContext>;
            _resultTable.MainView = _resultTableView;
            // Images are added before any entity arrives, so the chart has them at its first
            // update.
            PtaViewerHelper.AddAudiogramImagesToChart(_ptaChart);
            Controls.Add(_ptaChart);
            // WinForms lays out the last-added docked control first, so the table takes the bottom
            // strip before the chart fills the rest.
            Controls.Add(_resultTable);
            Dock = DockStyle.Fill;
            if (_viewModel != null)
            {
                // The handler is a lambda, so it cannot be detached later.
                _viewModel.PropertyChanged += (sender, e) =>
                {
                    if (e != null && e.PropertyName == "TestEntity" && _viewModel.TestEntity != null)
                    {
                        PtaViewerHelper.UpdatePtaChart(_viewModel.TestEntity, _ptaChart);
                        // The helper takes a list, so the single entity is wrapped in a one-item
                        // list.
                        PtaViewerHelper.UpdateAudioResultTable(_resultTable, _resultTableView, new List<PtaTestInformation> { _viewModel.TestEntity });
                    }
                };
            }
        }

        #endregion Constructors and Destructors
    }
}
