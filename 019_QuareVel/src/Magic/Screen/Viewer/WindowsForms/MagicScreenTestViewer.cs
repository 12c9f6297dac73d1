/*
 * Shows the details of one screening test in three tabs: a read-only result grid flanked by ear
 * icons, a settings viewer and a comment viewer. The view-model constructor chains to the
 * parameterless one, so all controls and grid options exist before it subscribes to the view
 * model's PropertyChanged event. Each later "TestEntity" change flows through UpdateTestDetails,
 * which sets ear icon visibility, fills the grid through MagicScreenResultRowHelper, adjusts the
 * level column font for Japanese and passes the test to the settings viewer.
 * GetFrequencyColumnHeader turns a frequency in hertz into a short Hz or kHz header label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AudiologyTest.Viewer.WindowsForms;
using TestCommentViewer = AudiologyTest.Viewer.WindowsForms.TestCommentViewer;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.Magic.Screen.PersistenceLayer;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

namespace QuareVel.Magic.Screen.Viewer.WindowsForms
{
    /// <summary>
    /// This <see cref="TestDetailViewerBase" /> is the MM-37x test detail viewer
    /// used while reviewing detailed information about a MM-37x test.
    /// </summary>
    [ToolboxItem(false)]
    public class MagicScreenTestViewer : TestDetailViewerBase
    {
        /// <summary>
        /// Typed view model. It stays null when the control is built with the parameterless
        /// constructor, which is why the handler checks it before use.
        /// </summary>
        private readonly TestViewModel<MagicScreenTestInformation, IMagicScreenContext> _viewModel;
        /// <summary>
        /// Created on every construction path, because the view-model constructor chains to the
        /// parameterless one; UpdateTestDetails relies on this and does not check it for null.
        /// </summary>
        private readonly TestSettingViewer _testSettingViewer;
        /// <summary>
        /// Only created when a view model of the expected type is supplied, so the comments tab
        /// stays empty otherwise.
        /// </summary>
        private readonly TestCommentViewer.TestCommentViewer _testCommentViewer;

        #region CTor

        public MagicScreenTestViewer()
        {
            InitializeComponent();

            _testSettingViewer = new TestSettingViewer()
                                     {
                                         Dock = DockStyle.Fill
                                     };
            tabTestSettings.Controls.Add(_testSettingViewer);

            // The image indexes below depend on the order images are added here: 0 is ValidResponse, 1 is
            // InvalidResponse, 2 is Incomplete. Reordering these lines without also changing the items would show
            // the wrong icon for a result.
            var imageCollection = new ImageCollection();
            imageCollection.AddImage(AppResources.TestResultPass);
            imageCollection.AddImage(AppResources.TestResultRefer);
            imageCollection.AddImage(AppResources.TestResultSkipped);

            testResultImage.Items.Clear();
            testResultImage.Items.Add(new ImageComboBoxItem { ImageIndex = 0, Value = MagicSingleTestResult.ValidResponse });
            testResultImage.Items.Add(new ImageComboBoxItem { ImageIndex = 1, Value = MagicSingleTestResult.InvalidResponse });
            testResultImage.Items.Add(new ImageComboBoxItem { ImageIndex = 2, Value = MagicSingleTestResult.Incomplete });

            testResultImage.SmallImages = imageCollection;

            Dock = DockStyle.Fill;
            AutoScroll = true;
            // Makes scroll bars appear once the control is shrunk below its minimum size instead
            // of clipping its content.
            AutoScrollMinSize = MinimumSize;

            // set the image
            _rightEarImage.Image = AppResources.Right_Ear;
            _leftEarImage.Image = AppResources.Left_Ear;

            // One empty menu is shared by both ear icons, so right-clicking an icon shows nothing
            // rather than the picture editor's own menu.
            var contextMenu = new ContextMenu();
            _rightEarImage.Properties.ContextMenu = contextMenu;
            _leftEarImage.Properties.ContextMenu = contextMenu;

            // Turns the result grid into a display-only table: no adding, deleting, editing,
            // filtering, grouping or detail buttons.
            testResultGridView.OptionsView.ColumnAutoWidth = false;
            testResultGridView.OptionsView.ShowDetailButtons = false;
            testResultGridView.OptionsView.ShowGroupPanel = false;
            testResultGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            testResultGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            testResultGridView.OptionsBehavior.Editable = false;
            testResultGridView.OptionsBehavior.ReadOnly = true;
            testResultGridView.OptionsCustomization.AllowFilter = false;

            testResultGridView.OptionsCustomization.AllowColumnMoving = false;

            testResultGridView.OptionsCustomization.AllowGroup = false;

            testResultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;

            // Hooked so the column header menu can be emptied; see PopupMenuShowing.
            testResultGridView.PopupMenuShowing += PopupMenuShowing;

            // Locks every column, the level column and all eight frequency columns, so the user
            // cannot move or hide it.
            foreach (var t in testResultGridView.Columns)
            {
                if (t is GridColumn column)
                {
                    column.OptionsColumn.AllowMove = false;
                    column.OptionsColumn.AllowShowHide = false;
                }
            }
        }

        public MagicScreenTestViewer(ITestViewModel viewModel) : this()
        {
            // A null view model raises ArgumentNullException and one of another type raises
            // InvalidOperationException; the cast and null check below still guard the rest.
            Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<MagicScreenTestInformation, IMagicScreenContext>,
                                                         "viewModel is TestViewModel<MagicScreenTestInformation, IMagicScreenContext>");

            _viewModel = viewModel as TestViewModel<MagicScreenTestInformation, IMagicScreenContext>;

            if (_viewModel != null)
            {
                // Nothing is shown until the view model raises a change for "TestEntity"; this
                // constructor does not fill the details itself.
                _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

                _testCommentViewer = new TestCommentViewer.TestCommentViewer(_viewModel)
                                         {
                                             Dock = DockStyle.Fill
                                         };

                tabComments.Controls.Add(_testCommentViewer);
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Reacts only to the "TestEntity" property name; any other change is ignored.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && e.PropertyName == "TestEntity" && _viewModel != null)
            {
                UpdateTestDetails(_viewModel.TestEntity);
            }
        }

        #endregion

        #region Helper Function

        /// <summary>
        /// Empties only the column header menu; menus of other types are left as they are.
        /// </summary>
        private static void PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType != GridMenuType.Column) return;

            if (e.Menu is GridViewColumnMenu columnMenu)
            {
                columnMenu.Items.Clear();
            }
        }

        #endregion

        /// <summary>
        /// Updates the information seen on all the detail tabs.
        /// </summary>
        private void UpdateTestDetails(MagicScreenTestInformation magicScreenTestInformation)
        {
            // A null test leaves whatever was shown before unchanged.
            if (magicScreenTestInformation == null)
                return;

            // Each ear icon is shown only when TestHelper reports that the test covers that side.
            DevExpressLayoutHelper.Instance.SetVisible(_rightEarImage, TestHelper.IsRightSide(magicScreenTestInformation));
            DevExpressLayoutHelper.Instance.SetVisible(_leftEarImage, TestHelper.IsLeftSide(magicScreenTestInformation));

            MagicScreenResultRowHelper.PopulateResultGrid(testResultGridView,
                                                          gridTestResults,
                                                          magicScreenTestInformation,
                                                          false);
            
            // Any missing link in the chain, manager or language, yields false.
            var isJapanese = SystemConfigurationManager.Instance?.CurrentUserLanguage?.TwoLetterISOLanguageName == "ja";

            // The level column has to adjust based on the language
            if (isJapanese)
            {
                // The same 8.25 point size is used for header and cells; for any other language
                // the column keeps the font it already has.
                level.AppearanceHeader.Font = new Font(new FontFamily("MS Gothic"), 8.25F);
                level.AppearanceCell.Font = new Font(new FontFamily("MS Gothic"), 8.25F);
            }

            // Settings are refreshed last, after the result tab is filled.
            _testSettingViewer.ApplyTestInformation(magicScreenTestInformation);
        }

        /// <summary>
        /// Builds a frequency column header based on
        /// the curve's frequency
        /// </summary>
        internal static string GetFrequencyColumnHeader(int frequency)
        {
            // Frequencies of 1000 and up are shown in kHz using integer division, so 500 gives
            // "500 Hz", 4000 gives "4 kHz" and 1500 gives "1 kHz". Values below 1000, including
            // zero and negatives, stay in Hz.
            var sb = new StringBuilder();

            var frequencyToShow = frequency;

            if (frequency >= 1000)
            {
                frequencyToShow = frequency/1000;
            }

            sb.AppendFormat("{0} {1}", frequencyToShow, frequency < 1000 ? "Hz" : "kHz");

            return sb.ToString();
        }

        #region InitializeComponents

        /// <summary>
        /// Releases the components container along with the control when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Container for components created by InitializeComponent; it can be null, hence the check
        /// in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl testLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestResultViewer;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        private PictureEdit _rightEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLeftEar;
        private LabelControl testResultHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTestResultHeader;
        private PictureEdit _leftEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRightEar;
        private DevExpress.XtraTab.XtraTabControl testInformation;
        private DevExpress.XtraGrid.GridControl gridTestResults;
        private DevExpress.XtraGrid.Views.Grid.GridView testResultGridView;
        private RepositoryItemImageComboBox testResultImage;
        private DevExpress.XtraGrid.Columns.GridColumn level;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTestGridControl;
        private DevExpress.XtraTab.XtraTabPage tabTestSettings;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency1;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency2;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency3;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency4;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency5;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency6;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency7;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency8;
        private DevExpress.XtraLayout.LayoutControlItem layoutDeviceSerial;
        private DevExpress.XtraLayout.LayoutControlItem layoutFirmwareBuild;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestFacility;
        private DevExpress.XtraLayout.LayoutControlItem layoutLocation;
        private DevExpress.XtraLayout.LayoutControlItem layoutProbeSerial;
        private DevExpress.XtraLayout.LayoutControlItem layoutProbeCalibrationDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraTab.XtraTabPage tabComments;

        /// <summary>
        /// Builds the tab control, layout, ear icons and grid with its level and eight frequency
        /// columns. BeginInit and SuspendLayout calls come first and the matching EndInit and
        /// ResumeLayout calls come last, so each property is set before layout runs. Text, sizes
        /// and some appearances come from the class's resources. It must run before any constructor
        /// code that touches these fields.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MagicScreenTestViewer));
            this.testLayout = new DevExpress.XtraLayout.LayoutControl();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.gridTestResults = new DevExpress.XtraGrid.GridControl();
            this.testResultGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.level = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.testResultImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.columnFrequency2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTestGridControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.testInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            this.tabTestSettings = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.layoutDeviceSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutFirmwareBuild = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTestFacility = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLocation = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeCalibrationDate = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.testLayout)).BeginInit();
            this.testLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTestResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformation)).BeginInit();
            this.testInformation.SuspendLayout();
            this.tabTestResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // testLayout
            // 
            this.testLayout.AllowCustomizationMenu = false;
            this.testLayout.Controls.Add(this._leftEarImage);
            this.testLayout.Controls.Add(this.testResultHeader);
            this.testLayout.Controls.Add(this._rightEarImage);
            this.testLayout.Controls.Add(this.gridTestResults);
            resources.ApplyResources(this.testLayout, "testLayout");
            this.testLayout.Name = "testLayout";
            this.testLayout.OptionsView.UseDefaultDragAndDropRendering = false;
            this.testLayout.Root = this.layoutGroupTestResultViewer;
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.testLayout;
            // 
            // testResultHeader
            // 
            this.testResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("testResultHeader.Appearance.Font")));
            this.testResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.testResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.testResultHeader, "testResultHeader");
            this.testResultHeader.Name = "testResultHeader";
            this.testResultHeader.StyleController = this.testLayout;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.testLayout;
            // 
            // gridTestResults
            // 
            resources.ApplyResources(this.gridTestResults, "gridTestResults");
            this.gridTestResults.MainView = this.testResultGridView;
            this.gridTestResults.Name = "gridTestResults";
            this.gridTestResults.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.testResultImage});
            this.gridTestResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.testResultGridView});
            // 
            // testResultGridView
            // 
            this.testResultGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.level,
            this.columnFrequency1,
            this.columnFrequency2,
            this.columnFrequency3,
            this.columnFrequency4,
            this.columnFrequency5,
            this.columnFrequency6,
            this.columnFrequency7,
            this.columnFrequency8});
            this.testResultGridView.FixedLineWidth = 1;
            this.testResultGridView.GridControl = this.gridTestResults;
            this.testResultGridView.Name = "testResultGridView";
            this.testResultGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.testResultGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.testResultGridView.OptionsBehavior.Editable = false;
            this.testResultGridView.OptionsBehavior.ReadOnly = true;
            this.testResultGridView.OptionsCustomization.AllowColumnMoving = false;
            this.testResultGridView.OptionsCustomization.AllowFilter = false;
            this.testResultGridView.OptionsCustomization.AllowGroup = false;
            this.testResultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.testResultGridView.OptionsView.ColumnAutoWidth = false;
            this.testResultGridView.OptionsView.ShowGroupPanel = false;
            // 
            // level
            // 
            this.level.AppearanceCell.Options.UseTextOptions = true;
            this.level.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.level, "level");
            this.level.Name = "level";
            this.level.OptionsColumn.ReadOnly = true;
            // 
            // columnFrequency1
            // 
            this.columnFrequency1.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency1.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency1.ColumnEdit = this.testResultImage;
            this.columnFrequency1.Name = "columnFrequency1";
            this.columnFrequency1.OptionsColumn.FixedWidth = true;
            this.columnFrequency1.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency1, "columnFrequency1");
            // 
            // testResultImage
            // 
            resources.ApplyResources(this.testResultImage, "testResultImage");
            this.testResultImage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("testResultImage.Buttons"))))});
            this.testResultImage.Name = "testResultImage";
            this.testResultImage.ReadOnly = true;
            // 
            // columnFrequency2
            // 
            this.columnFrequency2.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency2.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency2.ColumnEdit = this.testResultImage;
            this.columnFrequency2.Name = "columnFrequency2";
            this.columnFrequency2.OptionsColumn.FixedWidth = true;
            this.columnFrequency2.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency2, "columnFrequency2");
            // 
            // columnFrequency3
            // 
            this.columnFrequency3.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency3.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency3.ColumnEdit = this.testResultImage;
            this.columnFrequency3.Name = "columnFrequency3";
            this.columnFrequency3.OptionsColumn.FixedWidth = true;
            this.columnFrequency3.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency3, "columnFrequency3");
            // 
            // columnFrequency4
            // 
            this.columnFrequency4.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency4.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency4.ColumnEdit = this.testResultImage;
            this.columnFrequency4.Name = "columnFrequency4";
            this.columnFrequency4.OptionsColumn.FixedWidth = true;
            this.columnFrequency4.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency4, "columnFrequency4");
            // 
            // columnFrequency5
            // 
            this.columnFrequency5.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency5.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency5.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency5.ColumnEdit = this.testResultImage;
            this.columnFrequency5.Name = "columnFrequency5";
            this.columnFrequency5.OptionsColumn.FixedWidth = true;
            this.columnFrequency5.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency5, "columnFrequency5");
            // 
            // columnFrequency6
            // 
            this.columnFrequency6.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency6.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency6.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency6.ColumnEdit = this.testResultImage;
            this.columnFrequency6.Name = "columnFrequency6";
            this.columnFrequency6.OptionsColumn.FixedWidth = true;
            this.columnFrequency6.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency6, "columnFrequency6");
            // 
            // columnFrequency7
            // 
            this.columnFrequency7.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency7.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency7.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency7.ColumnEdit = this.testResultImage;
            this.columnFrequency7.Name = "columnFrequency7";
            this.columnFrequency7.OptionsColumn.FixedWidth = true;
            this.columnFrequency7.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency7, "columnFrequency7");
            // 
            // columnFrequency8
            // 
            this.columnFrequency8.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency8.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency8.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency8.ColumnEdit = this.testResultImage;
            this.columnFrequency8.Name = "columnFrequency8";
            this.columnFrequency8.OptionsColumn.FixedWidth = true;
            this.columnFrequency8.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency8, "columnFrequency8");
            // 
            // layoutGroupTestResultViewer
            // 
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor")));
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor2 = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor2")));
            this.layoutGroupTestResultViewer.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(this.layoutGroupTestResultViewer, "layoutGroupTestResultViewer");
            this.layoutGroupTestResultViewer.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutGroupTestResultViewer.GroupBordersVisible = false;
            this.layoutGroupTestResultViewer.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemLeftEar,
            this.layoutItemTestResultHeader,
            this.layoutItemRightEar,
            this.layoutItemTestGridControl});
            this.layoutGroupTestResultViewer.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupTestResultViewer.Name = "Root";
            this.layoutGroupTestResultViewer.Size = new System.Drawing.Size(349, 313);
            this.layoutGroupTestResultViewer.TextVisible = false;
            // 
            // layoutItemLeftEar
            // 
            this.layoutItemLeftEar.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutItemLeftEar, "layoutItemLeftEar");
            this.layoutItemLeftEar.Location = new System.Drawing.Point(0, 0);
            this.layoutItemLeftEar.Name = "layoutControlItem1";
            this.layoutItemLeftEar.Size = new System.Drawing.Size(32, 32);
            this.layoutItemLeftEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemLeftEar.TextToControlDistance = 0;
            this.layoutItemLeftEar.TextVisible = false;
            // 
            // layoutItemTestResultHeader
            // 
            this.layoutItemTestResultHeader.Control = this.testResultHeader;
            resources.ApplyResources(this.layoutItemTestResultHeader, "layoutItemTestResultHeader");
            this.layoutItemTestResultHeader.Location = new System.Drawing.Point(32, 0);
            this.layoutItemTestResultHeader.MaxSize = new System.Drawing.Size(0, 30);
            this.layoutItemTestResultHeader.MinSize = new System.Drawing.Size(14, 30);
            this.layoutItemTestResultHeader.Name = "layoutControlItem2";
            this.layoutItemTestResultHeader.Size = new System.Drawing.Size(265, 32);
            this.layoutItemTestResultHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemTestResultHeader.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTestResultHeader.TextToControlDistance = 0;
            this.layoutItemTestResultHeader.TextVisible = false;
            // 
            // layoutItemRightEar
            // 
            this.layoutItemRightEar.Control = this._leftEarImage;
            resources.ApplyResources(this.layoutItemRightEar, "layoutItemRightEar");
            this.layoutItemRightEar.Location = new System.Drawing.Point(297, 0);
            this.layoutItemRightEar.Name = "layoutControlItem3";
            this.layoutItemRightEar.Size = new System.Drawing.Size(32, 32);
            this.layoutItemRightEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRightEar.TextToControlDistance = 0;
            this.layoutItemRightEar.TextVisible = false;
            // 
            // layoutItemTestGridControl
            // 
            this.layoutItemTestGridControl.Control = this.gridTestResults;
            resources.ApplyResources(this.layoutItemTestGridControl, "layoutItemTestGridControl");
            this.layoutItemTestGridControl.Location = new System.Drawing.Point(0, 32);
            this.layoutItemTestGridControl.Name = "layoutControlItem4";
            this.layoutItemTestGridControl.Size = new System.Drawing.Size(329, 261);
            this.layoutItemTestGridControl.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTestGridControl.TextToControlDistance = 0;
            this.layoutItemTestGridControl.TextVisible = false;
            // 
            // testInformation
            // 
            resources.ApplyResources(this.testInformation, "testInformation");
            this.testInformation.Name = "testInformation";
            this.testInformation.SelectedTabPage = this.tabTestResult;
            this.testInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTestResult,
            this.tabTestSettings,
            this.tabComments});
            // 
            // tabTestResult
            // 
            this.tabTestResult.Controls.Add(this.testLayout);
            this.tabTestResult.Name = "tabTestResult";
            resources.ApplyResources(this.tabTestResult, "tabTestResult");
            // 
            // tabTestSettings
            // 
            this.tabTestSettings.Name = "tabTestSettings";
            resources.ApplyResources(this.tabTestSettings, "tabTestSettings");
            // 
            // tabComments
            // 
            this.tabComments.Name = "tabComments";
            resources.ApplyResources(this.tabComments, "tabComments");
            // 
            // layoutDeviceSerial
            // 
            resources.ApplyResources(this.layoutDeviceSerial, "layoutDeviceSerial");
            this.layoutDeviceSerial.Location = new System.Drawing.Point(0, 30);
            this.layoutDeviceSerial.Name = "layoutDeviceSerial";
            this.layoutDeviceSerial.Size = new System.Drawing.Size(328, 17);
            this.layoutDeviceSerial.TextSize = new System.Drawing.Size(112, 13);
            this.layoutDeviceSerial.TextToControlDistance = 5;
            // 
            // layoutFirmwareBuild
            // 
            resources.ApplyResources(this.layoutFirmwareBuild, "layoutFirmwareBuild");
            this.layoutFirmwareBuild.Location = new System.Drawing.Point(0, 47);
            this.layoutFirmwareBuild.Name = "layoutFirmwareBuild";
            this.layoutFirmwareBuild.Size = new System.Drawing.Size(328, 17);
            this.layoutFirmwareBuild.TextSize = new System.Drawing.Size(112, 13);
            this.layoutFirmwareBuild.TextToControlDistance = 5;
            // 
            // layoutTestFacility
            // 
            resources.ApplyResources(this.layoutTestFacility, "layoutTestFacility");
            this.layoutTestFacility.Location = new System.Drawing.Point(0, 64);
            this.layoutTestFacility.Name = "layoutTestFacility";
            this.layoutTestFacility.Size = new System.Drawing.Size(328, 17);
            this.layoutTestFacility.TextSize = new System.Drawing.Size(112, 13);
            this.layoutTestFacility.TextToControlDistance = 5;
            // 
            // layoutLocation
            // 
            resources.ApplyResources(this.layoutLocation, "layoutLocation");
            this.layoutLocation.Location = new System.Drawing.Point(0, 81);
            this.layoutLocation.Name = "layoutLocation";
            this.layoutLocation.Size = new System.Drawing.Size(328, 17);
            this.layoutLocation.TextSize = new System.Drawing.Size(112, 13);
            this.layoutLocation.TextToControlDistance = 5;
            // 
            // layoutProbeSerial
            // 
            resources.ApplyResources(this.layoutProbeSerial, "layoutProbeSerial");
            this.layoutProbeSerial.Location = new System.Drawing.Point(0, 98);
            this.layoutProbeSerial.Name = "layoutProbeSerial";
            this.layoutProbeSerial.Size = new System.Drawing.Size(328, 17);
            this.layoutProbeSerial.TextSize = new System.Drawing.Size(112, 13);
            this.layoutProbeSerial.TextToControlDistance = 5;
            // 
            // layoutProbeCalibrationDate
            // 
            resources.ApplyResources(this.layoutProbeCalibrationDate, "layoutProbeCalibrationDate");
            this.layoutProbeCalibrationDate.Location = new System.Drawing.Point(0, 115);
            this.layoutProbeCalibrationDate.Name = "layoutProbeCalibrationDate";
            this.layoutProbeCalibrationDate.Size = new System.Drawing.Size(328, 17);
            this.layoutProbeCalibrationDate.TextSize = new System.Drawing.Size(112, 13);
            this.layoutProbeCalibrationDate.TextToControlDistance = 5;
            // 
            // layoutControlItem1
            // 
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem1.Name = "layoutDeviceSerial";
            this.layoutControlItem1.Size = new System.Drawing.Size(328, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(112, 13);
            this.layoutControlItem1.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem2.Name = "layoutDeviceSerial";
            this.layoutControlItem2.Size = new System.Drawing.Size(328, 17);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(112, 13);
            this.layoutControlItem2.TextToControlDistance = 5;
            // 
            // MagicScreenTestViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.testInformation);
            this.DoubleBuffered = true;
            this.Name = "MagicScreenTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.testLayout)).EndInit();
            this.testLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTestResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformation)).EndInit();
            this.testInformation.ResumeLayout(false);
            this.tabTestResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Delegate type with the same signature as UpdateTestDetails.
        /// </summary>
        private delegate void OnUpdateDataCallBack(MagicScreenTestInformation testInformation);
    }
}
