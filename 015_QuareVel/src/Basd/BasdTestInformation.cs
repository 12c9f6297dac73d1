/*
 * Holds the persisted and exchanged data of one BASD test: the nullable numbers of a single run
 * plus two arrays. DbTable maps the class to its table without history. DataExchangeColumn
 * attributes tie each property to a field number and a type in the Type1077 instrument record. The
 * arrays are stored as byte blobs, and wrapper properties convert them on every get and set. The
 * enum properties are read-only views over the stored int codes.
 */
using System;
using QuareVel.AudiologyTest;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Basd
{
    [DbTable(Name = "BasdTestInformation", HasHistory = false)]
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, RecordIdentifiers.BasdRecord)]
    public class BasdTestInformation : TestInformationBase
    {
        /// <summary>
        /// One signature serves as the test type, the detail test type and the data-exchange entity
        /// signature, so changing Signatures.TestBasd changes all three.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get { return Signatures.TestBasd; }
        }

        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        public override TestType TestType
        {
            get { return TestType.Basd; }
        }

        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

		/// <summary>
		/// The overridden TestResult and Version only forward to the base, so that the column
		/// attributes for this record can be attached to them.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTestResult, DataType = DataTypes.Int32)]
		public override int? TestResult
		{
			get { return base.TestResult; }
			set { base.TestResult = value; }
		}
		
		[DataExchangeColumn(Identifier = UniqueFieldNumbers.LippVersion, DataType = DataTypes.Int32)]
		public override int? Version
		{
			get { return base.Version; }
			set { base.Version = value; }
		}
		#region Mapped Fields

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTestMode, DataType = DataTypes.Int32)]
        public virtual int? TestMode
        {
            get;
            set;
        }

        /// <summary>
        /// Casts the stored code without checking it. A TestMode of null gives null, and a TestMode
        /// of 2 gives (LippTestMode)2 even if no member has that value.
        /// </summary>
        public LippTestMode? ETestMode
        {
            get
            {
                var mode = TestMode;
                return mode != null ? (LippTestMode?)mode.Value : null;
            }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippThreshold, DataType = DataTypes.Double)]
        public virtual double? Threshold
        {
            get;
            set;
        }

        /// <summary>
        /// Has no storage of its own. ProgressBlob is the virtual, persisted form, and each get or
        /// set converts through CastDoubleArray or CastByteArray.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippProgress, DataType = DataTypes.FloatArray)]
        public double[] Progress
        {
            get { return ProgressBlob.CastDoubleArray(); }
            set { ProgressBlob = value.CastByteArray(); }
        }

        public virtual byte[] ProgressBlob
        {
            get;
            set;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippEarMode, DataType = DataTypes.Int32)]
        public virtual int? PresentationMode
        {
            get;
            set;
        }

        /// <summary>
        /// Same cast as ETestMode, applied to the PresentationMode code, which is exchanged under
        /// the ear-mode field number.
        /// </summary>
        public LippPresentationMode? EPresentationMode
        {
            get
            {
                var mode = PresentationMode;
                return mode != null ? (LippPresentationMode?)mode.Value : null;
            }
        }

        /// <summary>
        /// The exchange type is Float while the property is an int, so exported values pass
        /// through a float column.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTestLevel, DataType = DataTypes.Float)]
        public virtual int? TestLevel
        {
            get;
            set;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTestFreq, DataType = DataTypes.Int32)]
        public virtual int? TestFrequency
        {
            get;
            set;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTestAlt, DataType = DataTypes.Int32)]
        public virtual int? TestAlt
        {
            get;
            set;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTrials, DataType = DataTypes.Int32)]
        public virtual int? Trials
        {
            get;
            set;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippReversals, DataType = DataTypes.Int32)]
        public virtual int? Reversals
        {
            get;
            set;
        }

        /// <summary>
        /// Like TestLevel, this int property is exchanged through a Float column.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippCorrect, DataType = DataTypes.Float)]
        public virtual int? CorrectAnswers
        {
            get;
            set;
        }

        /// <summary>
        /// Works like Progress: the int array lives only in CorrectBlob and is converted on each
        /// access.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippCorrectList, DataType = DataTypes.Int32Array)]
        public int[] Correct
        {
            get { return CorrectBlob.CastInt32Array(); }
            set { CorrectBlob = value.CastByteArray(); }
        }

        public virtual byte[] CorrectBlob
        {
            get;
            set;
        }
		#endregion Mapped Fields
    }
}
