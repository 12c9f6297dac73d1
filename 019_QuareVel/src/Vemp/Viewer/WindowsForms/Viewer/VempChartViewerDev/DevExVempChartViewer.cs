/*
 * Hosts a DevExpress chart control, docked to fill this control, with a spline series template and
 * a hidden legend. The public constructor first runs the parameterless one so the designer-built
 * chart exists, then stores the viewmodel and subscribes to its property-change notifications.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempChartViewerDev
{
    /// <summary>
    /// UserControl, that contains the vemp chart.
    /// </summary>
    public class DevExVempChartViewer : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Viewmodel storing the values for the configuration and shown data here.
        /// </summary>
        private readonly VempViewModel _viewModel;

        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraCharts.ChartControl chartControl1;

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Is disposed in the dispose method")]
        internal DevExVempChartViewer()
        {
            InitializeComponent();
            // Docking is set after InitializeComponent, so it overrides any designer layout and
            // the control fills its container.
            Dock = System.Windows.Forms.DockStyle.Fill;
        }

        public DevExVempChartViewer(VempViewModel viewModel)
            : this()
        {
            // The viewmodel is checked before the subscription below, which dereferences it.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(viewModel != null);
            _viewModel = viewModel;
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            var propertyName = e.PropertyName;
            if (propertyName == "UiVempTraces")
            {
                return;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; chartControl1 is a child in Controls
            // and is released by base.Dispose.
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
            var splineSeriesView1 = new DevExpress.XtraCharts.SplineSeriesView();
            chartControl1 = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)chartControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splineSeriesView1).BeginInit();
            SuspendLayout();
            // 
            // chartControl1
            // 
            chartControl1.Cursor = System.Windows.Forms.Cursors.Default;
            chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            chartControl1.Legend.Visible = false;
            chartControl1.Location = new System.Drawing.Point(0, 0);
            chartControl1.Name = "chartControl1";
            chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
            splineSeriesView1.AxisXName = "Primary AxisX";
            splineSeriesView1.AxisYName = "Primary AxisY";
            splineSeriesView1.PaneName = "Default Pane";
            chartControl1.SeriesTemplate.View = splineSeriesView1;
            chartControl1.Size = new System.Drawing.Size(563, 364);
            chartControl1.TabIndex = 0;
            // 
            // DevExVempChartViewer
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(chartControl1);
            Name = "DevExVempChartViewer";
            Size = new System.Drawing.Size(563, 364);
            ((System.ComponentModel.ISupportInitialize)splineSeriesView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)chartControl1).EndInit();
            ResumeLayout(false);
        }
    }
}
