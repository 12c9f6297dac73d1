namespace QuareVel.Match
{
    using System;

    using DataExchange;
    using DataExchange.Description;

    using DatabaseManagement;
    using DatabaseManagement.Attributes;

    using AudiologyTest;
    using PatientManagement;

    using DataPersistence;
    using Type1077.DataExchange;
    using Type1077.DataExchange.Column;

    /// <summary>
    /// Container for persistence of result of the ‘Match-The-Image-Test’.
    /// </summary>
    [DbTable(Name = "MatchTestInformation", HasHistory = false)]
    [DataExchangeRecord(
        DataExchangeSystem.Type1077Instrument,
        RecordIdentifiers.MatchRecord)]
    public class MatchTestInformation : TestInformationBase
    {
        /// <summary>
        /// Gets the test type signature.
        /// </summary>
        /// <value>The test type signature.</value>
        public static Guid TestTypeSignature
        {
            get
            {
                // Both this static signature and DataExchangeEntitySignature return
                // Signatures.TestMatch, so the manager can match an audiology test to this detail
                // type without an instance.
                return Signatures.TestMatch;
            }
        }

        /// <summary>
        /// Gets the detail test type signature.
        /// </summary>
        /// <value>The detail test type signature.</value>
        public override Guid DetailTestTypeSignature { get { return TestTypeSignature; } }

        /// <summary>
        /// Gets the type of test.
        /// </summary>
        /// <value>The type of test.</value>
        public override TestType TestType { get { return TestType.Match; } }

        /// <summary>
        /// Gets the data exchange entity signature.
        /// </summary>
        /// <value>The data exchange entity signature.</value>
        public override Guid DataExchangeEntitySignature { get { return Signatures.TestMatch; } }

        /// <summary>
        /// Gets or sets the test result.
        /// </summary>
        /// <value>The test result.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.TestResult, DataType = DataTypes.Int32)]
        public override int? TestResult
        {
            get { return base.TestResult; }
            set { base.TestResult = value; }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchVersion, DataType = DataTypes.Int32)]
        public override int? Version
        {
            get { return base.Version; }
            set { base.Version = value; }
        }

        /// <summary>
        /// Gets or sets the levels.
        /// </summary>
        /// <value>The levels.</value>
        public virtual byte[] Levels { get; set; }

        /// <summary>
        /// Gets the level list.
        /// </summary>
        /// <value>The level list.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchLevelList, DataType = DataTypes.FloatArray)]
        public double[] LevelList
        {
            get
            {
                // Levels holds the raw bytes of a double array; a null blob gives a null list
                // rather than an empty one.
                var result = EntityFrameworkHelper.CastDoubleArray(this.Levels);
                if (result != null)
                {
                    for (int i = 0; i < result.Length; i++)
                    {
                        // NaN entries become -100 so the exported decimal list carries a number
                        // for every level; the stored bytes keep their NaN.
                        if (double.IsNaN(result[i]))
                        {
                            // The replacement is made on the array just decoded, so the stored
                            // Levels bytes are not changed by reading.
                            result[i] = -100;
                        }
                    }
                }

                return result;
            }

            // Setting the list replaces the whole byte blob; changing one element of a list read
            // earlier is not written back.
            set { this.Levels = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the test item.
        /// </summary>
        /// <value>The test item.</value>
        public virtual byte[] TestItem { get; set; }

        /// <summary>
        /// Gets the test item list.
        /// </summary>
        /// <value>The test item list.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchTestItemList, DataType = DataTypes.Int32Array)]
        public int[] TestItemList
        {
            // TestItem, Alternatives and ClickItem2 are all read as Int32 arrays, so their byte
            // lengths are multiples of four values.
            get { return EntityFrameworkHelper.CastInt32Array(this.TestItem); }
            set { this.TestItem = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the alternatives.
        /// </summary>
        /// <value>The alternatives.</value>
        public virtual byte[] Alternatives { get; set; }

        /// <summary>
        /// Gets the alternatives list.
        /// </summary>
        /// <value>The alternatives list.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchAlternativesList, DataType = DataTypes.Int32Array)]
        public int[] AlternativesList
        {
            get { return EntityFrameworkHelper.CastInt32Array(this.Alternatives); }
            set { this.Alternatives = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the click item.
        /// </summary>
        /// <value>The click item.</value>
        [Obsolete("Use ClickItem2 instead. See remarks.")]
        public virtual byte[] ClickItem { get; set; }

        /// <summary>
        /// Gets or sets the click item. NOTE: This property is read as an Int32 array while ClickItem is read as UInt32.
        /// </summary>
        /// <value>The click item.</value>
        public virtual byte[] ClickItem2 { get; set; }

        /// <summary>
        /// Gets or sets the click item list.
        /// </summary>
        /// <value>The click item list.</value>
        [Obsolete("Use ClickItemList2 instead")]
        public uint[] ClickItemList
        {
            // The older ClickItem blob is read as UInt32, while ClickItem2 is read as Int32; the
            // two blobs must not be swapped, since negative and large values decode differently.
            get { return EntityFrameworkHelper.CastUInt32Array(this.ClickItem); }
            set { this.ClickItem = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the click item list.
        /// </summary>
        /// <value>The click item list.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchClickItemList, DataType = DataTypes.Int32Array)]
        public int[] ClickItemList2
        {
            // ClickItemList2 is the list carrying the export column for clicked symbols;
            // ClickItemList has none.
            get { return EntityFrameworkHelper.CastInt32Array(this.ClickItem2); }
            set { this.ClickItem2 = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the total items.
        /// </summary>
        /// <value>The total items.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchTotalItems, DataType = DataTypes.Int32)]
        public virtual int? TotalItems { get; set; }

        /// <summary>
        /// Gets or sets the correct items.
        /// </summary>
        /// <value>The correct items.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchCorrectItems, DataType = DataTypes.Int32)]
        public virtual int? CorrectItems { get; set; }
        
        /// <summary>
        /// Gets or sets the threshold.
        /// </summary>
        /// <value>The threshold.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchThreshold, DataType = DataTypes.Float)]
        public virtual double? Threshold { get; set; }

        /// <summary>
        /// Gets or sets the standard deviation of the threshold.
        /// </summary>
        /// <value>The standard deviation of the threshold.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchThresholdStandardDeviation, DataType = DataTypes.Float)]
        public virtual double? ThresholdStandardDeviation { get; set; }

        /// <summary>
        /// Gets or sets the noise mode.
        /// </summary>
        /// <value>The noise mode.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchTestNoiseMode, DataType = DataTypes.Int32)]
        public virtual short? NoiseMode { get; set; }

        /// <summary>
        /// Gets or sets the reaction times.
        /// </summary>
        /// <value>The reaction times.</value>
        public virtual byte[] ReactionTimes { get; set; }

        /// <summary>
        /// Gets the reaction time list.
        /// </summary>
        /// <value>The reaction time list.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchReactionTimeList, DataType = DataTypes.Int32Array)]
        public uint[] ReactionTimeList
        {
            // Reaction times are decoded as UInt32 although the export column declares Int32
            // values.
            get { return EntityFrameworkHelper.CastUInt32Array(this.ReactionTimes); }
            set { this.ReactionTimes = EntityFrameworkHelper.CastByteArray(value); }
        }

        /// <summary>
        /// Gets or sets the test time.
        /// </summary>
        /// <value>The test time.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchTestTime, DataType = DataTypes.Int32)]
        public virtual int? TestTime { get; set; }

        /// <summary>
        /// Gets or sets the language id.
        /// </summary>
        /// <value>The language id.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchLanguageId, DataType = DataTypes.Int32)]
        public virtual int? LanguageId { get; set; }

        /// <summary>
        /// Gets or sets the test mode.
        /// </summary>
        /// <value>The test mode.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchTestMode, DataType = DataTypes.Int32)]
        public virtual int? TestMode { get; set; }

        /// <summary>
        /// Gets the tested threshold.
        /// </summary>
        /// <value>The tested threshold.</value>
        public double TestedThreshold
        {
            get
            {
                // A missing Threshold yields NaN, and NaN stays NaN after the noise offset below.
                var threshold = this.Threshold ?? double.NaN; // if there is no value NaN is returned

                if (this.IsNoiseModeTest)
                {
                    // In noise mode the threshold is reported relative to the fixed 65 dB noise,
                    // so a stored 58.5 becomes -6.5.
                    threshold -= 65.0;
                }

                return threshold;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is fixed mode test.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is fixed mode test; otherwise, <c>false</c>.
        /// </value>
        public bool IsFixedModeTest
        {
            get
            {
                // A null TestMode is not a fixed mode test; only an explicit 0 counts.
                return this.TestMode != null && this.TestMode == (int)MatchTestMode.Fixed;
            }
        }
       

        /// <summary>
        /// Gets a value indicating whether this instance has a applied ipsilateral SSN noise.
        /// fixed at 65 dB Hearing Level
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is has a appplied ipsilateral SSN noise; otherwise, <c>false</c>.
        /// </value>
        public bool IsNoiseModeTest
        {
            get
            {
                // A null NoiseMode counts as no noise, the same as SpeechMode.Clear, so
                // TestedThreshold is left unshifted.
                return this.NoiseMode != null && (int)this.NoiseMode != (int)SpeechMode.Clear;
            }
        }

        /// <summary>
        /// Gets or sets the adaptive min level.
        /// </summary>
        /// <value>The adaptive min level.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchTestAdaptiveMinLevel, DataType = DataTypes.Int32)]
        public virtual int? AdaptiveMinLevel { get; set; }

        /// <summary>
        /// Gets or sets the adaptive max level.
        /// </summary>
        /// <value>The adaptive max level.</value>
        [DataExchangeColumnAttribute(Identifier = UniqueFieldNumbers.MatchTestAdaptiveMaxLevel, DataType = DataTypes.Int32)]
        public virtual int? AdaptiveMaxLevel { get; set; }
    }
}
