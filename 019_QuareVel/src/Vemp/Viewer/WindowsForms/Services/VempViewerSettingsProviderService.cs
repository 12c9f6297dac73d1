#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.PatientManagement;
using QuareVel.Vemp.Model;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer;
using System.Diagnostics;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer;

#endregion

namespace QuareVel.Vemp.Viewer.WindowsForms.Services
{
	public class VempViewerSettingsProviderService
	{
		#region Constants

		/// <summary>
		/// Stored per trace in the visibility flag arrays: 0 means shown, anything else means
		/// hidden.
		/// </summary>
		private const byte TraceIsVisible = 0;
		private const byte TraceIsNotVisible = 1;

		#endregion

		#region Methods

		/// <summary>
		/// Retrieves the viewer settings that are currently in the UI for the binaural viewer.
		/// </summary>
		/// <param name="vempViewModel">The view model object.</param>
		/// <returns>The viewer settings, which are currently visible in the UI.</returns>
		/// <para tool="english">
		/// Retrieves the viewer settings that are currently in the UI for the binaural viewer.
		/// </para>
		/// <para tool="german">
		/// Retrieves the viewer settings that are currently in the UI for the binaural viewer.
		/// </para>
		/// <para tool="deutsch">
		/// Retrieves the viewer settings that are currently in the UI for the binaural viewer.
		/// </para>
		public VempViewerSettings[] GetCurrentViewerBinauralSettings(VempViewModel vempViewModel)
		{
			var result = new VempViewerSettings[2];
			var uiVempTraces = vempViewModel?.UiVempTraces;
			// Reading uiVempTraces with ?. before this check keeps a null model from throwing.
			// Each slot is null when its ear has no traces.
			if (vempViewModel == null)
				return result;
			// Slot 0 is the right ear and slot 1 the left ear, matching earCode below.
			for (int ear = 0; ear <= 1; ear++)
			{
				if (uiVempTraces[ear] == null)
					continue;
				
				result[ear] = new VempViewerSettings()
				{
					VempTracePeakToPeakAmplitude = new double?[uiVempTraces[ear].Count]
				};
				result[ear].Ear = vempViewModel.TestEntities[ear].EEar;
				result[ear].StimulusLevels = uiVempTraces[ear].Values.Select(d => d.StimulusLevel).ToArray();
				result[ear].StimulusFrequencies = uiVempTraces[ear].Values.Select(d => d.StimulusFrequency).ToArray();
				result[ear].InterStimulusInterval = vempViewModel.TestEntities[ear].InterStimulusInterval.Value;
				result[ear].NumberOfTraces = vempViewModel.TestEntities[ear].NumberOfTraces.Value;
				result[ear].ScalingFactor = vempViewModel.ScalingFactor;
				result[ear].IsEmgScalingActivated = vempViewModel.IsEmgScalingSelected;
				result[ear].IsFrequencyModeActivated = vempViewModel.IsFrequencyMode;
				result[ear].IsNormAreaP1 = vempViewModel.IsNormAreaP1;
				result[ear].IsNormAreaN1 = vempViewModel.IsNormAreaN1;
				result[ear].NormAreaP1Range = vempViewModel.NormAreaP1Range;
				result[ear].NormAreaN1Range = vempViewModel.NormAreaN1Range;
				
				{
					var uiVempTracesList = vempViewModel.UiVempTraces[ear]?.Values.ToList() ?? new List<UiVempTrace>();
					int maximumTraceNumber = -1;

					var tracesNotVisible = new HashSet<int>();
					foreach (var uit in uiVempTracesList)
					{
						if (uit == null)
							continue;
						var tn = uit.TraceNumber;
						maximumTraceNumber = Math.Max(maximumTraceNumber, tn);
						if (uit.IsVisible == false)
							tracesNotVisible.Add(tn);
					}

					// Indexed by TraceNumber, not by position, so the array spans 0..highest trace
					// number. Numbers without a trace stay visible. With no traces,
					// maximumTraceNumber stays -1 and the array is empty.
					var vempTracesToShow = new byte[maximumTraceNumber + 1].Populate(TraceIsVisible);
					// mark the ones not visible; the default settings above mean 'visible'.
					foreach (var index in tracesNotVisible)
					{
						vempTracesToShow[index] = TraceIsNotVisible;
					}

					result[ear].VempTracesToShow = vempTracesToShow;
				}

				result[ear].VempTraceSortOption = (int) vempViewModel.VempTraceSortOption;

				var sortedByUserFlag =
					vempViewModel.VempTraceSortOption == VempTraceSortOption.WeightedAverage
					|| vempViewModel.VempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces;

				// In the weighted-average modes the positions come from the
				// weighted traces. The other sort modes take them from the plain trace set.
				result[ear].VempTracesYPositions = GetYStorePositions(
					sortedByUserFlag
						? vempViewModel.UiWeightedVempTraces[ear]
						: vempViewModel.UiVempTraces[ear]);

				// With no highlighted trace, trace 0 is used, and only detail rows for that trace
				// are taken.
				result[ear].HighlightedVempTraceNumber =
					vempViewModel.HighlightedVempTraceNumber[ear].HasValue ?
						vempViewModel.HighlightedVempTraceNumber[ear].Value : 0;
				
				var earCode = ear == 0 ? TestObject.RightEar : TestObject.LeftEar;
				
				var resultDetails = vempViewModel.UiDetailData.Where(
						d => d.Ear.Value == earCode 
						&& d.TraceNumber == result[ear].HighlightedVempTraceNumber).ToList();

				if (resultDetails.Count > 0)
				{
					result[ear].InterAuralPeakToPeakAmplitude =
						resultDetails.Select(d => d.AsymmetryRatio).ToList().First();

					result[ear].InterAuralPeaks = resultDetails.Select(d => new[] {d.InterAural1, d.InterAural2})
						.ToList().First();
				}

				
				
				var vempTracesDictionary = new Dictionary<int, int>();
				if (uiVempTraces[ear] != null)
				{
					foreach (var pair in uiVempTraces[ear])
					{
						var vempTrace = pair.Value;
						if (vempTrace == null)
							continue;
						var traceIndex = pair.Key;
						vempTracesDictionary[traceIndex] = vempTrace.TraceStyle;
					}
				}

				result[ear].VempTraceStyles = vempTracesDictionary;

				var vempTraceLabelsDictionary = new Dictionary<int, string>();
				if (uiVempTraces[ear] != null)
				{
					foreach (var pair in uiVempTraces[ear])
					{
						var vempTrace = pair.Value;
						if (vempTrace == null)
							continue;
						var traceIndex = pair.Key;
						vempTraceLabelsDictionary[traceIndex] = vempTrace.TraceLabel;
					}
				}

				result[ear].VempTraceLabels = vempTraceLabelsDictionary;


				if (uiVempTraces[ear] != null)
				{
					var amountPeaksPerTrace = VempTestHelper.DefaultNumberOfPeaksPerTrace(vempViewModel.TestEntities[ear]);
					var numberOfTraces = uiVempTraces[ear].Count;
					// Matrices are indexed [peak][trace]. Cells with no peak data stay 0, which
					// also marks them invalid.
					var peakMatrixOriginal = new int[amountPeaksPerTrace][];
					var validFlagMatrixOriginal = new int[amountPeaksPerTrace][];
					for (var i = 0; i < amountPeaksPerTrace; i++)
					{
						peakMatrixOriginal[i] = new int[numberOfTraces].Populate(0);
						validFlagMatrixOriginal[i] = new int[numberOfTraces].Populate(0);
					}

					foreach (var uiVempTrace in uiVempTraces[ear].Values)
					{
						var traceIndex = uiVempTrace.TraceNumber; // index to the trace
						// Traces whose TraceNumber is not below the trace count are skipped.
						// Otherwise they would index past the arrays sized by Count.
						if (traceIndex < numberOfTraces && uiVempTrace.VempTracePeaks != null &&
							uiVempTrace.VempTracePeakValidFlags != null)
						{
							for (var j = 0; j < Math.Min(amountPeaksPerTrace, uiVempTrace.VempTracePeaks.Length); j++)
							{
								peakMatrixOriginal[j][traceIndex] = uiVempTrace.VempTracePeaks[j];
								// Any non-zero source flag is stored as 1, so the matrix holds
								// only 0 or 1.
								var validity = uiVempTrace.VempTracePeakValidFlags[j] == 0 ? (byte)0 : (byte)1;
								validFlagMatrixOriginal[j][traceIndex] = validity;
							}

							result[ear].VempTracePeakToPeakAmplitude[traceIndex] = uiVempTrace.VempTracePeakToPeakAmplitude;
						}
					}

					result[ear].VempTracePeaks = peakMatrixOriginal;
					result[ear].VempTraceFlags = validFlagMatrixOriginal;
				}
			}

			// Dereferences TestEntities and UiVempTraces without a null check, after both ears are
			// built.
			SetBinauralMinMaxValues(vempViewModel.TestEntities, vempViewModel.UiVempTraces, result);
			return result;
		}

