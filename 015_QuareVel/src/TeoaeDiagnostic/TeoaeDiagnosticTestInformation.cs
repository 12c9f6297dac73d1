using System;
using QuareVel.AudiologyTest;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.TeoaeDiagnostic
{
    /// <summary>
    /// Class that holds the information about a TEOAE diagnostic test
    /// </summary>
    [Serializable]
    [DbTable(Name = "TEOAEDiagnosticTestInformation", HasHistory = false)]
    [DataExchangeRecord(Identifier = RecordIdentifiers.TeoaeDiagnosticRecord)]
    public class TeoaeDiagnosticTestInformation : TestInformationBase
    {
        /// <summary>
        /// Gets the signature of the entity
        /// </summary>
        public static Guid TestTypeSignature
        {
            // The signature is shared through TestTypeSignature so the detail signature and the
            // data exchange signature always match this one value.
            get
            {
                return Signatures.TestTeoaeDiagnostic;
            }
        }

        /// <summary>
        /// Gets the signature of the entity
        /// </summary>
        public override Guid DetailTestTypeSignature
        {
            get
            {
                // Returns the static signature, so every instance reports the same test type as
                // the class.
                return TestTypeSignature;
            }
        }

        /// <summary>
        /// Gets the type of the test.
        /// </summary>
        /// <value>
        /// The type of the test.
        /// </value>
        public override TestType TestType
        {
            get { return TestType.TeoaeDiagnostic; }
        }

        /// <summary>
        /// Gets the data exchange entity signature.
        /// </summary>
        /// <value>
        /// The data exchange entity signature.
        /// </value>
        public override Guid DataExchangeEntitySignature { get { return TestTypeSignature; } }

        /// <summary>
        /// Gets or sets the result of the test (bit mask)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticTestResult, DataType = DataTypes.Int32)]
        public override int? TestResult
        {
            get
            {
                // Overridden only to attach a data exchange column identifier specific to this
                // test; storage stays in the base class.
                return base.TestResult;
            }

            set
            {
                base.TestResult = value;
            }
        }

        /// <summary>
        /// Gets or sets the version of the test
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticVersion, DataType = DataTypes.Int32)]
        public override int? Version
        {
            get
            {
                // Overridden only to attach a data exchange column identifier specific to this
                // test; storage stays in the base class.
                return base.Version;
            }

            set
            {
                base.Version = value;
            }
        }

        /// <summary>
        /// Gets or sets the progress in percent.
        /// </summary>
        /// <value>
        /// The progress.
        /// </value>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticProgress, DataType = DataTypes.Int32)]
        public virtual int? Progress { get; set; }

        /// <summary>
        /// Gets or sets the Noise in dB.
        /// </summary>
        /// <value>
        /// The noise.
        /// </value>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticNoise, DataType = DataTypes.Int32)]
        public virtual int? Noise { get; set; }

        /// <summary>
        /// Gets or sets the Teoaeth.
        /// </summary>
        /// <value>
        /// The Teoaeth.
        /// </value>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticTeoae, DataType = DataTypes.Int32)]
        public virtual int? Teoae { get; set; }

        /// <summary>
        /// Gets or sets leak level after test (bit mask)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.OaeLeakCheckStatus, DataType = DataTypes.Int32)]
        public virtual int? LeakCheckStatus { get; set; }

        /// <summary>
        /// Gets LeakCheckStatus as a boolean ( true ->  leak )
        /// </summary>
        public bool LeakCheckStatusBool
        {
            get
            {
                // Interpretation of the bit mask is left to the base helper; null is passed
                // through unchanged.
                return GetLeakCheckStatus(LeakCheckStatus);
            }
        }

        /// <summary>
        /// Gets the general graph scale list.
        /// </summary>
        /// <value>
        /// The graph scale list.
        /// </value>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticGraphListScaleList, DataType = DataTypes.FloatArray)]
        public double[] GraphScaleList
        {
            // Doubles are stored as raw bytes in GraphScale; this property only converts in both
            // directions, so a write replaces the whole array.
            get { return EntityFrameworkHelper.CastDoubleArray(this.GraphScale); }
            set { this.GraphScale = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the graph scale.
        /// </summary>
        /// <value>
        /// The graph.
        /// </value>
        public virtual byte[] GraphScale { get; set; }

        /// <summary>
        /// Gets the general graph list.
        /// </summary>
        /// <value>
        /// The graph list.
        /// </value>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticGraphList, DataType = DataTypes.Int8Array)]
        public sbyte[] GraphList
        {
            // The bytes of Graph are read back as signed values; the 8 is passed to the helper
            // unchanged and must agree with how the graph bytes were written.
            get { return EntityFrameworkHelper.CastSByteArray(this.Graph, 8); }
            // Writing the list overwrites Graph, so the byte property and this list always
            // describe the same data.
            set { this.Graph = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the general graph.
        /// </summary>
        /// <value>
        /// The graph.
        /// </value>
        public virtual byte[] Graph { get; set; }

        /// <summary>
        /// Gets or sets the number of frames used
        /// </summary>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.TeoaeDiagnosticFrames, DataType = DataTypes.Int32)]
        public virtual int? Frames { get; set; }

        /// <summary>
        /// Gets or sets the energy.
        /// </summary>
        /// <value>
        /// The energy.
        /// </value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.TeoaeDiagnosticEnergy, DataType = DataTypes.Float)]
        public virtual double? Energy { get; set; }

        /// <summary>
        /// Gets or sets the frequency sampling rate
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticFrequencySamplingRate, DataType = DataTypes.Int32)]
        public virtual int? FrequencySamplingRate { get; set; }

        /// <summary>
        /// Gets or sets the theoretical peak indexes
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticPeakIndex, DataType = DataTypes.Int16Array)]
        public virtual byte[] PeakIndex { get; set; }

        /// <summary>
        /// Gets or sets artefact level
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticArtefact, DataType = DataTypes.Int32)]
        public virtual int? Artefact { get; set; }

        /// <summary>
        /// Gets or sets stability level (percent)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticStability, DataType = DataTypes.Int32)]
        public virtual int? Stability { get; set; }

        /// <summary>
        /// Gets FftBinsSignal as Int32[] for DataExchange
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticFftBinsSignal, DataType = DataTypes.Int8Array)]
        public int[] FftBinsSignalList
        {
            // Exported as Int32 values decoded from the stored bytes, although the column is
            // declared as a signed byte array.
            get { return EntityFrameworkHelper.CastInt32Array(FftBinsSignal); }
            // Setting the list replaces the stored bytes of FftBinsSignal completely.
            set { this.FftBinsSignal = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the FFT bins signal
        /// </summary>
        public virtual byte[] FftBinsSignal { get; set; }

        /// <summary>
        /// Gets FftBinsNoise as Int32[] for DataExchange
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticFftBinsNoise, DataType = DataTypes.Int8Array)]
        public int[] FftBinsNoiseList
        {
            // Exported as Int32 values decoded from the stored bytes, although the column is
            // declared as a signed byte array.
            get { return EntityFrameworkHelper.CastInt32Array(FftBinsNoise); }
            set { this.FftBinsNoise = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the FFT bins noise
        /// </summary>
        public virtual byte[] FftBinsNoise { get; set; }

        /// <summary>
        /// Gets or sets the overall criterium ( signal++ noise-- )
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticIloTeoaeOverallCrit, DataType = DataTypes.Int32)]
        public virtual int? OverallCriterium { get; set; }

        /// <summary>
        /// Gets overall criterium as string signal / noise
        /// </summary>
        [DataExchangeColumn]
        public string OverallCriteriumText
        {
            get
            {
                if (OverallCriterium.HasValue)
                {
                    // The noise part is the value shifted right by 8; for a negative int the
                    // arithmetic shift keeps the sign.
                    int noise = OverallCriterium.Value >> 8;
                    // Shifting left 24 and then arithmetically right 24 sign-extends the low byte,
                    // so 0x0000FF is read as -1, not 255.
                    int signal = (OverallCriterium.Value << 24 ) >> 24;

                    // For example, 0x0305 gives "5/3": signal comes from the low byte, noise from
                    // the bits above it.
                    return string.Format("{0}/{1}", signal, noise );
                }

                // A missing criterium gives an empty text rather than null, so the export column
                // always gets a string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets IloNoise as NoiseFloor for DataExchange
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticIloBinsNoise, DataType = DataTypes.Int32Array)]
        public int[] IloNoiseList
        {
            // The four sensory arrays are all kept as byte blobs and decoded as Int32 on export;
            // the same helpers are used for every direction.
            get { return EntityFrameworkHelper.CastInt32Array(IloNoise); }
            set { this.IloNoise = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the noise floor array (20 value per octave) for the last frame of te TEOAE diagnostic test  .
        /// </summary>
        public virtual byte[] IloNoise { get; set; }

        /// <summary>
        /// Gets IloSignal as List for DataExchange
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticIloBinsSignal, DataType = DataTypes.Int32Array)]
        public int[] IloSignalList
        {
            get { return EntityFrameworkHelper.CastInt32Array (IloSignal); }
            set { this.IloSignal = EntityFrameworkHelper.CastByteArray( value ); }
        }

        /// <summary>
        /// Gets or sets the signal array (20 values  per octave) for the last frame of the TEAOE diagnostic test
        /// </summary>
        public virtual byte[] IloSignal { get; set; }

        /// <summary>
        /// Gets IloSnr as List for DataExchange
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticIloBinSnr, DataType = DataTypes.Int16Array)]
        public int[] IloSnrList
        {
            // Decoded as Int32 although the column is declared as an Int16 array; the stored bytes
            // decide the element count.
            get { return EntityFrameworkHelper.CastInt32Array(IloSnr); }
            set { this.IloSnr = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the signal to noise array for the last frame of the TEAOE diagnostic test (20 values per octave)
        /// </summary>
        public virtual byte[] IloSnr { get; set; }

        /// <summary>
        /// Gets IloFrequency as List for DataExchange
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticIloBinFreq, DataType = DataTypes.UInt32Array)]
        public int[] IloFrequencyList
        {
            // Decoded as signed Int32 although the column is declared as an unsigned array.
            get { return EntityFrameworkHelper.CastInt32Array(this.IloFrequency); }
            set { this.IloFrequency = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the frequency array (20 values per octave) for the last frame of the TEAOE diagnostic test
        /// </summary>
        public virtual byte[] IloFrequency { get; set; }

        /// <summary>
        /// Gets or sets the signal level.
        /// </summary>
        /// <value>
        /// The signal level.
        /// </value>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticStimulusLevel, DataType = DataTypes.Int32)]
        public virtual int? StimulusLevel { get; set; }

        /// <summary>
        /// Gets or sets the type of the test stimulus.
        /// </summary>
        /// <value>
        /// The type of the test stimulus.
        /// </value>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticStimulusType, DataType = DataTypes.Int32)]
        public virtual int? StimulusType { get; set; }

        /// <summary>
        /// Gets or sets the noise canceller db.
        /// </summary>
        /// <value>
        /// The noise canceller db.
        /// </value>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NoiseCancellerDb, DataType = DataTypes.Float)]
        public virtual float? NoiseCancellerDb { get; set; }

        /// <summary>
        /// Gets a value indicating whether [noise canceller status bool].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [noise canceller status bool]; otherwise, <c>false</c>.
        /// </value>
        public bool NoiseCancellerStatusBool
        {
            get
            {
                // Interpretation of the noise canceller level is left to the base helper; null is
                // passed through unchanged.
                return GetNoiseCancellerStatus(NoiseCancellerDb);
            }
        }

        /// <summary>
        /// Gets or sets the calibration frame count.
        /// </summary>
        /// <value>
        /// The calibration frame count.
        /// </value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.TeoaeDiagnosticCalibrationFrames, DataType = DataTypes.Int32)]
        public virtual int? CalibrationFrames { get; set; }

        /// <summary>
        /// Gets or sets the calibration values.
        /// </summary>
        /// <value>
        /// The calibration values.
        /// </value>
        [DataExchangeColumnAttribute( Identifier = UniqueFieldNumbers.TeoaeDiagnosticCalibrationValues, DataType = DataTypes.Int32 )]
        public virtual int? CalibrationValues { get; set; }

        /// <summary>
        /// Gets or sets calibration graph scale list
        /// </summary>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.TeoaeDiagnosticCalibrationGraphListScale, DataType = DataTypes.Float)]
        public virtual double? CalibrationGraphScale { get; set; }

        /// <summary>
        /// Gets the calibration graph list.
        /// </summary>
        /// <value>
        /// The calibration graph list.
        /// </value>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticCalibrationGraphList, DataType = DataTypes.Int8Array)]
        public sbyte[] CalibrationGraphList
        {
            // Uses the same signed decoding and the same 8 as GraphList, so both graphs are read
            // in one format.
            get { return EntityFrameworkHelper.CastSByteArray(this.CalibrationGraph, 8); }
            set{ this.CalibrationGraph = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the calibration graph.
        /// </summary>
        /// <value>
        /// The calibration graph.
        /// </value>
        public virtual byte[]  CalibrationGraph { get; set; }
    }
}
