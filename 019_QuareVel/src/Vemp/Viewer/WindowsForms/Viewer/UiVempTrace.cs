/*
 * Holds the display state of one VEMP trace for the chart viewer: the chart series, vertical
 * positions, stimulus settings, raw samples, peak markers and scaling factors. Only
 * VempTraceSeries raises PropertyChanged; the other properties change silently. The peak-to-peak
 * amplitude is computed anew on each read from the raw samples, the first two peak positions,
 * PlotStart and the scaling factors.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.Annotations;
using QuareVel.AudiologyTest;
using QuareVel.Vemp.Model;

namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer
{
    [DebuggerDisplay("Trace {TraceNumber} / Seq. {TestSequenceNumber} / {StimulusLevel} dB")]
    public class UiVempTrace : INotifyPropertyChanged
    {
        private Series _vempTraceSeries;
        public Series VempTraceSeries
        {
            get
            {
                return _vempTraceSeries;
            }

            set
            {                
                // Assigning the same series again sends no notification; assigning null while the
                // field is null still notifies, because the check needs a non-null current value.
                if (_vempTraceSeries != null && _vempTraceSeries.Equals(value))
                {
                    return;
                }

                _vempTraceSeries = value;

                NotifyPropertyChanged("VempTraceSeries");
            }
        }

        public string ChartNameToShow { get; set; }

        public int TraceNumber { get; set; }

        public TestObject Ear { get; set; }

        public int TestSequenceNumber { get; set; }

        public double? YPositionSaved { get; set; }

        public double? YPositionTemporary { get; set; }

        public double? YPositionAutomaticCalculation { get; set; }

        public int TraceHeight { get; set; }

        public bool IsVisible { get; set; }

        public int StimulusLevel { get; set; }

        public int StimulusFrequency { get; set; }

        public sbyte[] VempTraceRawData { get; set; }

        public int[] PeakMarkerIndices { get; set; }

        public int[] VempTracePeaks { get; set; }

        public PeakMarkerState[] VempTracePeakValidFlags { get; set; }

        /// <summary>
        /// Returns null when any peak marker is inactive, when data is missing, or when the
        /// positive peak falls outside the trace.
        /// </summary>
        public double? VempTracePeakToPeakAmplitude
        {
            get
            {
                return GetPeakToPeakAmplitude();
            }
        }

        public PeakMarkerMode MarkerMode { get; set; }

        public bool IsEmgActive
        {
            get
            {
                // A zoom factor under 100 counts as EMG active, which changes the amplitude
                // divisor from 1000 to MyogenicScaler.
                return ZoomFactor < 100;
            }
        }

        public int ZoomFactor { get; set; }

        public float MyogenicScaler { get; set; }

        public CustomLabel CustomLabel { get; set; }

        public float UsedScalingFactor { get; set; }

        public float? WeightFactor { get; set; }

        public Guid TestId { get; set; }
        
        public int PlotStart { get; set; }

        public string TraceLabel { get; set; }

        public TextAnnotation LabelAnnotation { get; set; } 

        public int TraceStyle { get; set; }
        
        public UiVempTrace()
        {
            // The scaling and weight factors start at 1, so the amplitude is unscaled until they
            // are set.
            VempTraceSeries = null;
            UsedScalingFactor = 1;
            WeightFactor = 1;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private double? GetPeakToPeakAmplitude()
        {
            if (VempTracePeakValidFlags == null
                || VempTracePeakValidFlags.Any(d => d == PeakMarkerState.Inactive))
            {
                return null;
            }

            var rawTraceData = VempTraceRawData;
            if (rawTraceData == null || VempTracePeaks == null)
            {
                return null;
            }

            // Peak positions are divided by 2.5 and shifted by PlotStart to become sample indices;
            // for example, peak 250 with PlotStart 40 gives index 60.
            var corrFactor = (int)((VempTracePeaks[0] / 2.5) - PlotStart);
            var posNegPeak = (int)((VempTracePeaks[1] / 2.5) - PlotStart);
            int pos, neg;
            var traceLength = rawTraceData.Length;
            // The index needs at least two samples before it and one after, because the window
            // below reaches from index-2 to index+1.
            if (corrFactor > 1 && corrFactor < traceLength - 1)
            {
                pos = -10000;
                // Only i = index-1 and i = index are visited, so the result is the larger of two
                // three-sample sums.
                for (var i = corrFactor - 1; i < corrFactor + 1; i++)
                {
                    var sum = rawTraceData[i - 1] + rawTraceData[i] + rawTraceData[i + 1];
                    if (sum > pos)
                    {
                        pos = sum;
                    }
                }
            }
            else
            {
                return null;
            }

            if (posNegPeak > 1 && posNegPeak < traceLength - 1)
            {
                neg = 10000;
                // This mirrors the positive search but keeps the smallest three-sample sum.
                for (var i = posNegPeak - 1; i < posNegPeak + 1; i++)
                {
                    var sum = rawTraceData[i - 1] + rawTraceData[i] + rawTraceData[i + 1];
                    if (sum < neg)
                    {
                        neg = sum;
                    }
                }
            }
            else if (posNegPeak == 1)
            {
                neg = 0;
            }
            else
            {
                neg = pos;
            }

            // Dividing by 3 turns the sums into averages before scaling and flooring. For example,
            // pos 30, neg -15, scaling 1 and no EMG gives floor(45 / 3) = 15, then 15 / 1000 =
            // 0.015.
            return Math.Floor((pos - neg) / 3d * UsedScalingFactor) / (IsEmgActive ? MyogenicScaler : 1000d);
        }
    }
}