		/// <summary>
		/// Slaves the min max values.
		/// </summary>
		/// <param name="entities"></param>
		/// <param name="uiVempTraces"></param>
		/// <param name="settings"></param>
		/// <returns></returns>
		public VempViewerSettings[] SetBinauralMinMaxValues(List<VempTestInformation> entities,
			Dictionary<int, UiVempTrace>[] uiVempTraces, VempViewerSettings[] settings)
		{
			// Levels and frequencies from both ears are merged so that both viewers share one axis
			// range. First() throws when no entity has any value.
			var allLevels =
				entities.Where(d => d != null).Select(d => d.StimulusLevel).SelectMany(d => d).Distinct().OrderBy(d => d);
			var allFrequencies =
				entities.Where(d => d != null).Select(d => d.StimulusFrequencies).SelectMany(d => d).Distinct().OrderBy(d => d);
			// Max() over nullable values returns null when no trace has an amplitude, and
			// AmplitudeYMax is then null.
			var maxAmplitude = uiVempTraces.Where(d => d != null).SelectMany(d => d)
				.Select(d => d.Value.VempTracePeakToPeakAmplitude).Where(d => d.HasValue).Max();
			foreach (var s in settings)
				if (s != null)
				{
					s.MinMaxLevels = new int[] {allLevels.First(), allLevels.Last()};
					s.MinMaxFrequencies = new[] {allFrequencies.First(), allFrequencies.Last()};
					s.AmplitudeYMax = maxAmplitude;
				}

			return settings;
		}



