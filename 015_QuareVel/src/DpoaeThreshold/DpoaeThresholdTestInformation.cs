/*
 * Describes one DPOAE threshold test result as a record that is both a database table row and a
 * data-exchange record. The data-exchange columns are mostly public properties over plain nullable
 * values or over byte arrays. Each array-valued measurement is kept twice: a virtual Byte[]
 * property holds the raw bytes, and a typed array property converts to and from them on every get
 * and set. A few derived read-only views are layered on top of these. The nullable Settings
 * integer is split into four flag booleans, and the DPOAE and noise level lists are shifted by a
 * fixed offset. The static TestTypeSignature is what DpoaeThresholdTestManager compares an
 * audiology test against to decide whether to load these records.
 */
using System;

using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.Type1077;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.DpoaeThreshold
{
    /// <summary>
    /// No history is kept for this table, and instances are exchanged under the DPOAE threshold
    /// record identifier; most exchanged fields below carry their own column number and wire type.
    /// </summary>
    [DbTable(HasHistory = false)]
    [DataExchangeRecord(Identifier = RecordIdentifiers.DpoaeThresholdRecord)]
    public class DpoaeThresholdTestInformation : TestInformationBase
    {
        #region Eigenschaften

        /// <summary>
        /// Static so it can be compared without an instance; DetailTestTypeSignature and
        /// DataExchangeEntitySignature both return this same value, and the test manager matches
        /// audiology tests against it.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get { return Signatures.TestDpoaeThreshold; }
        }

        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        public override TestType TestType
        {
            get { return TestType.DpoaeThreshold; }
        }

        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// The override only forwards to the base property; it exists so the value can carry this
        /// record's own data-exchange column attribute.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TestResult, DataType = DataTypes.Int32)]
        public override Int32? TestResult
        {
            get { return base.TestResult; }
            set { base.TestResult = value; }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticVersion, DataType = DataTypes.Int32)]
        public override Int32? Version
        {
            get { return base.Version; }
            set { base.Version = value; }
        }

        /// <summary>
        /// Bit field read by the four Is... properties below: bit value 1 is frequency modulated, 2
        /// is multi-frequency, 4 is preconfigured test time and 8 is as fast as possible.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeSettings, DataType = DataTypes.Int32)]
        public Int32? Settings { get; set; }

        public Boolean IsDpoaeFrequencyModulated {
            // The HasValue check is what makes a null Settings read as false: without it, null & 1
            // lifts to null, and null != 0 is true in C#. Example: Settings = 5 gives true here
            // and in IsPreconfiguredTestTime, and false in the other two.
            get { return Settings.HasValue && (Settings & 1) != 0; }
        }

        public Boolean IsMultiFrequencyDpoae
        {
            get { return Settings.HasValue && (Settings & 2) != 0; }
        }

        public Boolean IsPreconfiguredTestTime
        {
            get { return Settings.HasValue && (Settings & 4) != 0; }
        }

        public Boolean IsAsFastAsPossibleTest
        {
            get { return Settings.HasValue && (Settings & 8) != 0; }
        }


        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeQuickOverallCriterion, DataType = DataTypes.Int32)]
        public virtual Int32? DpOverallCriterion { get; set; }


        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeSingleCriterion, DataType = DataTypes.Int32)]
        public virtual Int32? DpSingleCriterion { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.OaeLeakCheckStatus, DataType = DataTypes.Int32)]
        public virtual Int32? LeakCheckStatus { get; set; }

        public Boolean LeakCheckStatusBool
        {
            // Hands the raw nullable status to the base class helper, so a null LeakCheckStatus is
            // interpreted there and not here.
            get { return GetLeakCheckStatus(LeakCheckStatus); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeRecalibrations, DataType = DataTypes.Int32)]
        public virtual Int32? Recalibrations { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeCalibrationResult, DataType = DataTypes.Int32)]
        public virtual Int32? CalibrationResult { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticLdpMin, DataType = DataTypes.Int32)]
        public virtual Int32? LdpMin { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticTmin, DataType = DataTypes.Int32)]
        public virtual Int32? MinMeasurementTime { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticTmax, DataType = DataTypes.Int32)]
        public virtual Int32? MaxMeasurementTime { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticMode, DataType = DataTypes.Int32)]
        public virtual Int32? DpDiagnosticMode { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticNumberOfFrequencies, DataType = DataTypes.Int32)]
        public virtual Int32? NumberOfFrequncies { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticNumberOfPoints, DataType = DataTypes.Int32)]
        public virtual Int32? NumberOfPoints { get; set; }

        /// <summary>
        /// Raw byte form of the F2 list; the typed F2ArrayList wrapper reads and writes only
        /// through this property, so both always describe the same data.
        /// </summary>
        public virtual Byte[] F2Array { get; set; }

        /// <summary>
        /// DpoaeDiagnosticF2Array.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticF2Array, DataType = DataTypes.Int32Array)]
        public Int32[] F2ArrayList
        {
            get
            {
                // Decodes the bytes on every read, so to change the data, assign a whole new array
                // to the setter rather than editing the returned elements.
                return F2Array.CastInt32Array();
            }
            set
            {
                // Re-encodes the whole array into bytes and replaces the stored byte array.
                F2Array = value.CastByteArray();
            }
        }


        public virtual Byte[] EstimatedThresholdTypecodes { get; set; }

        /// <summary>
        /// The column is declared as UInt32Array on the exchange side, while the property exposes
        /// and accepts Int32[].
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticEstimatedThresholdTypeCodes, DataType = DataTypes.UInt32Array)]
        public Int32[] EstimatedThresholdTypeCodeList
        {
            get
            {
                return EstimatedThresholdTypecodes.CastInt32Array();
            }
            set
            {
                EstimatedThresholdTypecodes = value.CastByteArray();
            }
        }


        public virtual byte[] EstimatedThresholdValues { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticEstimatedThresholdValues, DataType = DataTypes.UInt32Array)]
        public Int32[] EstimatedThresholdValueList
        {
            get
            {
                return EstimatedThresholdValues.CastInt32Array();
            }
            set
            {
                EstimatedThresholdValues = value.CastByteArray();
            }
        }

        public virtual byte[] EstimatedThresholdL2Minimums { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticEstimatedThresholdL2Min, DataType = DataTypes.UInt32Array)]
        public Int32[] EstimatedThresholdL2MinimumList
        {
            get
            {
                return EstimatedThresholdL2Minimums.CastInt32Array();
            }
            set
            {
                EstimatedThresholdL2Minimums = value.CastByteArray();
            }
        }

        /// <summary>
        /// Obsolete with error set to true makes any use from non-obsolete code a compile error;
        /// the paired wrapper is also marked that way, so it can still read and write this
        /// property.
        /// </summary>
        [Obsolete("Not deliverd by Northwind firmware anymore since revision 3163", true)]
        public virtual byte[] QuickModeSingleResults { get; set; }

        [Obsolete("Not deliverd by Northwind firmware anymore since revision 3163", true)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticQuickModeSingleResults, DataType = DataTypes.Int32Array)]
        public Int32[] QuickModeSingleResultList
        {
            get
            {
                return QuickModeSingleResults.CastInt32Array();
            }
            set
            {
                QuickModeSingleResults = value.CastByteArray();
            }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequencySamplingRate, DataType = DataTypes.Int32)]
        public virtual Int32? FrequencySamplingRate { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticCalibrationFrames, DataType = DataTypes.Int32)]
        public virtual Int32? CalibrationFrames { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticCalibrationValues, DataType = DataTypes.Int32)]
        public virtual Int32? CalibrationValues { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticCalibrationGraphScale, DataType = DataTypes.Float)]
        public virtual Double? CalibrationGraphScale { get; set; }

        public virtual Byte[] CalibrationGraph { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticCalibrationGraph, DataType = DataTypes.Int8Array)]
        public SByte[] CalibrationGraphList
        {
            get
            {
                // Unlike the other wrappers, this one decodes into signed bytes, passing 8 to the
                // cast helper, while the setter encodes with the same CastByteArray used
                // elsewhere.
                return CalibrationGraph.CastSByteArray(8);
            }
            set
            {
                CalibrationGraph = value.CastByteArray();
            }
        }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        public virtual Byte[] Frequency1List { get; set; }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency1List, DataType = DataTypes.Int32Array)]
        public Int32[] Frequency1Elements
        {
            get
            {
                return Frequency1List.CastInt32Array();
            }
            set
            {
                Frequency1List = value.CastByteArray();
            }
        }



        public virtual Byte[] Frequency2List { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency2List, DataType = DataTypes.Int32Array)]
        public Int32[] Frequency2Elements
        {
            get
            {
                return Frequency2List.CastInt32Array();
            }
            set
            {
                Frequency2List = value.CastByteArray();
            }
        }



        /// <summary>
        /// This byte property carries no Obsolete attribute, so code can still read it directly;
        /// only the typed Int32[] wrapper below is blocked at compile time.
        /// </summary>
        public virtual Byte[] NormalizedFrequency1List { get; set; }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency1NormalizedList, DataType = DataTypes.Int32Array)]
        public Int32[] NormalizedFrequency1Elements
        {
            get
            {
                return NormalizedFrequency1List.CastInt32Array();
            }
            set
            {
                NormalizedFrequency1List = value.CastByteArray();
            }
        }



        public virtual Byte[] NormalizedFrequency2List { get; set; }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency2NormalizedList, DataType = DataTypes.Int32Array)]
        public Int32[] NormalizedFrequency2Elements
        {
            get
            {
                return NormalizedFrequency2List.CastInt32Array();
            }
            set
            {
                NormalizedFrequency2List = value.CastByteArray();
            }
        }


        public virtual Byte[] Frequency1NominalLevels { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency1NominalLevels, DataType = DataTypes.UInt32Array)]
        public Int32[] Frequency1NominalLevelElements
        {
            get
            {
                return Frequency1NominalLevels.CastInt32Array();
            }
            set
            {
                Frequency1NominalLevels = value.CastByteArray();
            }
        }

        public virtual Byte[] Frequency2NominalLevels { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency2NominalLevels, DataType = DataTypes.UInt32Array)]
        public Int32[]  Frequency2NominalLevelElements
        {
            get
            {
                return Frequency2NominalLevels.CastInt32Array();
            }
            set
            {
                Frequency2NominalLevels = value.CastByteArray();
            }
        }

        /// <summary>
        /// Not marked obsolete itself, unlike its typed wrapper, so the raw bytes remain accessible
        /// even though Frequency1DspMultElements cannot be used.
        /// </summary>
        public virtual Byte[] Frequency1DspmultList { get; set; }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency1Dspmults, DataType = DataTypes.Int32Array)]
        public Int32[] Frequency1DspMultElements
        {
            get
            {
                return Frequency1DspmultList.CastInt32Array();
            }
            set
            {
                Frequency1DspmultList = value.CastByteArray();
            }
        }

        public virtual Byte[] Frequency2DspmultList { get; set; }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency2Dspmults, DataType = DataTypes.Int32Array)]
        public Int32[] Frequency2DspMultElements
        {
            get
            {
                return Frequency2DspmultList.CastInt32Array();
            }
            set
            {
                Frequency2DspmultList = value.CastByteArray();
            }
        }

         
        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        public virtual Byte[] Frequency1AttList { get; set; }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency1Atts, DataType = DataTypes.Int32Array)]
        public Int32[] Frequency1AttElements
        {
            get
            {
                return Frequency1AttList.CastInt32Array();
            }
            set
            {
                Frequency1AttList = value.CastByteArray();
            }
        }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        public virtual Byte[] Frequency2AttList { get; set; }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency2Atts, DataType = DataTypes.Int32Array)]
        public Int32[] Frequency2AttElements
        {
            get
            {
                return Frequency2AttList.CastInt32Array();
            }
            set
            {
                Frequency2AttList = value.CastByteArray();
            }
        }


        public virtual Byte[] SingleResultList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticSingleResultList, DataType = DataTypes.Int32Array)]
        public Int32[] SingleResultElements
        {
            get
            {
                return SingleResultList.CastInt32Array();
            }
            set
            {
                SingleResultList = value.CastByteArray();
            }
        }


        public virtual Byte[] DpoaeList { get; set; }

        /// <summary>
        /// The column is declared as FloatArray, but the values are decoded into and encoded from
        /// Double[].
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticDpoaeList, DataType = DataTypes.FloatArray)]
        public Double[] DpoaeElements
        {
            get
            {
                return DpoaeList.CastDoubleArray();
            }
            set
            {
                DpoaeList = value.CastByteArray();
            }
        }

        public Double[] CorrectedDpoaeElements
        {
            // Computed on every read from DpoaeElements, with 44.5 subtracted from each element: a
            // stored 10.0 reads as -34.5. A null list gives null.
            get { return FixArrayBy(DpoaeElements, -44.5); }
        }

        public virtual Byte[] NoiseList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticNoiseList, DataType = DataTypes.FloatArray)]
        public Double[] NoiseElements
        {
            get
            {
                return NoiseList.CastDoubleArray();
            }
            set
            {
                NoiseList = value.CastByteArray();
            }
        }

        public Double[] CorrectedNoiseElements
        {
            // Applies the same 44.5 subtraction as CorrectedDpoaeElements, but to the noise list,
            // so both corrected series share one scale.
            get { return FixArrayBy(NoiseElements, -44.5); }
        }


        public virtual Byte[] FrameCounterList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrameCounterList, DataType = DataTypes.Int32Array)]
        public Int32[] FrameCounterElements
        {
            get
            {
                return FrameCounterList.CastInt32Array();
            }
            set
            {
                FrameCounterList = value.CastByteArray();
            }
        }

        public virtual Byte[] ReList { get; set; }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticReList, DataType = DataTypes.FloatArray)]
        public Double[] ReElements
        {
            get
            {
                return ReList.CastDoubleArray();
            }
            set
            {
                ReList = value.CastByteArray();
            }
        }

        public virtual Byte[] ImList { get; set; }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", true)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticImList, DataType = DataTypes.FloatArray)]
        public Double[] ImElements
        {
            get
            {
                return ImList.CastDoubleArray();
            }
            set
            {
                ImList = value.CastByteArray();
            }
        }

        /// <summary>
        /// Obsolete with error set to false only produces a compiler warning, so EnergyList and
        /// EnergyElements can still be used, unlike the lists marked with error true.
        /// </summary>
        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", false)]
        public virtual Byte[] EnergyList { get; set; }

        [Obsolete("Not deliverd by Northwind firmware anymore since 04/13 (revision < 5511)", false)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticEnergyList, DataType = DataTypes.FloatArray)]
        public Double[] EnergyElements
        {
            get
            {
                return EnergyList.CastDoubleArray();
            }
            set
            {
                EnergyList = value.CastByteArray();
            }
        }

        /// <summary>
        /// A single-precision value, in contrast to the Double-based CalibrationGraphScale;
        /// NoiseCancellerStatusBool derives its flag from it.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NoiseCancellerDb, DataType = DataTypes.Float)]
        public virtual Single? NoiseCancellerDb { get; set; }

        public Boolean NoiseCancellerStatusBool
        {
            // The conversion, including what a null value means, is left to the base class helper
            // GetLeakCheckStatus's sibling GetNoiseCancellerStatus.
            get { return GetNoiseCancellerStatus(NoiseCancellerDb); }
        }

        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// Builds a new array with d added to every element, leaving rawArray unmodified; an empty
        /// input yields an empty array.
        /// </summary>
        private static Double[] FixArrayBy(Double[] rawArray, Double d)
        {
            // A missing list stays missing instead of becoming an empty array, so callers can tell
            // no data from no points.
            if (rawArray == null)
            {
                return null;
            }

            var result = new Double[rawArray.Length];
            for (var i = 0; i < result.Length; i++)
            {
                result[i] = rawArray[i] + d;
            }

            return result;
        }

        #endregion Methoden

    }
}
