/*
 * Builds the ABR test-result viewer: a chart fills the form and six dock panels hosted by one
 * DockManager carry detail views, all bound to the same AbrViewModel. The public constructor
 * chains to the parameterless one so the DockManager exists, then creates the panels with fixed
 * IDs, applies any stored layout, fills the panels, builds the ribbon and only then subscribes to
 * view-model changes. Layouts travel as byte arrays: the save button serializes the DockManager
 * and hands the bytes to SaveLayoutCommand, and a DockLayoutData change restores from the view
 * model's bytes and resets captions by panel ID. Suspend asks whether to save unsaved data before
 * the viewer may be left.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrChartViewer;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrChartViewerSetting;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.LatencyDetails;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.LatencyDiagram;
using QuareVel.Annotations;
using QuareVel.Logging;
using QuareVel.Reporting;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using AudiologyTest.Viewer.WindowsForms;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;
using Resources = QuareVel.Properties.Resources;

namespace QuareVel.Abr.Viewer.WindowsForms.Viewer
{
    public partial class AbrViewer
        : TestDetailViewerBase,
            IProvidePrintParameters
    {
        #region constants

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);
        /// <summary>
        /// Each panel gets one of these IDs when it is created, and ApplyDockingLayout matches
        /// panels by them after a restore; a panel whose ID changes keeps whatever caption it had
        /// instead of the current resource text.
        /// </summary>
        private static readonly Guid DockPanelLatencyDetailsId = new Guid("DF04D374-77AF-4D5B-AC8B-36B76B491143");
        private static readonly Guid DockPanelLatencyDiagramId = new Guid("BE7E08E5-C7D5-4BFE-939C-361846C5478A");
        private static readonly Guid DockPanelAbrDetailsId = new Guid("7776C126-BE00-4331-A741-EE59C47F57F2");
        private static readonly Guid DockPanelCommentsId = new Guid("312BB38F-210B-4F30-B14A-1A856EF630DF");
        private static readonly Guid DockPanelAbrTestParametersId = new Guid("9DF6D19B-07DB-4D75-B6FE-BEC258E3CB35");
        private static readonly Guid DockPanelChartConfigurationId = new Guid("01118C15-92FA-4DDD-AD9D-BCE21FD1C9DF");

        #endregion constants

        #region fields

        /// <summary>
        /// Shared by every hosted view; it stays null only when the internal parameterless
        /// constructor is used on its own, which is why the handlers below check it.
        /// </summary>
        private readonly AbrViewModel _viewModel;
        /// <summary>
        /// All panels are added through this manager, and its serialized state is the layout data
        /// saved to and restored from the view model.
        /// </summary>
        private readonly DockManager _dockManager;
        /// <summary>
        /// Set in CreateRibbonBarCommands and kept so ShowSaveRibbonPage can switch to it later.
        /// </summary>
        private RibbonPage _abrSaveOptionPage;

        #endregion

        #region constructors

        internal AbrViewer()
        {
            InitializeComponent();

            var dockManager = new DockManager()
            {
                Form = this
            };

            dockManager.DockingOptions.ShowMaximizeButton = true;
            dockManager.DockingOptions.ShowCloseButton = true;
            dockManager.DockingOptions.ShowAutoHideButton = true;
            dockManager.DockingOptions.HideImmediatelyOnAutoHide = true;

            // Captions are not taken from a restored layout; ApplyDockingLayout sets them from the
            // current resources instead.
            dockManager.SerializationOptions.RestoreDockPanelsText = false;

            _dockManager = dockManager;
        }

        /// <summary>
        /// Requires a view model and throws ArgumentNullException when it is null; every view
        /// created here shares that instance.
        /// </summary>
        public AbrViewer([NotNull] AbrViewModel viewModel)
            :this ()
        {
            if (viewModel == null) throw new ArgumentNullException(nameof(viewModel));

            _viewModel = viewModel;

            try
            {
                // Layout stays suspended while panels and views are added; the finally block
                // resumes it even when a view constructor throws.
                SuspendLayout();

                var chartViewer = new AbrChartViewer.AbrChartViewer(_viewModel)
                {
                    Dock = DockStyle.Fill
                };

                Controls.Add(chartViewer);

                // create some panels
                var latencyDetailsPanel = CreateDockPanel(
                    PathTestResources.AbrViewer_DockPanel_LatencyDetails_PanelName,
                    DockingStyle.Bottom);
                // This panel is the tab host: the latency diagram, ABR details and comments panels
                // are docked into it as tabs.
                latencyDetailsPanel.ID = DockPanelLatencyDetailsId;

                // Tab positions passed to DockAsTab are 1 for the diagram, 2 for the details and 4
                // for the comments.
                var latencyDiagramPanel = CreateTabbedPanel(PathTestResources.AbrViewer_DockPanel_LatencyDiagram_PanelName, 1,
                    DockingStyle.Bottom, latencyDetailsPanel);
                latencyDiagramPanel.ID = DockPanelLatencyDiagramId;

                var abrDetailsPanel = CreateTabbedPanel(PathTestResources.AbrViewer_DockPanel_AbrDetails_PanelName, 2, DockingStyle.Bottom,
                    latencyDetailsPanel);
                abrDetailsPanel.ID = DockPanelAbrDetailsId;

                var commentDetailsPanel = CreateTabbedPanel(PathTestResources.AbrViewer_DockPanel_Comments_PanelName, 4, DockingStyle.Bottom,
                    latencyDetailsPanel);
                commentDetailsPanel.ID = DockPanelCommentsId;

                // No target is passed, so this panel is not tabbed; it is docked to the right of
                // the latency panel instead, with width 200 and index 1.
                var abrTestParametersPanel = CreateTabbedPanel(PathTestResources.AbrViewer_DockPanel_TestParameters_PanelName, 0, DockingStyle.Right);
                abrTestParametersPanel.ID = DockPanelAbrTestParametersId;
                abrTestParametersPanel.DockTo(latencyDetailsPanel, DockingStyle.Right);
                abrTestParametersPanel.Width = 200;
                abrTestParametersPanel.Index = 1;

                var configurationOptionsPanel = CreateDockPanel(PathTestResources.AbrViewer_DockPanel_ViewerSettings_PanelName,
                    DockingStyle.Right);
                configurationOptionsPanel.ID = DockPanelChartConfigurationId;

                // Runs after all six panels exist with their IDs so a stored layout can rearrange
                // them; with no stored data the arrangement built above stays.
                ApplyDockingLayout();

                var timeChartConfigurationView = new AbrChartViewerSettingsView(viewModel)
                {
                    Dock = DockStyle.Fill
                };

                configurationOptionsPanel.Controls.Add(timeChartConfigurationView);

                // put some controls onto the panels
                var abrLatencyDetailsView = new AbrLatencyDetailsView(viewModel)
                {
                    Dock = DockStyle.Fill
                };

                latencyDetailsPanel.Controls.Add(abrLatencyDetailsView);

                var abrLatencyDiagramViewer = new AbrLatencyDiagramView(viewModel)
                {
                    Dock = DockStyle.Fill
                };

                latencyDiagramPanel.Controls.Add(abrLatencyDiagramViewer);

                var abrDetailsInformationView = new AbrDetailsInformationView(viewModel)
                { Dock = DockStyle.Fill };
                abrDetailsPanel.Controls.Add(abrDetailsInformationView);

                // Display test details for analysis
                var abrTestSettingViewer = new TestSettingViewer(viewModel) { Dock = DockStyle.Fill };
                abrTestParametersPanel.Controls.Add(abrTestSettingViewer);

                // Display comment for analysis
                var abrCommentViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel) { Dock = DockStyle.Fill };
                commentDetailsPanel.Controls.Add(abrCommentViewer);

                // Reads commands from _viewModel, which is already assigned at this point.
                CreateRibbonBarCommands();
            }
            finally
            {
                ResumeLayout();
            }

            // Subscribed after construction, so later layout and unsaved-state changes are applied
            // to a fully built viewer.
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        /// <summary>
        /// Returns true when the viewer may be left. When IsDataUnsaved is true, base.Suspend is
        /// not called at all because of the short-circuit. Example: unsaved data, force false, user
        /// answers No: cancel becomes false and true is returned without saving. Cancel, or a
        /// missing DialogService, keeps cancel true and the result is false.
        /// </summary>
        public override bool Suspend(bool force = false)
        {
            var cancel = _viewModel.IsDataUnsaved || !base.Suspend(force);

            if (cancel && _viewModel?.DialogService != null)
            {
                // A forced suspend offers only OK/Cancel, so the user can save or stay but not
                // discard.
                var buttons = force ? DialogButton.OkCancel : DialogButton.YesNoCancel;
                var message = force ? Resources.StoreUnsavedChangesQuestion : Resources.StoreUnsavedChanges;

                var result = _viewModel.DialogService.ShowMessage(message, String.Empty, buttons, DialogImage.Question);

                switch (result)
                {
                    case DialogResponse.Ok:
                    case DialogResponse.Yes:
                        //  we store the data before closing
                        _viewModel.SaveCommand.Execute(null);
                        cancel = false;
                        break;
                    case DialogResponse.No:
                        // we do not want to store the data (No)
                        // so close the form
                        cancel = false;
                        break;
                }
            }

            return !cancel;
        }

        #endregion constructors

        #region eventhanlders

        /// <summary>
        /// Reacts to two properties only: a new DockLayoutData re-applies the layout, and an
        /// IsDataUnsaved change may bring the save ribbon page forward.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e == null || _viewModel == null)
            {
                return;
            }

            if (e.PropertyName == nameof(AbrViewModel.DockLayoutData))
            {
                this.InvokeIfRequired(ApplyDockingLayout);
                return;
            }
            if (e.PropertyName == nameof(AbrViewModel.IsDataUnsaved))
            {
                this.InvokeIfRequired(ShowSaveRibbonPage);
            }

        }

        /// <summary>
        /// Serializes the current dock layout into memory and passes the bytes to SaveLayoutCommand
        /// only when it can execute; any failure is logged and reported in a message box rather
        /// than thrown.
        /// </summary>
        private void OnSaveAbrViewerLayoutClicked(object sender, ItemClickEventArgs e)
        {
            if (_viewModel == null)
            {
                return;
            }

            try
            {
                var stream = new MemoryStream();
                _dockManager.SaveLayoutToStream(stream);

                stream.Seek(0, SeekOrigin.Begin);
                var data = stream.ToArray();

                if (_viewModel.SaveLayoutCommand.CanExecute(data))
                    _viewModel.SaveLayoutCommand.Execute(data);
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while saving layout of ABR viewer");
                MessageBox.Show(PathTestResources.UiDocking_FailureSavingLaout);
            }
        }

        /// <summary>
        /// The view does not touch the DockManager here; the layout is only re-applied when the
        /// view model raises a DockLayoutData change.
        /// </summary>
        private void OnRestoreDefaultLayoutClicked(object sender, ItemClickEventArgs e)
        {
            if (_viewModel == null)
            {
                return;
            }
            
            try
            {
                //  execute delegate of view model
                if (_viewModel.ResetLayoutCommand.CanExecute(null))
                    _viewModel.ResetLayoutCommand.Execute(null);
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while restoring layout of ABR viewer");
                MessageBox.Show(PathTestResources.Docking_FailureRestoringLayout);
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Null or empty layout data returns early and leaves the current arrangement. Otherwise
        /// the DockManager is restored from the bytes and each known panel gets its caption from
        /// the resources, matched by ID; panels with other IDs keep their text. Errors are logged
        /// and shown, not rethrown, so the constructor carries on.
        /// </summary>
        private void ApplyDockingLayout()
        {
            try
            {
                var dockLayoutData = _viewModel?.DockLayoutData;
                if (dockLayoutData == null || !dockLayoutData.Any()) return;

                var stream = new MemoryStream(dockLayoutData);
                stream.Seek(0, SeekOrigin.Begin);
                _dockManager.RestoreFromStream(stream);

                // refresh the text of the panels to take changes (e.g. language) into account
                foreach (object baseDockPanel
                    in _dockManager.Panels)
                {
                    // Entries of Panels that are not DockPanel instances are skipped.
                    var dockPanel = baseDockPanel as DockPanel;
                    if (dockPanel == null)
                    {
                        continue;
                    }

                    if (dockPanel.ID == DockPanelLatencyDetailsId)
                    {
                        dockPanel.Text = PathTestResources.AbrViewer_DockPanel_LatencyDetails_PanelName;
                    }
                    else if (dockPanel.ID == DockPanelLatencyDiagramId)
                    {
                        dockPanel.Text = PathTestResources.AbrViewer_DockPanel_LatencyDiagram_PanelName;
                    }
                    else if (dockPanel.ID == DockPanelAbrDetailsId)
                    {
                        dockPanel.Text = PathTestResources.AbrViewer_DockPanel_AbrDetails_PanelName;
                    }
                    else if (dockPanel.ID == DockPanelCommentsId)
                    {
                        dockPanel.Text = PathTestResources.AbrViewer_DockPanel_Comments_PanelName;
                    }
                    else if (dockPanel.ID == DockPanelAbrTestParametersId)
                    {
                        dockPanel.Text = PathTestResources.AbrViewer_DockPanel_TestParameters_PanelName;
                    }
                    else if (dockPanel.ID == DockPanelChartConfigurationId)
                    {
                        dockPanel.Text = PathTestResources.AbrViewer_DockPanel_ViewerSettings_PanelName;
                    }
                }
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while applying layout of viewer");
                MessageBox.Show(PathTestResources.Docking_FailureApplyingLayout);
            }
        }

        /// <summary>
        /// Always returns exactly two entries; their values are null when the view model, its
        /// settings or its test entity are null.
        /// </summary>
        public PrintParameterDictionary GetPrintParameters(
            ReportCategory reportCategory)
        {
            var printParameters = new PrintParameterDictionary();

            // Add the viewer settings to choose which test style should be displayed
            printParameters.Add(
                new PrintParameter
                {
                    Name = Signatures.PrintParameterTestViewerSettings,
                    Value = _viewModel?.ViewerSettings
                });

            // Add the id of the test which is displayed in the viewer
            printParameters.Add(
                new PrintParameter
                {
                    Name = Signatures.PrintParameterCurrentTestDetailIdInCurrentTestViewer,
                    Value = _viewModel?.TestEntity?.Id
                });

            return printParameters;
        }

        #endregion

        #region helpers

        /// <summary>
        /// Adds an untabbed panel on the given side with close, auto-hide and maximize buttons
        /// shown.
        /// </summary>
        private DockPanel CreateDockPanel(string panelDescription, DockingStyle dockingStyle)
        {
            var panel = _dockManager.AddPanel(dockingStyle);
            panel.Text = panelDescription;
            panel.Options.ShowCloseButton = true;
            panel.Options.ShowAutoHideButton = true;
            panel.Options.ShowMaximizeButton = true;
            return panel;
        }

        /// <summary>
        /// Creates and adds a tabbed panel to the dock manager with the given description.
        /// </summary>
        /// <param name="panelDescription">The description of the panel which will be shown in the tab.</param>
        /// <param name="panelIndex">The index of the panel where it will be inserted.</param>
        /// <param name="targetTabPanel">The target panel if the new panel should be made a tab panel</param>
        /// <returns>The dock panel which has been created.</returns>
        private DockPanel CreateTabbedPanel(string panelDescription, int? panelIndex, DockingStyle dockingStyle, [CanBeNull] DockPanel targetTabPanel = null)
        {
            // The panel is first added on the given side; with a target it is then moved into that
            // panel as a tab at panelIndex, using 0 when the index is null, and without a target
            // it stays where it was added.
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
        /// Create the ribbon with the corresponding commands
        /// </summary>
        private void CreateRibbonBarCommands()
        {
            // Only called from the public constructor after _viewModel has been assigned.
            System.Diagnostics.Contracts.Contract.Assume(_viewModel != null);
            // The modification group offers save, revert all changes and revert last change, each
            // wrapped from a view-model command.
            var abrModificationGroup =
                ToolbarHelper.CreateModificationGroup(PathTestResources.AbrViewer_RibbonContextPage_ModificationGroupName,
                    UiCommand.Create(_viewModel.SaveCommand),
                    UiCommand.Create(_viewModel.RevertAllChangesCommand),
                    UiCommand.Create(_viewModel.RevertLastChangeCommand));

            var ribbonPageGroup = ToolbarHelper.CreateGroup(PathTestResources.DockLayout_RibbonPanel_Name);

            // Both layout buttons are wired to the handlers above, which save the layout or reset
            // it through the view model.
            var saveLayoutButtonItem = ToolbarHelper.CreateButton(PathTestResources.DockLayout_Button_Save_Caption,
                PathTestResources.DockLayout_Button_Save_Description,
                PathTestResources.DockLayout_Button_Save_Tooltip, UserInterface.WindowsForms.Properties.Resources.Save, null);
            saveLayoutButtonItem.RibbonStyle = RibbonItemStyles.Large;
            saveLayoutButtonItem.ItemClick += OnSaveAbrViewerLayoutClicked;

            var applyDefaultLayoutButtonItem = ToolbarHelper.CreateButton(PathTestResources.DockLayout_Reset_Save_Caption,
                PathTestResources.DockLayout_Reset_Save_Description,
                PathTestResources.DockLayout_Reset_Save_Tooltip, UserInterface.WindowsForms.Properties.Resources.Undo, null);
            applyDefaultLayoutButtonItem.RibbonStyle = RibbonItemStyles.Large;
            applyDefaultLayoutButtonItem.ItemClick += OnRestoreDefaultLayoutClicked;

            ribbonPageGroup.ItemLinks.AddRange(new BarItem[]
            {saveLayoutButtonItem, applyDefaultLayoutButtonItem});

            // The page holds both groups and is kept in the field so it can be switched to when
            // data becomes unsaved.
            _abrSaveOptionPage = ToolbarHelper.CreateRibbonPage(AppResources.Ribbon_TestPluginContextPage);
            _abrSaveOptionPage.Tag = Signatures.ModuleMiraPatientBrowser;
            _abrSaveOptionPage.Groups.Add(abrModificationGroup);
            _abrSaveOptionPage.Groups.Add(ribbonPageGroup);

            // The page only reaches the UI through this category, which is added to the base
            // class's context page categories.
            var textAnalysisCategory = ToolbarHelper.CreateRibbonCategory(PathTestResources.AbrViewer_RibbonContextPage_PageName);
            textAnalysisCategory.Pages.Add(_abrSaveOptionPage);
            ContextPageCategories.Add(textAnalysisCategory);
        }

        /// <summary>
        /// Show the ribbon "Save" for the tab 'Analysis' when saving is required.
        /// </summary>
        private void ShowSaveRibbonPage()
        {
            // Switches only when data is unsaved; becoming saved does not switch away, and a null
            // view model counts as saved.
            if (_viewModel?.IsDataUnsaved ?? false)
            {
                UserInterfaceManager.Instance.SwitchToolbarOption(_abrSaveOptionPage);
            }
        }

        #endregion
    }
}