		/// <summary>
		/// Retrieves the current settings from a given VempTestInformation object.
		/// </summary>
		/// <param name="vempTestInformation">The Vemp test information object.</param>
		/// <returns>Vemp Viewer settings that are loaded from a Vemp test information object.</returns>
		public VempViewerSettings CreateSettingsFromTestInformation(VempTestInformation vempTestInformation)
		{
			var viewerSettings = new VempViewerSettings();
			if (vempTestInformation == null)
				return viewerSettings;
			viewerSettings.Ear = vempTestInformation.EEar;

			
			viewerSettings.NumberOfTraces = vempTestInformation.NumberOfTraces.Value;
			viewerSettings.StimulusLevels = vempTestInformation.StimulusLevel.Select(d => (int) d).ToArray();
			viewerSettings.StimulusFrequencies = vempTestInformation.StimulusFrequencies.ToArray();

			var maxAmplitude = GetGrandMaxTraceValue(vempTestInformation);
			// A stored scaling value wins. Without one, the peak amplitude is rounded up to the
			// next step of 5000, 10000, 50000 or 100000. Example: a max of 7200 gives 10000, and
			// 50000 or more gives 100000.
			viewerSettings.ScalingFactor = vempTestInformation.SelectedScalingValue ??
				 (maxAmplitude < 5000 ? 5000 : maxAmplitude < 10000 ? 10000 : maxAmplitude < 50000 ? 50000 : 100000);
			// Only values under 100 count as EMG scaling, and the automatic steps above are never
			// that small. So only a stored value can switch EMG scaling on.
			viewerSettings.IsEmgScalingActivated = viewerSettings.ScalingFactor < 100;
			viewerSettings.IsFrequencyModeActivated = vempTestInformation.StimulusFrequencies.Distinct().Count() > 1;

			viewerSettings.VempTraceSortOption = vempTestInformation.SelectedVempChartType.HasValue 
				? vempTestInformation.SelectedVempChartType.Value 
				: (int)VempTraceSortOption.Chronologically;
			viewerSettings.VempTracesYPositions = vempTestInformation.VempTracesYPositions;

			viewerSettings.IsNormAreaP1 = false;
			// TestProtocol 1 uses windows 14–16 (P1) and 9–11 (N1). Every other protocol,
			// including null, uses 12–14 and 22–24.
			viewerSettings.NormAreaP1Range = vempTestInformation.TestProtocol == 1 && vempTestInformation.TestProtocol != null ? 
				new double[2] { 14, 16 } : new double[2] { 12, 14 };

			viewerSettings.IsNormAreaN1 = false;
			viewerSettings.NormAreaN1Range = vempTestInformation.TestProtocol == 1 && vempTestInformation.TestProtocol != null ?
				new double[2] { 9, 11 } : new double[2] { 22, 24 };

			var vempTracesDictionary = new Dictionary<int, int>();

			var vempTraceStyleList = vempTestInformation.VempTraceStyleList ?? new int[0];
			for (int i = 0; i < vempTraceStyleList.Length; i++)
			{
				vempTracesDictionary[i] = vempTraceStyleList[i];
			}

			viewerSettings.VempTraceStyles = vempTracesDictionary;

			var vempTraceLabelsDictionary = new Dictionary<int, string>();

			viewerSettings.VempTracesToShow = null;
			var peakMarker = VempTestHelper.GetLatestVempPeakMarker(vempTestInformation);
			if (peakMarker != null)
			{
				// Peak markers number traces from 1, while the dictionaries here are keyed from 0.
				for (int i = 0, count = vempTestInformation.NumberOfTraces ?? 0; i < count; i++)
				{
					vempTraceLabelsDictionary[i] = peakMarker.GetTraceLabel(i + 1); // traces start with '1'
					if (vempTraceLabelsDictionary[i] == null || vempTraceLabelsDictionary[i] == "")
					{
						// An empty label falls back to "<frequency>Hz" only when the
						// AllowFrequencyChange option is set and trace i has a frequency entry.
						if (TestHelper.IsVempOptionEnabled(vempTestInformation.Options, VempOptions.AllowFrequencyChange) &&
						     vempTestInformation.StimulusFrequencies.Count >= i + 1)
							vempTraceLabelsDictionary[i] = vempTestInformation.StimulusFrequencies[i] + "Hz";
					}
				}

				// A copy is taken so that edits to the settings cannot change the marker's array
				// before it is written back.
				viewerSettings.VempTracesToShow = CloneByteArray(peakMarker.VempTraceVisibilityFlags);
			}
			else
			{
				// create a intermediate PeakMarker in Memory
				peakMarker = VempTestHelper.CreateDefaultPeakMarker(vempTestInformation);
			}

			viewerSettings.VempTraceLabels = vempTraceLabelsDictionary;


			int[][] peaksToDiagramPoints;
			int[][] flagsToDiagramPoints;
			GetPeakInfo(vempTestInformation, peakMarker, out peaksToDiagramPoints, out flagsToDiagramPoints);
			viewerSettings.VempTracePeaks = peaksToDiagramPoints;
			viewerSettings.VempTraceFlags = flagsToDiagramPoints;

			// Min() and Max() throw on an empty list of levels or frequencies.
			viewerSettings.MinMaxLevels = new []
			{
				((int)vempTestInformation.StimulusLevel.Min()),
				((int)vempTestInformation.StimulusLevel.Max())
			};
			viewerSettings.MinMaxFrequencies = new []
			{
				(vempTestInformation.StimulusFrequencies.Min()),
				(vempTestInformation.StimulusFrequencies.Max()),
			};


			viewerSettings.InterStimulusInterval = vempTestInformation.InterStimulusInterval.Value;

			return viewerSettings;
		}

