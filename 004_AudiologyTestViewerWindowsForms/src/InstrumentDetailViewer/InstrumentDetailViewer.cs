/*
 * Builds a panel of DevExpress labels that a LayoutControl arranges into an instrument group
 * stacked above a probe group, with empty space below them. InitializeComponent creates every
 * control, places each label in a layout item at fixed offsets, and applies captions and label
 * text from the control's resources through ApplyResources. Text changes therefore belong in the
 * resource file, while positions and sizes are set in code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraLayout;

namespace AudiologyTest.Viewer.WindowsForms.InstrumentDetailViewer
{
    /// <summary>
    /// Data viewer for instrument details.
    /// </summary>
    [ToolboxItem(false)]
    public class InstrumentDetailViewer : UserControl
    {
        /// <summary>
        /// Initializes an instance of the <see cref="InstrumentDetailViewer"/>.
        /// </summary>                
        public InstrumentDetailViewer()
        {
            // Every control field is created here, so the fields stay null until this call has
            // run.
            InitializeComponent();
        }

        /// <summary>
        /// Updates the instrument datapoint part of the screen.
        /// </summary>
        /// <param name="instrumentType">The type of instrument.</param>
        /// <param name="instrumentSerialNumber">The instrument's serial number.</param>
        /// <param name="instrumentFirmware">The instrument's firmware version.</param>
        public void UpdateInstrument(string instrumentType, string instrumentSerialNumber, string instrumentFirmware, string testModuleVersion)
        {
        }

        /// <summary>
        /// Updates the probe datapoint part of the screen.
        /// </summary>
        /// <param name="probeTypeNumber">The type of probe.</param>
        /// <param name="probeSerialNumber">The probe's serial number.</param>
        /// <param name="probeCalibrationDate">The probe's last calibration date.</param>
        public void UpdateProbe(string probeTypeNumber, string probeSerialNumber, DateTime? probeCalibrationDate)
        {
        }

        /// <summary>
        /// Updates the transducer datapoint part of the screen.
        /// </summary>
        /// <param name="transducerTypes">The type of transducers.</param>
        /// <param name="transducerSerials">The transducers' serial numbers.</param>
        /// <param name="transducerLastCalibrationDates">The transducers' last calibration dates.</param>
        /// <param name="transducerNextCalibrationDates">The transducers' next calibration dates.</param>
        public void UpdateTransducers(int[] transducerTypes, long[] transducerSerials, DateTime[] transducerLastCalibrationDates, DateTime[] transducerNextCalibrationDates)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this check keeps Dispose from
            // dereferencing null.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base call disposes layoutControl1 and, through it, the labels, because they were
            // added to the Controls collections.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstrumentDetailViewer));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.transducerNextCalibrationDate = new DevExpress.XtraEditors.LabelControl();
            this.instrumentType = new DevExpress.XtraEditors.LabelControl();
            this.transducerLastCalibrationDate = new DevExpress.XtraEditors.LabelControl();
            this.probeSerial = new DevExpress.XtraEditors.LabelControl();
            this.probeType = new DevExpress.XtraEditors.LabelControl();
            this.instrumentFirmwareModuleVersion = new DevExpress.XtraEditors.LabelControl();
            this.instrumentFirmwareBuild = new DevExpress.XtraEditors.LabelControl();
            this.instrumentSerial = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutInstrumentInformation = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutInstrumentFirmwareBuild = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutInstrumentSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutInstrumentFirmwareModuleVersion = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutInstrumentType = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeInformation = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutProbeType = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeCalibrationDate = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeNextCalibrationDate = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentInformation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentFirmwareBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentFirmwareModuleVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeInformation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeNextCalibrationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomizationMenu = false;
            this.layoutControl1.Controls.Add(this.transducerNextCalibrationDate);
            this.layoutControl1.Controls.Add(this.instrumentType);
            this.layoutControl1.Controls.Add(this.transducerLastCalibrationDate);
            this.layoutControl1.Controls.Add(this.probeSerial);
            this.layoutControl1.Controls.Add(this.probeType);
            this.layoutControl1.Controls.Add(this.instrumentFirmwareModuleVersion);
            this.layoutControl1.Controls.Add(this.instrumentFirmwareBuild);
            this.layoutControl1.Controls.Add(this.instrumentSerial);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // transducerNextCalibrationDate
            // 
            resources.ApplyResources(this.transducerNextCalibrationDate, "transducerNextCalibrationDate");
            this.transducerNextCalibrationDate.Name = "transducerNextCalibrationDate";
            this.transducerNextCalibrationDate.StyleController = this.layoutControl1;
            // 
            // instrumentType
            // 
            resources.ApplyResources(this.instrumentType, "instrumentType");
            this.instrumentType.Name = "instrumentType";
            this.instrumentType.StyleController = this.layoutControl1;
            // 
            // transducerLastCalibrationDate
            // 
            resources.ApplyResources(this.transducerLastCalibrationDate, "transducerLastCalibrationDate");
            this.transducerLastCalibrationDate.Name = "transducerLastCalibrationDate";
            this.transducerLastCalibrationDate.StyleController = this.layoutControl1;
            // 
            // probeSerial
            // 
            resources.ApplyResources(this.probeSerial, "probeSerial");
            this.probeSerial.Name = "probeSerial";
            this.probeSerial.StyleController = this.layoutControl1;
            // 
            // probeType
            // 
            resources.ApplyResources(this.probeType, "probeType");
            this.probeType.Name = "probeType";
            this.probeType.StyleController = this.layoutControl1;
            // 
            // instrumentFirmwareModuleVersion
            // 
            resources.ApplyResources(this.instrumentFirmwareModuleVersion, "instrumentFirmwareModuleVersion");
            this.instrumentFirmwareModuleVersion.Name = "instrumentFirmwareModuleVersion";
            this.instrumentFirmwareModuleVersion.StyleController = this.layoutControl1;
            // 
            // instrumentFirmwareBuild
            // 
            resources.ApplyResources(this.instrumentFirmwareBuild, "instrumentFirmwareBuild");
            this.instrumentFirmwareBuild.Name = "instrumentFirmwareBuild";
            this.instrumentFirmwareBuild.StyleController = this.layoutControl1;
            // 
            // instrumentSerial
            // 
            resources.ApplyResources(this.instrumentSerial, "instrumentSerial");
            this.instrumentSerial.Name = "instrumentSerial";
            this.instrumentSerial.StyleController = this.layoutControl1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlGroup1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutInstrumentInformation,
            this.layoutProbeInformation});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(310, 278);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 222);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(290, 36);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutInstrumentInformation
            // 
            resources.ApplyResources(this.layoutInstrumentInformation, "layoutInstrumentInformation");
            this.layoutInstrumentInformation.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutInstrumentFirmwareBuild,
            this.layoutInstrumentSerial,
            this.layoutInstrumentFirmwareModuleVersion,
            this.layoutInstrumentType});
            this.layoutInstrumentInformation.Location = new System.Drawing.Point(0, 0);
            this.layoutInstrumentInformation.Name = "layoutInstrumentInformation";
            this.layoutInstrumentInformation.Size = new System.Drawing.Size(290, 111);
            // 
            // layoutInstrumentFirmwareBuild
            // 
            this.layoutInstrumentFirmwareBuild.Control = this.instrumentFirmwareBuild;
            resources.ApplyResources(this.layoutInstrumentFirmwareBuild, "layoutInstrumentFirmwareBuild");
            this.layoutInstrumentFirmwareBuild.Location = new System.Drawing.Point(0, 34);
            this.layoutInstrumentFirmwareBuild.Name = "layoutInstrumentFirmwareBuild";
            this.layoutInstrumentFirmwareBuild.Size = new System.Drawing.Size(266, 17);
            this.layoutInstrumentFirmwareBuild.TextSize = new System.Drawing.Size(107, 13);
            // 
            // layoutInstrumentSerial
            // 
            this.layoutInstrumentSerial.Control = this.instrumentSerial;
            resources.ApplyResources(this.layoutInstrumentSerial, "layoutInstrumentSerial");
            this.layoutInstrumentSerial.Location = new System.Drawing.Point(0, 17);
            this.layoutInstrumentSerial.Name = "layoutInstrumentSerial";
            this.layoutInstrumentSerial.Size = new System.Drawing.Size(266, 17);
            this.layoutInstrumentSerial.TextSize = new System.Drawing.Size(107, 13);
            // 
            // layoutInstrumentFirmwareModuleVersion
            // 
            this.layoutInstrumentFirmwareModuleVersion.Control = this.instrumentFirmwareModuleVersion;
            resources.ApplyResources(this.layoutInstrumentFirmwareModuleVersion, "layoutInstrumentFirmwareModuleVersion");
            this.layoutInstrumentFirmwareModuleVersion.Location = new System.Drawing.Point(0, 51);
            this.layoutInstrumentFirmwareModuleVersion.Name = "layoutInstrumentFirmwareModuleVersion";
            this.layoutInstrumentFirmwareModuleVersion.Size = new System.Drawing.Size(266, 17);
            this.layoutInstrumentFirmwareModuleVersion.TextSize = new System.Drawing.Size(107, 13);
            // 
            // layoutInstrumentType
            // 
            this.layoutInstrumentType.Control = this.instrumentType;
            resources.ApplyResources(this.layoutInstrumentType, "layoutInstrumentType");
            this.layoutInstrumentType.Location = new System.Drawing.Point(0, 0);
            this.layoutInstrumentType.Name = "layoutInstrumentType";
            this.layoutInstrumentType.Size = new System.Drawing.Size(266, 17);
            this.layoutInstrumentType.TextSize = new System.Drawing.Size(107, 13);
            this.layoutInstrumentType.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutProbeInformation
            // 
            resources.ApplyResources(this.layoutProbeInformation, "layoutProbeInformation");
            this.layoutProbeInformation.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutProbeType,
            this.layoutProbeSerial,
            this.layoutProbeCalibrationDate,
            this.layoutProbeNextCalibrationDate});
            this.layoutProbeInformation.Location = new System.Drawing.Point(0, 111);
            this.layoutProbeInformation.Name = "layoutProbeInformation";
            this.layoutProbeInformation.Size = new System.Drawing.Size(290, 111);
            // 
            // layoutProbeType
            // 
            this.layoutProbeType.Control = this.probeType;
            resources.ApplyResources(this.layoutProbeType, "layoutProbeType");
            this.layoutProbeType.Location = new System.Drawing.Point(0, 0);
            this.layoutProbeType.Name = "layoutProbeType";
            this.layoutProbeType.Size = new System.Drawing.Size(266, 17);
            this.layoutProbeType.TextSize = new System.Drawing.Size(107, 13);
            // 
            // layoutProbeSerial
            // 
            this.layoutProbeSerial.Control = this.probeSerial;
            resources.ApplyResources(this.layoutProbeSerial, "layoutProbeSerial");
            this.layoutProbeSerial.Location = new System.Drawing.Point(0, 17);
            this.layoutProbeSerial.Name = "layoutProbeSerial";
            this.layoutProbeSerial.Size = new System.Drawing.Size(266, 17);
            this.layoutProbeSerial.TextSize = new System.Drawing.Size(107, 13);
            // 
            // layoutProbeCalibrationDate
            // 
            this.layoutProbeCalibrationDate.Control = this.transducerLastCalibrationDate;
            resources.ApplyResources(this.layoutProbeCalibrationDate, "layoutProbeCalibrationDate");
            this.layoutProbeCalibrationDate.Location = new System.Drawing.Point(0, 34);
            this.layoutProbeCalibrationDate.Name = "layoutProbeCalibrationDate";
            this.layoutProbeCalibrationDate.Size = new System.Drawing.Size(266, 17);
            this.layoutProbeCalibrationDate.TextSize = new System.Drawing.Size(107, 13);
            // 
            // layoutProbeNextCalibrationDate
            // 
            this.layoutProbeNextCalibrationDate.Control = this.transducerNextCalibrationDate;
            resources.ApplyResources(this.layoutProbeNextCalibrationDate, "layoutProbeNextCalibrationDate");
            this.layoutProbeNextCalibrationDate.Location = new System.Drawing.Point(0, 51);
            this.layoutProbeNextCalibrationDate.Name = "layoutProbeNextCalibrationDate";
            this.layoutProbeNextCalibrationDate.Size = new System.Drawing.Size(266, 17);
            this.layoutProbeNextCalibrationDate.TextSize = new System.Drawing.Size(107, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.transducerLastCalibrationDate;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 34);
            this.layoutControlItem1.Name = "layoutProbeCalibrationDate";
            this.layoutControlItem1.Size = new System.Drawing.Size(266, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(84, 13);
            this.layoutControlItem1.TextToControlDistance = 5;
            // 
            // InstrumentDetailViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "InstrumentDetailViewer";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentInformation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentFirmwareBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentFirmwareModuleVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInstrumentType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeInformation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeNextCalibrationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private IContainer components;
        /// <summary>
        /// Holds all eight labels; the positions come from its Root, layoutControlGroup1, not from
        /// the labels themselves.
        /// </summary>
        private LayoutControl layoutControl1;
        /// <summary>
        /// Root group with hidden borders and right-aligned captions, 310 by 278 px; the instrument
        /// group sits at y 0, the probe group at y 111 and the empty space at y 222.
        /// </summary>
        private LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.LabelControl instrumentFirmwareModuleVersion;
        private DevExpress.XtraEditors.LabelControl instrumentFirmwareBuild;
        private DevExpress.XtraEditors.LabelControl instrumentSerial;
        private EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Each row in this group is 17 px tall, in this order: type at y 0, serial at 17, firmware
        /// build at 34, module version at 51.
        /// </summary>
        private LayoutControlGroup layoutInstrumentInformation;
        private LayoutControlItem layoutInstrumentFirmwareBuild;
        private LayoutControlItem layoutInstrumentSerial;
        private LayoutControlItem layoutInstrumentFirmwareModuleVersion;
        private LayoutControlItem layoutProbeType;
        /// <summary>
        /// Uses the same 17 px rows: type, serial, then the two calibration-date rows at 34 and 51.
        /// </summary>
        private LayoutControlGroup layoutProbeInformation;
        private DevExpress.XtraEditors.LabelControl probeType;
        private DevExpress.XtraEditors.LabelControl instrumentType;
        /// <summary>
        /// Shown in the probe group's calibration-date row, not in a separate transducer group.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl transducerLastCalibrationDate;
        private DevExpress.XtraEditors.LabelControl probeSerial;
        /// <summary>
        /// Its visibility is LayoutVisibility.Never, so the instrument type label is not shown at
        /// run time.
        /// </summary>
        private LayoutControlItem layoutInstrumentType;
        private LayoutControlItem layoutProbeSerial;
        private LayoutControlItem layoutProbeCalibrationDate;
        private LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Shown in the probe group's next-calibration-date row.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl transducerNextCalibrationDate;
        private LayoutControlItem layoutProbeNextCalibrationDate;
    }
}
