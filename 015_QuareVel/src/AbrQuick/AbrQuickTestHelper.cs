using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;

using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.AbrQuick {

  public class AbrQuickTestHelper {

    #region constants

    private const int EcgAmpSmooth = 2;
    private const int SpApInvalid = 32767;

    private const int IndexBl = 0;
    private const int IndexSp = 2;
    private const int IndexAp = 3;

    public const int EcgTraceAlt = 2;
    public const int EcgTraceFirst = 0;
    public const int EcgTraceSecond = 1;

    #endregion


    #region initialisation

    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

    #endregion


    #region initialize jewetts

    /// <summary>
    /// Unpacks the marker into working arrays indexed by marker number, where
    /// 1..numberOfJewettsPerTrace are the real markers. The value array has two extra slots: index
    /// 0 holds the baseline and index numberOfJewettsPerTrace+1 holds the per-trace maximum, so
    /// neighbour checks never need bounds tests. In the other arrays, index 0 stays unused.
    /// </summary>
    private static void TransferToArrays(int numberOfTraces, int numberOfJewettsPerTrace, AbrQuickJewettMarker jewetts,
      out int[][] jewettValues, out bool[] missingValues,
      out int[][] oldJewettValues,
      out byte[][] jewettValidities, out bool[] missingValidities,
      out byte[][] oldJewettValidities) {

      Contract.Requires<ArgumentNullException>(jewetts != null, "jewetts!= null");

      // A negative trace count becomes 0, so all inner arrays are empty instead of failing on
      // allocation.
      numberOfTraces = Math.Max(0, numberOfTraces);

      jewettValues = new int[numberOfJewettsPerTrace + 2][];
      oldJewettValues = new int[numberOfJewettsPerTrace + 1][];
      jewettValidities = new byte[numberOfJewettsPerTrace + 1][];
      oldJewettValidities = new byte[numberOfJewettsPerTrace + 1][];
      missingValues = new bool[numberOfJewettsPerTrace + 1];
      missingValidities = new bool[numberOfJewettsPerTrace + 1];

      // New validity flags start at 0. Any positions that the stored list does not cover stay
      // invalid.
      for (var i = 1; i <= numberOfJewettsPerTrace; i++) {
        jewettValues[i] = new int[numberOfTraces];
        jewettValidities[i] = CreateDefaultValidFlags(numberOfTraces);
        oldJewettValues[i] = new int[numberOfTraces];
        oldJewettValidities[i] = new byte[numberOfTraces];
      }

      for (var i = 1; i <= numberOfJewettsPerTrace; i++) {
        var tmpVal = jewetts.GetJewettValueList(i);
        // A stored list shorter than the trace count is only partly copied, and the rest stays 0.
        // The flag forces the padded list to be written back even if nothing else changes.
        missingValues[i] = tmpVal.Length < numberOfTraces;
        Array.Copy(tmpVal, jewettValues[i], missingValues[i] ? tmpVal.Length : numberOfTraces);
        var tmpFlags = jewetts.GetJewettValidFlagList(i);
        missingValidities[i] = tmpFlags.Length < numberOfTraces;
        Array.Copy(tmpFlags, jewettValidities[i], missingValidities[i] ? tmpFlags.Length : numberOfTraces);
        // The old copies are snapshots taken before any repair, used later to detect changes.
        Array.Copy(jewettValues[i], oldJewettValues[i], numberOfTraces);
        Array.Copy(jewettValidities[i], oldJewettValidities[i], numberOfTraces);
      }
    }


    /// <summary>
    /// Writes back only the lists that were padded or that differ from their snapshot. Returns true
    /// if anything was written, so callers know the marker was modified.
    /// </summary>
    private static bool TransferFromArrays(AbrQuickJewettMarker jewetts, int numberOfJewettsPerTrace,
      int[][] newJewettValues, bool[] missingValues, int[][] oldJewettValues,
      byte[][] newJewettValidities, bool[] missingValidities, byte[][] oldJewettValidities) {

      Contract.Requires<ArgumentNullException>(jewetts != null, "jewetts != null");

      var change = false;

      for (var i = 1; i <= numberOfJewettsPerTrace; i++) {
        if (missingValues[i] || !newJewettValues[i].StructuralEquals(oldJewettValues[i])) {
          jewetts.SetJewettValueList(i, newJewettValues[i], true);
          change = true;
        }
        if (missingValidities[i] || !newJewettValidities[i].StructuralEquals(oldJewettValidities[i])) {
          jewetts.SetJewettValidFlags(i, newJewettValidities[i]);
          change = true;
        }
      }

      return change;
    }


    /// <summary>
    /// Process  the ABrQuickJewett data for plotting after loading from the db. 
    /// 
    /// In this function, the data loaded from the database are validated, 
    /// incorrect data are fixed and the values are copied to the containers that
    /// are used for data exchange with the database.
    /// </summary>
    /// <param name="testInformation"></param>
    /// <returns></returns>
    public static bool FixJewetts(AbrQuickTestInformation testInformation) {
      return FixJewetts(testInformation, GetLatestAbrQuickJewettMarker(testInformation));
    }

    /// <summary>
    /// Process  the ABrQuickJewett data for plotting after loading from the db. 
    /// 
    /// In this function, the data loaded from the database are validated, 
    /// incorrect data are fixed and the values are copied to the containers that
    /// are used for data exchange with the database.
    /// </summary>
    /// <param name="testInformation"></param>
    /// <param name="jewetts"></param>
    /// <returns></returns>
    public static bool FixJewetts(AbrQuickTestInformation testInformation, AbrQuickJewettMarker jewetts) {
      // Null input and Quick ABR tests have no markers to repair. They report no change.
      if (testInformation == null || jewetts == null) {
        return false;
      }
      if (testInformation.IsQuickAbr) {
        return false;
      }

      var numberOfTraces = testInformation.NumberOfTraces ?? 0;
      var numberOfJewettsPerTrace = DefaultNumberOfJewettsPerTrace(testInformation);
      var plotStart = testInformation.PlotStart ?? 0;
      var isECochG = testInformation.IsECochG;
      // For ECochG the lowest allowed marker time is the plot start. For ABR it is 0.
      var minimalJewettValue = ConvertXValueToJewettMs(isECochG ? plotStart : 0);

      if (isECochG) {
        if (numberOfTraces == 0) {
          return false;
        }

        int[] eValues, eOldValues;
        bool missingValues;
        byte[][] eValidities, eOldValidities;

        // ECochG keeps one shared marker time list for all traces, with validity flags per trace
        // ([trace][marker]). ABR keeps a value per marker and trace.
        TransferECochGToArrays(numberOfTraces, numberOfJewettsPerTrace, jewetts, out eValues, out missingValues, out eOldValues,
          out eValidities, out eOldValidities);

        // The upper limit comes from the length of trace 2 only.
        var maximalJewettValue = GetMaximalAllowedJewettMs(GetTrace(testInformation, 2), plotStart);
        var eoccupied = new HashSet<int>();
        // Marker times must be distinct. Each marker is moved to the nearest free time that no
        // earlier marker has taken. If none is free, it falls back to the minimum and a warning is
        // logged.
        for (var i = 0; i < numberOfJewettsPerTrace; i++) {
          var fixValue = false;
          var value = eValues[i];
          if (value < minimalJewettValue || value > SpApInvalid) {
            value = minimalJewettValue;
            fixValue = true;
          }

          int newValue;
          if (!FindEmptyJewettLocation(value, eoccupied, minimalJewettValue, maximalJewettValue, out newValue)) {
            Logger.Warning("Not enough space for ECochG jewetts, test ID {0}", testInformation.Id);
            newValue = minimalJewettValue;
          }
          eValues[i] = newValue;
          eoccupied.Add(newValue);
          // Any out-of-range or moved marker invalidates that marker on every trace, because the
          // time list is shared.
          fixValue |= value != newValue;

          if (fixValue) {
            for (int t = 0; t < numberOfTraces; t++) {
              eValidities[t][i] = 0;
            }
          }
        }

        return TransferECochGFromArrays(jewetts, numberOfTraces, eValues, missingValues, eOldValues, eValidities, eOldValidities);

      } else {

        int[][] iValues, iOldValues;
        bool[] missingValues;
        byte[][] iValidities, iOldValidities;
        bool[] missingValidities;

        TransferToArrays(numberOfTraces, numberOfJewettsPerTrace, jewetts, out iValues, out missingValues, out iOldValues,
          out iValidities, out missingValidities, out iOldValidities);

        // fix incorrect data (Values < minimalJewettValue)
        for (var trace = 0; trace < numberOfTraces; trace++) {
          for (var jewett = 1; jewett <= numberOfJewettsPerTrace; jewett++) {
            var value = iValues[jewett][trace];
            // SpApInvalid is also used as the upper bound here. Anything outside the range is
            // reset to the minimum and marked invalid.
            if (value < minimalJewettValue || value > SpApInvalid) {
              // Fix incorrect entries
              FixValue(trace, jewett, minimalJewettValue, iValues, iValidities);
            }
          }
        }

        // First and last jewetts are for Bl and Max
        iValues[0] = CreateDefaultValueList(numberOfTraces, minimalJewettValue);
        // The maximum per trace is the last sample time of that trace. A missing trace gives the
        // time of index 0.
        var maxJewetts = new int[numberOfTraces];
        for (var trace = 0; trace < numberOfTraces; trace++) {
          var values = GetTrace(testInformation, trace + 1);
          maxJewetts[trace] = GetMaximalAllowedJewettMs(values, plotStart);
        }
        // The baseline and maximum are filled only in the working arrays. TransferFromArrays
        // writes back only 1..numberOfJewettsPerTrace, so these two entries are never stored.
        iValues[numberOfJewettsPerTrace + 1] = maxJewetts;

        // ensure consistent set of markers (won't be handled by mouse-click)
        // correct marker overlaps (but strictly monotone)
        const int shiftDistance = EcgAmpSmooth * 2;
        // Enforces a minimum gap of 4 (2 * EcgAmpSmooth) between neighbouring markers.
        ShiftJewetts(numberOfTraces, numberOfJewettsPerTrace, iValues, iValidities, shiftDistance);

        // update internal variables here, otherwise the model may be invalid due plotStart recalculations
        return TransferFromArrays(jewetts, numberOfJewettsPerTrace, iValues, missingValues, iOldValues, iValidities,
          missingValidities, iOldValidities);
      }
    }


    /// <summary>
    /// Any difference in a trace's flags replaces the whole 2D flag array once, then stops
    /// comparing.
    /// </summary>
    private static bool TransferECochGFromArrays(AbrQuickJewettMarker jewetts, int numberOfTraces,
      int[] newValues, bool missingValues, int[] oldValues,
      byte[][] newValidities, byte[][] oldValidities) {

      var change = false;

      if (missingValues || !newValues.StructuralEquals(oldValues)) {
        jewetts.EcochgMarkerValueList = newValues;
        change = true;
      }
      for (var t = 0; t < numberOfTraces; t++) {
        if (!newValidities[t].StructuralEquals(oldValidities[t])) {
          jewetts.EcochgValidFlags2D = newValidities;
          change = true;
          break;
        }
      }

      return change;
    }


    /// <summary>
    /// Copies the stored ECochG lists, padding short or missing ones with 0 (value 0, flag
    /// invalid). All results are clones, so repairs never touch the stored arrays until they are
    /// written back explicitly.
    /// </summary>
    private static void TransferECochGToArrays(int numberOfTraces, int numberOfJewettsPerTrace, AbrQuickJewettMarker jewetts,
      out int[] jewettValues, out bool missingValues, out int[] oldJewettValues,
      out byte[][] jewettValidities, out byte[][] oldJewettValidities) {

      var tmpJewettValues = jewetts.EcochgMarkerValueList;
      var tmpJewettValidities = jewetts.EcochgValidFlags2D ?? new byte[numberOfTraces][];

      if (tmpJewettValues == null || tmpJewettValues.Length < numberOfJewettsPerTrace) {
        missingValues = true;
        jewettValues = new int[numberOfJewettsPerTrace];
        var lenValues = tmpJewettValues == null ? 0 : tmpJewettValues.Length;
        if (tmpJewettValues != null) {
          Array.Copy(tmpJewettValues, jewettValues, tmpJewettValues.Length);
        }
        for (var i = lenValues; i < numberOfJewettsPerTrace; i++) {
          jewettValues[i] = 0;
        }
      } else {
        missingValues = false;
        jewettValues = (int[])tmpJewettValues.Clone();
      }

      // Keeps any stored flag rows beyond numberOfTraces, so writing back does not drop them.
      var numMarkerTraces = Math.Max(numberOfTraces, tmpJewettValidities.Length);
      jewettValidities = new byte[numMarkerTraces][];
      for (var t = 0; t < numMarkerTraces; t++) {
        byte[] tmpValues = null;
        if (t < tmpJewettValidities.Length) {
          tmpValues = tmpJewettValidities[t];
        }

        byte[] newValues;
        if (tmpValues == null || tmpValues.Length < numberOfJewettsPerTrace) {
          newValues = new byte[numberOfJewettsPerTrace];
          int lenValues;
          if (tmpValues == null) {
            lenValues = 0;
          } else {
            lenValues = tmpValues.Length;
            Array.Copy(tmpValues, newValues, lenValues);
          }
          for (var i = lenValues; i < numberOfJewettsPerTrace; i++) {
            newValues[i] = 0;
          }
        } else {
          newValues = (byte[])tmpValues.Clone();
        }

        jewettValidities[t] = newValues;
      }

      oldJewettValues = (int[])jewettValues.Clone();
      oldJewettValidities = new byte[jewettValidities.Length][];
      for (var i = 0; i < jewettValidities.Length; i++) {
        oldJewettValidities[i] = (byte[])jewettValidities[i].Clone();
      }
    }


    /// <summary>
    /// Searches outward from the value, which is first clamped to [min, max], checking one step up
    /// and then one step down each round, so the nearest free slot wins and ties favour the upper
    /// one. Example: value 5, occupied {5,6}, range 0..10. Round 1 checks 5 up and 5 down, both
    /// taken. Round 2 finds 6 taken and 4 free, so it returns 4. Returns false with insertValue
    /// unchanged if the range is empty or full.
    /// </summary>
    private static bool FindEmptyJewettLocation(int value, HashSet<int> occupied, int minimalAllowedJewettValue, int maximalAllowedJewettValue, out int insertValue) {
      insertValue = value;
      if (minimalAllowedJewettValue > maximalAllowedJewettValue) {
        return false;
      }
      int down;
      var up = down = Math.Max(minimalAllowedJewettValue, Math.Min(maximalAllowedJewettValue, value));
      var stepUp = true;
      var stepDown = true;

      do {
        if (stepUp) {
          if (up <= maximalAllowedJewettValue) {
            if (!occupied.Contains(up)) {
              insertValue = up;
              return true;
            }
            up++;
          } else {
            stepUp = false;
          }
        }

        if (stepDown) {
          if (down >= minimalAllowedJewettValue) {
            if (!occupied.Contains(down)) {
              insertValue = down;
              return true;
            }
            down--;
          } else {
            stepDown = false;
          }
        }
      } while (stepUp || stepDown);

      return false;
    }


    /// <summary>
    /// Uses the time of the last sample index. A null or empty trace uses index 0.
    /// </summary>
    private static int GetMaximalAllowedJewettMs(sbyte[] trace, int plotStart) {
      return ConvertSeriesIndexToJewettMsSafely(trace == null ? 0 : Math.Max(trace.Length - 1, 0), plotStart);
    }


    /// <summary>
    /// Any repaired value is also marked invalid, so the user sees it must be confirmed.
    /// </summary>
    private static void FixValue(int trace, int jewett, int value, int[][] jewettValues, byte[][] jewettValidities) {
      jewettValues[jewett][trace] = value;
      jewettValidities[jewett][trace] = 0;
    }

    #endregion



    #region converting markerjewett values to user interface values x and traceIndex

    /// <summary>
    /// Converts the given jewettValue to an x-value that can be used for the hole graph (selecting the trace values).
    /// </summary>
    /// <param name="jewettValue"></param>
    /// <returns></returns>
    public static int ConvertJewettMsToXValue(int jewettValue) {
      return Convert.ToInt32(jewettValue);
    }


    /// <summary>
    /// Converts the given jewettValue to an trace-index that can be used to access the trace values.
    /// e.g.
    /// var y = trace[ConvertJewettMsToSeriesIndex(jewett, pStart)]
    /// </summary>
    /// <param name="jewettValue"></param>
    /// <param name="pStart"></param>
    /// <returns></returns>
    public static int ConvertJewettMsToSeriesIndex(int jewettValue, int? pStart) {
      // A missing plot start counts as 0. Example: time 25 with plot start 10 gives index 15.
      var internalPstart = pStart ?? 0;
      return Convert.ToInt32(jewettValue) - internalPstart;
    }


    /// <summary>
    /// Converts the given trace-index to an x-value that can be used for the hole graph (selecting the trace values).
    /// e.g. jewettlocations should be set to
    /// jewettLocationX = ConvertSeriesIndexToXValue(jewettIndex, pStart)
    /// jewettLocationY = trace[jewettIndex]
    /// </summary>
    /// <param name="index"></param>
    /// <param name="pStart"></param>
    /// <returns></returns>
    public static double ConvertSeriesIndexToXValue(int index, int? pStart) {
      var internalPStart = pStart ?? 0;
      var xValue = index + internalPStart;
      return xValue;
    }


    /// <summary>
    /// Converts the given trace-index to a jewett time [ms] value that can be used to compare
    /// with jewetts (but not to access the trace!).
    /// </summary>
    /// <param name="index"></param>
    /// <param name="pStart"></param>
    /// <returns></returns>
    public static int ConvertSeriesIndexToJewettMs(int index, int? pStart) {
      var xValue = ConvertSeriesIndexToXValue(index, pStart);
      return ConvertXValueToJewettMs(xValue);
    }


    /// <summary>
    /// Converts the given x-value that might be stored as time (jewett)
    /// to an x-value that can be used for the hole graph (selecting the trace values),
    /// and that might be discrete in time (traceIndex).
    /// </summary>
    /// <param name="xValue"></param>
    /// <returns></returns>
    public static double ConvertXValueToXValueWithJewett(double xValue) {
      var xValueInt = ConvertJewettMsToXValue(ConvertXValueToJewettMs(xValue));
      return xValueInt;
    }


    /// <summary>
    /// Converts the given  duration to an x-value that might be as well used as time in jewett markers.
    /// </summary>
    /// <param name="xValue"></param>
    /// <returns></returns>
    public static int ConvertXValueToJewettMs(double xValue) {
      return Convert.ToInt32(xValue);
    }


    /// <summary>
    /// This function calculates the jewett time with the given index and plotstart. 
    /// Afterwards, it is checked that the lineindex does not exceed that time index used
    /// when plotting was done.
    /// </summary>
    /// <param name="index"></param>
    /// <param name="pStart"></param>
    /// <returns></returns>
    public static int ConvertSeriesIndexToJewettMsSafely(int index, int? pStart) {
      // Lowers the time until it maps back to an index within [0, index]. A negative index ends
      // the loop with 0.
      var jewettValue = ConvertSeriesIndexToJewettMs(index, pStart);
      int jewettIndex;
      do {
        jewettIndex = ConvertJewettMsToSeriesIndex(jewettValue, pStart);
        if (jewettIndex >= 0 && jewettIndex <= index) {
          return jewettValue;
        }

        // decrease jewettLabel
        jewettValue--;
      } while (jewettIndex >= 0);

      return 0;
    }

    #endregion


    #region misc


    /// <summary>
    /// Trace numbers are 1-based (1..16). Any other number gives null.
    /// </summary>
    public static sbyte[] GetTrace(AbrQuickTestInformation testDetail, int traceNumber) {
      switch (traceNumber) {
      case 1:
        return testDetail.AbrTrace1;
      case 2:
        return testDetail.AbrTrace2;
      case 3:
        return testDetail.AbrTrace3;
      case 4:
        return testDetail.AbrTrace4;
      case 5:
        return testDetail.AbrTrace5;
      case 6:
        return testDetail.AbrTrace6;
      case 7:
        return testDetail.AbrTrace7;
      case 8:
        return testDetail.AbrTrace8;
      case 9:
        return testDetail.AbrTrace9;
      case 10:
        return testDetail.AbrTrace10;
      case 11:
        return testDetail.AbrTrace11;
      case 12:
        return testDetail.AbrTrace12;
      case 13:
        return testDetail.AbrTrace13;
      case 14:
        return testDetail.AbrTrace14;
      case 15:
        return testDetail.AbrTrace15;
      case 16:
        return testDetail.AbrTrace16;
      default:
        return null;
      }
    }


    /// <summary>
    /// Returns the most recently created and not null entity of type AbrQuickJewettMarker.
    /// </summary>
    /// <param name="testInformation">The ABR quick test information.</param>
    /// <returns>
    /// The most recently created and not null entity of type AbrQuickJewettMarker 
    /// or <code>null</code> if there does not exist one.
    /// </returns>
    public static AbrQuickJewettMarker GetLatestAbrQuickJewettMarker(AbrQuickTestInformation testInformation) {
      if (testInformation == null) {
        return null;
      }

      var markers = testInformation.AbrQuickJewettMarkers;
      if (markers == null) {
        return null;
      }

      // Uses the newest CreationDate. Returns null for an empty collection.
      return markers.OrderByDescending(t => t.CreationDate).FirstOrDefault();
    }


    /// <summary>
    /// Shifts (on all channels) jewetts until they have at least a distance of shiftDistance.
    /// </summary>
    /// <param name="numberOfTraces"></param>
    /// <param name="numberOfJewettsPerTrace"></param>
    /// <param name="jewettValues"></param>
    /// <param name="jewettValidities"></param>
    /// <param name="shiftDistance"></param>
    private static void ShiftJewetts(int numberOfTraces, int numberOfJewettsPerTrace, int[][] jewettValues,
      byte[][] jewettValidities, int shiftDistance) {

      // For each trace, the markers must fit between the baseline (slot 0) and the maximum (slot
      // N+1).
      for (var trace = 0; trace < numberOfTraces; trace++) {
        // special case: not enough space between BL and max --> do simply 1,2,...
        if (jewettValues[numberOfJewettsPerTrace + 1][trace] - jewettValues[0][trace] < shiftDistance * numberOfJewettsPerTrace) {
          for (var jewett = 1; jewett <= numberOfJewettsPerTrace; jewett++) {
            if (jewettValues[jewett][trace] != jewett) {
              FixValue(trace, jewett, jewett, jewettValues, jewettValidities);
            }
          }
          continue;
        }

        // go upwards until all jewetts have the correct distance
        for (var jewett = 1; jewett <= numberOfJewettsPerTrace; jewett++) {
          var distance = jewett == 1 ? 0 : shiftDistance;
          var minValue = jewettValues[jewett - 1][trace] + distance;
          if (jewettValues[jewett][trace] < minValue) {
            FixValue(trace, jewett, minValue, jewettValues, jewettValidities);
          }
        }
        // go downwards until all jewetts have the correct distance
        for (var jewett = numberOfJewettsPerTrace; jewett >= 1; jewett--) {
          var distance = jewett == numberOfJewettsPerTrace ? 0 : shiftDistance;
          var maxValue = jewettValues[jewett + 1][trace] - distance;
          if (jewettValues[jewett][trace] > maxValue) {
            FixValue(trace, jewett, maxValue, jewettValues, jewettValidities);
          }
        }
      }
    }


    public static AbrQuickJewettMarker CreateDefaultJewettMarker(AbrQuickTestInformation testInformation) {
      Contract.Requires<ArgumentNullException>(testInformation != null, "testInformation != null");

      var id = testInformation.Id;
      var now = DateTime.Now;
      var jewettMarker = new AbrQuickJewettMarker {
        Id = id,
        ReferenceId = id,
        Created = now,
        Modified = now,
        CreationDate = testInformation.TestTimeStamp
      };

      var numberOfTraces = Math.Max(0, testInformation.NumberOfTraces ?? 0);
      var numberOfJewettsPerTrace = DefaultNumberOfJewettsPerTrace(testInformation);

      for (var i = 1; i <= numberOfJewettsPerTrace; i++) {
        // The default times are 20, 30, 40, ... with flags 0. FixJewetts then clamps and spaces
        // them against the real traces.
        var values = CreateDefaultValueList(numberOfTraces, (i + 1) * 10);
        var flags = CreateDefaultValidFlags(numberOfTraces);
        jewettMarker.SetJewettValueList(i, values, false);
        jewettMarker.SetJewettValidFlags(i, flags);
      }

      FixJewetts(testInformation, jewettMarker);
      return jewettMarker;
    }


    public static JewettMarkerMode GetMarkerMode(AbrQuickTestInformation testInformation) {
      if (testInformation == null || testInformation.IsQuickAbr) {
        return JewettMarkerMode.NoMarkers;
      }
      if (testInformation.IsECochG) {
        return JewettMarkerMode.ECochG;
      }
      return JewettMarkerMode.Abr;
    }
    
    
    /// <summary>
    /// A missing type code gives 4 markers. An unknown one gives 4 and logs a warning. EP has 0
    /// markers, which also disables marker movement.
    /// </summary>
    public static int DefaultNumberOfJewettsPerTrace(AbrQuickTestInformation testInformation) {
      var tt = (RecordIdentifiers?)testInformation.TestTypeCode;
      if (tt == null) {
        return 4;
      }
      switch (tt.Value) {
      case RecordIdentifiers.AbrRecord:
      case RecordIdentifiers.QuickAbrRecord:     return 4;
      case RecordIdentifiers.EAbrRecord:               return 0;
      case RecordIdentifiers.ECochGRecord:        return 7;
      }
      Logger.Warning("Unknown ABR quick test type {0} for test ID {1}", testInformation.TestTypeCode, testInformation.Id);
      return 4;
    }



    public static bool IsJewettMovementAllowed(AbrQuickTestInformation testInformation) {
      return testInformation != null && DefaultNumberOfJewettsPerTrace(testInformation) > 0;
    }


    private static int[] CreateDefaultValueList(int numberOfTraces, int value) {
      return new int[numberOfTraces].Populate(value);
    }


    private static byte[] CreateDefaultValidFlags(int numberOfTraces)
    {
      return new byte[numberOfTraces].Populate((byte)0);
    }

    #endregion



    #region compute Ap & Sp amplitudes

    /// <summary>
    /// Averages both scaled traces sample by sample, then measures SP and AP as windowed means
    /// minus the baseline mean. abrTrace2 must be at least as long as abrTrace1, and the marker
    /// arrays must reach index 3.
    /// </summary>
    public static void ComputeEcgAmplitudes(sbyte[] abrTrace1, float scalingFactor1, sbyte[] abrTrace2, float scalingFactor2,
      int[] markerValues, byte[] markerFlags, int? plotStart,
      out int? spAmplitude, out int? apAmplitude) {

      var bl = 0.0f;
      var sumsmooth = 0.0f;
      var trace1 = 0.0f;
      var trace2 = 0.0f;

      spAmplitude = null;
      apAmplitude = null;

      var maXLength = abrTrace1.Length;
      var maxTrace = new float[maXLength];

      // Unwrap the traces
      for (var t = 0; t < maXLength; t++) {
        trace1 = abrTrace1[t] * scalingFactor1;
        trace2 = abrTrace2[t] * scalingFactor2;
        maxTrace[t] = (trace1 + trace2) / 2;
      }

      // Compute the baseline
      if ((markerFlags[IndexBl]) != 0) {
        // "??" binds looser than "-", so a null plotStart makes uTime 0, not the raw marker value.
        var uTime = markerValues[IndexBl] - plotStart ?? 0;
        var k = 0;
        // Window of ±2 samples, clipped at the trace ends. Example: uTime 10 averages indices
        // 8..12 (5 samples), while uTime 0 averages only 0..2.
        var i = Math.Max(uTime - EcgAmpSmooth, 0);
        for (; i <= Math.Min(uTime + EcgAmpSmooth, maXLength - 1); i++) {
          bl = bl + maxTrace[i];
          k = k + 1;
        }
        // If the baseline flag is 0, the baseline stays 0 and amplitudes are raw means.
        bl = bl / k;
      }

      // Compute the SP amplitude
      sumsmooth = 0.0f;
      if ((markerFlags[IndexSp]) != 0) {
        var uTime = markerValues[IndexSp] - plotStart ?? 0;
        var k = 0;
        var i = Math.Max(uTime - EcgAmpSmooth, 0);
        for (; i <= Math.Min(uTime + EcgAmpSmooth, maXLength - 1); i++) {
          sumsmooth = sumsmooth + maxTrace[i];
          k = k + 1;
        }

        sumsmooth = sumsmooth / k;
        // The cast truncates toward zero. Example: 12.7 - 3.2 = 9.5, stored as 9.
        spAmplitude = (int)(sumsmooth - bl);
      }

      // Compute the AP amplitude
      sumsmooth = 0.0f;
      if ((markerFlags[IndexAp]) != 0) {
        var uTime = markerValues[IndexAp] - plotStart ?? 0;
        var k = 0;
        var i = Math.Max(uTime - EcgAmpSmooth, 0);
        for (; i <= Math.Min(uTime + EcgAmpSmooth, maXLength - 1); i++) {
          sumsmooth = sumsmooth + maxTrace[i];
          k = k + 1;
        }

        sumsmooth = sumsmooth / k;
        apAmplitude = (int)(sumsmooth - bl);
      }
    }


    public static string ApMarkerText(int? apAmplitude) {
      return apAmplitude == null ? string.Empty : string.Format("AP {0}nV", apAmplitude.Value);
    }


    public static string SpMarkerText(int? spAmplitude) {
      return spAmplitude == null ? string.Empty : string.Format("SP {0}nV", spAmplitude.Value);
    }


    public static string SpApMarkerText(int? spAmplitude, int? apAmplitude) {
      // No ratio is shown if either amplitude is missing or zero, which also avoids dividing by
      // zero. Example: SP 150 and AP 300 give "SP/AP 0.50".
      return spAmplitude == null || spAmplitude.Value == 0 || apAmplitude == null || apAmplitude.Value == 0
        ? string.Empty
        : string.Format("SP/AP {0:0.00}", (double?)spAmplitude / apAmplitude.Value);
    }

    #endregion
  }
}
