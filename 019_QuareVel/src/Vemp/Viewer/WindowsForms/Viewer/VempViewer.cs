/*
 * VempViewer is a Windows Forms control that displays a VEMP test: a chart viewer fills the
 * control and six dock panels host further views, each built on the same view model. The
 * constructor creates the panels with fixed IDs, applies any stored layout, fills the panels,
 * builds a ribbon context page and only then subscribes to the view model's PropertyChanged. The
 * dock layout is kept as a byte array in the view model: the save button serializes the
 * DockManager into SaveLayoutCommand, and a DockLayoutData change restores it and resets the panel
 * captions. Suspend asks the user about unsaved data before the base class may suspend.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AudiologyTest.Viewer.WindowsForms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using QuareVel.Logging;
using QuareVel.Reporting;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer.LatencyDetails;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer.LatencyDiagram;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempChartViewerSetting;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer;
using QuareVel.Annotations;
using QuareVel.Properties;

using PathTestResources = QuareVel.Properties.PathTestResources;

namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer
{
    /// <summary>
    /// Control to display a VEMP test.
    /// </summary>
    public class VempViewer : TestDetailViewerBase, IProvidePrintParameters
    {
        /// <summary>
        /// One logger is shared by every instance and is used only by the catch blocks, which log
        /// and then show a message box instead of rethrowing.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        #region Constants and local variables

        /// <summary>
        /// ApplyDockingLayout identifies restored panels by these IDs to give them their captions
        /// again, so each ID must stay unique and stay assigned to the same panel.
        /// </summary>
        private static readonly Guid DockPanelLatencyDetailsId = new Guid("DF04D374-77AF-4D5B-AC8B-36B76B491143");
        private static readonly Guid DockPanelLatencyDiagramId = new Guid("BE7E08E5-C7D5-4BFE-939C-361846C5478A");

        private static readonly Guid DockPanelVempDetailsId = new Guid("7776C126-BE00-4331-A741-EE59C47F57F2");
        private static readonly Guid DockPanelCommentsId = new Guid("312BB38F-210B-4F30-B14A-1A856EF630DF");

        private static readonly Guid DockPanelVempTestParametersId = new Guid("9DF6D19B-07DB-4D75-B6FE-BEC258E3CB35");
        private static readonly Guid DockPanelChartConfigurationId = new Guid("01118C15-92FA-4DDD-AD9D-BCE21FD1C9DF");

        /// <summary>
        /// Every child view gets this same instance, so they all see the same state; it is null
        /// only when the parameterless constructor is used alone, and the handlers check for that.
        /// </summary>
        private readonly VempViewModel _viewModel;
        private readonly DockManager _dockManager;
        /// <summary>
        /// Set once by CreateRibbonBarCommands and passed to the user interface manager by
        /// ShowSaveRibbonPage when unsaved data appears.
        /// </summary>
        private RibbonPage _vempSaveOptionPage;

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor taking a view model chains to this one, so the designer setup and the
        /// DockManager both exist before any panel is added.
        /// </summary>
        internal VempViewer()
        {
            // Required for Win Form Designer support
            InitializeComponent();

            // Create DockManager and assign the form to it
            _dockManager = new DockManager
            {
                Form = this
            };

            // Activate dock options
            _dockManager.DockingOptions.ShowMaximizeButton = true;
            _dockManager.DockingOptions.ShowCloseButton = true;
            _dockManager.DockingOptions.ShowAutoHideButton = true;
            _dockManager.DockingOptions.HideImmediatelyOnAutoHide = true;
            // With panel text not restored from a saved layout, captions come from the resource
            // strings, which ApplyDockingLayout sets again after every restore.
            _dockManager.SerializationOptions.RestoreDockPanelsText = false;
        }

        /// <summary>
        /// Creates a new instance of <see cref="VempViewer"/>.
        /// </summary>
        /// <param name="viewModel"></param>
        public VempViewer(VempViewModel viewModel) : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);

            _viewModel = viewModel;

            try
            {
                // Layout is suspended while all panels and views are added; the finally block
                // resumes it even if creating a view throws.
                SuspendLayout();

                var viewer = new VempChartViewer.VempChartViewer(_viewModel)
                {
                    Dock = DockStyle.Fill
                };

                // With DockStyle.Fill the chart takes whatever area the docked panels leave free.
                Controls.Add(viewer);

                // This bottom panel is the anchor that the next three panels join as tabs.
                var dockPanelLatencyDetails = CreateDockPanel(PathTestResources.VempViewer_DockPanel_LatencyAmplitudeDetails_PanelName, DockingStyle.Bottom);
                dockPanelLatencyDetails.ID = DockPanelLatencyDetailsId;

                // The number is the tab position passed on to DockAsTab inside CreateTabbedPanel;
                // here 1 places the diagrams next to the latency details.
                var dockPanelLatencyDiagram = CreateTabbedPanel(PathTestResources.VempViewer_DockPanel_LatencyAmplitudeDiagrams_PanelName, 1, DockingStyle.Bottom, targetTabPanel: dockPanelLatencyDetails);
                dockPanelLatencyDiagram.ID = DockPanelLatencyDiagramId;

                var dockPanelVempDetails = CreateTabbedPanel(PathTestResources.VempViewer_DockPanel_VempDetails_PanelName, 2, DockingStyle.Bottom, targetTabPanel: dockPanelLatencyDetails);
                dockPanelVempDetails.ID = DockPanelVempDetailsId;

                var dockPanelVempComments = CreateTabbedPanel(PathTestResources.VempViewer_DockPanel_Comments_PanelName, 4, DockingStyle.Bottom, targetTabPanel: dockPanelLatencyDetails);
                dockPanelVempComments.ID = DockPanelCommentsId;

                // No target is given, so this panel is only marked tabbed and added on the right;
                // it is then docked to the right of the latency details panel at 200 pixels wide.
                var testParametersDockPanel = CreateTabbedPanel(PathTestResources.VempViewer_DockPanel_TestParameters_PanelName, 0, DockingStyle.Right);
                testParametersDockPanel.ID = DockPanelVempTestParametersId;
                testParametersDockPanel.DockTo(dockPanelLatencyDetails, DockingStyle.Right);
                testParametersDockPanel.Width = 200;
                testParametersDockPanel.Index = 1;

                var chartSettings = CreateDockPanel(PathTestResources.VempViewer_DockPanel_ViewerSettings_PanelName, DockingStyle.Right);

                chartSettings.ID = DockPanelChartConfigurationId;

                // Runs after every panel has its ID, so a stored layout can be matched to them,
                // and before the views are added; with no stored layout data it returns and the
                // arrangement built above stays.
                ApplyDockingLayout();

                var chartSettingView = new VempChartViewerSettingsView(viewModel)
                {
                    Dock = DockStyle.Fill
                };

                chartSettings.Controls.Add(chartSettingView);

                var latencyDetailsView = new VempLatencyDetailsView(viewModel)
                {
                    Dock = DockStyle.Fill
                };

                dockPanelLatencyDetails.Controls.Add(latencyDetailsView);

                var latencyDiagramView = new VempLatencyDiagramView(viewModel)
                {
                    Dock = DockStyle.Fill
                };

                dockPanelLatencyDiagram.Controls.Add(latencyDiagramView);

                var vempDetailsView = new VempDetailsInformationView(viewModel)
                {
                    Dock = DockStyle.Fill
                };
                dockPanelVempDetails.Controls.Add(vempDetailsView);

                // create setting viewer control
                var testSettingViewer = new TestSettingViewer(viewModel)
                {
                    Dock = DockStyle.Fill
                };

                testParametersDockPanel.Controls.Add(testSettingViewer);

                // create comment viewer
                var commentViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel)
                {
                    Dock = DockStyle.Fill
                };
                dockPanelVempComments.Controls.Add(commentViewer);

                // set ribbon bar element
                CreateRibbonBarCommands();
            }
            finally
            {
                ResumeLayout();
            }

            // Subscribe to PropertyChanged event in order to apply updated docking layout
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        #endregion

        #region Event handling methods

        /// <summary>
        /// The property names are compared as string literals, so renaming either view model
        /// property silently stops these updates. Both actions go through InvokeIfRequired so that
        /// the control is changed on its own thread even when the event is raised on another.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null || _viewModel == null)
            {
                return;
            }

            if (e.PropertyName == "DockLayoutData")
            {
                this.InvokeIfRequired(ApplyDockingLayout);
                return;
            }

            // ShowSaveRibbonPage acts only when IsDataUnsaved is now true; a change to false does
            // nothing here.
            if (e.PropertyName == "IsDataUnsaved")
            {
                this.InvokeIfRequired(ShowSaveRibbonPage);
            }
        }

        /// <summary>
        /// Serializes the current dock layout into a memory stream and passes the bytes to
        /// SaveLayoutCommand, and only when CanExecute accepts them. The viewer does not apply the
        /// layout itself; it appears on screen only through a later DockLayoutData change.
        /// </summary>
        void OnSaveVempViewerLayoutClicked(object sender, ItemClickEventArgs e)
        {
            if (_viewModel == null)
            {
                return;
            }

            try
            {
                // save the layout into stream
                var stream = new MemoryStream();
                _dockManager.SaveLayoutToStream(stream);
                stream.Seek(0, SeekOrigin.Begin);

                var layoutAsByteArr = stream.ToArray();

                // transfer saved stream to SaveLayoutCommand of viewModel
                if (_viewModel.SaveLayoutCommand.CanExecute(layoutAsByteArr))
                {
                    _viewModel.SaveLayoutCommand.Execute(layoutAsByteArr);
                }
            }
            catch (System.Exception ex)
            {
                // A failed save is logged and reported in a message box; the current on-screen
                // layout is left as it is.
                Logger.Error(ex, "Failure while saving layout of VEMP viewer");
                MessageBox.Show(PathTestResources.UiDocking_FailureSavingLaout);
            }
        }

        /// <summary>
        /// Only runs ResetLayoutCommand; like saving, the layout on screen changes only if the view
        /// model then raises a DockLayoutData change.
        /// </summary>
        void OnRestoreDefaultLayoutClicked(object sender, ItemClickEventArgs e)
        {
            if (_viewModel == null)
            {
                return;
            }

            try
            {
                if (_viewModel.ResetLayoutCommand.CanExecute(null))
                {
                    _viewModel.ResetLayoutCommand.Execute(null);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while restoring layout of VEMP viewer");
                MessageBox.Show(PathTestResources.Docking_FailureRestoringLayout);
            }
        }

        #endregion

        #region IProvidePrintParameters Members

        /// <summary>
        /// Returns two parameters: the viewer settings and a two-element array holding the IDs of
        /// the first and second test entities. When the view model is null, both values become
        /// null.
        /// </summary>
        public PrintParameterDictionary GetPrintParameters(ReportCategory reportCategory)
        {
            var dictionary = new PrintParameterDictionary
            {
                new PrintParameter
                {
                    Name = Signatures.PrintParameterTestViewerSettings,
                    Value = _viewModel?.ViewerSettings
                },
                new PrintParameter
                {
                    Name = Signatures.PrintParameterCurrentTestDetailIdInCurrentTestViewer,
                    Value = new Guid?[]{_viewModel?.TestEntities[0]?.Id, _viewModel?.TestEntities[1]?.Id}
                }
            };

            return dictionary;
        }

        #endregion

        #region methods

        /// <summary>
        /// With force set, the dialog offers only Yes and No and uses the question text, so the
        /// user can save or discard but cannot cancel.
        /// </summary>
        public override bool Suspend(bool force = false)
        {
            // When data is unsaved the user is asked first and the base Suspend runs only after
            // leaving is allowed; with no dialog service the result stays false and leaving is
            // refused.
            var continueSuspensing = !_viewModel.IsDataUnsaved;
            if (!continueSuspensing)
            {
                if (_viewModel?.DialogService != null)
                {
                    // Query user if changes have been made to the viewer
                    var buttonConfiguration = force ? DialogButton.YesNo : DialogButton.YesNoCancel;
                    var dialogText = force ? QuareVel.Properties.Resources.StoreUnsavedChangesQuestion : QuareVel.Properties.Resources.StoreUnsavedChanges;
                    // The empty string is the dialog caption; only the resource text is shown.
                    var result = _viewModel.DialogService.ShowMessage(dialogText, "", buttonConfiguration, DialogImage.Question);

                    switch (result)
                    {
                        // Yes runs SaveCommand with no CanExecute check before allowing
                        // suspension.
                        case DialogResponse.Yes:
                            _viewModel.SaveCommand.Execute(null);
                            continueSuspensing = true;
                            break;
                        case DialogResponse.No:
                            continueSuspensing = true;
                            break;
                        // Cancel, or any other response, keeps the value false, so the && below
                        // skips base.Suspend and the viewer stays active.
                        case DialogResponse.Cancel:
                            break;
                    }
                }
            }
            return continueSuspensing && base.Suspend(force);
        }

        /// <summary>
        /// Restores the DockManager from the view model's layout bytes; null or empty data returns
        /// without changing anything. Because panel text is not restored from the stream, the loop
        /// then sets each known panel's caption from the resources by its ID. A panel with an
        /// unknown ID keeps whatever text it has. Errors are logged and shown, not rethrown.
        /// </summary>
        private void ApplyDockingLayout()
        {
            try
            {
                var dockLayoutData = _viewModel?.DockLayoutData;
                if (dockLayoutData == null || !dockLayoutData.Any())
                {
                    return;
                }

                var stream = new MemoryStream(dockLayoutData);
                stream.Seek(0, SeekOrigin.Begin);
                _dockManager.RestoreFromStream(stream);

                // Items that are not a DockPanel are skipped by the cast below.
                foreach (var panel in _dockManager.Panels)
                {
                    var dockPanel = panel as DockPanel;
                    if (dockPanel != null)
                    {
                        if (dockPanel.ID == DockPanelLatencyDetailsId)
                        {
                            dockPanel.Text = PathTestResources.VempViewer_DockPanel_LatencyAmplitudeDetails_PanelName;
                        }
                        else if (dockPanel.ID == DockPanelLatencyDiagramId)
                        {
                            dockPanel.Text = PathTestResources.VempViewer_DockPanel_LatencyAmplitudeDiagrams_PanelName;
                        }
                        else if (dockPanel.ID == DockPanelVempDetailsId)
                        {
                            dockPanel.Text = PathTestResources.VempViewer_DockPanel_VempDetails_PanelName;
                        }
                        else if (dockPanel.ID == DockPanelCommentsId)
                        {
                            dockPanel.Text = PathTestResources.VempViewer_DockPanel_Comments_PanelName;
                        }
                        else if (dockPanel.ID == DockPanelVempTestParametersId)
                        {
                            dockPanel.Text = PathTestResources.VempViewer_DockPanel_TestParameters_PanelName;
                        }
                        else if (dockPanel.ID == DockPanelChartConfigurationId)
                        {
                            dockPanel.Text = PathTestResources.VempViewer_DockPanel_ViewerSettings_PanelName;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while applying layout of viewer");
                MessageBox.Show(PathTestResources.Docking_FailureApplyingLayout);
            }
        }

        /// <summary>
        /// Adds a plain panel on the given side with the close, auto-hide and maximize buttons
        /// switched on; the caller sets the ID.
        /// </summary>
        private DockPanel CreateDockPanel(string panelDescription, DockingStyle dockingStyle)
        {
            var dockPanel = _dockManager.AddPanel(dockingStyle);
            dockPanel.Text = panelDescription;
            dockPanel.Options.ShowCloseButton = true;
            dockPanel.Options.ShowAutoHideButton = true;
            dockPanel.Options.ShowMaximizeButton = true;
            return dockPanel;
        }

        /// <summary>
        /// Adds a panel marked as tabbed and, when a target is given, joins it to the target's tab
        /// group at panelIndex, where null means position 0. For example, the VEMP details panel is
        /// created with index 2 and the latency details panel as target, so it joins that group at
        /// position 2.
        /// </summary>
        private DockPanel CreateTabbedPanel
            (
            string panelDescription,
            int? panelIndex,
            DockingStyle dockingStyle,
            [CanBeNull] DockPanel targetTabPanel = null
            )
        {
            var dockPanel = _dockManager.AddPanel(dockingStyle);
            dockPanel.DockedAsTabbedDocument = true;
            dockPanel.Tabbed = true;
            dockPanel.Text = panelDescription;
            dockPanel.Options.ShowCloseButton = true;
            dockPanel.Options.ShowAutoHideButton = true;
            dockPanel.Options.ShowMaximizeButton = true;
            if (targetTabPanel != null)
            {
                dockPanel.DockAsTab(targetTabPanel, panelIndex ?? 0);
            }
            return dockPanel;
        }

        /// <summary>
        /// Builds a ribbon page with two groups: the save and revert commands wrapped from the view
        /// model, and the save-layout and reset-layout buttons. The page is added to a new category
        /// in ContextPageCategories, so each call adds a further category; it needs _viewModel to
        /// be set first.
        /// </summary>
        private void CreateRibbonBarCommands()
        {
            Contract.Assume(_viewModel != null);

            // Menu items for save
            var vempSaveActionGroup = ToolbarHelper.CreateModificationGroup(PathTestResources.VempViewer_RibbonContextPage_ModificationGroupName,
                UiCommand.Create(_viewModel.SaveCommand),
                UiCommand.Create(_viewModel.RevertAllChangesCommand),
                UiCommand.Create(_viewModel.RevertLastChangeCommand));
            
            var vempSaveDockLayoutGroup = ToolbarHelper.CreateGroup(PathTestResources.DockLayout_RibbonPanel_Name);

            var saveLayoutButton = ToolbarHelper.CreateButton(
                PathTestResources.DockLayout_Button_Save_Caption,
                PathTestResources.DockLayout_Button_Save_Description,
                PathTestResources.DockLayout_Button_Save_Tooltip,
                QuareVel.UserInterface.WindowsForms.Properties.Resources.Save);

            // Both layout buttons use the small-with-text style and are wired to the click
            // handlers above.
            saveLayoutButton.RibbonStyle = RibbonItemStyles.SmallWithText;
            saveLayoutButton.ItemClick += OnSaveVempViewerLayoutClicked;

            var resetLayoutButton = ToolbarHelper.CreateButton(
                PathTestResources.DockLayout_Reset_Save_Caption,
                PathTestResources.DockLayout_Reset_Save_Description,
                PathTestResources.DockLayout_Reset_Save_Tooltip,
                QuareVel.UserInterface.WindowsForms.Properties.Resources.Undo);
            resetLayoutButton.RibbonStyle = RibbonItemStyles.SmallWithText;
            resetLayoutButton.ItemClick += OnRestoreDefaultLayoutClicked;

            vempSaveDockLayoutGroup.ItemLinks.AddRange(new BarItem[] { saveLayoutButton, resetLayoutButton });

            _vempSaveOptionPage = ToolbarHelper.CreateRibbonPage(QuareVel.Properties.AppResources.Ribbon_TestPluginContextPage);
            _vempSaveOptionPage.Tag = Signatures.ModuleMiraPatientBrowser;

            _vempSaveOptionPage.Groups.Add(vempSaveActionGroup);
            _vempSaveOptionPage.Groups.Add(vempSaveDockLayoutGroup);

            var pageCategory = ToolbarHelper.CreateRibbonCategory(PathTestResources.VempViewer_RibbonContextPage_PageName);
            pageCategory.Pages.Add(_vempSaveOptionPage);
            ContextPageCategories.Add(pageCategory);
        }

        private void ShowSaveRibbonPage()
        {
            // The comparison with true also handles a null view model, which leaves the toolbar as
            // it is.
            if (_viewModel?.IsDataUnsaved == true)
            {
                UserInterfaceManager.Instance.SwitchToolbarOption(_vempSaveOptionPage);
            }
        }

        /// <summary>
        /// Disposes the designer container when there is one, then lets the base class release the
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Designer auto code

        private IContainer components;

        /// <summary>
        /// Designer code: it applies the resources stored for "$this" and sets font-based scaling;
        /// the parameterless constructor runs it first.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VempViewer));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "VempViewer";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
