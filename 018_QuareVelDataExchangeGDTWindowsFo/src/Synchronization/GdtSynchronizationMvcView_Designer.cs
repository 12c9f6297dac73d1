/*
 * Builds the synchronization view's layout. A title label sits above a "Request Information" group
 * holding three text editors: request file, request type and number of patients. Filler items take
 * up the leftover space: one beside the two short editors (237 + 482 = 719 wide) and one below the
 * group.
 */
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
namespace QuareVel.DataExchange.GDT.WindowsForms.Synchronization {
    partial class GdtSynchronizationMvcView {
        /// <summary> 
        /// Gets or sets the required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The components container is disposed only on an explicit Dispose. It may be null
            // because InitializeComponent never creates it.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.layoutSynchronizationControl = new DevExpress.XtraLayout.LayoutControl();
            this.numberOfPatients = new DevExpressTextEdit();
            this.requestFile = new DevExpressTextEdit();
            this.labelGdtSynchronizationTitle = new DevExpress.XtraEditors.LabelControl();
            this.devExpressTextEdit1 = new DevExpressTextEdit();
            this.layoutRootSynchronizationGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGdtSynchronizationTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutRequestInformationGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutRequestFile = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNumberOfPatients = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutRequestIdentification = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSynchronizationControl)).BeginInit();
            this.layoutSynchronizationControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfPatients.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.devExpressTextEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRootSynchronizationGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGdtSynchronizationTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRequestInformationGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRequestFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNumberOfPatients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRequestIdentification)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutSynchronizationControl
            // 
            this.layoutSynchronizationControl.Controls.Add(this.numberOfPatients);
            this.layoutSynchronizationControl.Controls.Add(this.requestFile);
            this.layoutSynchronizationControl.Controls.Add(this.labelGdtSynchronizationTitle);
            this.layoutSynchronizationControl.Controls.Add(this.devExpressTextEdit1);
            this.layoutSynchronizationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutSynchronizationControl.Location = new System.Drawing.Point(0, 0);
            this.layoutSynchronizationControl.Name = "layoutSynchronizationControl";
            this.layoutSynchronizationControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutSynchronizationControl.Root = this.layoutRootSynchronizationGroup;
            this.layoutSynchronizationControl.Size = new System.Drawing.Size(763, 597);
            this.layoutSynchronizationControl.TabIndex = 0;
            this.layoutSynchronizationControl.Text = "layoutSynchronization";
            // 
            // numberOfPatients
            // 
            this.numberOfPatients.EditValue = "";
            this.numberOfPatients.EnterMoveNextControl = true;
            this.numberOfPatients.FormatString = null;
            this.numberOfPatients.IsActive = true;
            this.numberOfPatients.IsMandatory = false;
            this.numberOfPatients.IsNavigationOnly = false;
            this.numberOfPatients.IsReadOnly = false;
            this.numberOfPatients.IsUndoDisabled = false;
            this.numberOfPatients.IsUndoing = false;
            this.numberOfPatients.Location = new System.Drawing.Point(119, 114);
            this.numberOfPatients.Name = "numberOfPatients";
            this.numberOfPatients.Properties.Appearance.BorderColor = System.Drawing.Color.LightGray;
            this.numberOfPatients.Properties.Appearance.Options.UseBorderColor = true;
            this.numberOfPatients.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.numberOfPatients.ShowModified = true;
            this.numberOfPatients.Size = new System.Drawing.Size(138, 20);
            this.numberOfPatients.StyleController = this.layoutSynchronizationControl;
            this.numberOfPatients.TabIndex = 6;
            this.numberOfPatients.UniqueModelMemberIdentifier = null;
            this.numberOfPatients.Validator = null;
            this.numberOfPatients.Value = "";
            // 
            // requestFile
            // 
            this.requestFile.EditValue = "";
            this.requestFile.EnterMoveNextControl = true;
            this.requestFile.FormatString = null;
            this.requestFile.IsActive = true;
            this.requestFile.IsMandatory = false;
            this.requestFile.IsNavigationOnly = false;
            this.requestFile.IsReadOnly = false;
            this.requestFile.IsUndoDisabled = false;
            this.requestFile.IsUndoing = false;
            this.requestFile.Location = new System.Drawing.Point(119, 66);
            this.requestFile.Name = "requestFile";
            this.requestFile.Properties.Appearance.BorderColor = System.Drawing.Color.LightGray;
            this.requestFile.Properties.Appearance.Options.UseBorderColor = true;
            this.requestFile.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.requestFile.ShowModified = true;
            this.requestFile.Size = new System.Drawing.Size(620, 20);
            this.requestFile.StyleController = this.layoutSynchronizationControl;
            this.requestFile.TabIndex = 5;
            this.requestFile.UniqueModelMemberIdentifier = null;
            this.requestFile.Validator = null;
            this.requestFile.Value = "";
            // 
            // labelGdtSynchronizationTitle
            // 
            this.labelGdtSynchronizationTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.labelGdtSynchronizationTitle.Location = new System.Drawing.Point(12, 12);
            this.labelGdtSynchronizationTitle.Name = "labelGdtSynchronizationTitle";
            this.labelGdtSynchronizationTitle.Size = new System.Drawing.Size(149, 19);
            this.labelGdtSynchronizationTitle.StyleController = this.layoutSynchronizationControl;
            this.labelGdtSynchronizationTitle.TabIndex = 4;
            this.labelGdtSynchronizationTitle.Text = "GDT Synchronization";
            // 
            // devExpressTextEdit1
            // 
            this.devExpressTextEdit1.EditValue = "";
            this.devExpressTextEdit1.EnterMoveNextControl = true;
            this.devExpressTextEdit1.FormatString = null;
            this.devExpressTextEdit1.IsActive = true;
            this.devExpressTextEdit1.IsMandatory = false;
            this.devExpressTextEdit1.IsNavigationOnly = false;
            this.devExpressTextEdit1.IsReadOnly = false;
            this.devExpressTextEdit1.IsUndoDisabled = false;
            this.devExpressTextEdit1.IsUndoing = false;
            this.devExpressTextEdit1.Location = new System.Drawing.Point(119, 90);
            this.devExpressTextEdit1.Name = "devExpressTextEdit1";
            this.devExpressTextEdit1.Properties.Appearance.BorderColor = System.Drawing.Color.LightGray;
            this.devExpressTextEdit1.Properties.Appearance.Options.UseBorderColor = true;
            this.devExpressTextEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.devExpressTextEdit1.ShowModified = true;
            this.devExpressTextEdit1.Size = new System.Drawing.Size(138, 20);
            this.devExpressTextEdit1.StyleController = this.layoutSynchronizationControl;
            this.devExpressTextEdit1.TabIndex = 7;
            this.devExpressTextEdit1.UniqueModelMemberIdentifier = null;
            this.devExpressTextEdit1.Validator = null;
            this.devExpressTextEdit1.Value = "";
            // 
            // layoutRootSynchronizationGroup
            // 
            this.layoutRootSynchronizationGroup.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutRootSynchronizationGroup.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutRootSynchronizationGroup.CustomizationFormText = "layoutRootSynchronizationGroup";
            this.layoutRootSynchronizationGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRootSynchronizationGroup.GroupBordersVisible = false;
            this.layoutRootSynchronizationGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutGdtSynchronizationTitle,
            this.layoutRequestInformationGroup,
            this.emptySpaceItem2});
            this.layoutRootSynchronizationGroup.Location = new System.Drawing.Point(0, 0);
            this.layoutRootSynchronizationGroup.Name = "layoutRootSynchronizationGroup";
            this.layoutRootSynchronizationGroup.Size = new System.Drawing.Size(763, 597);
            this.layoutRootSynchronizationGroup.Text = "layoutRootSynchronizationGroup";
            this.layoutRootSynchronizationGroup.TextVisible = false;
            // 
            // layoutGdtSynchronizationTitle
            // 
            this.layoutGdtSynchronizationTitle.Control = this.labelGdtSynchronizationTitle;
            this.layoutGdtSynchronizationTitle.CustomizationFormText = "GDT Synchronization Title";
            this.layoutGdtSynchronizationTitle.Location = new System.Drawing.Point(0, 0);
            this.layoutGdtSynchronizationTitle.Name = "layoutGdtSynchronizationTitle";
            this.layoutGdtSynchronizationTitle.Size = new System.Drawing.Size(743, 23);
            this.layoutGdtSynchronizationTitle.Text = "GDT Synchronization Title";
            this.layoutGdtSynchronizationTitle.TextSize = new System.Drawing.Size(0, 0);
            this.layoutGdtSynchronizationTitle.TextToControlDistance = 0;
            this.layoutGdtSynchronizationTitle.TextVisible = false;
            // 
            // layoutRequestInformationGroup
            // 
            this.layoutRequestInformationGroup.CustomizationFormText = "Request Information";
            this.layoutRequestInformationGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutRequestFile,
            this.layoutNumberOfPatients,
            this.emptySpaceItem1,
            this.layoutRequestIdentification});
            this.layoutRequestInformationGroup.Location = new System.Drawing.Point(0, 23);
            this.layoutRequestInformationGroup.Name = "layoutRequestInformationGroup";
            this.layoutRequestInformationGroup.Size = new System.Drawing.Size(743, 115);
            this.layoutRequestInformationGroup.Text = "Request Information";
            // 
            // layoutRequestFile
            // 
            this.layoutRequestFile.Control = this.requestFile;
            this.layoutRequestFile.CustomizationFormText = "Request File";
            this.layoutRequestFile.Location = new System.Drawing.Point(0, 0);
            this.layoutRequestFile.Name = "layoutRequestFile";
            this.layoutRequestFile.Size = new System.Drawing.Size(719, 24);
            this.layoutRequestFile.Text = "Request File";
            this.layoutRequestFile.TextSize = new System.Drawing.Size(92, 13);
            // 
            // layoutNumberOfPatients
            // 
            this.layoutNumberOfPatients.Control = this.numberOfPatients;
            this.layoutNumberOfPatients.CustomizationFormText = "Number of Patients";
            this.layoutNumberOfPatients.Location = new System.Drawing.Point(0, 48);
            this.layoutNumberOfPatients.Name = "layoutNumberOfPatients";
            this.layoutNumberOfPatients.Size = new System.Drawing.Size(237, 24);
            this.layoutNumberOfPatients.Text = "Number of Patients";
            this.layoutNumberOfPatients.TextSize = new System.Drawing.Size(92, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(237, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(482, 48);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutRequestIdentification
            // 
            this.layoutRequestIdentification.Control = this.devExpressTextEdit1;
            this.layoutRequestIdentification.CustomizationFormText = "Request Type";
            this.layoutRequestIdentification.Location = new System.Drawing.Point(0, 24);
            this.layoutRequestIdentification.Name = "layoutRequestIdentification";
            this.layoutRequestIdentification.Size = new System.Drawing.Size(237, 24);
            this.layoutRequestIdentification.Text = "Request Type";
            this.layoutRequestIdentification.TextSize = new System.Drawing.Size(92, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 138);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(743, 439);
            this.emptySpaceItem2.Text = "emptySpaceItem2";
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // GdtSynchronizationMvcView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutSynchronizationControl);
            this.Name = "GdtSynchronizationMvcView";
            this.Size = new System.Drawing.Size(763, 597);
            ((System.ComponentModel.ISupportInitialize)(this.layoutSynchronizationControl)).EndInit();
            this.layoutSynchronizationControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numberOfPatients.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.devExpressTextEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRootSynchronizationGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGdtSynchronizationTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRequestInformationGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRequestFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNumberOfPatients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRequestIdentification)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutSynchronizationControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRootSynchronizationGroup;
        private DevExpress.XtraEditors.LabelControl labelGdtSynchronizationTitle;
        private DevExpress.XtraLayout.LayoutControlItem layoutGdtSynchronizationTitle;
        /// <summary>
        /// Shown with the caption "Request Type" through layoutRequestIdentification, at y 24 in
        /// the group.
        /// </summary>
        private DevExpressTextEdit devExpressTextEdit1;
        private DevExpressTextEdit numberOfPatients;
        private DevExpressTextEdit requestFile;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRequestInformationGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutRequestFile;
        private DevExpress.XtraLayout.LayoutControlItem layoutNumberOfPatients;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutRequestIdentification;
        /// <summary>
        /// Fills the space to the right of the request type and patient count editors.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
