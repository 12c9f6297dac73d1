/*
 * Turns a test's per-trace measurement lists and the UI trace objects into AbrDetailsUiData rows
 * for a details view or a report. Each list is indexed by the trace's TraceNumber, and rows are
 * produced in order of stimulus level and sequence number. For tests that are neither quick ABR
 * nor ECochG, each row also gets Jewett latency texts and amplitudes, plus interpeak differences.
 * Latencies are Jewett values divided by 16 and rounded to two decimals. Amplitudes come from
 * three-sample sums in the trace's raw data around the marker positions, scaled by
 * UsedScalingFactor. The forReporting flag narrows which marker states count and drops unit text.
 */
namespace QuareVel.Abr.Viewer.WindowsForms.Services
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using QuareVel.AbrQuick;
    using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
    using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer;
    using QuareVel.Properties;
    using QuareVel.ResourceManager;

    using PatientManagement;
    using Logging;
    using AudiologyTest;
    using System.Collections.Generic;

    /// <summary>
    /// The ABR detail data provider service.
    /// </summary>
    public class AbrDetailDataProviderService
    {
        private readonly ChartLineStyleProviderService _chartLineStyleImageProviderService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AbrDetailDataProviderService"/> class.
        /// </summary>
        public AbrDetailDataProviderService()
        {
            _chartLineStyleImageProviderService = new ChartLineStyleProviderService();
        }

        /// <summary>
        /// Gets the detailed Abr viewer data.
        /// </summary>
        /// <param name="testEntity">
        /// The test entity.
        /// </param>
        /// <param name="uiAbrTraces">
        /// The UI Abr traces.
        /// </param>
        /// <param name="suppressHiddenAbrTraces">
        /// The suppress hidden Abr traces value.
        /// </param>
        /// <param name="forReporting">
        /// The set to used for reporting.
        /// </param>
        /// <returns>
        /// The <see cref="ObservableCollection{T}"/>.
        /// </returns>
        public ObservableCollection<AbrDetailsUiData> Get(AbrQuickTestInformation testEntity, Dictionary<int, UiAbrTrace> uiAbrTraces, bool suppressHiddenAbrTraces = false, bool forReporting = false)
        {
            var abrProperties = new ObservableCollection<AbrDetailsUiData>();

            // A null or empty trace dictionary gives an empty collection, and testEntity is not
            // read.
            var abrTraceKeys = uiAbrTraces?.Keys;
            if (abrTraceKeys == null || !abrTraceKeys.Any())
            {
                return abrProperties;
            }

            var abrAudioStimulusLevel = testEntity.StimulusLevel;
            var abrContraStimulusLevel = testEntity.MaskingLevelSigned;

            var testOptions = testEntity.Options;
            var rejectedFrames = testEntity.AbrRejectedFramesList;
            var numberOfFrames = testEntity.NumberOfFramesList;
            var electrode1 = testEntity.ElectrodeImpedance1List;
            var electrode2 = testEntity.ElectrodeImpedance2List;
            var residualNoise = testEntity.ResidualNoiseList;
            var abrRejectionCriterion = testEntity.AbrCriterionList;

            var isContraInteraural = TestHelper.IsAbrOptionEnabled(testOptions, AbrOptions.Masking);
            var isQuickAbr = testEntity.IsQuickAbr;
            var isEAbr = testEntity.IsEAbr;
            var isEcochG = testEntity.IsECochG;
            // This is true for a quick ABR whose EhlOffset is 10 or unset.
            var isEhlEntry = isQuickAbr && (testEntity.EhlOffset.HasValue && testEntity.EhlOffset == 10
                                            || !testEntity.EhlOffset.HasValue);

            var defaultNumberOfJewettsPerTrace = AbrQuickTestHelper.DefaultNumberOfJewettsPerTrace(testEntity);
            var abrValueNotAvailable = PriroVel.AbrQuickInformationViewer_NotAvailableText;

            // The level format is eHL first, then a bare number for eABR or ECochG, then Hz in
            // rate mode, and otherwise nHL.
            var abrProperty3Format = isEhlEntry
                                        ? PriroVel.AbrQuickViewer_DbValueEhl
                                        : (isEAbr || isEcochG)
                                            ? "{0}"
                                            : TestHelper.IsAbrOptionEnabled(testOptions, AbrOptions.RateMode)
                                                ? PriroVel.AbrQuickViewer_RateValueHz
                                                : PriroVel.AbrQuickViewer_DbValueNhl;

            // The masking level only ever uses the eHL or nHL format.
            var abrProperty4Format = isEhlEntry
                                        ? PriroVel.AbrQuickViewer_DbValueEhl
                                        : PriroVel.AbrQuickViewer_DbValueNhl;

            // Add properties for all traces
            foreach (var abrTrace in uiAbrTraces.Values.OrderByDescending(t => t.StimulusLevel).ThenByDescending(t => t.TestSequenceNumber))
            {
                var traceNo = abrTrace.TraceNumber;
                // ECochG tests keep only trace number 0.
                if (isEcochG && traceNo != 0)
                {
                    continue;
                }

                var jewettTimeValues = new string[] { };
                var jewettSampleValues = new int[] { };
                var jewettRelationValues = new string[] { };
                var jewett2MinusJewett1RelationValueNumeric = new double?[] { };

                // For quick ABR or ECochG the Jewett arrays stay empty, so the Jewett properties
                // below are never set.
                if (!isQuickAbr && !isEcochG)
                {
                    // at least three entries are needed, independent of the jewetts set in the test
                    int numberOfEntriesToFill = Math.Max(defaultNumberOfJewettsPerTrace, 3);
                    // For example, a default of 4 gives four entries, with index 3 holding SN10; a
                    // default of 2 is raised to 3.
                    jewettTimeValues = new string[numberOfEntriesToFill];
                    jewettSampleValues = new int[numberOfEntriesToFill];
                    jewettRelationValues = new string[numberOfEntriesToFill];
                    jewett2MinusJewett1RelationValueNumeric = new double?[numberOfEntriesToFill];
                    var jewettFlags = new bool[numberOfEntriesToFill];
                    var jewettValues = new int[numberOfEntriesToFill];

                    var jewettMarkerFlags = abrTrace.AbrTraceJewettValidFlags;
                    var allJewettsAvailable = abrTrace.AbrTraceJewetts;
                    // Availability is all or nothing. If either array is shorter than needed,
                    // every flag is false and every value is 0, so all Jewett texts and
                    // differences come out null.
                    var isJewettDataAvailable = jewettMarkerFlags != null
                        && jewettMarkerFlags.Length >= numberOfEntriesToFill
                        && allJewettsAvailable != null
                        && allJewettsAvailable.Length >= numberOfEntriesToFill;

                    for (var jewettIdx = 0; jewettIdx < numberOfEntriesToFill; jewettIdx++)
                    {
                        jewettFlags[jewettIdx] = isJewettDataAvailable && IsJewettActive(jewettMarkerFlags[jewettIdx], forReporting);
                        jewettValues[jewettIdx] = isJewettDataAvailable ? allJewettsAvailable[jewettIdx] : 0;
                    }

                    // create the text fields from the previously created lists
                    for (var jewettIdx = 0; jewettIdx < numberOfEntriesToFill; jewettIdx++)
                    {
                        jewettTimeValues[jewettIdx] = GetJewettText(jewettIdx, jewettFlags, jewettValues, abrTrace, forReporting);
                        jewettSampleValues[jewettIdx] = jewettValues[jewettIdx];
                    }

                    // Jewett3/Jewett1
                    jewettRelationValues[0] = GetJewettToJewettValue(1, 0, jewettFlags, jewettValues);
                    // The numeric value is the later latency minus the earlier one; for example,
                    // values 52 and 100 give 3.25 and 6.25, so 3.00.
                    jewett2MinusJewett1RelationValueNumeric[0] = GetJewettToJewetValueNumeric(1, 0, jewettFlags, jewettValues);

                    // Jewett5/Jewett1
                    jewettRelationValues[1] = GetJewettToJewettValue(2, 0, jewettFlags, jewettValues);
                    jewett2MinusJewett1RelationValueNumeric[1] = GetJewettToJewetValueNumeric(2, 0, jewettFlags, jewettValues);

                    // Jewett5/Jewett3 
                    jewettRelationValues[2] = GetJewettToJewettValue(2, 1, jewettFlags, jewettValues);
                    jewett2MinusJewett1RelationValueNumeric[2] = GetJewettToJewetValueNumeric(2, 1, jewettFlags, jewettValues);
                }

                string numberOfFramesLabel;
                // With both lists the label reads total/rejected, such as "1024/12"; with totals
                // only it shows the total; otherwise it shows the not-available text.
                if (rejectedFrames != null && numberOfFrames != null)
                {
                    numberOfFramesLabel = string.Format("{0}/{1}", numberOfFrames[traceNo], rejectedFrames[traceNo]);
                }
                else if (numberOfFrames != null)
                {
                    numberOfFramesLabel = string.Format("{0}", numberOfFrames[traceNo]);
                }
                else
                {
                    numberOfFramesLabel = abrValueNotAvailable;
                }

                // Impedances are stored in tenths, so 53 shows as 5.3. The criterion is divided by
                // 10, so 250 gives 25%, and anything above 1000 shows as 100%.
                var property = new AbrDetailsUiData
                {
                    TraceNumber = traceNo,
                    IsVisible = abrTrace.IsVisible,
                    DbValue = string.Format(abrProperty3Format, AbrChartDataProviderService.StimulusLevelString(abrAudioStimulusLevel[traceNo])),
                    MaskValue = isContraInteraural ? string.Format(abrProperty4Format, AbrChartDataProviderService.StimulusLevelString(abrContraStimulusLevel[traceNo])) : abrValueNotAvailable,
                    Electrode1Impedance = electrode1 != null ? string.Format(PriroVel.AbrQuickInformationViewer_ImpedanceValue, Math.Round(electrode1[traceNo] / 10.0, 1)) : abrValueNotAvailable,
                    Electrode2Impedance = electrode2 != null ? string.Format(PriroVel.AbrQuickInformationViewer_ImpedanceValue, Math.Round(electrode2[traceNo] / 10.0, 1)) : abrValueNotAvailable,
                    Averages = numberOfFramesLabel,
                    ResidualNoise = residualNoise != null ? string.Format(PriroVel.AbrQuickViewer_NanoVoltValue, residualNoise[traceNo]) : abrValueNotAvailable,
                    Criterion = abrRejectionCriterion != null ? string.Format("{0}%", (abrRejectionCriterion[traceNo] > 1000 ? 100.0 : Math.Round(abrRejectionCriterion[traceNo] / 10.0, 1))) : abrValueNotAvailable,
                    TraceLabel = abrTrace.TraceLabel,
                    TraceStyle = abrTrace.TraceStyle,
                    TraceStyleImage = _chartLineStyleImageProviderService.Get().FirstOrDefault(x => x.Key == abrTrace.TraceStyle).Value
                };

                // The length is above 1 only when the Jewett arrays were filled, which means at
                // least three entries, so indexes 0 to 2 are safe; index 3 is read only when a
                // fourth entry exists.
                if (jewettTimeValues != null && jewettTimeValues.Length > 1)
                {
                    property.Jewett1Value = jewettTimeValues[0];
                    property.Jewett3Value = jewettTimeValues[1];
                    property.Jewett5Value = jewettTimeValues[2];
                    property.Jewett1 = jewettSampleValues[0];
                    property.Jewett3 = jewettSampleValues[1];
                    property.Jewett5 = jewettSampleValues[2];

                    if (jewettTimeValues.Length > 3)
                    {
                        property.JewettSn10Value = jewettTimeValues[3];
                        property.JewettSn10 = jewettSampleValues[3];
                    }
                    property.Jewett3ToJewett1Value = jewettRelationValues[0];
                    property.Jewett5ToJewett1Value = jewettRelationValues[1];
                    property.Jewett5ToJewett3Value = jewettRelationValues[2];

                    property.Jewett3ToJewett1 = jewett2MinusJewett1RelationValueNumeric[0];
                    property.Jewett5ToJewett1 = jewett2MinusJewett1RelationValueNumeric[1];
                    property.Jewett5ToJewett3 = jewett2MinusJewett1RelationValueNumeric[2];
                }

                property.Source = abrTrace;

                // When hidden traces are suppressed, rows for invisible traces are built but not
                // added.
                if (!suppressHiddenAbrTraces || property.IsVisible)
                {
                    abrProperties.Add(property);
                }
            }

            return abrProperties;
        }

        /// <summary>
        /// Decides whether a marker state counts as set for the latency texts and interpeak
        /// differences.
        /// </summary>
        private static bool IsJewettActive(JewettMarkerState flag, bool forReporting = false)
        {
            if (forReporting)
            {
                // For reporting, only visible markers count, whether valid or invalid. On screen,
                // any state except Removed counts.
                return flag == JewettMarkerState.Active || flag == JewettMarkerState.ActiveAutoSetByInstrument;
            }
            else
            {
                return flag != JewettMarkerState.Removed;
            }
        }

        /// <summary>
        /// Returns null when either marker is inactive; otherwise it returns the numeric difference
        /// formatted with two decimals.
        /// </summary>
        private static string GetJewettToJewettValue(int hi, int lo, bool[] isJewettActive, int[] jewettValues, bool forReporting = false)
        {
            if (!isJewettActive[hi] || !isJewettActive[lo])
            {
                return null;
            }

            return string.Format("{0:F2}", GetJewettToJewetValueNumeric(hi, lo, isJewettActive, jewettValues));
        }

        private static double? GetJewettToJewetValueNumeric(int hi, int lo, bool[] isJewettActive, int[] jewettValues)
        {
            if (!isJewettActive[hi] || !isJewettActive[lo])
            {
                return null;
            }

            // Each latency is rounded to two decimals before subtracting, so the difference works
            // with the same values that are shown as latencies.
            return Math.Round(jewettValues[hi] / 16.0, 2) - Math.Round(jewettValues[lo] / 16.0, 2);
        }

        private static int GetJewettValue(int[] jewettValueList, int traceNumber)
        {
            if (jewettValueList == null || traceNumber >= jewettValueList.Length)
            {
                return 0;
            }

            return jewettValueList[traceNumber];
        }

        /// <summary>
        /// Returns null when the trace or its raw data is missing or the marker is inactive. Index
        /// 3 (SN10) gets only its latency. Other markers get the latency plus a peak-to-peak
        /// amplitude, and for index 2 with an active SN10 the trough is searched around the SN10
        /// position.
        /// </summary>
        private static string GetJewettText(int jewett, bool[] jewettActiveFlags, int[] jewettValues, UiAbrTrace uiAbrTrace, bool forReporting = false)
        {
            if (uiAbrTrace == null || uiAbrTrace.AbrTraceRawData == null)
            {
                return null;
            }

            if (jewettActiveFlags.Length <= jewett || !jewettActiveFlags[jewett])
            {
                return null;
            }

            var jewettMs = jewettValues[jewett];

            // For example, a value of 96 gives 6.00.
            double latencyInMs = Math.Round(jewettMs / 16.0, 2);

            string jewettValueInMs = forReporting ? string.Format("{0:F2}", latencyInMs) : string.Format(PriroVel.AbrQuickLatenciesViewer_JewettValueInMs, latencyInMs);

            int offset1 = uiAbrTrace.PlotStart;
            // This index is used as the peak position when GetJewettAmplitude reads the raw data.
            int index1 = AbrQuickTestHelper.ConvertJewettMsToSeriesIndex(jewettMs, offset1);
            if (jewett == 3)
            {
                // text for the SN10 marker only takes latency
                return jewettValueInMs;
            }

            // Leaving index2 at 0 makes GetJewettAmplitude search for the trough in the samples
            // right after the peak.
            int index2 = 0;
            if (jewett == 2 && jewettActiveFlags.Length > 3)
            {
                index2 = jewettActiveFlags[3] ?
                    AbrQuickTestHelper.ConvertJewettMsToSeriesIndex(jewettValues[3], offset1) :
                    0;
            }

            var amplitude = GetJewettAmplitude(uiAbrTrace, index1, index2);

            // "--" appears when the peak position is too close to either end of the raw data for
            // an amplitude.
            var signalString = amplitude.HasValue ?
                forReporting ? string.Format("{0}", amplitude) : string.Format(PriroVel.AbrQuickLatenciesViewer_JewettPeakToPeakInMicroVolt, amplitude)
                : "--";

            string jewettValue = string.Format(PriroVel.AbrQuickLatenciesViewer_JewettValueTextLong, jewettValueInMs, signalString);

            return jewettValue;
        }

        /// <summary>
        /// The peak is the largest three-sample sum in a window from 4 before to 3 after offset1.
        /// The trough is the smallest sum around offset2, zero when offset2 is 1, or otherwise the
        /// smallest sum in up to 32 samples from offset1. The result is (peak minus trough) / 3,
        /// times UsedScalingFactor, floored and divided by 1000.
        /// </summary>
        private static double? GetJewettAmplitude(UiAbrTrace uiAbrTrace, int offset1, int offset2)
        {
            sbyte[] data = uiAbrTrace?.AbrTraceRawData;
            if (data == null)
            {
                return null;
            }

            int yAmpTrough;
            int yAmpPeak;
            int yAmpSum;
            int length = data.Length;
            // Requiring offset1 > 4 and offset1 < length - 4 keeps index - 1 and index + 1 inside
            // the array across the whole window.
            if (offset1 > 4 && offset1 < length - 4)
            {
                yAmpPeak = -10000;
                for (int index = offset1 - 4; index < offset1 + 4; index++)
                {
                    yAmpSum = data[index - 1] + data[index] + data[index + 1];
                    if (yAmpSum > yAmpPeak)
                    {
                        yAmpPeak = yAmpSum;
                    }
                }
                // The trough starts at the peak, so if no lower sum is found the amplitude is 0.
                yAmpTrough = yAmpPeak;
            }
            else
            {
                return null;
            }

            if (offset2 > 4 && offset2 < length - 4)
            {
                for (int index = offset2 - 4; index < offset2 + 4; index++)
                {
                    yAmpSum = data[index - 1] + data[index] + data[index + 1];
                    if (yAmpSum < yAmpTrough)
                    {
                        yAmpTrough = yAmpSum;
                    }
                }
            }
            else if (offset2 == 1)
            {
                yAmpTrough = 0;
            }
            else
            {
                // The end is capped at length - 1, so index + 1 never passes the last element.
                int end = Math.Min(offset1 + 32, length - 1);
                for (int index = offset1; index < end; index++)
                {
                    yAmpSum = data[index - 1] + data[index] + data[index + 1];
                    if (yAmpSum < yAmpTrough)
                    {
                        yAmpTrough = yAmpSum;
                    }
                }
            }

            // For example, peak 30, trough -15 and scaling 200 give 45 / 3 = 15, then 15 × 200 =
            // 3000, and 3000 / 1000 = 3.
            return Math.Floor(((yAmpPeak - yAmpTrough) / 3.0) * uiAbrTrace.UsedScalingFactor) / 1000;
        }
    }
}
