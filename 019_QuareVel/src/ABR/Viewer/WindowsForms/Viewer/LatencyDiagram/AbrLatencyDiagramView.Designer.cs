using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.Abr.Viewer.WindowsForms.Viewer.LatencyDiagram
{
	partial class AbrLatencyDiagramView
	{
        private System.ComponentModel.IContainer components;
        private Chart _latencyChart;

		private void InitializeComponent()
		{
            this._latencyChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            ((System.ComponentModel.ISupportInitialize)(this._latencyChart)).BeginInit();
            this.SuspendLayout();
            // 
            // _latencyChart
            // 
            this._latencyChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._latencyChart.Location = new System.Drawing.Point(0, 0);
            this._latencyChart.Name = "_latencyChart";
            this._latencyChart.Size = new System.Drawing.Size(616, 422);
            this._latencyChart.TabIndex = 0;
            // 
            // AbrLatencyDiagramView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._latencyChart);
            this.Name = "AbrLatencyDiagramView";
            this.Size = new System.Drawing.Size(616, 422);
            ((System.ComponentModel.ISupportInitialize)(this._latencyChart)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
