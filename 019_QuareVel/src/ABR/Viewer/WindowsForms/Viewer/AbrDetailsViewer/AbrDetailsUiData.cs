/*
 * Defines a bitmap lookup keyed by integer and a change-notifying holder for one trace's displayed
 * values. Those values are mostly strings, plus integer and nullable double numbers and the
 * UiAbrTrace they belong to. Each notifying setter stores the value and calls OnPropertyChanged
 * with the property's name only when the new value differs from the stored one, so assigning the
 * same value again raises no event. Three properties are auto-implemented and never notify. No
 * call order is required, and any property can be set at any time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.Infrastructure.Model;

namespace QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer
{
    /// <summary>
    /// Adds nothing to Dictionary&lt;int, Bitmap&gt;, so a missing key throws on the indexer as
    /// with any dictionary. The dictionary does not dispose the bitmaps it holds, so their lifetime
    /// stays with whoever fills it.
    /// </summary>
    public class StyleBitmapMap : Dictionary<int, Bitmap>
    {
    }

    /// <summary>
    /// Backing fields start at their type's default: strings and Source read null, ints read 0,
    /// nullable ratios read null. Because setters compare against these, first assigning a default
    /// (for example Jewett1 = 0) stores nothing new and raises no change.
    /// </summary>
    public class AbrDetailsUiData : ObservableObject
    {
        #region Class Members

        /// <summary>
        /// Nullable, so null means no number was assigned; == on int? treats two nulls as equal and
        /// null as different from any number.
        /// </summary>
        private int? _traceNumber;
        private bool _isVisible;
        private UiAbrTrace _source;
        private string _dbValue;
        private string _maskValue;
        private string _electrode1Impedance;
        private string _electrode2Impedance;
        private string _averages;
        private string _residualNoise;
        private string _criterion;
        private string _traceLabel;
        private int _traceStyle;
        private string _jewett1Value;
        private int _jewett1;
        private string _jewett3Value;
        private int _jewett3;
        private string _jewett5Value;
        private int _jewett5;
        private string _jewettSn10Value;
        private int _jewettSn10;
        private string _interAural1;
        private string _interAural3;
        private string _interAural5;
        private string _jewett3ToJewett1Value;
        private double? _jewett3ToJewett1;
        private string _jewett5ToJewett1Value;
        private double? _jewett5ToJewett1;
        private string _jewett5ToJewett3Value;
        private double? _jewett5ToJewett3;
        /// <summary>
        /// Only the Jewett5-to-Jewett3 interaural string has a backing field. The other two
        /// interaural ratio strings are auto-properties without one.
        /// </summary>
        private string _interAuralJewett5ToJewet3Value;
        #endregion

        #region Properties

        public int? TraceNumber
        {
            get { return _traceNumber; }
            set
            {
                if (value == _traceNumber)
                {
                    return;
                }

                _traceNumber = value;
                // The event name is a string literal and must match the property name exactly. If
                // the property is renamed without changing this string, listeners never receive an
                // event under the new name.
                OnPropertyChanged("TraceNumber");
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (value == _isVisible)
                {
                    return;
                }

                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public UiAbrTrace Source
        {
            get { return _source; }
            set
            {
                // Uses static object.Equals, so two nulls count as equal, a null on only one side
                // counts as different, and otherwise UiAbrTrace's own Equals decides. A different
                // instance that compares equal is neither stored nor announced, and the old
                // instance is kept.
                if (Equals(value, _source))
                {
                    return;
                }

                _source = value;
                OnPropertyChanged("Source");
            }
        }

        /// <summary>
        /// String properties keep the text exactly as given. Nothing here parses, trims or
        /// validates it, so any formatting is up to the caller.
        /// </summary>
        public string DbValue
        {
            get { return _dbValue; }
            set
            {
                // String == compares content ordinally, so an equal string from another instance
                // raises nothing. null and the empty string count as different values.
                if (value == _dbValue)
                {
                    return;
                }

                _dbValue = value;
                OnPropertyChanged("DbValue");
            }
        }

        public string MaskValue
        {
            get { return _maskValue; }
            set
            {
                if (value == _maskValue)
                {
                    return;
                }

                _maskValue = value;
                OnPropertyChanged("MaskValue");
            }
        }

        public string Electrode1Impedance
        {
            get { return _electrode1Impedance; }
            set
            {
                if (value == _electrode1Impedance)
                {
                    return;
                }

                _electrode1Impedance = value;
                OnPropertyChanged("Electrode1Impedance");
            }
        }

        public string Electrode2Impedance
        {
            get { return _electrode2Impedance; }
            set
            {
                if (value == _electrode2Impedance)
                {
                    return;
                }

                _electrode2Impedance = value;
                OnPropertyChanged("Electrode2Impedance");
            }
        }

        public string Averages
        {
            get { return _averages; }
            set
            {
                if (value == _averages)
                {
                    return;
                }

                _averages = value;
                OnPropertyChanged("Averages");
            }
        }

        public string ResidualNoise
        {
            get { return _residualNoise; }
            set
            {
                if (value == _residualNoise)
                {
                    return;
                }

                _residualNoise = value;
                OnPropertyChanged("ResidualNoise");
            }
        }

        public string Criterion
        {
            get { return _criterion; }
            set
            {
                if (value == _criterion)
                {
                    return;
                }

                _criterion = value;
                OnPropertyChanged("Criterion");
            }
        }

        public string TraceLabel
        {
            get { return _traceLabel; }
            set
            {
                if (value == _traceLabel)
                {
                    return;
                }

                _traceLabel = value;
                OnPropertyChanged("TraceLabel");
            }
        }

        /// <summary>
        /// Changing this integer does not touch TraceStyleImage, so the style number and its image
        /// can disagree until a caller sets both.
        /// </summary>
        public int TraceStyle
        {
            get { return _traceStyle; }
            set
            {
                if (value == _traceStyle)
                {
                    return;
                }

                _traceStyle = value;
                OnPropertyChanged("TraceStyle");
            }
        }

        /// <summary>
        /// Auto-property: replacing the image raises no PropertyChanged, so a listener that relies
        /// on change events is not told.
        /// </summary>
        public Bitmap TraceStyleImage
        {
            get;
            set;
        }

        public string Jewett1Value
        {
            get { return _jewett1Value; }
            set
            {
                if (value == _jewett1Value)
                {
                    return;
                }

                _jewett1Value = value;
                OnPropertyChanged("Jewett1Value");
            }
        }

        public int Jewett1
        {
            get { return _jewett1; }
            set
            {
                // With int operands the 0.001 tolerance only passes when the difference is zero,
                // because Math.Abs returns a whole number. For example, 5 against 5 returns early,
                // while 5 against 6 (difference 1) stores the value and notifies.
                if (Math.Abs(value - _jewett1) < 0.001)
                {
                    return;
                }

                _jewett1 = value;
                OnPropertyChanged("Jewett1");
            }
        }

        public string Jewett3Value
        {
            get { return _jewett3Value; }
            set
            {
                if (value == _jewett3Value)
                {
                    return;
                }

                _jewett3Value = value;
                OnPropertyChanged("Jewett3Value");
            }
        }

        public int Jewett3
        {
            get { return _jewett3; }
            set
            {
                if (Math.Abs(value - _jewett3) < 0.001)
                {
                    return;
                }

                _jewett3 = value;
                OnPropertyChanged("Jewett3");
            }
        }

        public string Jewett5Value
        {
            get { return _jewett5Value; }
            set
            {
                if (value == _jewett5Value)
                {
                    return;
                }

                _jewett5Value = value;
                OnPropertyChanged("Jewett5Value");
            }
        }

        public int Jewett5
        {
            get { return _jewett5; }
            set
            {
                if (Math.Abs(value - _jewett5) < 0.001)
                {
                    return;
                }

                _jewett5 = value;
                OnPropertyChanged("Jewett5");
            }
        }

        public string JewettSn10Value
        {
            get { return _jewettSn10Value; }
            set
            {
                if (value == _jewettSn10Value)
                {
                    return;
                }

                _jewettSn10Value = value;
                OnPropertyChanged("JewettSn10Value");
            }
        }

        public int JewettSn10
        {
            get { return _jewettSn10; }
            set
            {
                if (Math.Abs(value - _jewettSn10) < 0.001)
                {
                    return;
                }

                _jewettSn10 = value;
                OnPropertyChanged("JewettSn10");
            }
        }

        public string InterAural1
        {
            get { return _interAural1; }
            set
            {
                if (value == _interAural1)
                {
                    return;
                }

                _interAural1 = value;
                OnPropertyChanged("InterAural1");
            }
        }

        public string InterAural3
        {
            get { return _interAural3; }
            set
            {
                if (value == _interAural3)
                {
                    return;
                }

                _interAural3 = value;
                OnPropertyChanged("InterAural3");
            }
        }

        public string InterAural5
        {
            get { return _interAural5; }
            set
            {
                if (value == _interAural5)
                {
                    return;
                }

                _interAural5 = value;
                OnPropertyChanged("InterAural5");
            }
        }

        public string Jewett3ToJewett1Value
        {
            get { return _jewett3ToJewett1Value; }
            set
            {
                if (value == _jewett3ToJewett1Value)
                {
                    return;
                }

                _jewett3ToJewett1Value = value;
                OnPropertyChanged("Jewett3ToJewett1Value");
            }
        }

        /// <summary>
        /// Each ratio comes as a nullable double alongside a separate string property. The two are
        /// set independently, and nothing here keeps them consistent.
        /// </summary>
        public double? Jewett3ToJewett1
        {
            get { return _jewett3ToJewett1; }
            set
            {
                // Nullable<double>.Equals treats null against null as equal and null against a
                // number as different. Numbers compare exactly with no tolerance, so 1.2 replaced
                // by 1.2000001 notifies, while NaN assigned over NaN does not, because
                // double.Equals counts two NaNs as equal.
                if (value.Equals(_jewett3ToJewett1))
                {
                    return;
                }

                _jewett3ToJewett1 = value;
                OnPropertyChanged("Jewett3ToJewett1");
            }
        }

        /// <summary>
        /// Auto-property with no notification, unlike the ratio properties around it. Bindings must
        /// use the name spelled exactly as it stands.
        /// </summary>
        public string InterAuralJewett3ToJewet1Value
        {
            get;
            set;
        }

        public string Jewett5ToJewett1Value
        {
            get { return _jewett5ToJewett1Value; }
            set
            {
                if (value == _jewett5ToJewett1Value)
                {
                    return;
                }

                _jewett5ToJewett1Value = value;
                OnPropertyChanged("Jewett5ToJewett1Value");
            }
        }

        public double? Jewett5ToJewett1
        {
            get { return _jewett5ToJewett1; }
            set
            {
                if (value.Equals(_jewett5ToJewett1))
                {
                    return;
                }

                _jewett5ToJewett1 = value;
                OnPropertyChanged("Jewett5ToJewett1");
            }
        }

        public string InterAuralJewett5ToJewett1Value
        {
            get;
            set;
        }

        public string Jewett5ToJewett3Value
        {
            get { return _jewett5ToJewett3Value; }
            set
            {
                if (value == _jewett5ToJewett3Value)
                {
                    return;
                }

                _jewett5ToJewett3Value = value;
                OnPropertyChanged("Jewett5ToJewett3Value");
            }
        }

        public double? Jewett5ToJewett3
        {
            get { return _jewett5ToJewett3; }
            set
            {
                if (value.Equals(_jewett5ToJewett3))
                {
                    return;
                }

                _jewett5ToJewett3 = value;
                OnPropertyChanged("Jewett5ToJewett3");
            }
        }

        /// <summary>
        /// The event literal keeps the same Jewet spelling as the property name, so the two match.
        /// </summary>
        public string InterAuralJewett5ToJewet3Value
        {
            get { return _interAuralJewett5ToJewet3Value; }
            set
            {
                if (value == _interAuralJewett5ToJewet3Value)
                {
                    return;
                }

                _interAuralJewett5ToJewet3Value = value;
                OnPropertyChanged("InterAuralJewett5ToJewet3Value");
            }
        }
        #endregion
    }
}