		/// <summary>
		/// Updates the given test information object with the given viewer settings.
		/// </summary>
		/// <param name="vempTestInformation">The Vemp test information object.</param>
		/// <param name="vempViewerSettings">The Vemp viewer settings object.</param>
		public void UpdateTestInformationSettings(VempTestInformation vempTestInformation, VempViewerSettings vempViewerSettings)
		{
			vempTestInformation.SelectedScalingValue = vempViewerSettings.ScalingFactor;
			vempTestInformation.SelectedVempChartType = vempViewerSettings.VempTraceSortOption;
			vempTestInformation.VempTracesYPositions = vempViewerSettings.VempTracesYPositions;

			// ---------------------------- VEMP TRACE STYLES ----------------
			int[] traceStyles = null;
			var tmpVempTraceStyles = vempViewerSettings.VempTraceStyles;
			if (tmpVempTraceStyles != null && tmpVempTraceStyles.Any())
			{
				// Keys become array indices, and gaps are filled with style 0. Example: keys {0,
				// 3} give an array of length 4. An empty or null dictionary stores null.
				traceStyles = new int[tmpVempTraceStyles.Keys.Max() + 1].Populate(0);
				foreach (var pair in tmpVempTraceStyles)
					traceStyles[pair.Key] = pair.Value;
			}

			vempTestInformation.VempTraceStyleList = traceStyles; // this will be serialized when SAVING.

			var peakMarker = VempTestHelper.GetLatestVempPeakMarker(vempTestInformation);
		

			// ---------------------------- VEMP TRACE LABELS ----------------
			var vempTraceLabels = vempViewerSettings.VempTraceLabels;
			// Labels are written only where they differ, so unchanged labels cause no marker
			// writes.
			if (peakMarker != null && vempTraceLabels != null)
			{
				foreach (var pair in vempTraceLabels)
				{
					// 1. for Peak-Marker:
					var traceNumber = pair.Key + 1;
					var uiLabel = pair.Value;
					if (!string.Equals(peakMarker.GetTraceLabel(traceNumber), uiLabel))
						peakMarker.SetTraceLabel(traceNumber, uiLabel);
				}
			}

			// ---------------------------- VEMP TRACE VISIBILITY FLAGS ----------------
			if (peakMarker != null)
			{
				// 1. fill the visibility flag array into the peak marker (or replace the existing one)
				var viewFlags = vempViewerSettings.VempTracesToShow;
				var xFlags = peakMarker.VempTraceVisibilityFlags;
				var bothAreNull = false; // see below.
				// bothAreNull becomes true only when the marker has no flags and none of the first
				// min(viewFlags.Length, NumberOfTraces) UI flags is hidden.
				if (xFlags == null && viewFlags != null)
				{ // if xFlags is null already, then we only replace the array in case one of the traces is actually hidden.
					var count = vempTestInformation.NumberOfTraces ?? 0;
					bothAreNull = true;
					var minValue = Math.Min(viewFlags.Length, count); // can differ if we are in the progress of adding/deleting trace (delete doesn't really delete though).
					for (var i = 0; i < minValue; i++)
					{
						if (viewFlags[i] != TraceIsVisible)
						{
							bothAreNull = false;
							break;
						}
					}
				}
				// its not likely, because we mostly put null in xFlags element when none of the traces are hidden. So we
				// never set the array immediately without checking the if they are the same. (see next if)
				// the special case is that the DB default value in VempTraceVisibilityFlags is null.
				if (bothAreNull!= true && SpecialSequenceEquals(xFlags, viewFlags) != true)
				{
					peakMarker.VempTraceVisibilityFlags = viewFlags;
				}
			}
	

			// ---------------------------- PEAKS (incl. FLAGS) ----------------
			var tmpVempTracePeaks = vempViewerSettings.VempTracePeaks;
			var tmpVempTraceFlags = vempViewerSettings.VempTraceFlags;
			if (peakMarker != null && tmpVempTracePeaks != null && tmpVempTraceFlags != null)
			{
				// Peak numbers start at 1, while the settings matrices are indexed from 0.
				var amountPeaksPerTrace = VempTestHelper.DefaultNumberOfPeaksPerTrace(vempTestInformation);
				for (var peakNumber = 1; peakNumber <= amountPeaksPerTrace; peakNumber++)
				{
					var xIntArray = peakMarker.GetPeakValueList(peakNumber);
					var uiIntArray = tmpVempTracePeaks[peakNumber - 1];
					// Writes happen only on a real difference, so a no-change update leaves the
					// marker untouched. Both sides null count as equal.
					if (!SequenceEquals(xIntArray, uiIntArray))
						peakMarker.SetPeakValueList(peakNumber, uiIntArray);
					var xFlagArray = peakMarker.GetPeakValidFlagList(peakNumber);
					var uiFlagArray = tmpVempTraceFlags[peakNumber - 1];
					if (!SequenceEquals(xFlagArray, uiFlagArray))
						peakMarker.SetPeakValidFlags(peakNumber, uiFlagArray);
				}
			}
		}
		#region Helper Methods Peak Peak Calculation

