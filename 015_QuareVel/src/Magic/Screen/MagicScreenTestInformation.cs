/*
 * Turns the raw arrays of one stored MAGIC screen result into a grid of points, one per screened
 * level and frequency, and exposes the same data as typed columns for data exchange. Most byte[]
 * properties hold the stored form, and int[] or short[] companion properties convert to and from
 * them through EntityFrameworkHelper on each read and write. GetMagicScreenPoints reads
 * FlashSettings, FrequencyTestList, AudioHistoryList, AudiogramThresholds and ScreeningLevel.
 * PointList builds the grid once and then keeps it, so those inputs must be set before its first
 * read. The three Export lists drop points without a result and return parallel arrays aligned by
 * index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.Automaton;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Magic.Screen
{
    /// <summary>
    /// The MAGIC analysis results
    /// </summary>
    [DbTable(Name = "MagicScreenTestInformation", HasHistory = false)]
    [DataExchangeRecord(Identifier = RecordIdentifiers.MagicScreenRecord)]
    public class MagicScreenTestInformation : TestInformationBase
    {
        /// <summary>
        /// Filled on the first read of PointList and not rebuilt afterwards, so later changes to
        /// the arrays it was built from are not reflected in it.
        /// </summary>
        private List<MagicScreenPoint> _pointList;

        /// <summary>
        /// Signature of the test type associated with this detail type
        /// </summary>
        public static Guid TestTypeSignature
        {
            get
            {
                return Signatures.TestMagicScreen;
            }
        }

        /// <summary>
        /// Returns the same static signature as TestTypeSignature; DataExchangeEntitySignature does
        /// the same, so the detail type and the exchange entity share one identifier.
        /// </summary>
        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// Return the type of the data exchange entity in case the test result should be easily importable
        /// via Excel mapping or the result is only an internal one
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.MagicScreen; }
        }

        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

        public List<MagicScreenPoint> PointList
        {
            get { return _pointList ?? (_pointList = GetMagicScreenPoints()); }
        }

        /// <summary>
        /// Points keep None when their level is not configured at that frequency or the threshold
        /// cast was caught; filtering here keeps them out of all three export arrays.
        /// </summary>
        private IEnumerable<MagicScreenPoint> PointListWithoutNones
        {
            get { return PointList.Where(p => p.Result != MagicSingleTestResult.None); }
        }

        /// <summary>
        /// Element i of ExportResultList, ExportFrequencyList and ExportLevelList describe the same
        /// point, since each projects the same filtered sequence in the same order.
        /// </summary>
        public int[] ExportResultList
        {
            get { return PointListWithoutNones.Select(p => (int)p.Result).ToArray(); }
        }

        public int[] ExportFrequencyList
        {
            get { return PointListWithoutNones.Select(p => p.Frequency).ToArray(); }
        }

        public int[] ExportLevelList
        {
            get { return PointListWithoutNones.Select(p => p.Level).ToArray(); }
        }

        /// <summary>
        /// Builds points level by level, and within each level frequency by frequency in
        /// FrequencyTestList order. Levels come from the FlashSettings bits when that path applies;
        /// otherwise ScreeningLevel is the only level and each threshold byte is cast directly.
        /// </summary>
        private List<MagicScreenPoint> GetMagicScreenPoints()
        {
            // A level's position in this table is the bit number tested in FlashSettings; for
            // example 35 sits at index 3 and is tested with mask 8.
            var levelList = new[] { 20, 25, 30, 35, 40, 45, 60 };

            var resultList = new List<MagicScreenPoint>();
            var screenerLevels = new List<int>();

            // FlashSettings is indexed below, so the configured-level path needs it non-null;
            // otherwise the grid falls back to the single ScreeningLevel.
            if ((FirmwareVersion > 4744) && (FlashSettings != null))
            {
                // Each level is added at most once because of the break, and the list keeps
                // ascending table order. If no bit is set for any frequency, the list stays empty
                // and no points are produced.
                for (var levelIndex = 0; levelIndex < 7; levelIndex++)
                {
                    for (var frequencyIndex = 0; frequencyIndex < FrequencyTestList.Length; frequencyIndex++)
                    {
                        if (IsLevelConfiguredForMeasurementAtFrequency(levelIndex, frequencyIndex))
                        {
                            screenerLevels.Add(levelList[levelIndex]);
                            break;
                        }
                    }
                }
            }
            else
            {
                screenerLevels.Add(ScreeningLevel);
            }

            var levelElements = screenerLevels.ToArray();

            foreach (var mlevel in levelElements)
            {
                // In the single-level case this can be -1 when ScreeningLevel is not in the table,
                // but the index is then unused because that case takes the direct-cast branch
                // below.
                var levelIndex = Array.IndexOf(levelList, mlevel);
                for (var frequencyIndex = 0; frequencyIndex < FrequencyTestList.Length; frequencyIndex++)
                {
                    var testResult = MagicSingleTestResult.None;

                    try
                    {
                        // The comparison against AudioHistoryList runs only with more than one
                        // level; a single configured level from FlashSettings also takes the
                        // direct-cast branch.
                        if (levelElements.Length > 1 && FlashSettings != null)
                        {
                            // Frequencies where this level's bit is clear stay None; they remain
                            // in PointList but are dropped from the exports.
                            if (IsLevelConfiguredForMeasurementAtFrequency(levelIndex, frequencyIndex))
                            {
                                // The short is widened to int and Int32.CompareTo yields -1, 0 or
                                // 1. Example: with history 25, level 20 gives -1 and
                                // InvalidResponse, level 25 gives 0 and the stored threshold byte,
                                // level 30 gives 1 and Incomplete.
                                var order = mlevel.CompareTo(AudioHistoryList[frequencyIndex]);
                                switch (order)
                                {
                                    case -1:
                                        testResult = MagicSingleTestResult.InvalidResponse;
                                        break;
                                    case 0:
                                        testResult = (MagicSingleTestResult) AudiogramThresholds[frequencyIndex];
                                        break;
                                    case 1:
                                        testResult = MagicSingleTestResult.Incomplete;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            testResult = (MagicSingleTestResult)AudiogramThresholds[frequencyIndex];
                        }
                    }
                    catch (InvalidCastException icex)
                    {
                        // Only InvalidCastException is caught here; the warning logs the threshold
                        // byte and the point is still added below with None.
                        Logger.Warning(icex, "MAGIC Screen viewer is processing an invalid test result {0}", AudiogramThresholds[frequencyIndex]);
                    }


                    // Every level and frequency pair yields one point, so two levels over the
                    // eight default frequencies give 16 entries.
                    resultList.Add(new MagicScreenPoint(
                        FrequencyTestList[frequencyIndex],
                        mlevel,
                        testResult));
                }
            }

            return resultList;
        }

        private static readonly ILogger Logger = LogFactory.Instance.Create("MagicScreenTestInformation");

        /// <summary>
        /// Used by FrequencyTestList whenever the stored frequency list is null, empty or does not
        /// start at 250.
        /// </summary>
        private static readonly int[] DefaultFrequencyList = { 250, 500, 1000, 2000, 3000, 4000, 6000, 8000 };

        private bool IsLevelConfiguredForMeasurementAtFrequency(int levelIndex, int frequencyIndex)
        {
            // Per-frequency settings start at byte offset 8, one byte per frequency index, with
            // bit levelIndex marking a level. Example: frequencyIndex 2 and levelIndex 3 test
            // FlashSettings[10] & 8, so FlashSettings needs at least 8 plus the frequency count
            // bytes.
            return (FlashSettings[8 + frequencyIndex] & (1 << levelIndex)) != 0;
        }
        #region Summary information at the beginning of the file

        /// <summary>
        /// The overall result of the audiogram
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenTestResult, DataType = DataTypes.Int32)]
        public override int? TestResult
        {
            // Only forwards to the base value; the override exists to carry the data exchange
            // column attribute.
            get { return base.TestResult; }
            set { base.TestResult = value; }
        }

        /// <summary>
        /// Version of the data protocol as defined in the instrument manual
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenVersion, DataType = DataTypes.Int32)]
        public override int? Version
        {
            get { return base.Version; }
            set { base.Version = value; }
        }

        #endregion

        /// <summary>
        /// The audiogram test frequencies as stored byte array
        /// </summary>
        public virtual byte[] AudiogramFrequencies { get; set; }

        /// <summary>
        /// Each read and write converts through EntityFrameworkHelper to and from
        /// AudiogramFrequencies, the byte[] that holds the stored form.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenAudiogramFrequenciesList, DataType = DataTypes.Int32Array)]
        public int[] AudiogramFrequencyList
        {
            get { return EntityFrameworkHelper.CastInt32Array(AudiogramFrequencies); }
            set { AudiogramFrequencies = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Indexed by frequency position and cast to MagicSingleTestResult wherever a point takes
        /// its result directly.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenAudiogramThresholds, DataType = DataTypes.UInt8Array)]
        public virtual byte[] AudiogramThresholds { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels125Hz, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Levels125Hz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels250Hz, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Levels250Hz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels500Hz, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Levels500Hz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels1kHz, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Levels1kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels2kHz, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Levels2kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels3kHz, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Levels3kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels4kHz, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Levels4kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels6kHz, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Levels6kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels8kHz, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Levels8kHz { get; set; }

        public virtual byte[] ResponseTime { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenResponseTimeList, DataType = DataTypes.Int32Array)]
        public int[] ResponseTimeList
        {
            get { return EntityFrameworkHelper.CastInt32Array(ResponseTime); }
            set { ResponseTime = EntityFrameworkHelper.CastByteArray(value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenButtonsPressed, DataType = DataTypes.UInt8Array)]
        public virtual byte[] ButtonsPressed { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenMeasurementDuration, DataType = DataTypes.Int32)]
        public virtual int? MeasurementDuration { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenMeasurementNumber, DataType = DataTypes.Int32)]
        public virtual int? MeasurementNumber { get; set; }

        public virtual byte[] MuteCounter { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenMuteCounterList, DataType = DataTypes.Int32Array)]
        public int[] MuteCounterList
        {
            get { return EntityFrameworkHelper.CastInt32Array(MuteCounter); }
            set { MuteCounter = EntityFrameworkHelper.CastByteArray(value); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenPreceedingNo, DataType = DataTypes.Int32)]
        public virtual int? PreceedingNo { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenBmStimulusType, DataType = DataTypes.Int32)]
        public virtual int? BmStimulusType { get; set; }

        public virtual byte[] FrequencyList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenFrequenciesList, DataType = DataTypes.Int32Array)]
        public int[] FrequenciesList
        {
            get { return EntityFrameworkHelper.CastInt32Array(FrequencyList); }
            set { FrequencyList = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// The frequencies of the test, the default frequencies are used if the stored list does not start at 250 Hz
        /// </summary>
        public int[] FrequencyTestList
        {
            get
            {
                // The stored list is chosen only when it starts at 250; each check reads
                // AudiogramFrequencyList again, converting the bytes on every read.
                if (AudiogramFrequencyList != null && AudiogramFrequencyList.Length != 0 && AudiogramFrequencyList[0] == 250)
                {
                    return AudiogramFrequencyList;
                }

                return DefaultFrequencyList;
            }
        }

        /// <summary>
        /// The only level in the grid when the firmware value or a missing FlashSettings rules out
        /// the configured-level path.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenScreeningLevel, DataType = DataTypes.Int32)]
        public virtual int ScreeningLevel { get; set; }

        /// <summary>
        /// From offset 8 on, one byte per frequency holds a bitmask with one bit per entry of the
        /// seven-level table in GetMagicScreenPoints.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenFlashSettings, DataType = DataTypes.UInt8Array)]
        public virtual byte[] FlashSettings { get; set; }

        public virtual byte[] AudioHistory { get; set; }

        /// <summary>
        /// Read by frequency index and compared against each configured level, so with several
        /// levels it needs at least as many entries as FrequencyTestList.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenAudioHistory, DataType = DataTypes.Int16Array)]
        public short[] AudioHistoryList
        {
            get { return EntityFrameworkHelper.CastInt16Array(AudioHistory); }
            set { AudioHistory = EntityFrameworkHelper.CastByteArray(value); }
        }
    }
}
