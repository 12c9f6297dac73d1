/*
 * Turns input on a WinForms settings panel for an ABR chart into AbrViewModel commands, and copies
 * view-model property changes back into its controls. Zoom buttons, three wave toggle switches, a
 * patient-type combo box and five grouped sort check buttons each call a command only after its
 * CanExecute returns true. In the other direction, OnViewModelPropertyChanged handles
 * PropertyChanged and runs each control update through InvokeIfRequired. While it works it sets
 * _processingViewModelChanges, so control events raised by its own updates are not sent back as
 * commands. Layout rows are hidden for some test types, and the norm-area controls are disabled
 * while a weighted-average sort is active.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout.Utils;
using QuareVel.Abr.Model;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms;

namespace QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrChartViewerSetting
{
    /// <summary>
    /// A UserControl holding a single layoutControl1 that stacks every editor in one vertical
    /// column. The view model must be supplied through the one-argument constructor for any command
    /// to run.
    /// </summary>
    public class AbrChartViewerSettingsView : UserControl
    {
        /// <summary>
        /// Stays null when only the parameterless constructor runs. The zoom, sort and patient-type
        /// handlers then skip their commands through null-conditional checks.
        /// </summary>
        private readonly AbrViewModel _viewModel;
        /// <summary>
        /// True only while OnViewModelPropertyChanged runs. The toggle, sort and patient-type
        /// handlers return early while it is set, so a programmatic change to EditValue, Checked or
        /// SelectedItem does not come back as a second command.
        /// </summary>
        private bool _processingViewModelChanges;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.CheckButton _buttonAbrTraceOrderWeighted;
        private DevExpress.XtraEditors.CheckButton _buttonAbrTraceOrderOverlapped;
        private DevExpress.XtraEditors.CheckButton _buttonAbrTraceOrderByLevel;
        private DevExpress.XtraEditors.CheckButton _buttonAbrTraceOrderChronologically;
        private DevExpress.XtraEditors.SimpleButton _buttonZoomOut;
        private DevExpress.XtraEditors.SimpleButton _buttonZoomIn;
        private DevExpress.XtraLayout.LayoutControlItem _layoutButtonZoomIn;
        private DevExpress.XtraLayout.LayoutControlItem _layoutButtonZoomOut;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem _layoutButtonAbrTraceOrderChronologically;
        private DevExpress.XtraLayout.LayoutControlItem _layoutButtonAbrTraceOrderByLevel;
        private DevExpress.XtraLayout.LayoutControlItem _layoutButtonAbrTraceOrderOverlapped;
        private DevExpress.XtraLayout.LayoutControlItem _layoutButtonAbrTraceOrderWeighted;
        private DevExpress.XtraEditors.ToggleSwitch _toggleSwtichNormAreaWave1;
        private DevExpress.XtraLayout.LayoutControlItem _layoutToggleSwtichNormAreaWave1;
        private DevExpress.XtraEditors.ToggleSwitch _toggleSwtichNormAreaWave5;
        private DevExpress.XtraEditors.ToggleSwitch _toggleSwtichNormAreaWave3;
        private DevExpress.XtraLayout.LayoutControlItem _layoutToggleSwtichNormAreaWave3;
        private DevExpress.XtraLayout.LayoutControlItem _layoutToggleSwtichNormAreaWave5;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl _labelAbrSortOptionHeader;
        private DevExpress.XtraEditors.LabelControl _labelNormAreaSelectHeader;
        private DevExpress.XtraLayout.LayoutControlItem _layoutLabelNormAreaSelect;
        private DevExpress.XtraLayout.LayoutControlItem _layoutLabelAbrSortOptionHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraEditors.ComboBoxEdit _cbPatientType;
        private DevExpress.XtraLayout.LayoutControlItem _layoutCbPatientType;
        private DevExpress.XtraEditors.CheckButton _buttonAbrTraceCustomView;
        private DevExpress.XtraLayout.LayoutControlItem _layoutAbrTraceCustomView;

        /// <summary>
        /// Builds the controls, sets images and localized texts, and attaches every event handler.
        /// It does not subscribe to a view model; that happens only in the overload that takes one.
        /// </summary>
        public AbrChartViewerSettingsView()
        {
            InitializeComponent();

            _buttonZoomIn.Image = AppResources.Zoom_In_22px;
            _buttonZoomIn.ImageLocation = ImageLocation.MiddleLeft;
            _buttonZoomIn.Click += OnScalingFactorChangedUp;

            _buttonZoomOut.Image = AppResources.Zoom_Out_22px;
            _buttonZoomOut.ImageLocation = ImageLocation.MiddleLeft;
            _buttonZoomOut.Click += OnScalingFactorChangedDown;

            _toggleSwtichNormAreaWave1.Text = QuareVel.Properties.PathTestResources.AbrChartSettingsViewer_ToggleSwitch_Wave1;
            // All three toggle switches share OnNormAreaWaveToggled, which works out which wave
            // was toggled by comparing the sender with each field.
            _toggleSwtichNormAreaWave1.Toggled += OnNormAreaWaveToggled;

            _toggleSwtichNormAreaWave3.Text = QuareVel.Properties.PathTestResources.AbrChartSettingsViewer_ToggleSwitch_Wave3;
            _toggleSwtichNormAreaWave3.Toggled += OnNormAreaWaveToggled;

            _toggleSwtichNormAreaWave5.Text = QuareVel.Properties.PathTestResources.AbrChartSettingsViewer_ToggleSwitch_Wave5;
            _toggleSwtichNormAreaWave5.Toggled += OnNormAreaWaveToggled;

            _cbPatientType.SelectedValueChanged += OnNormAreaPatientTypeChanged;

            _buttonAbrTraceOrderChronologically.Text = PathTestResources.AbrChartViewerSettingsView_AbrTraceSortOrder_Chronologically;
            _buttonAbrTraceOrderChronologically.Image = AppResources.sort_by_time_icon_alpha_22px;
            // The five sort buttons share one handler. InitializeComponent gives them all
            // GroupIndex 1, so checking one unchecks the previously checked one, and both raise
            // CheckedChanged.
            _buttonAbrTraceOrderChronologically.CheckedChanged += OnAbrTraceOrderingChanged;

            _buttonAbrTraceOrderByLevel.Text = PathTestResources.AbrChartViewerSettingsView_AbrTraceSortOrder_ByStimulusLevel;
            _buttonAbrTraceOrderByLevel.Image = AppResources.sort_by_intensity_icon_alpha_20px;
            _buttonAbrTraceOrderByLevel.CheckedChanged += OnAbrTraceOrderingChanged;

            _buttonAbrTraceOrderOverlapped.Text = PathTestResources.AbrChartViewerSettingsView_AbrTraceSortOrder_Overlapped;
            _buttonAbrTraceOrderOverlapped.Image = AppResources.sort_merge_icon_alpha_22px;
            _buttonAbrTraceOrderOverlapped.CheckedChanged += OnAbrTraceOrderingChanged;

            _buttonAbrTraceOrderWeighted.Text = PathTestResources.AbrChartViewerSettingsView_AbrTraceSortOrder_WeightedAverage;
            _buttonAbrTraceOrderWeighted.Image = AppResources.sort_average_icon_alpha_22px;
            _buttonAbrTraceOrderWeighted.CheckedChanged += OnAbrTraceOrderingChanged;

            _buttonAbrTraceCustomView.Text = PathTestResources.AbrChartViewerSettingsView_AbrTraceSortOrder_Custom;
            _buttonAbrTraceCustomView.Image = PriroVel.gender_neutral_user_filled_22;
            _buttonAbrTraceCustomView.CheckedChanged += OnAbrTraceOrderingChanged;
        }

        /// <summary>
        /// Runs this() first, so every control exists and is wired before the view model
        /// subscription can deliver any change.
        /// </summary>
        public AbrChartViewerSettingsView(AbrViewModel viewModel)
            : this()
        {
            // Stops construction with an ArgumentNullException when no view model is given.
            Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");

            _viewModel = viewModel;
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnScalingFactorChangedUp(object sender, EventArgs e)
        {
            // Comparing with true makes a null view model or null command count as "cannot
            // execute", so Execute is reached only when CanExecute(null) really returned true.
            if (_viewModel?.IncreaseScalingFactorCommand?.CanExecute(null) == true)
            {
                _viewModel?.IncreaseScalingFactorCommand?.Execute(null);
            }
        }

        private void OnScalingFactorChangedDown(object sender, EventArgs e)
        {
            if (_viewModel?.DecreaseScalingFactorCommand?.CanExecute(null) == true )
            {
                _viewModel?.DecreaseScalingFactorCommand?.Execute(null);
            }
        }

        /// <summary>
        /// Maps the sender to wave number 1, 3 or 5 and passes that int? as the command parameter.
        /// For example, toggling _toggleSwtichNormAreaWave3 sends 3. A sender that matches none of
        /// the three leaves the value null and sends nothing.
        /// </summary>
        private void OnNormAreaWaveToggled(object sender, EventArgs e)
        {
            if (_processingViewModelChanges)
            {
                return;
            }
            
            int? toggledNormAreaWave = null;
            if (sender == _toggleSwtichNormAreaWave1)
            {
                toggledNormAreaWave = 1;
            }
            else if (sender == _toggleSwtichNormAreaWave3)
            {
                toggledNormAreaWave = 3;
            }
            else if (sender == _toggleSwtichNormAreaWave5)
            {
                toggledNormAreaWave = 5;
            }

            if (toggledNormAreaWave != null && _viewModel.ToggleNormAreaForAbrTracesCommand.CanExecute(toggledNormAreaWave))
            {
                _viewModel.ToggleNormAreaForAbrTracesCommand.Execute(toggledNormAreaWave);
            }
        }

        /// <summary>
        /// Maps the newly checked sort button to an AbrTraceSortOption and asks the view model to
        /// apply it.
        /// </summary>
        private void OnAbrTraceOrderingChanged(object sender, EventArgs e)
        {
            if (_processingViewModelChanges)
            {
                return;
            }

            // Because the buttons form a group, switching from Overlapped to Weighted raises two
            // CheckedChanged events. The Overlapped event arrives with Checked false and ends
            // here, so only the Weighted event sends a command.
            if ((sender as CheckButton)?.Checked == false)
            {
                return;
            }

            // A sender that matches no button falls back to Chronologically.
            AbrTraceSortOption abrTraceSortOption = AbrTraceSortOption.Chronologically;;
            if (sender == _buttonAbrTraceOrderChronologically)
            {
                abrTraceSortOption = AbrTraceSortOption.Chronologically;
            }
            else if (sender == _buttonAbrTraceOrderByLevel)
            {
                abrTraceSortOption = AbrTraceSortOption.ByStimulusLevel;
            }
            else if (sender == _buttonAbrTraceOrderOverlapped)
            {
                abrTraceSortOption = AbrTraceSortOption.Overlapped;
            }
            else if (sender == _buttonAbrTraceOrderWeighted)
            {
                abrTraceSortOption = AbrTraceSortOption.WeightedAverage;
            }
            else if (sender == _buttonAbrTraceCustomView)
            {
                abrTraceSortOption = AbrTraceSortOption.CustomizedAbrTraces;
                // A single button covers both custom modes. It asks for the weighted-average
                // variant only when the test entity's SelectedAbrChartType already equals that
                // enum's integer value, and plain CustomizedAbrTraces otherwise.
                if (_viewModel?.TestEntity?.SelectedAbrChartType == (int)AbrTraceSortOption.CustomizedWeightedAverageTraces)
                {
                    abrTraceSortOption = AbrTraceSortOption.CustomizedWeightedAverageTraces;    
                }
            }

            if (_viewModel?.ChangeAbrTraceSortingCommand.CanExecute(abrTraceSortOption) == true)
            {
                _viewModel?.ChangeAbrTraceSortingCommand.Execute(abrTraceSortOption);
            }
        }

        /// <summary>
        /// Sends the combo box's SelectedItem object as it is. The items come from
        /// _viewModel.PatientTypes, so the command receives one of those same objects.
        /// </summary>
        private void OnNormAreaPatientTypeChanged(object sender, EventArgs e)
        {
            if (_processingViewModelChanges)
            {
                return;
            }

            if(_viewModel?.ChangeNormAreaCommand.CanExecute(_cbPatientType.SelectedItem) == true)
            {
                _viewModel?.ChangeNormAreaCommand.Execute(_cbPatientType.SelectedItem);
            }
        }

        /// <summary>
        /// Routes each PropertyChanged name to one control update. TestEntity is checked on its
        /// own, apart from the else-if chain; the chain then matches at most one other name. The
        /// try/finally clears the suppression flag even if an update throws, so user input is not
        /// ignored afterwards.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null || _viewModel == null)
            {
                return;
            }

            try
            {
                _processingViewModelChanges = true;
                if (e.PropertyName == nameof(_viewModel.TestEntity))
                {
                    // Reacts to a new test entity by hiding the layout rows that do not apply to
                    // that test type.
                    this.InvokeIfRequired(HideControlsForAbrQuickTest);
                }

                if (e.PropertyName == nameof(_viewModel.IsAbrTraceOrderingByTimeActive))
                {
                    this.InvokeIfRequired(() =>
                    {
                        HighlightAbrTraceSortOption(
                          _buttonAbrTraceOrderChronologically,
                          _viewModel.IsAbrTraceOrderingByTimeActive);
                    });
                }
                else if (e.PropertyName == nameof(_viewModel.IsAbrTraceOrderingByStimulusLevelActive))
                {
                    this.InvokeIfRequired(() =>
                    {
                        // Sets the by-level button's label before highlighting it, so it reads as
                        // a rate sort when the test entity has rate mode enabled.
                        ChangeButtonDescriptionDependingOnAbrTestMode();
                        HighlightAbrTraceSortOption(
                          _buttonAbrTraceOrderByLevel,
                          _viewModel.IsAbrTraceOrderingByStimulusLevelActive);
                    });
                }
                else if (e.PropertyName == nameof(_viewModel.IsAbrTraceOrderingOverlappedActive))
                {
                    this.InvokeIfRequired(() =>
                    {
                        HighlightAbrTraceSortOption(
                          _buttonAbrTraceOrderOverlapped,
                          _viewModel.IsAbrTraceOrderingOverlappedActive);
                    });
                }
                else if (e.PropertyName == nameof(_viewModel.IsAbrTraceOrderingWeightedActive))
                {
                    this.InvokeIfRequired(() =>
                    {
                        HighlightAbrTraceSortOption(
                            _buttonAbrTraceOrderWeighted,
                            _viewModel.IsAbrTraceOrderingWeightedActive);
                    });
                }
                else if (e.PropertyName == nameof(_viewModel.IsAbrTraceOrderingCustomizedAbrTraces) ||
                         e.PropertyName == nameof(_viewModel.IsAbrTraceOrderingCustomizedWeightedAverageTraces))
                {
                    // One button stands for two view-model flags, so it is highlighted when either
                    // flag is true. Both flags are read here, before the UI update runs.
                    bool isButtonHighlighted = _viewModel.IsAbrTraceOrderingCustomizedAbrTraces ||
                                               _viewModel.IsAbrTraceOrderingCustomizedWeightedAverageTraces;
                    this.InvokeIfRequired(() =>
                    {
                        HighlightAbrTraceSortOption(_buttonAbrTraceCustomView, isButtonHighlighted);
                    });
                }
                else if (e.PropertyName == nameof(_viewModel.IsNormAreaWave1Selected))
                {
                    this.InvokeIfRequired(() =>
                    {
                        // Setting EditValue raises Toggled. _processingViewModelChanges keeps that
                        // event from sending the toggle command back to the view model.
                        _toggleSwtichNormAreaWave1.EditValue = _viewModel.IsNormAreaWave1Selected;
                    });
                }
                else if (e.PropertyName == nameof(_viewModel.IsNormAreaWave3Selected))
                {
                    this.InvokeIfRequired(() =>
                    {
                        _toggleSwtichNormAreaWave3.EditValue = _viewModel.IsNormAreaWave3Selected;
                    });
                }
                else if (e.PropertyName == nameof(_viewModel.IsNormAreaWave5Selected))
                {
                    this.InvokeIfRequired(() =>
                    {
                        _toggleSwtichNormAreaWave5.EditValue = _viewModel.IsNormAreaWave5Selected;
                    });
                }
                else if (e.PropertyName == nameof(_viewModel.PatientTypes))
                {
                    this.InvokeIfRequired(() =>
                    {
                        // Rebuilds the combo list whenever the view model publishes a new
                        // PatientTypes collection.
                        AddComboBoxElements(_cbPatientType, _viewModel.PatientTypes);
                    });
                }
                else if (e.PropertyName == nameof(_viewModel.SelectedNormAreaPatientType))
                {
                    this.InvokeIfRequired(() =>
                    {
                        _cbPatientType.SelectedItem = _viewModel.SelectedNormAreaPatientType;
                    });
                }
                else if (e.PropertyName == nameof(_viewModel.AbrTraceSortOption))
                {
                    this.InvokeIfRequired(() => 
                    {
                        // Norm-area controls stay enabled for every sort except WeightedAverage
                        // and CustomizedWeightedAverageTraces. For example, Overlapped passes true
                        // and enables them, and WeightedAverage passes false and disables them.
                        ApplyNormAreaConfigurability(_viewModel.AbrTraceSortOption != AbrTraceSortOption.WeightedAverage &&
                                                     _viewModel.AbrTraceSortOption != AbrTraceSortOption.CustomizedWeightedAverageTraces);
                    });
                }
            }
            finally
            {
                _processingViewModelChanges = false;
            }
        }

        /// <summary>
        /// Shows the active option in bold and sets Checked to match. Because the buttons share a
        /// group, setting Checked true also unchecks the previous button. The CheckedChanged events
        /// this raises are ignored while the suppression flag is set.
        /// </summary>
        private void HighlightAbrTraceSortOption(CheckButton abrTraceSortOrderButton, bool isAbrTraceSortOptionActive)
        {
            if (abrTraceSortOrderButton != null)
            {
                FontStyle fontStyle = isAbrTraceSortOptionActive ? FontStyle.Bold : FontStyle.Regular; 
                // Builds a new Font from the button's current font with only the style changed, so
                // family and size stay the same.
                abrTraceSortOrderButton.Font = new Font(abrTraceSortOrderButton.Font, fontStyle);
                abrTraceSortOrderButton.Checked = isAbrTraceSortOptionActive;
            }
        }

        /// <summary>
        /// Replaces all items instead of merging them, so duplicates from earlier calls cannot
        /// build up. With null data the list is left empty; a null combo box means nothing is
        /// changed.
        /// </summary>
        private void AddComboBoxElements(ComboBoxEdit comboBox, ICollection data)
        {
            if (comboBox == null)
            {
                return;
            }

            comboBox.Properties.Items.Clear();
            if (data != null)
            {
                // The collection is non-generic ICollection, so Cast<object> is needed before
                // ToArray can produce the object[] that AddRange takes.
                comboBox.Properties.Items.AddRange(data.Cast<object>().ToArray());
            }
        }

        /// <summary>
        /// Turns all three wave toggles and the patient-type combo on or off together.
        /// </summary>
        private void ApplyNormAreaConfigurability(bool isConfigurationAllowed)
        {
            _toggleSwtichNormAreaWave1.Enabled = isConfigurationAllowed;
            _toggleSwtichNormAreaWave3.Enabled = isConfigurationAllowed;
            _toggleSwtichNormAreaWave5.Enabled = isConfigurationAllowed;
            _cbPatientType.Enabled = isConfigurationAllowed;
        }

        /// <summary>
        /// When IsQuickAbr, IsECochG or IsEAbr is true, hides the norm-area header, the three
        /// toggles and the patient combo. It also hides the sort header and all five sort buttons,
        /// except for IsEAbr, which keeps the sort controls. This method only ever sets rows to
        /// Never; it never makes a row visible.
        /// </summary>
        private void HideControlsForAbrQuickTest()
        {
            if (_viewModel.TestEntity?.IsQuickAbr == true ||
                _viewModel.TestEntity?.IsECochG == true ||
                _viewModel.TestEntity?.IsEAbr == true)
            {
                _layoutLabelNormAreaSelect.Visibility = LayoutVisibility.Never;
                _layoutToggleSwtichNormAreaWave1.Visibility = LayoutVisibility.Never;
                _layoutToggleSwtichNormAreaWave3.Visibility = LayoutVisibility.Never;
                _layoutToggleSwtichNormAreaWave5.Visibility = LayoutVisibility.Never;
                _layoutCbPatientType.Visibility = LayoutVisibility.Never;

                if (_viewModel.TestEntity?.IsEAbr != true)
                {
                    _layoutLabelAbrSortOptionHeader.Visibility = LayoutVisibility.Never;
                    _layoutButtonAbrTraceOrderChronologically.Visibility = LayoutVisibility.Never;
                    _layoutButtonAbrTraceOrderByLevel.Visibility = LayoutVisibility.Never;
                    _layoutButtonAbrTraceOrderOverlapped.Visibility = LayoutVisibility.Never;
                    _layoutButtonAbrTraceOrderWeighted.Visibility = LayoutVisibility.Never;
                    _layoutAbrTraceCustomView.Visibility = LayoutVisibility.Never;
                }
            }
        }

        /// <summary>
        /// Chooses between the by-rate and by-stimulus-level labels using
        /// TestEntity.IsRateModeEnabled. A null view model or entity falls into the stimulus-level
        /// branch.
        /// </summary>
        private void ChangeButtonDescriptionDependingOnAbrTestMode()
        {
            if (_viewModel?.TestEntity?.IsRateModeEnabled == true)
            {
                _buttonAbrTraceOrderByLevel.Text = PathTestResources.AbrChartViewerSettingsView_AbrTraceSortOrder_ByRate;
            }
            else
            {
                _buttonAbrTraceOrderByLevel.Text = PathTestResources.AbrChartViewerSettingsView_AbrTraceSortOrder_ByStimulusLevel;
            }
        }

        /// <summary>
        /// Disposes the component container when called from Dispose() and not from a finalizer,
        /// then lets the base class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control and layout item, and sets their properties between
        /// BeginInit/SuspendLayout and EndInit/ResumeLayout, so layout is computed once at the end.
        /// Items sit in a column 130 wide. The zoom buttons are at y 17 and 41, the norm-area
        /// header, toggles and combo run from y 119 to 260, and the sort header and the five sort
        /// buttons fill y 381 to 518. The sort buttons share GroupIndex 1 and have TabStop off. The
        /// patient combo disables typed text and mouse-wheel changes, so a value can only be chosen
        /// from the list.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrChartViewerSettingsView));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this._buttonAbrTraceCustomView = new DevExpress.XtraEditors.CheckButton();
            this._cbPatientType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this._labelAbrSortOptionHeader = new DevExpress.XtraEditors.LabelControl();
            this._labelNormAreaSelectHeader = new DevExpress.XtraEditors.LabelControl();
            this._toggleSwtichNormAreaWave5 = new DevExpress.XtraEditors.ToggleSwitch();
            this._toggleSwtichNormAreaWave3 = new DevExpress.XtraEditors.ToggleSwitch();
            this._toggleSwtichNormAreaWave1 = new DevExpress.XtraEditors.ToggleSwitch();
            this._buttonAbrTraceOrderWeighted = new DevExpress.XtraEditors.CheckButton();
            this._buttonAbrTraceOrderOverlapped = new DevExpress.XtraEditors.CheckButton();
            this._buttonAbrTraceOrderByLevel = new DevExpress.XtraEditors.CheckButton();
            this._buttonAbrTraceOrderChronologically = new DevExpress.XtraEditors.CheckButton();
            this._buttonZoomOut = new DevExpress.XtraEditors.SimpleButton();
            this._buttonZoomIn = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this._layoutButtonZoomIn = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutButtonZoomOut = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this._layoutButtonAbrTraceOrderChronologically = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutButtonAbrTraceOrderByLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutButtonAbrTraceOrderOverlapped = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutButtonAbrTraceOrderWeighted = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutToggleSwtichNormAreaWave1 = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutToggleSwtichNormAreaWave3 = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutToggleSwtichNormAreaWave5 = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutLabelNormAreaSelect = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutLabelAbrSortOptionHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutCbPatientType = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutAbrTraceCustomView = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cbPatientType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._toggleSwtichNormAreaWave5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._toggleSwtichNormAreaWave3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._toggleSwtichNormAreaWave1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonZoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonZoomOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonAbrTraceOrderChronologically)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonAbrTraceOrderByLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonAbrTraceOrderOverlapped)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonAbrTraceOrderWeighted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutToggleSwtichNormAreaWave1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutToggleSwtichNormAreaWave3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutToggleSwtichNormAreaWave5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutLabelNormAreaSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutLabelAbrSortOptionHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutCbPatientType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutAbrTraceCustomView)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this._buttonAbrTraceCustomView);
            this.layoutControl1.Controls.Add(this._cbPatientType);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this._labelAbrSortOptionHeader);
            this.layoutControl1.Controls.Add(this._labelNormAreaSelectHeader);
            this.layoutControl1.Controls.Add(this._toggleSwtichNormAreaWave5);
            this.layoutControl1.Controls.Add(this._toggleSwtichNormAreaWave3);
            this.layoutControl1.Controls.Add(this._toggleSwtichNormAreaWave1);
            this.layoutControl1.Controls.Add(this._buttonAbrTraceOrderWeighted);
            this.layoutControl1.Controls.Add(this._buttonAbrTraceOrderOverlapped);
            this.layoutControl1.Controls.Add(this._buttonAbrTraceOrderByLevel);
            this.layoutControl1.Controls.Add(this._buttonAbrTraceOrderChronologically);
            this.layoutControl1.Controls.Add(this._buttonZoomOut);
            this.layoutControl1.Controls.Add(this._buttonZoomIn);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(552, 121, 250, 350);
            this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // _buttonAbrTraceCustomView
            // 
            this._buttonAbrTraceCustomView.Appearance.Options.UseTextOptions = true;
            this._buttonAbrTraceCustomView.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._buttonAbrTraceCustomView.GroupIndex = 1;
            resources.ApplyResources(this._buttonAbrTraceCustomView, "_buttonAbrTraceCustomView");
            this._buttonAbrTraceCustomView.Name = "_buttonAbrTraceCustomView";
            this._buttonAbrTraceCustomView.StyleController = this.layoutControl1;
            this._buttonAbrTraceCustomView.TabStop = false;
            // 
            // _cbPatientType
            // 
            resources.ApplyResources(this._cbPatientType, "_cbPatientType");
            this._cbPatientType.Name = "_cbPatientType";
            this._cbPatientType.Properties.AllowMouseWheel = false;
            this._cbPatientType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_cbPatientType.Properties.Buttons"))))});
            this._cbPatientType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this._cbPatientType.StyleController = this.layoutControl1;
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.StyleController = this.layoutControl1;
            // 
            // _labelAbrSortOptionHeader
            // 
            resources.ApplyResources(this._labelAbrSortOptionHeader, "_labelAbrSortOptionHeader");
            this._labelAbrSortOptionHeader.Name = "_labelAbrSortOptionHeader";
            this._labelAbrSortOptionHeader.StyleController = this.layoutControl1;
            // 
            // _labelNormAreaSelectHeader
            // 
            resources.ApplyResources(this._labelNormAreaSelectHeader, "_labelNormAreaSelectHeader");
            this._labelNormAreaSelectHeader.Name = "_labelNormAreaSelectHeader";
            this._labelNormAreaSelectHeader.StyleController = this.layoutControl1;
            // 
            // _toggleSwtichNormAreaWave5
            // 
            resources.ApplyResources(this._toggleSwtichNormAreaWave5, "_toggleSwtichNormAreaWave5");
            this._toggleSwtichNormAreaWave5.Name = "_toggleSwtichNormAreaWave5";
            this._toggleSwtichNormAreaWave5.Properties.OffText = resources.GetString("_toggleSwtichNormAreaWave5.Properties.OffText");
            this._toggleSwtichNormAreaWave5.Properties.OnText = resources.GetString("_toggleSwtichNormAreaWave5.Properties.OnText");
            this._toggleSwtichNormAreaWave5.StyleController = this.layoutControl1;
            // 
            // _toggleSwtichNormAreaWave3
            // 
            resources.ApplyResources(this._toggleSwtichNormAreaWave3, "_toggleSwtichNormAreaWave3");
            this._toggleSwtichNormAreaWave3.Name = "_toggleSwtichNormAreaWave3";
            this._toggleSwtichNormAreaWave3.Properties.OffText = resources.GetString("_toggleSwtichNormAreaWave3.Properties.OffText");
            this._toggleSwtichNormAreaWave3.Properties.OnText = resources.GetString("_toggleSwtichNormAreaWave3.Properties.OnText");
            this._toggleSwtichNormAreaWave3.StyleController = this.layoutControl1;
            // 
            // _toggleSwtichNormAreaWave1
            // 
            resources.ApplyResources(this._toggleSwtichNormAreaWave1, "_toggleSwtichNormAreaWave1");
            this._toggleSwtichNormAreaWave1.Name = "_toggleSwtichNormAreaWave1";
            this._toggleSwtichNormAreaWave1.Properties.OffText = resources.GetString("_toggleSwtichNormAreaWave1.Properties.OffText");
            this._toggleSwtichNormAreaWave1.Properties.OnText = resources.GetString("_toggleSwtichNormAreaWave1.Properties.OnText");
            this._toggleSwtichNormAreaWave1.StyleController = this.layoutControl1;
            // 
            // _buttonAbrTraceOrderWeighted
            // 
            this._buttonAbrTraceOrderWeighted.Appearance.Options.UseTextOptions = true;
            this._buttonAbrTraceOrderWeighted.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._buttonAbrTraceOrderWeighted.GroupIndex = 1;
            resources.ApplyResources(this._buttonAbrTraceOrderWeighted, "_buttonAbrTraceOrderWeighted");
            this._buttonAbrTraceOrderWeighted.Name = "_buttonAbrTraceOrderWeighted";
            this._buttonAbrTraceOrderWeighted.StyleController = this.layoutControl1;
            this._buttonAbrTraceOrderWeighted.TabStop = false;
            // 
            // _buttonAbrTraceOrderOverlapped
            // 
            this._buttonAbrTraceOrderOverlapped.Appearance.Options.UseTextOptions = true;
            this._buttonAbrTraceOrderOverlapped.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._buttonAbrTraceOrderOverlapped.GroupIndex = 1;
            resources.ApplyResources(this._buttonAbrTraceOrderOverlapped, "_buttonAbrTraceOrderOverlapped");
            this._buttonAbrTraceOrderOverlapped.Name = "_buttonAbrTraceOrderOverlapped";
            this._buttonAbrTraceOrderOverlapped.StyleController = this.layoutControl1;
            this._buttonAbrTraceOrderOverlapped.TabStop = false;
            // 
            // _buttonAbrTraceOrderByLevel
            // 
            this._buttonAbrTraceOrderByLevel.Appearance.Options.UseTextOptions = true;
            this._buttonAbrTraceOrderByLevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._buttonAbrTraceOrderByLevel.GroupIndex = 1;
            resources.ApplyResources(this._buttonAbrTraceOrderByLevel, "_buttonAbrTraceOrderByLevel");
            this._buttonAbrTraceOrderByLevel.Name = "_buttonAbrTraceOrderByLevel";
            this._buttonAbrTraceOrderByLevel.StyleController = this.layoutControl1;
            this._buttonAbrTraceOrderByLevel.TabStop = false;
            // 
            // _buttonAbrTraceOrderChronologically
            // 
            this._buttonAbrTraceOrderChronologically.Appearance.Options.UseTextOptions = true;
            this._buttonAbrTraceOrderChronologically.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._buttonAbrTraceOrderChronologically.GroupIndex = 1;
            resources.ApplyResources(this._buttonAbrTraceOrderChronologically, "_buttonAbrTraceOrderChronologically");
            this._buttonAbrTraceOrderChronologically.Name = "_buttonAbrTraceOrderChronologically";
            this._buttonAbrTraceOrderChronologically.StyleController = this.layoutControl1;
            this._buttonAbrTraceOrderChronologically.TabStop = false;
            // 
            // _buttonZoomOut
            // 
            resources.ApplyResources(this._buttonZoomOut, "_buttonZoomOut");
            this._buttonZoomOut.Name = "_buttonZoomOut";
            this._buttonZoomOut.StyleController = this.layoutControl1;
            // 
            // _buttonZoomIn
            // 
            resources.ApplyResources(this._buttonZoomIn, "_buttonZoomIn");
            this._buttonZoomIn.Name = "_buttonZoomIn";
            this._buttonZoomIn.StyleController = this.layoutControl1;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this._layoutButtonZoomIn,
            this._layoutButtonZoomOut,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this._layoutButtonAbrTraceOrderChronologically,
            this._layoutButtonAbrTraceOrderByLevel,
            this._layoutButtonAbrTraceOrderOverlapped,
            this._layoutButtonAbrTraceOrderWeighted,
            this._layoutToggleSwtichNormAreaWave1,
            this._layoutToggleSwtichNormAreaWave3,
            this._layoutToggleSwtichNormAreaWave5,
            this._layoutLabelNormAreaSelect,
            this._layoutLabelAbrSortOptionHeader,
            this.layoutControlItem12,
            this._layoutCbPatientType,
            this._layoutAbrTraceCustomView});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(150, 538);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // _layoutButtonZoomIn
            // 
            this._layoutButtonZoomIn.Control = this._buttonZoomIn;
            resources.ApplyResources(this._layoutButtonZoomIn, "_layoutButtonZoomIn");
            this._layoutButtonZoomIn.Location = new System.Drawing.Point(0, 17);
            this._layoutButtonZoomIn.Name = "_layoutButtonZoomIn";
            this._layoutButtonZoomIn.Size = new System.Drawing.Size(130, 24);
            this._layoutButtonZoomIn.TextSize = new System.Drawing.Size(0, 0);
            this._layoutButtonZoomIn.TextToControlDistance = 0;
            this._layoutButtonZoomIn.TextVisible = false;
            // 
            // _layoutButtonZoomOut
            // 
            this._layoutButtonZoomOut.Control = this._buttonZoomOut;
            resources.ApplyResources(this._layoutButtonZoomOut, "_layoutButtonZoomOut");
            this._layoutButtonZoomOut.Location = new System.Drawing.Point(0, 41);
            this._layoutButtonZoomOut.Name = "_layoutButtonZoomOut";
            this._layoutButtonZoomOut.Size = new System.Drawing.Size(130, 24);
            this._layoutButtonZoomOut.TextSize = new System.Drawing.Size(0, 0);
            this._layoutButtonZoomOut.TextToControlDistance = 0;
            this._layoutButtonZoomOut.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 260);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(130, 121);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 65);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(130, 54);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // _layoutButtonAbrTraceOrderChronologically
            // 
            this._layoutButtonAbrTraceOrderChronologically.Control = this._buttonAbrTraceOrderChronologically;
            resources.ApplyResources(this._layoutButtonAbrTraceOrderChronologically, "_layoutButtonAbrTraceOrderChronologically");
            this._layoutButtonAbrTraceOrderChronologically.Location = new System.Drawing.Point(0, 398);
            this._layoutButtonAbrTraceOrderChronologically.Name = "_layoutButtonAbrTraceOrderChronologically";
            this._layoutButtonAbrTraceOrderChronologically.Size = new System.Drawing.Size(130, 24);
            this._layoutButtonAbrTraceOrderChronologically.TextSize = new System.Drawing.Size(0, 0);
            this._layoutButtonAbrTraceOrderChronologically.TextToControlDistance = 0;
            this._layoutButtonAbrTraceOrderChronologically.TextVisible = false;
            // 
            // _layoutButtonAbrTraceOrderByLevel
            // 
            this._layoutButtonAbrTraceOrderByLevel.Control = this._buttonAbrTraceOrderByLevel;
            resources.ApplyResources(this._layoutButtonAbrTraceOrderByLevel, "_layoutButtonAbrTraceOrderByLevel");
            this._layoutButtonAbrTraceOrderByLevel.Location = new System.Drawing.Point(0, 422);
            this._layoutButtonAbrTraceOrderByLevel.Name = "_layoutButtonAbrTraceOrderByLevel";
            this._layoutButtonAbrTraceOrderByLevel.Size = new System.Drawing.Size(130, 24);
            this._layoutButtonAbrTraceOrderByLevel.TextSize = new System.Drawing.Size(0, 0);
            this._layoutButtonAbrTraceOrderByLevel.TextToControlDistance = 0;
            this._layoutButtonAbrTraceOrderByLevel.TextVisible = false;
            // 
            // _layoutButtonAbrTraceOrderOverlapped
            // 
            this._layoutButtonAbrTraceOrderOverlapped.Control = this._buttonAbrTraceOrderOverlapped;
            resources.ApplyResources(this._layoutButtonAbrTraceOrderOverlapped, "_layoutButtonAbrTraceOrderOverlapped");
            this._layoutButtonAbrTraceOrderOverlapped.Location = new System.Drawing.Point(0, 446);
            this._layoutButtonAbrTraceOrderOverlapped.Name = "_layoutButtonAbrTraceOrderOverlapped";
            this._layoutButtonAbrTraceOrderOverlapped.Size = new System.Drawing.Size(130, 24);
            this._layoutButtonAbrTraceOrderOverlapped.TextSize = new System.Drawing.Size(0, 0);
            this._layoutButtonAbrTraceOrderOverlapped.TextToControlDistance = 0;
            this._layoutButtonAbrTraceOrderOverlapped.TextVisible = false;
            // 
            // _layoutButtonAbrTraceOrderWeighted
            // 
            this._layoutButtonAbrTraceOrderWeighted.Control = this._buttonAbrTraceOrderWeighted;
            resources.ApplyResources(this._layoutButtonAbrTraceOrderWeighted, "_layoutButtonAbrTraceOrderWeighted");
            this._layoutButtonAbrTraceOrderWeighted.Location = new System.Drawing.Point(0, 470);
            this._layoutButtonAbrTraceOrderWeighted.Name = "_layoutButtonAbrTraceOrderWeighted";
            this._layoutButtonAbrTraceOrderWeighted.Size = new System.Drawing.Size(130, 24);
            this._layoutButtonAbrTraceOrderWeighted.TextSize = new System.Drawing.Size(0, 0);
            this._layoutButtonAbrTraceOrderWeighted.TextToControlDistance = 0;
            this._layoutButtonAbrTraceOrderWeighted.TextVisible = false;
            // 
            // _layoutToggleSwtichNormAreaWave1
            // 
            this._layoutToggleSwtichNormAreaWave1.Control = this._toggleSwtichNormAreaWave1;
            resources.ApplyResources(this._layoutToggleSwtichNormAreaWave1, "_layoutToggleSwtichNormAreaWave1");
            this._layoutToggleSwtichNormAreaWave1.Location = new System.Drawing.Point(0, 136);
            this._layoutToggleSwtichNormAreaWave1.Name = "_layoutToggleSwtichNormAreaWave1";
            this._layoutToggleSwtichNormAreaWave1.Size = new System.Drawing.Size(130, 28);
            this._layoutToggleSwtichNormAreaWave1.TextSize = new System.Drawing.Size(0, 0);
            this._layoutToggleSwtichNormAreaWave1.TextToControlDistance = 0;
            this._layoutToggleSwtichNormAreaWave1.TextVisible = false;
            // 
            // _layoutToggleSwtichNormAreaWave3
            // 
            this._layoutToggleSwtichNormAreaWave3.Control = this._toggleSwtichNormAreaWave3;
            resources.ApplyResources(this._layoutToggleSwtichNormAreaWave3, "_layoutToggleSwtichNormAreaWave3");
            this._layoutToggleSwtichNormAreaWave3.Location = new System.Drawing.Point(0, 164);
            this._layoutToggleSwtichNormAreaWave3.Name = "_layoutToggleSwtichNormAreaWave3";
            this._layoutToggleSwtichNormAreaWave3.Size = new System.Drawing.Size(130, 28);
            this._layoutToggleSwtichNormAreaWave3.TextSize = new System.Drawing.Size(0, 0);
            this._layoutToggleSwtichNormAreaWave3.TextToControlDistance = 0;
            this._layoutToggleSwtichNormAreaWave3.TextVisible = false;
            // 
            // _layoutToggleSwtichNormAreaWave5
            // 
            this._layoutToggleSwtichNormAreaWave5.Control = this._toggleSwtichNormAreaWave5;
            resources.ApplyResources(this._layoutToggleSwtichNormAreaWave5, "_layoutToggleSwtichNormAreaWave5");
            this._layoutToggleSwtichNormAreaWave5.Location = new System.Drawing.Point(0, 192);
            this._layoutToggleSwtichNormAreaWave5.Name = "_layoutToggleSwtichNormAreaWave5";
            this._layoutToggleSwtichNormAreaWave5.Size = new System.Drawing.Size(130, 28);
            this._layoutToggleSwtichNormAreaWave5.TextSize = new System.Drawing.Size(0, 0);
            this._layoutToggleSwtichNormAreaWave5.TextToControlDistance = 0;
            this._layoutToggleSwtichNormAreaWave5.TextVisible = false;
            // 
            // _layoutLabelNormAreaSelect
            // 
            this._layoutLabelNormAreaSelect.Control = this._labelNormAreaSelectHeader;
            resources.ApplyResources(this._layoutLabelNormAreaSelect, "_layoutLabelNormAreaSelect");
            this._layoutLabelNormAreaSelect.Location = new System.Drawing.Point(0, 119);
            this._layoutLabelNormAreaSelect.Name = "_layoutLabelNormAreaSelect";
            this._layoutLabelNormAreaSelect.Size = new System.Drawing.Size(130, 17);
            this._layoutLabelNormAreaSelect.TextSize = new System.Drawing.Size(0, 0);
            this._layoutLabelNormAreaSelect.TextToControlDistance = 0;
            this._layoutLabelNormAreaSelect.TextVisible = false;
            // 
            // _layoutLabelAbrSortOptionHeader
            // 
            this._layoutLabelAbrSortOptionHeader.Control = this._labelAbrSortOptionHeader;
            resources.ApplyResources(this._layoutLabelAbrSortOptionHeader, "_layoutLabelAbrSortOptionHeader");
            this._layoutLabelAbrSortOptionHeader.Location = new System.Drawing.Point(0, 381);
            this._layoutLabelAbrSortOptionHeader.Name = "_layoutLabelAbrSortOptionHeader";
            this._layoutLabelAbrSortOptionHeader.Size = new System.Drawing.Size(130, 17);
            this._layoutLabelAbrSortOptionHeader.TextSize = new System.Drawing.Size(0, 0);
            this._layoutLabelAbrSortOptionHeader.TextToControlDistance = 0;
            this._layoutLabelAbrSortOptionHeader.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.labelControl3;
            resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(130, 17);
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextToControlDistance = 0;
            this.layoutControlItem12.TextVisible = false;
            // 
            // _layoutCbPatientType
            // 
            this._layoutCbPatientType.Control = this._cbPatientType;
            resources.ApplyResources(this._layoutCbPatientType, "_layoutCbPatientType");
            this._layoutCbPatientType.Location = new System.Drawing.Point(0, 220);
            this._layoutCbPatientType.Name = "_layoutCbPatientType";
            this._layoutCbPatientType.Size = new System.Drawing.Size(130, 40);
            this._layoutCbPatientType.TextLocation = DevExpress.Utils.Locations.Top;
            this._layoutCbPatientType.TextSize = new System.Drawing.Size(65, 13);
            // 
            // _layoutAbrTraceCustomView
            // 
            this._layoutAbrTraceCustomView.Control = this._buttonAbrTraceCustomView;
            resources.ApplyResources(this._layoutAbrTraceCustomView, "_layoutAbrTraceCustomView");
            this._layoutAbrTraceCustomView.Location = new System.Drawing.Point(0, 494);
            this._layoutAbrTraceCustomView.Name = "_layoutAbrTraceCustomView";
            this._layoutAbrTraceCustomView.Size = new System.Drawing.Size(130, 24);
            this._layoutAbrTraceCustomView.TextSize = new System.Drawing.Size(0, 0);
            this._layoutAbrTraceCustomView.TextToControlDistance = 0;
            this._layoutAbrTraceCustomView.TextVisible = false;
            // 
            // AbrChartViewerSettingsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "AbrChartViewerSettingsView";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._cbPatientType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._toggleSwtichNormAreaWave5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._toggleSwtichNormAreaWave3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._toggleSwtichNormAreaWave1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonZoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonZoomOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonAbrTraceOrderChronologically)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonAbrTraceOrderByLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonAbrTraceOrderOverlapped)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutButtonAbrTraceOrderWeighted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutToggleSwtichNormAreaWave1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutToggleSwtichNormAreaWave3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutToggleSwtichNormAreaWave5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutLabelNormAreaSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutLabelAbrSortOptionHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutCbPatientType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutAbrTraceCustomView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