		/// <summary>
		/// retrueves the peaksMatrix and the validFlagMatrix from the vempTestInformation and the corresponding peakMarker
		/// </summary>
		/// <param name="vempTestInformation"></param>
		/// <param name="peakMarker"></param>
		/// <param name="peaks">peakMatrix to set</param>
		/// <param name="flags">flagMatrix to set</param>
		private static void GetPeakInfo(VempTestInformation vempTestInformation, VempPeakMarker peakMarker, out int[][]peaks, out int[][] flags)
		{
			var amountPeaksPerTrace = VempTestHelper.DefaultNumberOfPeaksPerTrace(vempTestInformation);

			peaks = new int[amountPeaksPerTrace][];
			flags = new int[amountPeaksPerTrace][];
			// With no marker, the outer arrays have the right length but every row stays null.
			if (peakMarker == null)
				return; // (user has never made a selection)

			for (var i = 0; i < amountPeaksPerTrace; i++)
			{
				peaks[i] = peakMarker.GetPeakValueList(i + 1); // peakNumber starts with '1'
				flags[i] = peakMarker.GetPeakValidFlagList(i + 1); // peakNumber starts with '1'
			}
		}

		/// <summary>
		/// Creates a copy of the given byte array.
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		private static byte[] CloneByteArray(byte[] source)
		{
			if (source == null)
				return null;

			var r = new byte[source.Length];
			Array.Copy(source, r, source.Length);
			return r;
		}

