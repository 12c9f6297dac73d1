/*
 * A Windows Forms user control that hosts a DevExpress ChartControl. The chart fills the control,
 * shows no legend and uses a spline series template. The public constructor needs an AbrViewModel
 * and routes its PropertyChanged events to a handler that switches on the property name; the
 * internal parameterless constructor builds only the layout and leaves the view model null.
 */
namespace QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrChartViewerDev
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraCharts;
    using DevExpress.XtraEditors;

    /// <summary>
    /// A DevExpress based ABR chart viewer.
    /// </summary>
    public class DevExAbrChartViewer : XtraUserControl
    {
        /// <summary>
        /// The ABR view model.
        /// </summary>
        private readonly AbrViewModel _viewModel;
        /// <summary>
        /// When non-null, this container is disposed in Dispose before the base class is disposed.
        /// </summary>
        private IContainer components;
        private ChartControl chartControl1;

        /// <summary>
        /// Initializes a new instance of the <see cref="DevExAbrChartViewer"/> class.
        /// </summary>
        internal DevExAbrChartViewer()
        {
            // This constructor does not set _viewModel or subscribe to any events.
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="DevExAbrChartViewer"/> class.
        /// </summary>
        /// <param name="viewModel">
        /// The view model.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown on null argument.
        /// </exception>
        public DevExAbrChartViewer(AbrViewModel viewModel)
        {
            // The argument is checked before subscribing, so a null model throws before any
            // handler is attached.
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel");
            }

            _viewModel = viewModel;

            // Register event listeners.
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;

            // Dock is set after InitializeComponent, so the control fills its parent whatever the
            // designer code set.
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        #endregion

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events with null arguments are ignored.
            if (e == null)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case "UiAbrTraces":
                    break;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// The BeginInit/EndInit pairs and SuspendLayout/ResumeLayout(false) batch the property
        /// assignments, so the chart and the layout are not rebuilt after each one.
        /// </summary>
        private void InitializeComponent()
        {
            SplineSeriesView splineSeriesView1 = new SplineSeriesView();
            this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splineSeriesView1)).BeginInit();
            this.SuspendLayout();
            // 
            // chartControl1
            // 
            this.chartControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControl1.Legend.Visible = false;
            this.chartControl1.Location = new System.Drawing.Point(0, 0);
            this.chartControl1.Name = "chartControl1";
            this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
            splineSeriesView1.AxisXName = "Primary AxisX";
            splineSeriesView1.AxisYName = "Primary AxisY";
            splineSeriesView1.PaneName = "Default Pane";
            this.chartControl1.SeriesTemplate.View = splineSeriesView1;
            this.chartControl1.Size = new System.Drawing.Size(563, 364);
            this.chartControl1.TabIndex = 0;
            // 
            // DevExAbrChartViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chartControl1);
            this.Name = "DevExAbrChartViewer";
            this.Size = new System.Drawing.Size(563, 364);
            ((System.ComponentModel.ISupportInitialize)(splineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
