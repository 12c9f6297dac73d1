/*
 * Static helpers for VEMP peak markers. They convert between stored peak values, chart x values
 * and trace sample indices, pick or build a test's peak marker, keep its peaks inside each trace,
 * and compute baseline-corrected amplitudes and their label text. FixPeaks drives the correction
 * path: TransferToArrays copies the marker's per-peak lists into jagged arrays indexed
 * [peak][trace] and snapshots them, out-of-range values are reset and flagged Invalid, a per-trace
 * upper bound is derived from each trace's length, ShiftPeaks clamps to it, and TransferFromArrays
 * writes back only the rows that changed. CreateDefaultPeakMarker fills fixed defaults and then
 * runs FixPeaks, so a new marker already fits its traces. A peak value times 0.4 gives an x value,
 * and an x value minus the plot start gives a sample index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.Vemp.Model;

namespace QuareVel.Vemp
{
    public class VempTestHelper
    {
        #region Constants (private)
        /// <summary>
        /// Serves two roles: it is the half-width of the averaging window in ComputeEcgAmplitudes
        /// (2 samples each side, so up to 5 samples), and it is the peak count that
        /// DefaultNumberOfPeaksPerTrace returns.
        /// </summary>
        private const int EcgAmpSmooth = 2;
        /// <summary>
        /// Upper bound for a stored peak value in FixPeaks; anything above it, like anything below
        /// zero, is reset and flagged Invalid.
        /// </summary>
        private const int SpApInvalid = 32767;
        #endregion

        #region Constants (indices)
        /// <summary>
        /// Rows of the marker value and flag arrays read by ComputeEcgAmplitudes: row 0 holds the
        /// baseline, and rows 2 and 3 hold the SP and AP markers.
        /// </summary>
        private const int IndexBl = 0;
        private const int IndexSp = 2;
        private const int IndexAp = 3;
        #endregion

        #region Static Members
        //============================================================================================================
        // PUBLIC
        //============================================================================================================
        public static bool FixPeaks(VempTestInformation testInformation)
        {
            // Uses the marker with the newest CreationDate; when there is none, the overload below
            // gets null and returns false without changes.
            return FixPeaks(testInformation, GetLatestVempPeakMarker(testInformation));
        }

        /// <summary>
        /// Returns true only when at least one value or flag row was written back to peaks; it
        /// returns false for null input, or when every row matches its snapshot and no stored list
        /// was shorter than the trace count.
        /// </summary>
        public static bool FixPeaks(VempTestInformation testInformation, VempPeakMarker peaks)
        {
            if (testInformation == null || peaks == null)
            {
                return false;
            }

            int numberOfTraces = testInformation.NumberOfTraces ?? 0;
            int numberOfPeaksPerTrace = DefaultNumberOfPeaksPerTrace(testInformation);

            int plotStart = testInformation.PlotStart ?? 0;
            // ConvertXValueToPeakMs(0) is 0, so any negative peak value counts as out of range.
            int minimalAllowedPeakValue = ConvertXValueToPeakMs(0);

            int[][] oldPeakValues;
            bool[] missingValues;
            int[][] oldPeakValidities;
            int[][] peakValues;
            bool[] missingValidities;
            int[][] peakValidities;

            // peakValues gets two extra rows, row 0 for the baseline and row numberOfPeaksPerTrace
            // + 1 for the per-trace maximum; the old* arrays hold copies taken before any change.
            TransferToArrays(
                numberOfTraces,
                numberOfPeaksPerTrace,
                peaks,
                out peakValues,
                out missingValues,
                out oldPeakValues,
                out peakValidities,
                out missingValidities,
                out oldPeakValidities
            );

            for (int i = 0; i < numberOfTraces; i++)
            {
                // Peak rows start at 1 because row 0 is reserved for the baseline.
                for (int j = 1; j <= numberOfPeaksPerTrace; j++)
                {
                    int peakValue = peakValues[j][i];
                    // Out-of-range values are set to 0 and flagged Invalid; for example, -3 and
                    // 40000 both become 0.
                    if (peakValue < minimalAllowedPeakValue || peakValue > SpApInvalid)
                    {
                        FixValue(i, j, minimalAllowedPeakValue, peakValues, peakValidities);
                    }
                }
            }

            // The baseline row and the maximum row are used only inside this call;
            // TransferFromArrays never writes them back.
            peakValues[IndexBl] = CreateDefaultValueList(numberOfTraces, minimalAllowedPeakValue);
            var maximalAllowedPeakValues = new int[numberOfTraces];

            for (int i = 0; i < numberOfTraces; i++)
            {
                // Trace numbers are 1-based. GetTrace returns null beyond 15, which yields a
                // maximum computed from sample index 0.
                sbyte[] trace = GetTrace(testInformation, i + 1);
                maximalAllowedPeakValues[i] = GetMaximalAllowedPeakMs(trace, plotStart);
            }
            peakValues[numberOfPeaksPerTrace + 1] = maximalAllowedPeakValues;

            int minimalPeakDistance = 5;
            // Must run after the maximum row is filled, because ShiftPeaks reads row
            // numberOfPeaksPerTrace + 1 as the limit for each trace.
            ShiftPeaks(numberOfTraces, numberOfPeaksPerTrace, peakValues, peakValidities, minimalPeakDistance);

            return TransferFromArrays(
                peaks,
                numberOfPeaksPerTrace,
                peakValues,
                missingValues,
                oldPeakValues,
                peakValidities,
                missingValidities,
                oldPeakValidities
            );
        }

        /// <summary>
        /// Multiplies by 0.4 and rounds with Convert.ToInt32, which rounds halves to even; for
        /// example, 150 gives 60. The product peakValue * 2 is taken in int before the division.
        /// </summary>
        public static int ConvertPeakMsToXValue(int peakValue)
        {
            return Convert.ToInt32(peakValue * 2 / 5.0);
        }

        /// <summary>
        /// Example: peak 150 with plot start 10 gives 60 - 10 = 50. A null start counts as 0.
        /// </summary>
        public static int ConvertPeakMsToSeriesIndex(int peakValue, int? pStart)
        {
            int plotStart = pStart ?? 0;
            return Convert.ToInt32(peakValue * 0.4) - plotStart;
        }

        /// <summary>
        /// Inverse of ConvertPeakMsToSeriesIndex up to rounding: index 50 with start 10 is x value
        /// 60, which gives 150.
        /// </summary>
        public static int ConvertSeriesIndexToPeakMs(int index, int? pStart)
        {
            return ConvertXValueToPeakMs(ConvertSeriesIndexToXValue(index, pStart));
        }

        /// <summary>
        /// Snaps an x value to the nearest one that a whole peak value maps to. For example, 60.3
        /// gives 151 (150.75 rounded), which maps back to 60 (60.4 rounded).
        /// </summary>
        public static double ConvertXValueToXValueWithPeak(double xValue)
        {
            return ConvertPeakMsToXValue(ConvertXValueToPeakMs(xValue));
        }

        /// <summary>
        /// Divides by 0.4 and rounds to the nearest int, with halves going to even; 0 gives 0 and
        /// 60 gives 150.
        /// </summary>
        public static int ConvertXValueToPeakMs(double xValue)
        {
            return Convert.ToInt32(xValue / 0.4);
        }

        /// <summary>
        /// Returns null for a null test, a null collection or an empty one.
        /// </summary>
        public static VempPeakMarker GetLatestVempPeakMarker(VempTestInformation testInformation)
        {
            if (testInformation == null)
            {
                return null;
            }

            ObservableCollection<VempPeakMarker> peakMarkers = testInformation.VempPeakMarkers;

            if (peakMarkers == null)
            {
                return null;
            }

            // OrderByDescending is stable, so among markers sharing the newest CreationDate the
            // first in collection order wins.
            return peakMarkers.OrderByDescending(t => t.CreationDate).FirstOrDefault();
        }

        public static VempPeakMarker CreateDefaultPeakMarker(VempTestInformation testInformation)
        {
            Contract.Requires<ArgumentNullException>(testInformation != null);

            // default peak values in ms
            int[] valuesInMs = testInformation.TestProtocol != null && testInformation.TestProtocol != 0
                ? new[] { 15, 10 }
                : new[] { 13, 23 };
            // Both Id and ReferenceId take the test's Id. CreationDate takes the test time stamp,
            // which GetLatestVempPeakMarker later sorts on.
            Guid id = testInformation.Id;
            DateTime now = DateTime.Now;
            var vempPeakMarker = new VempPeakMarker
            {
                Id = id,
                ReferenceId = id,
                Created = now,
                Modified = now,
                CreationDate = testInformation.TestTimeStamp
            };

            // A negative or missing trace count becomes 0, which gives empty lists.
            int numberOfTraces = Math.Max(0, testInformation.NumberOfTraces ?? 0);
            int numberOfPeaksPerTrace = DefaultNumberOfPeaksPerTrace(testInformation);

            // Peak numbers start at 1 while valuesInMs is indexed from 0, so this relies on at
            // most two peaks per trace. Defaults are scaled by 10, so 15 is stored as 150.
            for (int i = 1; i <= numberOfPeaksPerTrace; i++)
            {
                var values = CreateDefaultValueList(numberOfTraces, valuesInMs[i - 1] * 10);
                // Every default starts flagged Invalid.
                var validities = CreateDefaultValidFlags(numberOfTraces);
                vempPeakMarker.SetPeakValueList(i, values);
                vempPeakMarker.SetPeakValidFlags(i, validities);
            }

            // Clamps the defaults to each trace's length before the marker is returned; a peak
            // past the end of a short trace lands on its last sample and stays Invalid.
            FixPeaks(testInformation, vempPeakMarker);

            return vempPeakMarker;
        }

        public static PeakMarkerMode GetMarkerMode(VempTestInformation testInformation)
        {
            return testInformation != null ? PeakMarkerMode.Vemp : PeakMarkerMode.NoMarkers;
        }

        /// <summary>
        /// Both branches return 2; a type code other than the VEMP record only adds a logged
        /// warning.
        /// </summary>
        public static int DefaultNumberOfPeaksPerTrace(VempTestInformation testInformation)
        {
            switch (testInformation.TestTypeCode)
            {
                case (int)RecordIdentifiers.VempRecord:
                    return EcgAmpSmooth;
                default:
                    Logger.Warning(
                        "Unknown VEMP test type {0} for test ID {1}",
                        testInformation.TestTypeCode,
                        testInformation.Id
                    );
                    return EcgAmpSmooth;
            }
        }

        /// <summary>
        /// Since the peak count is always 2, this is true for any non-null test.
        /// </summary>
        public static bool IsPeakMovementAllowed(VempTestInformation testInformation)
        {
            return (testInformation != null && DefaultNumberOfPeaksPerTrace(testInformation) > 0);
        }

        /// <summary>
        /// Maps a 1-based trace number to one of fifteen fixed properties; any other number returns
        /// null.
        /// </summary>
        public static sbyte[] GetTrace(VempTestInformation testDetail, int traceNumber)
        {
            switch (traceNumber)
            {
                case 1:
                    return testDetail.VempTrace1;
                case 2:
                    return testDetail.VempTrace2;
                case 3:
                    return testDetail.VempTrace3;
                case 4:
                    return testDetail.VempTrace4;
                case 5:
                    return testDetail.VempTrace5;
                case 6:
                    return testDetail.VempTrace6;
                case 7:
                    return testDetail.VempTrace7;
                case 8:
                    return testDetail.VempTrace8;
                case 9:
                    return testDetail.VempTrace9;
                case 10:
                    return testDetail.VempTrace10;
                case 11:
                    return testDetail.VempTrace11;
                case 12:
                    return testDetail.VempTrace12;
                case 13:
                    return testDetail.VempTrace13;
                case 14:
                    return testDetail.VempTrace14;
                case 15:
                    return testDetail.VempTrace15;
                default:
                    return null;
            }
        }

        #endregion

        #region Static Members

        //============================================================================================================
        // PRIVATE
        //============================================================================================================
        public static void ComputeEcgAmplitudes(
            sbyte[] vempTrace1,
            float scalingFactor1,
            sbyte[] vempTrace2,
            float scalingFactor2,
            int[] markerValues,
            byte[] markerFlags,
            int? plotStart,
            out int? spAmplitude,
            out int? apAmplitude)
        {

            // An amplitude stays null when its marker is flagged Invalid. The baseline mean stays
            // 0 when the baseline marker is Invalid, so SP and AP are then measured against zero.
            float ecgBL = 0.0f;
            float ecgSp = 0.0f;
            float ecgAp = 0.0f;
            spAmplitude = null;
            apAmplitude = null;

            // The length comes from the first trace, so the second trace must be at least as long.
            int traceLength = vempTrace1.Length;
            float[] vempData = new float[traceLength];

            int i = 0;
            for (; i < traceLength; i++)
            {
                ecgSp = vempTrace1[i] * scalingFactor1;
                ecgAp = vempTrace2[i] * scalingFactor2;
                // Each sample is the mean of the two scaled traces.
                vempData[i] = (ecgSp + ecgAp) / 2;
            }

            int pos;
            int count;

            if (markerFlags[IndexBl] != (byte)VempMarkerFlags.Invalid)
            {
                // Marker values map to samples by integer arithmetic: 150 * 4 / 10 = 60, and
                // subtracting a plot start of 10 gives 50. With a null plot start the lifted
                // subtraction is null, so pos becomes 0.
                pos = (markerValues[IndexBl] * 4 / 10 - plotStart) ?? 0;

                count = 0;

                // Averages the window pos-2..pos+2 clipped to the trace. For example, pos 50
                // covers samples 48..52 (5 samples), and pos 0 covers 0..2 (3 samples).
                i = Math.Max(pos - EcgAmpSmooth, 0);
                for (; i <= Math.Min(pos + EcgAmpSmooth, traceLength - 1); i++)
                {
                    ecgBL += vempData[i];
                    count++;
                }

                ecgBL /= count;
            }

            // ecgSp is reset because the loop above left the last scaled sample in it.
            ecgSp = 0.0f;
            if (markerFlags[IndexSp] != (byte)VempMarkerFlags.Invalid)
            {
                pos = (markerValues[IndexSp] * 4 / 10 - plotStart) ?? 0;

                count = 0;

                i = Math.Max(pos - EcgAmpSmooth, 0);
                for (; i <= Math.Min(pos + EcgAmpSmooth, traceLength - 1); i++)
                {
                    ecgSp += vempData[i];
                    count++;
                }

                ecgSp /= count;

                // The amplitude is the windowed mean minus the baseline mean, truncated toward
                // zero by the int cast.
                spAmplitude = (int)(ecgSp - ecgBL);
            }

            // ecgSp is reused as the accumulator for the AP window, so it must be cleared after
            // the SP result is taken.
            ecgSp = 0.0f;
            if (markerFlags[IndexAp] != (byte)VempMarkerFlags.Invalid)
            {
                pos = (markerValues[IndexAp] * 4 / 10 - plotStart) ?? 0;

                count = 0;

                i = Math.Max(pos - EcgAmpSmooth, 0);
                for (; i <= Math.Min(pos + EcgAmpSmooth, traceLength - 1); i++)
                {
                    ecgSp += vempData[i];
                    count++;
                }

                ecgSp /= count;

                apAmplitude = (int)(ecgSp - ecgBL);
            }
        }

        /// <summary>
        /// Gives empty text for a missing amplitude, otherwise text such as AP 120nV.
        /// </summary>
        public static string ApMarkerText(int? apAmplitude)
        {
            if (!apAmplitude.HasValue)
            {
                return string.Empty;
            }

            return string.Format("AP {0}nV", apAmplitude.Value);
        }

        public static string SpMarkerText(int? spAmplitude)
        {
            if (!spAmplitude.HasValue)
            {
                return string.Empty;
            }

            return string.Format("SP {0}nV", spAmplitude.Value);
        }

        /// <summary>
        /// Returns empty when either amplitude is missing or zero, which also keeps the divisor
        /// nonzero; SP 300 and AP 200 give SP/AP 1.50.
        /// </summary>
        public static string SpApMarkerText(int? spAmplitude, int? apAmplitude)
        {
            if (!spAmplitude.HasValue || spAmplitude.Value == 0 || !apAmplitude.HasValue || apAmplitude.Value == 0)
            {
                return string.Empty;
            }

            return string.Format("SP/AP {0:0.00}", spAmplitude / (double)apAmplitude.Value);
        }

        /// <summary>
        /// Adds the plot start back; for example, index 50 with start 10 gives x value 60.
        /// </summary>
        public static double ConvertSeriesIndexToXValue(int index, int? pStart)
        {
            int plotStart = pStart ?? 0;
            return index + plotStart;
        }

        /// <summary>
        /// Clamps value into [min, max], then probes outward one step at a time, checking the
        /// higher candidate before the lower one at each step. With range 0..20 and 12 and 13
        /// occupied, 12 fails both ways, then 13 fails and 11 is free, so 11 is returned. Returns
        /// false, with insertValue left at value, when the range is empty or fully occupied.
        /// </summary>
        private static bool FindEmptyPeakLocation(int value, HashSet<int> occupied, int minimalAllowedPeakValue, int maximalAllowedPeakValue, out int insertValue)
        {
            insertValue = value;

            if (minimalAllowedPeakValue > maximalAllowedPeakValue)
            {
                return false;
            }

            int up = (Math.Max(minimalAllowedPeakValue, Math.Min(maximalAllowedPeakValue, value)));
            int down = up;

            // Each direction stops on its own once it passes its bound, and the loop ends when
            // both have stopped.
            bool upRemaining = true;
            bool downRemaining = true;

            do
            {
                if (upRemaining)
                {
                    if (up <= maximalAllowedPeakValue)
                    {
                        if (!occupied.Contains(up))
                        {
                            insertValue = up;
                            return true;
                        }
                        up++;
                    }
                    else
                    {
                        upRemaining = false;
                    }
                }

                if (downRemaining)
                {
                    if (down >= minimalAllowedPeakValue)
                    {
                        if (!occupied.Contains(down))
                        {
                            insertValue = down;
                            return true;
                        }
                        down--;
                    }
                    else
                    {
                        downRemaining = false;
                    }
                }
            } while (upRemaining || downRemaining);

            return false;
        }

        /// <summary>
        /// Linear interpolation inserts three samples between each neighbouring pair, so n samples
        /// become (n - 1) * 4 + 1; for example, [0, 8] becomes [0, 2, 4, 6, 8]. A single sample
        /// stays as it is, and null is returned unchanged.
        /// </summary>
        public static sbyte[] UpConvertTrace4to16(sbyte[] original)
        {
            if (original == null)
            {
                return original;
            }

            const int UpConvertFactor = 4;
            var upConverted = new sbyte[(original.Length - 1) * UpConvertFactor + 1];
            int index = 0;

            // The last sample has no successor, so the loop stops one short and that sample is
            // copied after the loop.
            for (int i = 0; i < original.Length - 1; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (j == 0)
                    {
                        upConverted[index] = original[i];
                    }
                    else
                    {
                        // Fractions are truncated toward zero by the int cast; going down, [8, 0]
                        // gives 8 - 2 = 6 for the first inserted sample.
                        var interpolatedSample = original[i] + (int)((original[i + 1] - (float)original[i]) / UpConvertFactor * j);
                        upConverted[index] = (sbyte)interpolatedSample;
                    }

                    index++;
                }
            }

            upConverted[upConverted.Length - 1] = original[original.Length - 1];

            return upConverted;
        }

        /// <summary>
        /// Rows are indexed by peak number from 1. Row 0 stays null in every array here, and
        /// peakValues' baseline and maximum rows are filled later by FixPeaks.
        /// </summary>
        private static void TransferToArrays(int numberOfTraces, int numberOfPeaksPerTrace, VempPeakMarker peaks, out int[][] peakValues, out bool[] missingValues, out int[][] oldPeakValues, out int[][] peakValidities, out bool[] missingValidities, out int[][] oldPeakValidities)
        {
            Contract.Requires<ArgumentNullException>(peaks != null, "peaks != null");

            // Clamped only locally, so that array sizes are never negative.
            numberOfTraces = Math.Max(0, numberOfTraces);

            // + 2 for BL and trace-related maximum peak values
            peakValues = new int[numberOfPeaksPerTrace + 2][];
            oldPeakValues = new int[numberOfPeaksPerTrace + 1][];
            peakValidities = new int[numberOfPeaksPerTrace + 1][];
            oldPeakValidities = new int[numberOfPeaksPerTrace + 1][];
            missingValues = new bool[numberOfPeaksPerTrace + 1];
            missingValidities = new bool[numberOfPeaksPerTrace + 1];

            for (int i = 1; i <= numberOfPeaksPerTrace; i++)
            {
                peakValues[i] = new int[numberOfTraces];
                // Entries the marker does not supply keep these defaults: Invalid for flags and 0
                // for values.
                peakValidities[i] = CreateDefaultValidFlags(numberOfTraces);
                oldPeakValues[i] = new int[numberOfTraces];
                oldPeakValidities[i] = new int[numberOfTraces];
            }

            for (int i = 1; i <= numberOfPeaksPerTrace; i++)
            {
                int[] values = peaks.GetPeakValueList(i);
                // A list shorter than the trace count is copied as far as it goes and marked
                // missing, which forces a write-back; a longer list is cut to the trace count.
                bool b = values.Length < numberOfTraces;
                missingValues[i] = b;
                Array.Copy(values, peakValues[i], b ? values.Length : numberOfTraces);

                int[] validities = peaks.GetPeakValidFlagList(i);
                b = validities.Length < numberOfTraces;
                missingValidities[i] = b;
                Array.Copy(validities, peakValidities[i], b ? validities.Length : numberOfTraces);

                //Keep original values to know later on what has changed
                Array.Copy(peakValues[i], oldPeakValues[i], numberOfTraces);
                Array.Copy(peakValidities[i], oldPeakValidities[i], numberOfTraces);
            }
        }

        /// <summary>
        /// Value and flag rows are written back separately, so an unchanged value row is not
        /// rewritten when only its flags changed.
        /// </summary>
        private static bool TransferFromArrays(VempPeakMarker peaks, int numberOfPeaksPerTrace, int[][] newPeakValues, bool[] missingValues, int[][] oldPeakValues, int[][] newPeakValidities, bool[] missingValidities, int[][] oldPeakValidities)
        {
            Contract.Requires<ArgumentNullException>(peaks != null, "peaks != null");

            bool modified = false;

            for (int i = 1; i <= numberOfPeaksPerTrace; i++)
            {
                //Set value lists only if modified or not set at all
                bool writeValues = missingValues[i] || newPeakValues[i].StructuralEquals(oldPeakValues[i]) == false; // true if movements occurred to peaks or test is old
                bool writeValidities = missingValidities[i] || newPeakValidities[i].StructuralEquals(oldPeakValidities[i]) == false; // true if movements occurred to peaks or test is old

                if (writeValues)
                {
                    peaks.SetPeakValueList(i, newPeakValues[i]);
                    modified = true;
                }

                if (writeValidities)
                {
                    peaks.SetPeakValidFlags(i, newPeakValidities[i]);
                    modified = true;
                }
            }

            return modified;
        }

        /// <summary>
        /// Converts the trace's last sample index, or 0 for a null or empty trace, into the largest
        /// peak value that maps back no further than that sample.
        /// </summary>
        private static int GetMaximalAllowedPeakMs(sbyte[] trace, int plotStart)
        {
            return ConvertSeriesIndexToPeakMsSafely(
                trace == null ? 0 : Math.Max(trace.Length - 1, 0),
                plotStart
            );
        }

        /// <summary>
        /// Rounding in the two conversions can make a peak value map back to a later index, so the
        /// value is stepped down one at a time until its index lies in 0..index. Once an index
        /// falls below zero, the search stops and returns 0.
        /// </summary>
        private static int ConvertSeriesIndexToPeakMsSafely(int index, int? pStart)
        {
            int peakValue = ConvertSeriesIndexToPeakMs(index, pStart);

            while (true)
            {
                int convertedIndex = ConvertPeakMsToSeriesIndex(peakValue, pStart);
                if (convertedIndex >= 0 && convertedIndex <= index)
                {
                    return peakValue;
                }
                peakValue--;

                if (convertedIndex < 0)
                {
                    break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Every corrected peak gets its new value and is flagged Invalid.
        /// </summary>
        private static void FixValue(int trace, int peak, int value, int[][] peakValues, int[][] peakValidities)
        {
            peakValues[peak][trace] = value;
            peakValidities[peak][trace] = (int)VempMarkerFlags.Invalid;
        }

        /// <summary>
        /// Each peak above the trace's maximum row value is set to that maximum and flagged
        /// Invalid; peaks at or below it are left alone.
        /// </summary>
        private static void ShiftPeaks(int numberOfTraces, int numberOfPeaksPerTrace, int[][] peakValues, int[][] peakValidities, int shiftDistance)
        {
            for (int i = 0; i < numberOfTraces; i++)
            {
                // Peaks past the end of the trace are moved to its last sample. The peaks are not
                // put in order: an oVEMP marks N10 before P15.
                for (int j = 1; j <= numberOfPeaksPerTrace; j++)
                {
                    if (peakValues[j][i] > peakValues[numberOfPeaksPerTrace + 1][i])
                    {
                        FixValue(i, j, peakValues[numberOfPeaksPerTrace + 1][i], peakValues, peakValidities);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new array with numberOfTraces entries, filled with value through the Populate
        /// extension.
        /// </summary>
        private static int[] CreateDefaultValueList(int numberOfTraces, int value)
        {
            return new int[numberOfTraces].Populate(value);
        }

        /// <summary>
        /// Flags start Invalid, so an entry counts as valid only once a stored flag says so.
        /// </summary>
        private static int[] CreateDefaultValidFlags(int numberOfTraces)
        {
            return new int[numberOfTraces].Populate((int)VempMarkerFlags.Invalid);
        }
        #endregion

        #region Logger
        /// <summary>
        /// Used only to log the warning for unknown test type codes.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);
        #endregion
    }
}