		private static bool SequenceEquals<T>(T[] a, T[] b)
		{
			// Identical references, including both null, are equal. Elements compare through
			// object.Equals, which boxes value types.
			if (a == b)
				return true;
			if (a == null || b == null)
				return false;
			if (a.Length != b.Length)
				return false;
			for (var i = 0; i < a.Length; i++)
			{
				if (!object.Equals(a[i], b[i]))
					return false;
			}
			return true;
		}

		/// <summary>
		/// differs from normal SequenceEquals s.t. its does not distinguish in the case when
		/// one of the arrays is exact element larger than the second [You can ignore one element
		/// in a.] and the element count of a[..] is even]. This case arises when a partial test
		/// result is exported where one trace does not yet exist, but the PeakMarker.VempTraceVisibilityFlags array
		/// has already more elements.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		private bool SpecialSequenceEquals(byte[] a, byte[] b)
		{
			if (a == b)
				return true;
			if (a == null || b == null)
				return false;

			// Tolerates exactly one extra trailing flag in a, and only when a has an even length.
			// Example: a of length 4 and b of length 3 compare only a[0..2]. Any other length
			// mismatch means the arrays differ.
			var ignoreSingleElementInA = a.Length == b.Length + 1 && a.Length % 2 == 0;
			if (a.Length != b.Length && !ignoreSingleElementInA)
				return false;
			var count = a.Length - (ignoreSingleElementInA ? 1 : 0);

			for (var i = 0; i < count; i++)
			{
				if (a[i] != b[i])
					return false;
			}
			return true;
		}

