/*
 * Entity for one PTA test result, mapped to the PtaTestInformation table and to a data-exchange
 * record. Most result lists appear twice. One form is an int[] property tagged for data exchange;
 * the other is a virtual byte[] property holding the stored bytes, and EntityFrameworkHelper
 * converts between them on every get and set. Settings and the per-frequency ABLB data are kept as
 * raw bytes and decoded on demand into packed structs through Marshal.PtrToStructure. The three
 * signature properties all return Signatures.TestPta, which PtaTestManager compares against to
 * pick PTA tests.
 */
using System;
using System.Runtime.InteropServices;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.PatientManagement;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.PTA
{
    [Serializable]
    [DbTable(Name = "PtaTestInformation", HasHistory = false)]
    [DataExchangeRecord(Identifier = RecordIdentifiers.PtaRecord)]
    public class PtaTestInformation : TestInformationBase
    {
        #region Enum

        public enum PtaModes
        {
            mode_fastscreen = 9,
            mode_screen = 10,
            mode_diag = 11,
            mode_auto = 12,
            mode_full = 13
        }

        #endregion Enum

        #region Public Constants

        /// <summary>
        /// Equals the seven entries of PtaAblbFrequencies and the seven PtaAblb byte properties,
        /// 250 Hz through 6 kHz.
        /// </summary>
        public const int PtaAblbNumFrrequencies = 7;
        /// <summary>
        /// Equals the SizeConst of 8 on the left and right arrays of PtaAblbStruct, giving one
        /// entry per level on each side.
        /// </summary>
        public const int PtaAblbNumOfLevels = 8;

        /// <summary>
        /// Static, so callers such as PtaTestManager can compare an audiology test's signature with
        /// it without an instance. The instance overrides below return this same value.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get
            {
                return Signatures.TestPta;
            }
        }

        #endregion Public Constants


        #region Properties

        public override Guid DetailTestTypeSignature
        {
            get
            {
                return TestTypeSignature;
            }
        }

        public override TestType TestType
        {
            get
            {
                return TestType.Audiogram;
            }
        }

        public override Guid DataExchangeEntitySignature
        {
            get
            {
                return TestTypeSignature;
            }
        }

        #region DataExchange Properties

        #region TestResult

        /// <summary>
        /// Overridden only to attach the data-exchange column attribute; the base class still holds
        /// the value.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaTestResult, DataType = DataTypes.Int32)]
        public override int? TestResult
        {
            get
            {
                return base.TestResult;
            }

            set
            {
                base.TestResult = value;
            }
        }

        #endregion TestResult
		
        #region Version

        /// <summary>
        /// Same pattern as TestResult: only the attribute is added here.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaVersion, DataType = DataTypes.Int32)]
        public override int? Version
        {
            get
            {
                return base.Version;
            }

            set
            {
                base.Version = value;
            }
        }

        #endregion Version

        #region AudiogramFrequencyList

        /// <summary>
        /// Not stored itself. The setter converts the integers to bytes in AudiogramFrequencies,
        /// which is the mapped column, and the getter converts those bytes back on every read.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAudiogramFrequencyList, DataType = DataTypes.Int32Array)]
        public int[] AudiogramFrequencyList
        {
            get
            {
                return EntityFrameworkHelper.CastInt32Array(AudiogramFrequencies);
            }

            set
            {
                AudiogramFrequencies = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        /// <summary>
        /// Persisted form of AudiogramFrequencyList. It is virtual like the other byte columns
        /// here, so Entity Framework proxy types can override it.
        /// </summary>
        public virtual byte[] AudiogramFrequencies { get; set; }

        #endregion AudiogramFrequencyList

        #region AudiogramThresholdList

        /// <summary>
        /// Same int[]-over-bytes pattern as AudiogramFrequencyList, backed by AudiogramThresholds.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAudiogramThresholdList, DataType = DataTypes.Int16Array)]
        public int[] AudiogramThresholdList
        {
            get
            {
                return EntityFrameworkHelper.CastInt32Array(AudiogramThresholds);
            }

            set
            {
                AudiogramThresholds = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        public virtual byte[] AudiogramThresholds { get; set; }

        #endregion AudiogramThresholdList

        #region AudiogramThresholdResultList

        /// <summary>
        /// Backed by AudiogramThresholdResult in the same way.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAudiogramThresholdResultList, DataType = DataTypes.Int32Array)]
        public int[] AudiogramThresholdResultList
        {
            get
            {
                return EntityFrameworkHelper.CastInt32Array(AudiogramThresholdResult);
            }

            set
            {
                AudiogramThresholdResult = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        public virtual byte[] AudiogramThresholdResult { get; set; }

        #endregion AudiogramThresholdResultList

        #region ThresholdsBoneList

        /// <summary>
        /// Backed by ThresholdsBone in the same way.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaThresholdsBoneList, DataType = DataTypes.Int16Array)]
        public int[] ThresholdsBoneList
        {
            get
            {
                return EntityFrameworkHelper.CastInt32Array(ThresholdsBone);
            }

            set
            {
                ThresholdsBone = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        public virtual byte[] ThresholdsBone { get; set; }

        #endregion ThresholdsBoneList

        #region SymbolsBoneList

        /// <summary>
        /// Backed by SymbolsBone in the same way.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaSymbolsBoneList, DataType = DataTypes.Int32Array)]
        public int[] SymbolsBoneList
        {
            get
            {
                return EntityFrameworkHelper.CastInt32Array(SymbolsBone);
            }

            set
            {
                SymbolsBone = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        public virtual byte[] SymbolsBone { get; set; }

        #endregion SymbolsBoneList

        #region MaskingAirList

        /// <summary>
        /// Backed by MaskingAir in the same way.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaMaskingAirList, DataType = DataTypes.Int16Array)]
        public int[] MaskingAirList
        {
            get
            {
                return EntityFrameworkHelper.CastInt32Array(MaskingAir);
            }

            set
            {
                MaskingAir = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        public virtual byte[] MaskingAir { get; set; }

        #endregion MaskingAirList

        #region MaskingBoneList

        /// <summary>
        /// Backed by MaskingBone in the same way.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaMaskingBoneList, DataType = DataTypes.Int16Array)]
        public int[] MaskingBoneList
        {
            get
            {
                return EntityFrameworkHelper.CastInt32Array(MaskingBone);
            }

            set
            {
                MaskingBone = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        public virtual byte[] MaskingBone { get; set; }

        #endregion MaskingBoneList

        #region StimType

        /// <summary>
        /// Unlike the lists, this is a plain nullable integer with no byte backing.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaStimulusType, DataType = DataTypes.Int32)]
        public int? StimType { get; set; }

        #endregion StimType

        #region UclLevelList

        /// <summary>
        /// Backed by UclLevel in the same way.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAirUclList, DataType = DataTypes.Int16Array)]
        public int[] UclLevelList
        {
            get
            {
                return EntityFrameworkHelper.CastInt32Array(UclLevel);
            }

            set
            {
                UclLevel = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        public virtual byte[] UclLevel { get; set; }

        #endregion UclLevelList

        #region UclSymbolList

        /// <summary>
        /// Backed by UclSymbol in the same way.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaUclSymbolsList, DataType = DataTypes.Int16Array)]
        public int[] UclSymbolList
        {
            get
            {
                return EntityFrameworkHelper.CastInt32Array(UclSymbol);
            }

            set
            {
                UclSymbol = EntityFrameworkHelper.CastByteArray(value);
            }
        }

        public virtual byte[] UclSymbol { get; set; }

        #endregion UclSymbolList

        #region PtaSettings

        /// <summary>
        /// Raw settings bytes, exchanged unchanged and decoded on each read by PtaSettingsParsed.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaEepromSettings, DataType = DataTypes.UInt8Array)]
        public virtual byte[] PtaSettings { get; set; }

        #endregion PtaSettings

        #region PtaAblb250Hz

        /// <summary>
        /// One raw blob per test frequency, exchanged unchanged. Each of the seven blobs is decoded
        /// into a PtaAblbStruct by its matching PtaAblb...Struct property.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAblb250, DataType = DataTypes.UInt8Array)]
        public virtual byte[] PtaAblb250Hz { get; set; }

        #endregion PtaAblb250Hz

        #region PtaAblb500Hz

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAblb500, DataType = DataTypes.UInt8Array)]
        public virtual byte[] PtaAblb500Hz { get; set; }

        #endregion PtaAblb500Hz

        #region PtaAblb1kHz

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAblb1k, DataType = DataTypes.UInt8Array)]
        public virtual byte[] PtaAblb1kHz { get; set; }

        #endregion PtaAblb1kHz

        #region PtaAblb2kHz

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAblb2k, DataType = DataTypes.UInt8Array)]
        public virtual byte[] PtaAblb2kHz { get; set; }

        #endregion PtaAblb2kHz

        #region PtaAblb3kHz

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAblb3k, DataType = DataTypes.UInt8Array)]
        public virtual byte[] PtaAblb3kHz { get; set; }

        #endregion PtaAblb3kHz

        #region PtaAblb4kHz

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAblb4k, DataType = DataTypes.UInt8Array)]
        public virtual byte[] PtaAblb4kHz { get; set; }

        #endregion PtaAblb4kHz

        #region PtaAblb6kHz

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAblb6k, DataType = DataTypes.UInt8Array)]
        public virtual byte[] PtaAblb6kHz { get; set; }

        #endregion PtaAblb6kHz


        /// <summary>
        /// Pack = 1 with sequential layout puts the fields byte after byte with no padding, so
        /// ParseStruct reads PtaSettings at fixed offsets. Four single bytes, two UInt32 values (8
        /// bytes), one UInt16 (2) and 12 UInt16 name entries (24) give a Marshal.SizeOf of 38
        /// bytes. Multi-byte fields are read in the process's native byte order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PtaEepromStruct
        {
            public byte version;
            public byte mode;
            public byte stimtype;
            public byte auto_start_level;
            public UInt32 auto_sel_frq; // frequency selection flags
            public UInt32 frequencies; // frequency mask
            public UInt16 flags;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public UInt16[] name;
        }

        /// <summary>
        /// Packed the same way: a UInt16 len (2 bytes), then 8 signed bytes for left and 8 for
        /// right, 18 bytes in all. The values are signed, so a stored byte 0xFF reads as -1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PtaAblbStruct
        {
            public UInt16 len;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public SByte[] left;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public SByte[] right;
        }

        /// <summary>
        /// Hz values in the same order as the seven PtaAblb byte properties: index 0 pairs with
        /// PtaAblb250Hz and index 6 with PtaAblb6kHz. It is a public instance field, so each entity
        /// carries its own array.
        /// </summary>
        public int[] PtaAblbFrequencies = { 250, 500, 1000, 2000, 3000, 4000, 6000 };

        /// <summary>
        /// Short input is padded with zeros so PtrToStructure never reads past the array. For
        /// example, a 10-byte ABLB blob is copied into a new 18-byte buffer whose last 8 bytes stay
        /// zero. Input at least as long as the struct is used as is, and bytes past its size are
        /// ignored. The buffer is pinned so the garbage collector cannot move it while its address
        /// is in use, and the handle is freed in finally even if marshalling throws. A null array
        /// throws, so callers check for null first.
        /// </summary>
        private static T ParseStruct<T>(byte[] data) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] buffer = data;
            if (data.Length < size)
            {
                buffer = new byte[size];
                Array.Copy(data, buffer, data.Length);
            }
            GCHandle structData = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(structData.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                structData.Free();
            }
        }

        /// <summary>
        /// A null PtaSettings yields a default struct whose numeric fields are 0 and whose name
        /// array is null, so callers must not assume name is present.
        /// </summary>
        public PtaTestInformation.PtaEepromStruct PtaSettingsParsed
        {
            get
            {
                if (PtaSettings != null)
                {
                    var ptaSettingsParsed = ParseStruct<PtaTestInformation.PtaEepromStruct>(PtaSettings);
                    return ptaSettingsParsed;
                }
                return new PtaTestInformation.PtaEepromStruct();
            }
        }

        /// <summary>
        /// Decodes PtaAblb250Hz. When that is null, the result has len 0 and null left and right
        /// arrays. The properties below repeat this for their own frequency.
        /// </summary>
        public PtaTestInformation.PtaAblbStruct PtaAblb250Struct
        {
            get
            {
                if (PtaAblb250Hz != null)
                {
                    var ptaAblb250Hz = ParseStruct<PtaTestInformation.PtaAblbStruct>(PtaAblb250Hz);
                    return ptaAblb250Hz;
                }
                return new PtaTestInformation.PtaAblbStruct();
            }
        }

        public PtaTestInformation.PtaAblbStruct PtaAblb500Struct
        {
            get
            {
                if (PtaAblb500Hz != null)
                {
                    var ptaAblb500Hz = ParseStruct<PtaTestInformation.PtaAblbStruct>(PtaAblb500Hz);
                    return ptaAblb500Hz;
                }
                return new PtaTestInformation.PtaAblbStruct();
            }
        }

        public PtaTestInformation.PtaAblbStruct PtaAblb1kStruct
        {
            get
            {
                if (PtaAblb1kHz != null)
                {
                    var ptaAblb1kHz = ParseStruct<PtaTestInformation.PtaAblbStruct>(PtaAblb1kHz);
                    return ptaAblb1kHz;
                }
                return new PtaTestInformation.PtaAblbStruct();
            }
        }

        public PtaTestInformation.PtaAblbStruct PtaAblb2kStruct
        {
            get
            {
                if (PtaAblb2kHz != null)
                {
                    var ptaAblb2kHz = ParseStruct<PtaTestInformation.PtaAblbStruct>(PtaAblb2kHz);
                    return ptaAblb2kHz;
                }
                return new PtaTestInformation.PtaAblbStruct();
            }
        }

        public PtaTestInformation.PtaAblbStruct PtaAblb3kStruct
        {
            get
            {
                if (PtaAblb3kHz != null)
                {
                    var ptaAblb3kHz = ParseStruct<PtaTestInformation.PtaAblbStruct>(PtaAblb3kHz);
                    return ptaAblb3kHz;
                }
                return new PtaTestInformation.PtaAblbStruct();
            }
        }

        public PtaTestInformation.PtaAblbStruct PtaAblb4kStruct
        {
            get
            {
                if (PtaAblb4kHz != null)
                {
                    var ptaAblb4kHz = ParseStruct<PtaTestInformation.PtaAblbStruct>(PtaAblb4kHz);
                    return ptaAblb4kHz;
                }
                return new PtaTestInformation.PtaAblbStruct();
            }
        }

        /// <summary>
        /// Last of the seven; pairs with index 6 of PtaAblbFrequencies.
        /// </summary>
        public PtaTestInformation.PtaAblbStruct PtaAblb6kStruct
        {
            get
            {
                if (PtaAblb6kHz != null)
                {
                    var ptaAblb6kHz = ParseStruct<PtaTestInformation.PtaAblbStruct>(PtaAblb6kHz);
                    return ptaAblb6kHz;
                }
                return new PtaTestInformation.PtaAblbStruct();
            }
        }

        #endregion DataExchange Properties
        #endregion Properties

    }
}
