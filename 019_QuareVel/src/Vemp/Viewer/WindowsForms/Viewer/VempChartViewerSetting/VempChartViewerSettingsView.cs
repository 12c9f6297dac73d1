/*
 * Connects a settings panel to a VempViewModel in both directions. User actions on the zoom
 * buttons, peak toggles, norm-area number boxes, EMG and frequency switches, and trace-order check
 * buttons each become a command on the view model, checked with CanExecute first. The view model's
 * PropertyChanged notifications come back through OnViewModelPropertyChanged, which sets the
 * matching controls. While that runs, _processingViewModelChanges is true, and most input handlers
 * return at once so that values set in code are not sent back as new commands. Commands need the
 * constructor that takes a view model; the parameterless one only sets up the controls.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using QuareVel.AudiologyTest;
using QuareVel.PatientManagement;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.Vemp.Model;

namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempChartViewerSetting {
  public partial class VempChartViewerSettingsView : UserControl {
    /// <summary>
    /// Assigned only by the view-model constructor, so it stays null when the control is built
    /// through the parameterless constructor.
    /// </summary>
    private readonly VempViewModel _viewModel;
    /// <summary>
    /// True only while OnViewModelPropertyChanged is running. The value-changed, EMG, frequency and
    /// ordering handlers check it and skip sending commands for changes made in code.
    /// </summary>
    private bool _processingViewModelChanges;

    /// <summary>
    /// Texts, images and event handlers are set here, after InitializeComponent, so they replace
    /// any text or image the resources applied.
    /// </summary>
    public VempChartViewerSettingsView() {
      InitializeComponent();

      _buttonZoomIn.Image = AppResources.Zoom_In_22px;
      _buttonZoomIn.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
      _buttonZoomIn.Click += OnScalingFactorChangedUp;

      _buttonZoomOut.Image = AppResources.Zoom_Out_22px;
      _buttonZoomOut.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
      _buttonZoomOut.Click += OnScalingFactorChangedDown;

      // Both peak switches share one handler, which tells them apart by the sender's control Name.
      _toggleSwitchP1Norm.Text = PriroVel.VempChartSettingsViewer_ToggleSwitch_P1;
      _toggleSwitchP1Norm.Toggled += OnNormAreaPeakToggled;
      _toggleSwitchN1Norm.Text = PriroVel.VempChartSettingsViewer_ToggleSwitch_N1;
      _toggleSwitchN1Norm.Toggled += OnNormAreaPeakToggled;
      // All four boxes share one handler. The designer gives each a range of 0 to 50 in steps of
      // 0.1 with one decimal place.
      _p1NormFromNumber.ValueChanged += OnNormAreaValueChanged;
      _p1NormToNumber.ValueChanged += OnNormAreaValueChanged;
      _n1NormFromNumber.ValueChanged += OnNormAreaValueChanged;
      _n1NormToNumber.ValueChanged += OnNormAreaValueChanged;

      _toggleSwitchEmgScaling.Text = PathTestResources.VempChartSettingsViewer_ToggleSwitch_EmgScaling;
      _toggleSwitchEmgScaling.Toggled += OnEmgScalingToggled;

      _toggleSwitchFrequencyMode.Text = PathTestResources.VempChartSettingsViewer_ToggleSwitch_FrequencyMode;
      _toggleSwitchFrequencyMode.Toggled += OnFrequencyModeToggled;

      // The five order buttons all have GroupIndex 1 in the designer, so they behave as one
      // exclusive group. Checking one unchecks the previous one, and both raise CheckedChanged.
      _buttonVempTraceOrderChronologically.Text = PathTestResources.VempChartViewerSettingsView_VempTraceSortOrder_Chronologically;
      _buttonVempTraceOrderChronologically.Image = AppResources.sort_by_time_icon_alpha_22px;
      _buttonVempTraceOrderChronologically.CheckedChanged += OnVempTraceOrderingChanged;

      _buttonVempTraceOrderByLevel.Text = PathTestResources.VempChartViewerSettingsView_VempTraceSortOrder_ByStimulusLevel;
      _buttonVempTraceOrderByLevel.Image = AppResources.sort_by_intensity_icon_alpha_20px;
      _buttonVempTraceOrderByLevel.CheckedChanged += OnVempTraceOrderingChanged;

      _buttonVempTraceOrderOverlapped.Text = PathTestResources.VempChartViewerSettingsView_VempTraceSortOrder_Overlapped;
      _buttonVempTraceOrderOverlapped.Image = AppResources.sort_merge_icon_alpha_22px;
      _buttonVempTraceOrderOverlapped.CheckedChanged += OnVempTraceOrderingChanged;

      _buttonVempTraceOrderWeighted.Text = PathTestResources.VempChartViewerSettingsView_VempTraceSortOrder_WeightedAverage;
      _buttonVempTraceOrderWeighted.Image = AppResources.sort_average_icon_alpha_22px;
      _buttonVempTraceOrderWeighted.CheckedChanged += OnVempTraceOrderingChanged;

      _buttonVempTraceCustomView.Text = PathTestResources.VempChartViewerSettingsView_VempTraceSortOrder_Custom;
      _buttonVempTraceCustomView.Image = PriroVel.gender_neutral_user_filled_22;
      _buttonVempTraceCustomView.CheckedChanged += OnVempTraceOrderingChanged;
    }

    /// <summary>
    /// Subscribes to PropertyChanged only after the base constructor has wired the controls, so no
    /// notification can reach controls that are not set up yet.
    /// </summary>
    public VempChartViewerSettingsView(VempViewModel viewModel) : this() {
      Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");
      _viewModel = viewModel;
      _viewModel.PropertyChanged += OnViewModelPropertyChanged;
    }

    /// <summary>
    /// The command takes no parameter; the view model alone decides the new scaling factor.
    /// </summary>
    private void OnScalingFactorChangedUp(object sender, EventArgs e) {
      if (_viewModel?.IncreaseScalingFactorCommand?.CanExecute(null) == true) {
        _viewModel?.IncreaseScalingFactorCommand?.Execute(null);
      }
    }

    private void OnScalingFactorChangedDown(object sender, EventArgs e) {
      if (_viewModel?.DecreaseScalingFactorCommand?.CanExecute(null) == true) {
        _viewModel?.DecreaseScalingFactorCommand?.Execute(null);
      }
    }

    /// <summary>
    /// The command receives the switch's Name and its new IsOn state as a tuple. CanExecute is
    /// asked with the EventArgs instead.
    /// </summary>
    private void OnNormAreaPeakToggled(object sender, EventArgs e) {
      if (_viewModel?.ToggleNormAreaCommand?.CanExecute(e) == true) {
        _viewModel?.ToggleNormAreaCommand?.Execute(new Tuple<string, bool>(((ToggleSwitch)sender).Name, ((ToggleSwitch)sender).IsOn));
      }
    }

    /// <summary>
    /// Picks the peak from the sender's Name ("p1" or "n1") and keeps From no greater than To. The
    /// box the user did not edit is moved to match. Example: P1 From 10.0 and To 8.0, and the user
    /// raises From to 12.0; To is set to 12.0, and [12.0, 12.0] is sent.
    /// </summary>
    private void OnNormAreaValueChanged(object sender, EventArgs e) {
      if (_processingViewModelChanges) {
        return;
      }

      // On user interface value change the normalization area values are retrieved from the settings view. 
      var norm_area = new double[2];

      // Setting the other box's Value raises ValueChanged again and re-enters this handler. In
      // that nested call From equals To, so nothing is adjusted, but it sends its own command
      // under the other box's name before this call finishes.
      if (((NumericUpDown)sender).Name.Contains("p1")) {
        if (_p1NormFromNumber.Value > _p1NormToNumber.Value) {
          if (((NumericUpDown)sender).Name == "_p1NormFromNumber") {
            _p1NormToNumber.Value = _p1NormFromNumber.Value;
          } else {
            _p1NormFromNumber.Value = _p1NormToNumber.Value;
          }
        }
        norm_area = new double[2] {
        (double)_p1NormFromNumber.Value,
        (double)_p1NormToNumber.Value
        };
      } else if (((NumericUpDown)sender).Name.Contains("n1")) {
        if (_n1NormFromNumber.Value > _n1NormToNumber.Value) {
          if (((NumericUpDown)sender).Name == "_n1NormFromNumber") { 
            _n1NormToNumber.Value = _n1NormFromNumber.Value;
          } else {
            _n1NormFromNumber.Value = _n1NormToNumber.Value;
          }
        }
        norm_area = new double[2] {
        (double)_n1NormFromNumber.Value,
        (double)_n1NormToNumber.Value
        };
      }

      // If the sender's name matches neither peak, norm_area stays [0, 0] and is still sent.
      if (_viewModel?.ChangeNormAreaCommand?.CanExecute(null) == true) {
        // The tuple carries the box's own name, for example "_p1NormToNumber", not just the peak,
        // so the view model can tell which bound changed.
        var parameters = new Tuple<string, double[]>(((NumericUpDown)sender).Name, norm_area); 
        _viewModel?.ChangeNormAreaCommand?.Execute(parameters);
      }
    }

    private void OnEmgScalingToggled(object sender, EventArgs e) {
      if (_processingViewModelChanges) {
        return;
      }

      // The command gets no parameter, so the switch's new position is not passed on. The view
      // model reports its state back through IsEmgScalingSelected.
      if (sender == _toggleSwitchEmgScaling && _viewModel.ToggleEmgScalingForVempTracesCommand.CanExecute(null)) {
        _viewModel.ToggleEmgScalingForVempTracesCommand.Execute(null);
      }
    }

    private void OnFrequencyModeToggled(object sender, EventArgs e) {
      if (_processingViewModelChanges) {
        return;
      }

      // Works like the EMG switch. The resulting IsFrequencyMode notification also updates the
      // by-level button text.
      if (sender == _toggleSwitchFrequencyMode && _viewModel.ToggleFrequencyModeCommand.CanExecute(null)) {
        _viewModel.ToggleFrequencyModeCommand.Execute(null);
      }
    }

    private void OnVempTraceOrderingChanged(object sender, EventArgs e) {
      if (_processingViewModelChanges) {
        return;
      }

      // Ignores the uncheck half of the exclusive group's double CheckedChanged, so each switch of
      // order sends only one command.
      if ((sender as CheckButton)?.Checked == false) {
        return;
      }

      // Chronologically is the fallback if the sender matches none of the buttons.
      var selectedSortOption = VempTraceSortOption.Chronologically;
      if (sender == _buttonVempTraceOrderChronologically) {
        selectedSortOption = VempTraceSortOption.Chronologically;
      }
      else if (sender == _buttonVempTraceOrderByLevel) {
        selectedSortOption = VempTraceSortOption.ByStimulusLevel;
      }
      else if (sender == _buttonVempTraceOrderOverlapped) {
        selectedSortOption = VempTraceSortOption.Overlapped;
      }
      else if (sender == _buttonVempTraceOrderWeighted) {
        selectedSortOption = VempTraceSortOption.WeightedAverage;
      }
      else if (sender == _buttonVempTraceCustomView) {
        // The one custom button covers two modes. It picks the weighted-average variant only when
        // the test entity's SelectedVempChartType already equals that mode's integer value;
        // otherwise it picks CustomizedVempTraces.
        selectedSortOption = VempTraceSortOption.CustomizedVempTraces;
        if (_viewModel?.TestEntity?.SelectedVempChartType == (int)VempTraceSortOption.CustomizedWeightedAverageTraces) {
          selectedSortOption = VempTraceSortOption.CustomizedWeightedAverageTraces;
        }
      }

      if ((_viewModel?.ChangeVempTraceSortingCommand.CanExecute(selectedSortOption)) == true) {
        _viewModel?.ChangeVempTraceSortingCommand.Execute(selectedSortOption);
      }
    }

    /// <summary>
    /// Matches the property name against fixed strings, and each handled case returns after
    /// updating its controls. The finally block clears the flag on every path, including early
    /// returns and exceptions. Unknown names change nothing.
    /// </summary>
    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
      if (e == null || _viewModel == null) {
        return;
      }

      try {
        _processingViewModelChanges = true;

        if (e.PropertyName == "IsVempTraceOrderingByTimeActive") {
          this.InvokeIfRequired(() => {
            HighlightVempTraceSortOption(_buttonVempTraceOrderChronologically, _viewModel.IsVempTraceOrderingByTimeActive);
          });
          return;
        }

        if (e.PropertyName == "IsVempTraceOrderingByStimulusLevelActive") {
          this.InvokeIfRequired(() => {
            ChangeButtonDescriptionDependingOnVempTestMode();
            HighlightVempTraceSortOption(_buttonVempTraceOrderByLevel, _viewModel.IsVempTraceOrderingByStimulusLevelActive);
          });
          return;
        }

        if (e.PropertyName == "IsVempTraceOrderingOverlappedActive") {
          this.InvokeIfRequired(() => {
            HighlightVempTraceSortOption(_buttonVempTraceOrderOverlapped, _viewModel.IsVempTraceOrderingOverlappedActive);
          });
          return;
        }

        if (e.PropertyName == "IsVempTraceOrderingWeightedActive") {
          this.InvokeIfRequired(() => {
            HighlightVempTraceSortOption(_buttonVempTraceOrderWeighted, _viewModel.IsVempTraceOrderingWeightedActive);
          });
          return;
        }

        if (e.PropertyName == "IsVempTraceOrderingCustomizedVempTraces" ||
            e.PropertyName == "IsVempTraceOrderingCustomizedWeightedAverageTraces") {
          // The custom button stays highlighted while either customized mode is active. The value
          // is computed before the UI call, so the lambda uses a fixed result.
          var isButtonHighlighted = _viewModel.IsVempTraceOrderingCustomizedVempTraces || _viewModel.IsVempTraceOrderingCustomizedWeightedAverageTraces;
          this.InvokeIfRequired(() => {
            HighlightVempTraceSortOption(_buttonVempTraceCustomView, isButtonHighlighted);
          });
          return;
        }

        if (e.PropertyName == "IsEmgScalingSelected") {
          this.InvokeIfRequired(() => {
            _toggleSwitchEmgScaling.EditValue = _viewModel.IsEmgScalingSelected;
          });
          return;
        }

        if (e.PropertyName == "IsFrequencyMode") {
          this.InvokeIfRequired(() => {
            _toggleSwitchFrequencyMode.EditValue = _viewModel.IsFrequencyMode;
          });
          ChangeButtonDescriptionDependingOnVempTestMode();
          return;
        }

        if (e.PropertyName == "IsNormAreaP1") {
          this.InvokeIfRequired(() => {
            _toggleSwitchP1Norm.EditValue = _viewModel.IsNormAreaP1;
          });
          ApplyNormAreaConfigurability("P1", _viewModel.IsNormAreaP1);
          return;
        }

        if (e.PropertyName == "IsNormAreaN1") {
          this.InvokeIfRequired(() => {
            _toggleSwitchN1Norm.EditValue = _viewModel.IsNormAreaN1;
          });
          ApplyNormAreaConfigurability("N1", _viewModel.IsNormAreaN1);
          return;
        }

        // Index 0 is the lower bound and index 1 the upper, written in that order. With the flag
        // set, the boxes' ValueChanged handler returns early, so no clamping or command happens. A
        // NumericUpDown rejects values outside its 0–50 range with an exception.
        if (e.PropertyName == "NormAreaP1Range" && _viewModel.NormAreaP1Range != null) {
          this.InvokeIfRequired((() => { _p1NormFromNumber.Value = (decimal)_viewModel.NormAreaP1Range[0]; }));
          this.InvokeIfRequired((() => { _p1NormToNumber.Value = (decimal)_viewModel.NormAreaP1Range[1]; }));
          return;
        }

        if (e.PropertyName == "NormAreaN1Range" && _viewModel.NormAreaN1Range != null) {
          this.InvokeIfRequired((() => { _n1NormFromNumber.Value = (decimal)_viewModel.NormAreaN1Range[0]; }));
          this.InvokeIfRequired((() => { _n1NormToNumber.Value = (decimal)_viewModel.NormAreaN1Range[1]; }));
          return;
        }

        // Frequency controls are shown if at least one non-null test entity has the
        // AllowFrequencyChange option enabled. An empty or all-null list hides them.
        if (e.PropertyName == "TestEntities") {
          // These UI elements are only visible for frequency mode vemp tests.
          // They are hidden if none of the vemp tests is a frequency mode test.
          var isFrequencyModeAllowed = _viewModel.TestEntities.Where(d => d != null).
                                                               Any(d => TestHelper.IsVempOptionEnabled(d.Options, VempOptions.AllowFrequencyChange));
          this.InvokeIfRequired(() => {
            ApplyFrequencyModeConfigurability(isFrequencyModeAllowed);
          });
          return;
        }
      }
      finally {
        _processingViewModelChanges = false;
      }
    }

    /// <summary>
    /// Shows the active option in bold and also sets Checked. Setting Checked raises
    /// CheckedChanged, which the ordering handler ignores because the flag is set here.
    /// </summary>
    private void HighlightVempTraceSortOption(DevExpress.XtraEditors.CheckButton vempTraceSortOrderButton, bool isVempTraceSortOptionActive) {
      if (vempTraceSortOrderButton != null) {
        var font = isVempTraceSortOptionActive ? FontStyle.Bold : FontStyle.Regular;
        // Creates a new Font from the current one with only the style changed, keeping its family
        // and size.
        vempTraceSortOrderButton.Font = new System.Drawing.Font(vempTraceSortOrderButton.Font, font);
        vempTraceSortOrderButton.Checked = isVempTraceSortOptionActive;
      }
    }

    /// <summary>
    /// Unlike the other Apply methods, this changes ContentVisible on the layout item instead of
    /// Visibility.
    /// </summary>
    private void ApplyEmgScalingConfigurability(bool isConfigurationAllowed) {
      _layoutToggleSwitchEmgScaling.ContentVisible = isConfigurationAllowed;
    }

    private void ApplyFrequencyModeConfigurability(bool isConfigurationAllowed) {
      _layoutLabelFrequencyMode.Visibility = isConfigurationAllowed ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      _layoutToggleSwitchFrequencyMode.Visibility = isConfigurationAllowed ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      // Hiding or showing the items also resyncs the switch position with the view model's current
      // frequency mode.
      _toggleSwitchFrequencyMode.EditValue = _viewModel.IsFrequencyMode;
    }

    /// <summary>
    /// peak must be exactly "P1" or "N1" (case-sensitive); any other value changes nothing. Only
    /// the From and To boxes and the label between them are hidden; the peak switch stays visible.
    /// </summary>
    private void ApplyNormAreaConfigurability(string peak, bool isConfigurationAllowed) {
      if (peak == "P1") {
        _layoutP1NormFromNumber.Visibility = isConfigurationAllowed ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        _layoutP1NormToNumber.Visibility = isConfigurationAllowed ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        _layoutLabelP1NormBetween.Visibility = isConfigurationAllowed ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      }
      if (peak == "N1") {
        _layoutN1NormFromNumber.Visibility = isConfigurationAllowed ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        _layoutN1NormToNumber.Visibility = isConfigurationAllowed ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        _layoutLabelN1NormBetween.Visibility = isConfigurationAllowed ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      }
    }

    /// <summary>
    /// In frequency mode the by-level button is relabelled to sort by frequency, then level. It is
    /// called when IsFrequencyMode or by-level ordering changes.
    /// </summary>
    private void ChangeButtonDescriptionDependingOnVempTestMode() {
      if (_viewModel?.IsFrequencyMode == true) {
        _buttonVempTraceOrderByLevel.Text = PathTestResources.VempChartViewerSettingsView_VempTraceSortOrder_ByStimulusFrequencyThenLevel;
      }
      else {
        _buttonVempTraceOrderByLevel.Text = PathTestResources.VempChartViewerSettingsView_VempTraceSortOrder_ByStimulusLevel;
      }
    }
  }
}