		#endregion
		#region YPosition logic

		/// <summary>
		/// Retrieves the byte representation of the current Y-Position traces in the diagram.
		/// </summary>
		/// <param name="vempTraceDictionary">All available UiVempTraces.</param>
		/// <returns>Byte representation of the Y-positions.</returns>
		private byte[] GetYStorePositions(Dictionary<int, UiVempTrace> vempTraceDictionary)
		{
			var arr = new float[0];

			if (vempTraceDictionary == null)
				return EntityFrameworkHelper.CastByteArray(arr);

			arr = new float[vempTraceDictionary.Count];

			// Positions are stored in TestSequenceNumber order, not by dictionary key. This keeps
			// the byte layout independent of key order.
			var traces = vempTraceDictionary.Values.OrderBy(uit => uit.TestSequenceNumber).ToList();
			for (var i = 0; i < traces.Count; i++)
			{
				arr[i] = GetYTraceStorePosition(traces[i]);
			}

			return EntityFrameworkHelper.CastByteArray(arr);
		}

		/// <summary>
		/// Retrieves the Y-Position from a Vemp Ui Trace.
		/// </summary>
		/// <param name="uiVempTrace">The diagrams vemp ui trace detail.</param>
		/// <returns>A float representing the most importand retrieved Y-Position.</returns>
		private float GetYTraceStorePosition(UiVempTrace uiVempTrace)
		{
			var vempTracePosition = default(double?);

			// Precedence is the temporary drag position, then the saved one, then the automatic
			// one. 0 is used when none is set.
			if (uiVempTrace.YPositionTemporary.HasValue)
			{
				vempTracePosition = uiVempTrace.YPositionTemporary;
			}
			else if (uiVempTrace.YPositionSaved.HasValue)
			{
				vempTracePosition = uiVempTrace.YPositionSaved;
			}
			else if (uiVempTrace.YPositionAutomaticCalculation.HasValue)
			{
				vempTracePosition = uiVempTrace.YPositionAutomaticCalculation;
			}

			if (!vempTracePosition.HasValue)
				vempTracePosition = 0d;

			return ((float) (vempTracePosition));
		}

		#endregion
		#region Helper Methods For Peak To Peak amplitude of the Vemp Traces

		private float GetGrandMaxTraceValue(VempTestInformation testInfo)
		{
			var numberOfTraces = testInfo.NumberOfTraces;
			var maxTraceVal = 0.0f;

			// With NumberOfTraces null, the comparison is false and the loop does not run, so the
			// result is 0.
			for (int k = 0; k < numberOfTraces; k++)
			{
				var vempTraceIndex = String.Concat("VempTrace", (k + 1).ToString());
				// Raw samples are read through the properties VempTrace1..VempTraceN by
				// reflection, so a missing property throws here.
				var tmpValue = (Byte[])testInfo.GetType().GetProperty(vempTraceIndex).GetValue(testInfo, null);
				if (testInfo?.VempTraceScalingFactorList[k] > 0)
				{
					// Each byte is taken as an amplitude and multiplied by that trace's scaling
					// factor. Traces with a factor of 0 or less are ignored.
					var tmpMaxVal = tmpValue.Select(
							d => (System.Math.Abs(d) * testInfo.VempTraceScalingFactorList[k]))
							.Max();

					maxTraceVal = (tmpMaxVal > maxTraceVal) ? tmpMaxVal : maxTraceVal;
				}
			}

			return (maxTraceVal);
		}
		#endregion
		#endregion
	}
}
