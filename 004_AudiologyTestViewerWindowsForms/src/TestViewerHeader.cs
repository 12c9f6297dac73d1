/*
 * Header strip for the test viewer. A docked DevExpress LayoutControl lays out a left ear picture,
 * a centered title and a right ear picture in one row. No images or title text are set here, so
 * the owning code must fill them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using QuareVel;
using QuareVel.UserInterface.WindowsForms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
namespace AudiologyTest.Viewer.WindowsForms {
	public class TestViewerHeader : System.Windows.Forms.UserControl {
		#region Private Fields
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraLayout.LayoutControl layoutControlHeader;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupHeader;
        private DevExpress.XtraEditors.PictureEdit leftEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLeftEarImage;
        private DevExpress.XtraEditors.PictureEdit rightEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemRightEarImage;
        /// <summary>
        /// Public so an owning view can set the title text directly.
        /// </summary>
        public DevExpress.XtraEditors.LabelControl HeaderTitle;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		#endregion Private Fields

		#region Constructors
		public TestViewerHeader() {
			InitializeComponent();
		}
        #endregion Constructors

        #region Finalize, Dispose

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// BeginInit and SuspendLayout hold back layout until every item is set. The matching
        /// EndInit and ResumeLayout calls at the end must stay paired with them. Each ear image is
        /// limited to between 30 and 50 pixels per side.
        /// </summary>
        private void InitializeComponent() {
            this.layoutControlHeader = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroupHeader = new DevExpress.XtraLayout.LayoutControlGroup();
            this.leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.layoutControlItemLeftEarImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.layoutControlItemRightEarImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.HeaderTitle = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlHeader)).BeginInit();
            this.layoutControlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLeftEarImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRightEarImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControlHeader
            // 
            this.layoutControlHeader.Controls.Add(this.HeaderTitle);
            this.layoutControlHeader.Controls.Add(this.rightEarImage);
            this.layoutControlHeader.Controls.Add(this.leftEarImage);
            this.layoutControlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlHeader.Location = new System.Drawing.Point(0, 0);
            this.layoutControlHeader.Name = "layoutControlHeader";
            this.layoutControlHeader.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControlHeader.Root = this.layoutControlGroupHeader;
            this.layoutControlHeader.Size = new System.Drawing.Size(377, 57);
            this.layoutControlHeader.TabIndex = 0;
            this.layoutControlHeader.Text = "layoutControl1";
            // 
            // layoutControlGroupHeader
            // 
            this.layoutControlGroupHeader.CustomizationFormText = "layoutControlGroupHeader";
            this.layoutControlGroupHeader.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroupHeader.GroupBordersVisible = false;
            this.layoutControlGroupHeader.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemLeftEarImage,
            this.layoutControlItemRightEarImage,
            this.layoutControlItem1});
            this.layoutControlGroupHeader.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupHeader.Name = "layoutControlGroupHeader";
            this.layoutControlGroupHeader.Size = new System.Drawing.Size(377, 57);
            this.layoutControlGroupHeader.Text = "layoutControlGroupHeader";
            this.layoutControlGroupHeader.TextVisible = false;
            // 
            // leftEarImage
            // 
            this.leftEarImage.Location = new System.Drawing.Point(12, 12);
            this.leftEarImage.MaximumSize = new System.Drawing.Size(50, 50);
            this.leftEarImage.MinimumSize = new System.Drawing.Size(30, 30);
            this.leftEarImage.Name = "leftEarImage";
            this.leftEarImage.Size = new System.Drawing.Size(43, 33);
            this.leftEarImage.StyleController = this.layoutControlHeader;
            this.leftEarImage.TabIndex = 4;
            // 
            // layoutControlItemLeftEarImage
            // 
            this.layoutControlItemLeftEarImage.Control = this.leftEarImage;
            this.layoutControlItemLeftEarImage.CustomizationFormText = "layoutControlItemLeftEarImage";
            this.layoutControlItemLeftEarImage.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemLeftEarImage.Name = "layoutControlItemLeftEarImage";
            this.layoutControlItemLeftEarImage.Size = new System.Drawing.Size(47, 37);
            this.layoutControlItemLeftEarImage.Text = "layoutControlItemLeftEarImage";
            this.layoutControlItemLeftEarImage.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemLeftEarImage.TextToControlDistance = 0;
            this.layoutControlItemLeftEarImage.TextVisible = false;
            // 
            // rightEarImage
            // 
            this.rightEarImage.Location = new System.Drawing.Point(315, 12);
            this.rightEarImage.MaximumSize = new System.Drawing.Size(50, 50);
            this.rightEarImage.MinimumSize = new System.Drawing.Size(30, 30);
            this.rightEarImage.Name = "rightEarImage";
            this.rightEarImage.Size = new System.Drawing.Size(50, 33);
            this.rightEarImage.StyleController = this.layoutControlHeader;
            this.rightEarImage.TabIndex = 5;
            // 
            // layoutControlItemRightEarImage
            // 
            this.layoutControlItemRightEarImage.Control = this.rightEarImage;
            this.layoutControlItemRightEarImage.CustomizationFormText = "layoutControlItemRightEarImage";
            this.layoutControlItemRightEarImage.Location = new System.Drawing.Point(303, 0);
            this.layoutControlItemRightEarImage.Name = "layoutControlItemRightEarImage";
            this.layoutControlItemRightEarImage.Size = new System.Drawing.Size(54, 37);
            this.layoutControlItemRightEarImage.Text = "layoutControlItemRightEarImage";
            this.layoutControlItemRightEarImage.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemRightEarImage.TextToControlDistance = 0;
            this.layoutControlItemRightEarImage.TextVisible = false;
            // 
            // HeaderTitle
            // 
            this.HeaderTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.HeaderTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.HeaderTitle.Location = new System.Drawing.Point(59, 12);
            this.HeaderTitle.Name = "HeaderTitle";
            this.HeaderTitle.Size = new System.Drawing.Size(252, 33);
            this.HeaderTitle.StyleController = this.layoutControlHeader;
            this.HeaderTitle.TabIndex = 6;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.HeaderTitle;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(47, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(67, 17);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(256, 37);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = "layoutControlItem1";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.TrimClientAreaToControl = false;
            // 
            // TestViewerHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControlHeader);
            this.Name = "TestViewerHeader";
            this.Size = new System.Drawing.Size(377, 57);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlHeader)).EndInit();
            this.layoutControlHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLeftEarImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRightEarImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
	}
}
