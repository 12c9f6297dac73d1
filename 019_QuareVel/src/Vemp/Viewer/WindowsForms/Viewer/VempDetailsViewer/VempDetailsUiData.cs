/*
 * Holds the display state of one VEMP trace for a details viewer as bindable properties that
 * report changes through ObservableObject. Most setters return early on an unchanged value and
 * then raise a change notification under the property's name. Where a read-only text is derived
 * from a stored value (EarString, InterAural1Value, InterAural2Value, AsymmetryRatioValue), the
 * setter of that value also notifies the derived name so bound views re-read it. Most values
 * arrive as strings set from outside; only the ear label and the interaural and asymmetry texts
 * are built here.
 */
using System;
using System.Drawing;
using QuareVel.AudiologyTest;
using QuareVel.Infrastructure.Model;
using QuareVel.Properties;
namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer {
    public class VempDetailsUiData: ObservableObject {
        #region Fields

        private int? _traceNumber;
        private TestObject? _ear;
        private bool _isVisible;
        private UiVempTrace _source;
        private string _dbValue;
        private string _frequencyValue;
        private string _electrode1Impedance;
        private string _electrode2Impedance;
        private string _averages;
        private string _residualNoise;
        private string _criterion;
        private string _traceLabel;
        private int _traceStyle;
        private string _peak1Value;
        private int _peak1;
        private string _peak2Value;
        private int _peak2;
        private string _interAural1;
        private double? _interaural1;
        private string _interAural2;
        private double? _interaural2;
        private string _peakToPeakAmplitudeValue;
        private double? _peakToPeakAmplitude;
        private double? _asymmetryRatio;

        #endregion

        #region Properties

        public int? TraceNumber {
            get => _traceNumber;
            set {
                // Lifted int? equality treats two nulls as equal, so clearing an already empty
                // number raises nothing.
                if (value == _traceNumber) return;
                _traceNumber = value;
                // Notifications name properties with string literals, so renaming a property means
                // updating its literal too, or bindings stop seeing changes.
                OnPropertyChanged("TraceNumber");
            }
        }
        
        public TestObject? Ear {
            get => _ear;
            set {
                if (value == _ear) return;
                _ear = value;
                OnPropertyChanged("Ear");
                // EarString has no setter and is computed from _ear, so this is its only change
                // notification.
                OnPropertyChanged("EarString");
            }
        }

        /// <summary>
        /// Returns null when no ear is set; RightEar gives the Right resource text and every other
        /// value gives the Left text.
        /// </summary>
        public string EarString {
            get {
                if (!_ear.HasValue)
                    return null;

                // Any ear other than RightEar is shown with the Left label.
                return _ear == TestObject.RightEar ? PriroVel.VempViewer_Right : PriroVel.VempViewer_Left;
            }
        }

        public bool IsVisible {
            get => _isVisible;
            set {
                if (value == _isVisible) return;
                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }
        
        public UiVempTrace Source {
            get => _source;
            set {
                // The static object.Equals accepts null on either side and otherwise uses the
                // trace type's Equals, which is reference equality unless that type overrides it.
                if (Equals(value, _source)) return;
                _source = value;
                OnPropertyChanged("Source");
            }
        }

        public string DbValue {
            get => _dbValue;
            set {
                if (value == _dbValue) return;
                _dbValue = value;
                OnPropertyChanged("DbValue");
            }
        }

        public string FrequencyValue {
            get => _frequencyValue;
            set {
                if (value == _frequencyValue) return;
                _frequencyValue = value;
                OnPropertyChanged("FrequencyValue");
            }
        }

        public string Electrode1Impedance {
            get => _electrode1Impedance;
            set {
                if (value == _electrode1Impedance) return;
                _electrode1Impedance = value;
                OnPropertyChanged("Electrode1Impedance");
            }
        }

        public string Electrode2Impedance {
            get => _electrode2Impedance;
            set {
                if (value == _electrode2Impedance) return;
                _electrode2Impedance = value;
                OnPropertyChanged("Electrode2Impedance");
            }
        }

        public string Averages {
            get => _averages;
            set {
                if (value == _averages) return;
                _averages = value;
                OnPropertyChanged("Averages");
            }
        }

        public string ResidualNoise {
            get => _residualNoise;
            set {
                if (value == _residualNoise) return;
                _residualNoise = value;
                OnPropertyChanged("ResidualNoise");
            }
        }

        public string Criterion {
            get => _criterion;
            set {
                if (value == _criterion) return;
                _criterion = value;
                OnPropertyChanged("Criterion");
            }
        }
        
        public string TraceLabel {
            get => _traceLabel;
            set {
                if (value == _traceLabel) return;
                _traceLabel = value;
                OnPropertyChanged("TraceLabel");
            }
        }
        
        public int TraceStyle {
            get => _traceStyle;
            set {
                if (value == _traceStyle) return;
                _traceStyle = value;
                OnPropertyChanged("TraceStyle");
            }
        }

        /// <summary>
        /// A plain auto-property: assigning it raises no PropertyChanged, unlike its neighbours.
        /// </summary>
        public Bitmap TraceStyleImage { get; set; }

        public string Peak1Value {
            get => _peak1Value;
            set {
                if (value == _peak1Value) return;
                _peak1Value = value;
                OnPropertyChanged("Peak1Value");
            }
        }

        public int Peak1 {
            get => _peak1;
            set {
                // Both operands are int, so the difference is a whole number and the 0.001
                // tolerance only matches exact equality; going from 5 to 6 differs by 1 and
                // notifies.
                if (Math.Abs(value - _peak1) < 0.001) return;
                _peak1 = value;
                OnPropertyChanged("Peak1");
            }
        }

        public string Peak2Value {
            get => _peak2Value;
            set {
                if (value == _peak2Value) return;
                _peak2Value = value;
                OnPropertyChanged("Peak2Value");
            }
        }

        public int Peak2 {
            get => _peak2;
            set {
                if (Math.Abs(value - _peak2) < 0.001) return;
                _peak2 = value;
                OnPropertyChanged("Peak2");
            }
        }

        /// <summary>
        /// Formats with one decimal in the current culture and then appends the millisecond
        /// resource text, e.g. 12.34 gives "12.3" plus that unit; null gives an empty string rather
        /// than null.
        /// </summary>
        public string InterAural1Value => _interaural1.HasValue
            ? $@"{_interaural1:F1} {PathTestResources.Common_millisec}"
            : "";

        public double? InterAural1 {
            get => _interaural1;
            set {
                // There is no equality check here, so every assignment, even of the same value,
                // raises both notifications.
                _interaural1 = value;
                OnPropertyChanged("InterAural1");
                OnPropertyChanged("InterAural1Value");
            }
        }

        public string InterAural2Value => _interaural2.HasValue
            ? $@"{_interaural2:F1} {PathTestResources.Common_millisec}"
            : "";

        public double? InterAural2 {
            get => _interaural2;
            set {
                // Same as InterAural1: no early return, and the derived text is notified together
                // with the value.
                _interaural2 = value;
                OnPropertyChanged("InterAural2");
                OnPropertyChanged("InterAural2Value");
            }
        }

        public string PeakToPeakAmplitudeValue {
            get => _peakToPeakAmplitudeValue;
            set {
                if (value == _peakToPeakAmplitudeValue) return;
                _peakToPeakAmplitudeValue = value;
                OnPropertyChanged("PeakToPeakAmplitudeValue");
            }
        }

        public double? PeakToPeakAmplitude {
            get => _peakToPeakAmplitude;
            set {
                // Nullable<double>.Equals treats two nulls as equal and otherwise compares the
                // doubles exactly, so only a bit-for-bit different value or a change between null
                // and a number notifies.
                if (value.Equals(_peakToPeakAmplitude)) return;
                _peakToPeakAmplitude = value;
                OnPropertyChanged("PeakToPeakAmplitude");
            }
        }

        public double? AsymmetryRatio {
            get => _asymmetryRatio;
            set {
                if (value.Equals(_asymmetryRatio)) return;
                _asymmetryRatio = value;
                OnPropertyChanged("AsymmetryRatio");
                // AsymmetryRatioValue is derived from this field, so it is notified alongside it.
                OnPropertyChanged("AsymmetryRatioValue");
            }
        }

        /// <summary>
        /// The stored number is printed as-is with a percent sign and is not multiplied by 100:
        /// 12.34 shows as "12.3%" and 0.5 as "0.5%". Null gives an empty string.
        /// </summary>
        public string AsymmetryRatioValue => _asymmetryRatio.HasValue
            ? $@"{_asymmetryRatio:F1}" + @"%"
            : "";

        #endregion
    }
}
