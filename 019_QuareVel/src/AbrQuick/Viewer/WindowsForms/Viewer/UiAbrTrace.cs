/*
 * Holds the display state of one ABR trace for a chart: raw samples, Jewett marker positions and
 * validity flags, the chart Series, norm-area series with visibility flags for waves 1, 3 and 5,
 * scaling and weight factors, labels and annotations. Only AbrTraceSeries raises PropertyChanged;
 * every other member is a plain property or field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.Annotations;

namespace QuareVel.AbrQuick.Viewer.WindowsForms.Viewer
{
    [DebuggerDisplay("Trace {TraceNumber} / Seq. {TestSequenceNumber} / {StimulusLevel} dB")]
    public class UiAbrTrace :
        INotifyPropertyChanged
    {
        private Series _abrTraceSeries;

        public int TraceNumber { get; set; }
        public int TestSequenceNumber { get; set; }
        public double? YPositionSaved { get; set; }
        public double? YPositionTemporary { get; set; }
        public double? YPositionAutomaticCalculation { get; set; }
        public int TraceHeight { get; set; }
        public bool IsVisible { get; set; }

        public int StimulusLevel { get; set; }
        public sbyte[] AbrTraceRawData { get; set; }
        public int[] JewettMarkerIndices { get; set; }

        public Series AbrTraceSeries
        {
            get { return _abrTraceSeries; }
            set
            {
                // Skips only when a current series exists and equals the new one; a null current
                // value always assigns and notifies, so the constructor's null assignment also
                // raises the event.
                if (_abrTraceSeries != null && _abrTraceSeries.Equals(value)) return;
                _abrTraceSeries = value;
                NotifyPropertyChanged("AbrTraceSeries");
            }
        }

        public int[] AbrTraceJewetts { get; set; }
        public JewettMarkerState[] AbrTraceJewettValidFlags { get; set; }
        public JewettMarkerMode MarkerMode { get; set; }

        /// <summary>
        /// Only wave numbers 1, 3 and 5 have flags; any other number returns false here and is
        /// ignored by SetNormAreaVisible.
        /// </summary>
        public bool IsNormAreaVisible(int abrWaveNumber)
        {
            switch (abrWaveNumber)
            {
                case 1:
                    return NormArea1Visible;
                case 3:
                    return NormArea3Visible;
                case 5:
                    return NormArea5Visible;
            }
            return false;
        }

        public void SetNormAreaVisible(int abrWaveNumber, bool isVisible)
        {
            switch (abrWaveNumber)
            {
                case 1:
                    NormArea1Visible = isVisible;
                    break;
                case 3:
                    NormArea3Visible = isVisible;
                    break;
                case 5:
                    NormArea5Visible = isVisible;
                    break;
            }
        }

        /// <summary>
        /// Created empty in the constructor, so it is never null unless a caller replaces it.
        /// </summary>
        public Dictionary<int, Series> NormAreaSeries { get; set; }

        public bool NormArea1Visible { get; set; }
        public bool NormArea3Visible { get; set; }
        public bool NormArea5Visible { get; set; }

        public CustomLabel CustomLabel { get; set; }
        public float UsedScalingFactor { get; set; }
        public float? WeightFactor { get; set; }
        public Guid TestId { get; set; }

        /// <summary>
        /// Defaults: both factors 1, no series, and all three norm areas hidden.
        /// </summary>
        public UiAbrTrace()
        {
            AbrTraceSeries = null;
            NormAreaSeries = new Dictionary<int, Series>();
            NormArea1Visible = false;
            NormArea3Visible = false;
            NormArea5Visible = false;
            UsedScalingFactor = 1f;
            WeightFactor = 1f;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the name when omitted; AbrTraceSeries passes its name
        /// explicitly.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]
                                                     String propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public int PlotStart { get; set; }

        public string TraceLabel { get; set; }
        /// <summary>
        /// Public fields written by UiAbrTraceHelper.ComputeEcgAmplitudes; setting them raises no
        /// PropertyChanged.
        /// </summary>
        public int? EcochgSpMarkerAmplitude;
        public int? EcochgApMarkerAmplitude;
        public TextAnnotation LabelAnnotation { get; set; }

        public int TraceStyle { get; set; }
    }
}
