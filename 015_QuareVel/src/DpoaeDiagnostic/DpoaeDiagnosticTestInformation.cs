using System;
using System.Runtime.InteropServices;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.DpoaeDiagnostic
{
    /// <summary>
    /// Defines the <see cref="DpoaeDiagnosticTestInformation" /> class, a data model containing test information for the DPOAE diagnostic test type.
    /// </summary>
    [DbTable(HasHistory = false)]
    [DataExchangeRecord(Identifier = RecordIdentifiers.DpoaeDiagnosticRecord)]
    [DataExchangeRecord(Identifier = RecordIdentifiers.DpoaeQuickRecord)]
    [DataExchangeRecord(Identifier = RecordIdentifiers.DpoaeFineStructureRecord)]
    public class DpoaeDiagnosticTestInformation : DpoaeThreshold.DpoaeThresholdTestInformation
    {
        #region Properties
        /// <summary>
        /// Provides the <see cref="Signatures.TestDpoaeDiagnostic" /> identifying across an entire system the test type.
        /// </summary>
        public static Guid TestTypeSignature { get { return Signatures.TestDpoaeDiagnostic; } }

        /// <summary>
        /// Gets the <see cref="Signatures.TestDpoaeDiagnostic" /> identifying across an entire system the detailed test type.
        /// </summary>
        public override Guid DetailTestTypeSignature { get { return DpoaeDiagnosticTestInformation.TestTypeSignature; } }

        /// <summary>
        /// Gets the test type.
        /// </summary>
        /// <value>
        /// The test type.
        /// </value>
        public override QuareVel.AudiologyTest.TestType TestType
        {
            get { return QuareVel.AudiologyTest.TestType.DpoaeDiagnostic; }
        }

        /// <summary>
        /// This is overridden only to attach the data exchange column mapping; the value is kept in
        /// the base class.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TestResult, DataType = DataTypes.Int32)]
        public override int? TestResult
        {
            get { return base.TestResult; }
            set { base.TestResult = value; }
        }

        /// <summary>
        /// This is overridden only to attach the data exchange column mapping; the value is kept in
        /// the base class.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticVersion, DataType = DataTypes.Int32)]
        public override int? Version
        {
            get { return base.Version; }
            set { base.Version = value; }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpdiagEepromSetting, DataType = DataTypes.UInt8Array)]
        public virtual byte[] DpdiagSettings { get; set; }

        public DpdiagEepromStruct SettingsParsed
        {
            get
            {
                if (this.DpdiagSettings != null)
                {
                    // The byte array is pinned so that its address stays fixed while the struct is
                    // copied out, and the handle is freed right after.
                    GCHandle handle = GCHandle.Alloc(this.DpdiagSettings, GCHandleType.Pinned);
                    // This reads Marshal.SizeOf(DpdiagEepromStruct) bytes from the array; it
                    // relies on the array being at least that long.
                    DpdiagEepromStruct myStruct = (DpdiagEepromStruct)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(DpdiagEepromStruct));
                    handle.Free();

                    return myStruct;
                }

                // With no stored settings, this returns a default struct rather than null.
                return new DpdiagEepromStruct();
            }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeDiagnosticTestInformation" /> class.
        /// </summary>
        public DpoaeDiagnosticTestInformation()
            : base()
        {
        }
        #endregion
    }
}
