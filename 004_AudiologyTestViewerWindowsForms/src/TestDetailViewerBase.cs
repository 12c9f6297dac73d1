/*
 * Base user control for test detail views, built on UserInterfaceModule, with an Arial 8.25 font,
 * font-based autoscaling and a 607 by 531 default size.
 */
namespace AudiologyTest.Viewer.WindowsForms {
    public class TestDetailViewerBase : QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.UserInterfaceModule {
        private readonly System.ComponentModel.IContainer components;

        public TestDetailViewerBase() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SuspendLayout and ResumeLayout batch the property changes into one layout pass.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // TestDetailViewerBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TestDetailViewerBase";
            this.Size = new System.Drawing.Size(607, 531);
            this.ResumeLayout(false);
        }
    }
}
