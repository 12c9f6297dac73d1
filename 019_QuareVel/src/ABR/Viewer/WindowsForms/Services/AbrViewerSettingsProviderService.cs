/*
 * Converts an ABR viewer's state to and from a flat AbrViewerSettings record, and writes such a
 * record back into a test's stored data. Store reads the live view model into settings: scaling,
 * norm areas, visibility, y positions, styles, labels and Jewett markers.
 * CreateSettingsFromTestInformation builds the same kind of settings from a saved test and its
 * latest Jewett marker. Set copies settings into the test and that marker, and writes a marker
 * list only when it differs from the one already there. Both builders make one Jewett row per
 * Jewett number, except for ECochG, which keeps one value row, so Set can read either result back.
 */
namespace QuareVel.Abr.Viewer.WindowsForms.Services
{
    using QuareVel.Abr.Model;
    using QuareVel.Abr.Viewer.WindowsForms.Viewer;
    using QuareVel.AbrQuick;
    using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
    using QuareVel.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class AbrViewerSettingsProviderService
    {
        /// <summary>
        /// Per-trace visibility bytes: 0 marks a visible trace and 1 a hidden one, as written into
        /// AbrTracesToShow and checked by Set.
        /// </summary>
        private const byte TraceIsVisible = 0;
        private const byte TraceIsNotVisible = 1;

        /// <summary>
        /// Returns empty settings for a null model. Each part is read on its own, so a null trace
        /// dictionary only leaves the trace-based parts empty and the Jewett arrays unset.
        /// </summary>
        public AbrViewerSettings Store(AbrViewModel abrViewModel)
        {
            AbrViewerSettings abrViewerSettings = new AbrViewerSettings();
            if (abrViewModel == null)
            {
                return abrViewerSettings;
            }

            abrViewerSettings.ScalingFactor = abrViewModel.ScalingFactor;
            // Null when no norm area set is selected.
            abrViewerSettings.NormAreaId = abrViewModel.SelectedNormAreaSet?.Id;

            int normAreas = 0;

            if (abrViewModel.IsNormAreaWave1Selected)
            {
                normAreas |= 1;
            }

            if (abrViewModel.IsNormAreaWave3Selected)
            {
                normAreas |= 2;
            }

            if (abrViewModel.IsNormAreaWave5Selected)
            {
                normAreas |= 4;
            }

            abrViewerSettings.NormAreasToShow = normAreas;

            // Visibility is indexed by each trace's TraceNumber, not by its dictionary key; a null
            // dictionary gives an empty list.
            var abrTraces = abrViewModel.UiAbrTraces?.Values?.ToList() ?? new List<UiAbrTrace>();

            // Starts at -1 so that with no traces the array below has length 0.
            int maxIndex = -1;
            HashSet<int> invisibleTraces = new HashSet<int>();

            foreach (UiAbrTrace uiAbrTrace in abrTraces)
            {
                if (uiAbrTrace == null)
                {
                    continue;
                }

                int index = uiAbrTrace.TraceNumber;
                maxIndex = Math.Max(maxIndex, index);
                if (uiAbrTrace.IsVisible == false)
                {
                    invisibleTraces.Add(index);
                }
            }

            // One entry per index from 0 to the highest trace number. For example, with traces 0
            // to 4 and trace 3 hidden, there are five entries and index 3 is set to
            // TraceIsNotVisible. Indexes with no trace keep whatever Populate puts there.
            byte[] abrTracesToShow = new byte[maxIndex + 1].Populate();
            foreach (int i in invisibleTraces)
            {
                abrTracesToShow[i] = TraceIsNotVisible;
            }

            abrViewerSettings.AbrTracesToShow = abrTracesToShow;

            abrViewerSettings.AbrTraceSortOption = (int)abrViewModel.AbrTraceSortOption;
            // Y positions come from the weighted trace set when either weighted sort is active,
            // and from the plain traces otherwise.
            bool isWeightedSortUsed = abrViewModel.AbrTraceSortOption == AbrTraceSortOption.WeightedAverage
                || abrViewModel.AbrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces;
            abrViewerSettings.AbrTracesYPositions = GetYStorePositions(isWeightedSortUsed
                ? abrViewModel.UiWeightedAbrTraces
                : abrViewModel.UiAbrTraces);

            var uiTraceDictionary = abrViewModel.UiAbrTraces;
            // Styles and labels are keyed by dictionary key, while visibility above uses
            // TraceNumber; null entries are skipped.
            var abrTraceStyles = new Dictionary<int, int>();
            if (uiTraceDictionary != null)
            {
                foreach (var pair in uiTraceDictionary)
                {
                    UiAbrTrace uiTrace = pair.Value;
                    if (uiTrace == null)
                    {
                        continue;
                    }

                    int index = pair.Key;
                    abrTraceStyles[index] = uiTrace.TraceStyle;
                }
            }

            abrViewerSettings.AbrTraceStyles = abrTraceStyles;

            var abrTraceLabels = new Dictionary<int, string>();
            if (uiTraceDictionary != null)
            {
                foreach (var pair in uiTraceDictionary)
                {
                    UiAbrTrace uiTrace = pair.Value;
                    if (uiTrace == null)
                    {
                        continue;
                    }

                    int index = pair.Key;
                    abrTraceLabels[index] = uiTrace.TraceLabel;
                }
            }

            abrViewerSettings.AbrTraceLabels = abrTraceLabels;

            // Jewett arrays are built only when the trace dictionary exists; otherwise they are
            // left unset in the settings.
            if (uiTraceDictionary != null)
            {
                AbrQuickTestInformation abrTestInformation = abrViewModel.TestEntity;
                // rowCount is the number of Jewett markers per trace for this test, and colCount
                // is the number of traces.
                int rowCount = AbrQuickTestHelper.DefaultNumberOfJewettsPerTrace(abrTestInformation);
                int colCount = uiTraceDictionary.Count;

                int[][] jewetts;
                byte[][] flags;

                // ECochG keeps a single value row taken from the trace with key 2. Its flags are
                // kept as one row per trace key from 0 to colCount - 1, each row rowCount long.
                if (abrTestInformation.IsECochG)
                {
                    int[] jewettList = new int[rowCount].Populate();
                    if (uiTraceDictionary.TryGetValue(2, out UiAbrTrace uiAbrTrace))
                    {
                        int[] traceJewetts = uiAbrTrace.AbrTraceJewetts;
                        if (traceJewetts != null)
                        {
                            // Copies at most rowCount values, so a longer marker array is cut, and
                            // a shorter one leaves the rest of the row as Populate filled it.
                            Array.Copy(traceJewetts, jewettList, Math.Min(rowCount, traceJewetts.Length));
                        }
                    }

                    jewetts = new int[][]{jewettList};

                    flags = new byte[colCount][];
                    for (int i = 0; i < colCount; i++)
                    {
                        byte[] flag = new byte[rowCount].Populate();
                        flags[i] = flag;
                        // A key missing from the dictionary leaves that flag row as Populate
                        // filled it.
                        if (uiTraceDictionary.TryGetValue(i, out UiAbrTrace uiAbrTrace1))
                        {
                            JewettMarkerState[] traceJewetts = uiAbrTrace1.AbrTraceJewettValidFlags;
                            if (traceJewetts != null)
                            {
                                for (int j = 0; j < Math.Min(rowCount, traceJewetts.Length); j++)
                                {
                                    // Each JewettMarkerState is stored as its numeric byte value.
                                    flag[j] = (byte)traceJewetts[j];
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Other tests use a matrix indexed [Jewett number][trace number]; for example,
                    // the third marker of trace 4 goes to jewetts[2][4].
                    jewetts = new int[rowCount][];
                    flags = new byte[rowCount][];
                    for (int j = 0; j < rowCount; j++)
                    {
                        jewetts[j] = new int[colCount].Populate();
                        flags[j] = new byte[colCount].Populate();
                    }

                    foreach (UiAbrTrace uiAbrTrace in uiTraceDictionary.Values)
                    {
                        int traceNumber = uiAbrTrace.TraceNumber;
                        // Trace numbers at or beyond the trace count have no column and are
                        // skipped.
                        if (traceNumber >= colCount)
                        {
                            continue;
                        }

                        int[] traceJewetts = uiAbrTrace.AbrTraceJewetts;
                        JewettMarkerState[] traceFlags = uiAbrTrace.AbrTraceJewettValidFlags;

                        // Values and flags are written together, so a trace missing either array
                        // contributes nothing.
                        if (traceJewetts == null || traceFlags == null)
                        {
                            continue;
                        }

                        // Only the first rowCount entries of a trace's values are taken.
                        for (int i = 0; i < Math.Min(rowCount, traceJewetts.Length); i++)
                        {
                            jewetts[i][traceNumber] = traceJewetts[i];
                            flags[i][traceNumber] = (byte)traceFlags[i];
                        }
                    }
                }

                abrViewerSettings.AbrTraceJewetts = jewetts;
                abrViewerSettings.AbrTraceFlags = flags;
            }

            return abrViewerSettings;
        }

        /// <summary>
        /// Builds settings from a saved test rather than a live view. Returns empty settings for
        /// null input.
        /// </summary>
        public AbrViewerSettings CreateSettingsFromTestInformation(AbrQuickTestInformation abrTestInformation)
        {
            var abrViewerSettings = new AbrViewerSettings();
            if (abrTestInformation == null)
            {
                return abrViewerSettings;
            }

            // Without a stored scaling value, quick ABR defaults to 200 and other tests to 500.
            abrViewerSettings.ScalingFactor = abrTestInformation.SelectedScalingValue
                ?? (abrTestInformation.IsQuickAbr ? 200 : 500);

            abrViewerSettings.NormAreaId = abrTestInformation.NormAreaId;
            abrViewerSettings.NormAreasToShow = abrTestInformation.NormAreasToShow;

            // ECochG is always shown chronologically, whatever chart type is stored.
            var abrTraceSortOption = abrTestInformation.IsECochG
                ? AbrTraceSortOption.Chronologically
                : (AbrTraceSortOption)(abrTestInformation.SelectedAbrChartType ?? (int)AbrTraceSortOption.Chronologically);

            // Stored as the enum's integer value; Set writes it back to SelectedAbrChartType.
            abrViewerSettings.AbrTraceSortOption = (int)abrTraceSortOption;

            abrViewerSettings.AbrTracesYPositions = abrTestInformation.AbrTracesYPositions;

            var abrTraceStyles = new Dictionary<int, int>();
            // Trace styles are kept only for tests that are neither quick ABR nor ECochG, and each
            // entry's position in the stored list becomes its key.
            if (!abrTestInformation.IsQuickAbr && !abrTestInformation.IsECochG)
            {
                var traceStyles = abrTestInformation.AbrTraceStyleList ?? new int[0];
                for (int i = 0; i < traceStyles.Length; i++)
                {
                    abrTraceStyles[i] = traceStyles[i];
                }
            }

            abrViewerSettings.AbrTraceStyles = abrTraceStyles;

            var abrTraceLabels = new Dictionary<int, string>();
            // Stays null when the test has no Jewett marker, so the settings then hold no
            // visibility flags.
            abrViewerSettings.AbrTracesToShow = null;

            // The latest marker supplies labels, visibility and Jewett data; when it is null,
            // these stay empty or null.
            AbrQuickJewettMarker jewettMarker = AbrQuickTestHelper.GetLatestAbrQuickJewettMarker(abrTestInformation);
            if (jewettMarker != null)
            {
                if (!abrTestInformation.IsQuickAbr && !abrTestInformation.IsECochG)
                {
                    int noOfTraces = abrTestInformation.NumberOfTraces ?? 0;
                    for (int i = 0; i < noOfTraces; i++)
                    {
                        // Marker labels are numbered from 1 and settings keys from 0, so key i
                        // reads label i + 1.
                        abrTraceLabels[i] = jewettMarker.GetTraceLabel(i + 1);
                    }
                }

                // Copied so that the settings do not share the marker's array; writing into the
                // settings array leaves the marker's flags untouched.
                abrViewerSettings.AbrTracesToShow = CloneByteArray(jewettMarker.AbrTraceVisibilityFlags);
            }

            abrViewerSettings.AbrTraceLabels = abrTraceLabels;

            GetJewettInfo(abrTestInformation, jewettMarker, out int[][] jewetts, out byte[][] flags);

            abrViewerSettings.AbrTraceJewetts = jewetts;
            abrViewerSettings.AbrTraceFlags = flags;

            return abrViewerSettings;
        }

        /// <summary>
        /// Returns a new array with the same bytes, or null for null input.
        /// </summary>
        public static byte[] CloneByteArray(byte[] source)
        {
            if (source == null)
            {
                return null;
            }

            var clone = new byte[source.Length];
            Array.Copy(source, clone, source.Length);
            return clone;
        }

        /// <summary>
        /// Both outputs are null when there is no marker. ECochG gets one value row plus the
        /// marker's 2D flag array as it is. Other tests get one value row and one flag row per
        /// Jewett number, read with the marker's 1-based numbering.
        /// </summary>
        private static void GetJewettInfo(AbrQuickTestInformation abrTestInformation, AbrQuickJewettMarker jewettMarker, out int[][] jewetts, out byte[][] flags)
        {
            jewetts = null;
            flags = null;

            if (jewettMarker == null)
            {
                return;
            }

            if (abrTestInformation.IsECochG)
            {
                jewetts = new int[][]{jewettMarker.EcochgMarkerValueList};
                flags = jewettMarker.EcochgValidFlags2D;
                return;
            }

            int jewettCount = AbrQuickTestHelper.DefaultNumberOfJewettsPerTrace(abrTestInformation);
            jewetts = new int[jewettCount][];
            flags = new byte[jewettCount][];
            for (int i = 0; i < jewettCount; i++)
            {
                jewetts[i] = jewettMarker.GetJewettValueList(i + 1);
                flags[i] = jewettMarker.GetJewettValidFlagList(i + 1);
            }
        }

        /// <summary>
        /// Writes settings back into the test and its latest Jewett marker. Scalar fields are
        /// copied as they are, while marker lists are compared first and written only when they
        /// differ. Neither argument may be null.
        /// </summary>
        public void Set(AbrQuickTestInformation abrTestInformation, AbrViewerSettings abrViewerSettings)
        {
            abrTestInformation.SelectedScalingValue = abrViewerSettings.ScalingFactor;
            abrTestInformation.NormAreaId = abrViewerSettings.NormAreaId;
            abrTestInformation.NormAreasToShow = abrViewerSettings.NormAreasToShow;
            abrTestInformation.SelectedAbrChartType = abrViewerSettings.AbrTraceSortOption;
            abrTestInformation.AbrTracesYPositions = abrViewerSettings.AbrTracesYPositions;

            // Styles are stored only for tests that are neither quick ABR nor ECochG, matching
            // CreateSettingsFromTestInformation.
            if (!abrTestInformation.IsQuickAbr && !abrTestInformation.IsECochG)
            {
                int[] traceStyles = null;

                var traceStyleDictionary = abrViewerSettings.AbrTraceStyles;
                if (traceStyleDictionary != null && traceStyleDictionary.Any())
                {
                    // The list runs up to the highest key, so keys 0, 1 and 4 give five slots,
                    // with slots 2 and 3 as Populate left them. An empty or null dictionary stores
                    // null.
                    traceStyles = new int[traceStyleDictionary.Keys.Max() + 1].Populate();

                    foreach (var pair in traceStyleDictionary)
                    {
                        traceStyles[pair.Key] = pair.Value;
                    }
                }

                abrTestInformation.AbrTraceStyleList = traceStyles;
            }

            AbrQuickJewettMarker jewettMarker = AbrQuickTestHelper.GetLatestAbrQuickJewettMarker(abrTestInformation);

            if (!abrTestInformation.IsQuickAbr && !abrTestInformation.IsECochG)
            {
                var abrTraceLabels = abrViewerSettings.AbrTraceLabels;
                if (jewettMarker != null && abrTraceLabels != null)
                {
                    foreach (var pair in abrTraceLabels)
                    {
                        // Settings keys are 0-based and marker labels 1-based.
                        int index = pair.Key + 1;
                        string traceLabel = pair.Value;

                        // Only changed labels are passed to SetTraceLabel.
                        if (string.Equals(jewettMarker.GetTraceLabel(index), traceLabel) == false)
                        {
                            jewettMarker.SetTraceLabel(index, traceLabel);
                        }
                    }
                }
            }

            if (jewettMarker != null)
            {
                byte[] storedVisibilityFlags = abrViewerSettings.AbrTracesToShow;
                byte[] jmVisibilityFlags = jewettMarker.AbrTraceVisibilityFlags;

                // Detects a marker that never had visibility flags while the settings mark every
                // trace visible. In that case nothing is written and the marker's flags stay null.
                bool defaultSetupWasUsed = false;

                if (jmVisibilityFlags == null && storedVisibilityFlags != null)
                {
                    int noOfTraces = abrTestInformation.NumberOfTraces ?? 0;
                    defaultSetupWasUsed = true;

                    // Only the first NumberOfTraces stored flags are checked; when NumberOfTraces
                    // is null or 0, no flag is checked and the default case holds.
                    int count = Math.Min(storedVisibilityFlags.Length, noOfTraces);
                    for (int i = 0; i < count; i++)
                    {
                        if (storedVisibilityFlags[i] != TraceIsVisible)
                        {
                            defaultSetupWasUsed = false;
                            break;
                        }
                    }
                }

                // Otherwise the stored flags replace the marker's unless the two match. A marker
                // array one entry longer than the stored one, with an even length, still counts as
                // a match.
                if (defaultSetupWasUsed == false && SpecialSequenceEquals(jmVisibilityFlags, storedVisibilityFlags) == false)
                {
                    jewettMarker.AbrTraceVisibilityFlags = storedVisibilityFlags;
                }
            }

            int[][] traceJewetts = abrViewerSettings.AbrTraceJewetts;
            byte[][] jewettFlags = abrViewerSettings.AbrTraceFlags;

            // Jewett data is written back only when the marker and both settings arrays exist.
            if (jewettMarker != null && traceJewetts != null && jewettFlags != null)
            {
                int rowCount = AbrQuickTestHelper.DefaultNumberOfJewettsPerTrace(abrTestInformation);
                if (abrTestInformation.IsECochG)
                {
                    // The first value row is passed through SetStoreFlags, and its result is
                    // stored on the marker.
                    if (traceJewetts.Length > 0 && !SequenceEquals(jewettMarker.EcochgMarkerValueList, traceJewetts[0]))
                    {
                        jewettMarker.EcochgMarkerValueList = jewettMarker.SetStoreFlags(traceJewetts[0]);
                    }

                    byte[][] ecochgValidFlags2D = jewettMarker.EcochgValidFlags2D;
                    bool flagsDiffer = false;
                    // Flag rows are compared one by one. A missing array or a different row count
                    // counts as a change and replaces the whole 2D array.
                    if (ecochgValidFlags2D == null || ecochgValidFlags2D.Length != jewettFlags.Length)
                    {
                        flagsDiffer = true;
                    }
                    else
                    {
                        for (int j = 0; j < ecochgValidFlags2D.Length; j++)
                        {
                            if (!SequenceEquals(ecochgValidFlags2D[j], jewettFlags[j]))
                            {
                                flagsDiffer = true;
                                break;
                            }
                        }
                    }

                    if (flagsDiffer)
                    {
                        jewettMarker.EcochgValidFlags2D = jewettFlags;
                    }
                }
                else
                {
                    // Jewett numbers run from 1 to rowCount and map to settings row i - 1, so both
                    // settings arrays need at least rowCount rows.
                    for (int i = 1; i <= rowCount; i++)
                    {
                        int[] jewettsList = jewettMarker.GetJewettValueList(i);
                        int[] tracesJewetts = traceJewetts[i - 1];

                        if (SequenceEquals(jewettsList, tracesJewetts) == false)
                        {
                            jewettMarker.SetJewettValueList(i, tracesJewetts, true);
                        }

                        byte[] flagsList = jewettMarker.GetJewettValidFlagList(i);
                        byte[] tracesFlags = jewettFlags[i - 1];

                        // Flags use the length-tolerant comparison, while values use the strict
                        // one.
                        if (SpecialSequenceEquals(flagsList, tracesFlags) == false)
                        {
                            jewettMarker.SetJewettValidFlags(i, tracesFlags);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when both refer to the same array or both are null. Otherwise the arrays
        /// must have the same length and elements equal by object.Equals.
        /// </summary>
        private static bool SequenceEquals<T>(T[] a, T[] b)
        {
            if (a == b)
            {
                return true;
            }

            if (a == null || b == null)
            {
                return false;
            }

            if (a.Length != b.Length)
            {
                return false;
            }

            for (int i = 0; i < a.Length; i++)
            {
                if (object.Equals(a[i], b[i]) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Like SequenceEquals for bytes, but a also matches b when a has exactly one more entry
        /// than b and an even length; then only b's entries are compared. For example, a of length
        /// 8 matches b of length 7 on the first 7 entries, while lengths 7 and 6 never match. Only
        /// a may be the longer one.
        /// </summary>
        private bool SpecialSequenceEquals(byte[] a, byte[] b)
        {
            if (a == b)
            {
                return true;
            }

            if (a == null || b == null)
            {
                return false;
            }

            bool lengthCorrection = (a.Length == b.Length + 1)
                && a.Length % 2 == 0;  // is an even number

            if (a.Length != b.Length && lengthCorrection == false)
            {
                return false;
            }

            for (int i = 0, length = a.Length - (lengthCorrection ? 1 : 0); i < length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns one byte per trace in TestSequenceNumber order, so position i holds the trace
        /// with the i-th smallest sequence number, not the trace with key i. A null dictionary
        /// gives an empty array.
        /// </summary>
        private byte[] GetYStorePositions(Dictionary<int, UiAbrTrace> abrTraceDictionary)
        {
            byte[] yPositions = new byte[0];

            if (abrTraceDictionary == null)
            {
                return yPositions;
            }

            yPositions = new byte[abrTraceDictionary.Count];
            var abrTraceList = abrTraceDictionary.Values.OrderBy(uit => uit.TestSequenceNumber).ToList();
            for (int i = 0; i < abrTraceList.Count; i++)
            {
                yPositions[i] = this.GetYTraceStorePosition(abrTraceList[i]);
            }

            return yPositions;
        }

        /// <summary>
        /// Takes the first non-null of the temporary, saved and automatic positions, uses 0 when
        /// all are null, and caps the value at 255.
        /// </summary>
        private byte GetYTraceStorePosition(UiAbrTrace uiAbrTrace)
        {
            double? yPos;
            yPos = null;

            if (uiAbrTrace.YPositionTemporary != null)
            {
                yPos = uiAbrTrace.YPositionTemporary;
            }
            else if (uiAbrTrace.YPositionSaved != null)
            {
                yPos = uiAbrTrace.YPositionSaved;
            }
            else if (uiAbrTrace.YPositionAutomaticCalculation != null)
            {
                yPos = uiAbrTrace.YPositionAutomaticCalculation;
            }

            if (yPos == null)
            {
                yPos = 0;
            }

            if (yPos > 255)
            {
                yPos = 255;
            }

            byte result;
            try
            {
                // Convert.ToByte rounds to the nearest integer, so 12.4 gives 12. A value that
                // rounds below 0, such as -3, throws, and the catch turns it into 0.
                result = Convert.ToByte(yPos);
            }
            catch (Exception)
            {
                result = 0;
            }

            return result;
        }
    }
}
