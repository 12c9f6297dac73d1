using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.PatientManagement;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Assr
{
    /// <summary>
    /// The ASSR test record of the AssrTestInformation table (see AudiologyTestUpdater): the test's
    /// settings, its measured points and the threshold lists of both ears, each stored as a blob.
    /// </summary>
    [DebuggerDisplay("Assr {Id} Patient {PatientId}")]
    [DataExchangeRecord(Identifier = RecordIdentifiers.AssrRecord)]
    public class AssrTestInformation : TestInformationBase
    {
        #region Test type

        /// <summary>
        /// Gets the type signature of the test type that the <see cref="DetailTestTypeSignature"/> refers to.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get { return Signatures.TestAssr; }
        }

        /// <summary>
        /// Gets the type signature of the detail test type.
        /// </summary>
        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// Gets the test type of the test information.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.Assr; }
        }

        /// <summary>
        /// Gets the data exchange entity signature of the entity.
        /// </summary>
        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

        #endregion

        #region Test specific

        /// <summary>
        /// Database column <c>Settings</c>: the test settings of the instrument
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrSettings, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Settings { get; set; }

        /// <summary>
        /// Gets the parsed <see cref="Settings"/>, or <c>null</c> when there are none or too few bytes.
        /// </summary>
        public AssrSetting AssrSetting
        {
            get
            {
                if (Settings == null || Settings.Length < Marshal.SizeOf(typeof(AssrSetting)))
                {
                    return null;
                }

                var handle = GCHandle.Alloc(Settings, GCHandleType.Pinned);
                try
                {
                    return (AssrSetting)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(AssrSetting));
                }
                finally
                {
                    handle.Free();
                }
            }
        }

        /// <summary>
        /// Database column <c>AssrPointData</c>: the measured points
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrPoints, DataType = DataTypes.UInt8Array)]
        public virtual byte[] AssrPointData { get; set; }

        /// <summary>
        /// Database column <c>ThresholdFrequencies</c>
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrThresholdFrequencies, DataType = DataTypes.UInt8Array)]
        public virtual byte[] ThresholdFrequencies { get; set; }

        /// <summary>
        /// Database column <c>ThresholdValuesLeftEar</c>
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrThresholdValuesLeft, DataType = DataTypes.UInt8Array)]
        public virtual byte[] ThresholdValuesLeftEar { get; set; }

        /// <summary>
        /// Database column <c>ThresholdValuesRightEar</c>
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrThresholdValuesRight, DataType = DataTypes.UInt8Array)]
        public virtual byte[] ThresholdValuesRightEar { get; set; }

        /// <summary>
        /// Database column <c>ThresholdTypesLeftEar</c>
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrThresholdTpyeLeft, DataType = DataTypes.UInt8Array)]
        public virtual byte[] ThresholdTypesLeftEar { get; set; }

        /// <summary>
        /// Database column <c>ThresholdTypesRightEar</c>
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrThresholdTypeRight, DataType = DataTypes.UInt8Array)]
        public virtual byte[] ThresholdTypesRightEar { get; set; }

        /// <summary>
        /// Database column <c>EhlOffset</c>: the offset from nHL to estimated hearing level
        /// </summary>
        public virtual int? EhlOffset { get; set; }

        #endregion
    }
}
