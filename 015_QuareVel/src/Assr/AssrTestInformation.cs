using System;
using System.Collections.Generic;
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
        /// Gets the measured points parsed from <see cref="AssrPointData"/>; an incomplete rest is
        /// ignored.
        /// </summary>
        public List<AssrPoint> AssrPointList
        {
            get
            {
                var points = new List<AssrPoint>();
                if (AssrPointData == null)
                {
                    return points;
                }

                var size = Marshal.SizeOf(typeof(AssrPoint));
                var handle = GCHandle.Alloc(AssrPointData, GCHandleType.Pinned);
                try
                {
                    for (var offset = 0; offset + size <= AssrPointData.Length; offset += size)
                    {
                        points.Add((AssrPoint)Marshal.PtrToStructure(handle.AddrOfPinnedObject() + offset, typeof(AssrPoint)));
                    }
                }
                finally
                {
                    handle.Free();
                }

                return points;
            }
        }

        /// <summary>
        /// Gets the thresholds of both ears: per entry of <see cref="ThresholdFrequencies"/> (16 bit
        /// each) the level and the type of each ear at the same index (16 bit each).
        /// </summary>
        public List<AssrThresholdPoint> ThresholdFrequencyPointList
        {
            get
            {
                var points = new List<AssrThresholdPoint>();
                AddThresholdPoints(points, DeviceEarCode.RightEar, ThresholdValuesRightEar, ThresholdTypesRightEar);
                AddThresholdPoints(points, DeviceEarCode.LeftEar, ThresholdValuesLeftEar, ThresholdTypesLeftEar);
                return points;
            }
        }

        private void AddThresholdPoints(List<AssrThresholdPoint> points, DeviceEarCode ear, byte[] values, byte[] types)
        {
            if (ThresholdFrequencies == null || values == null || types == null)
            {
                return;
            }

            for (var i = 0; 2 * i + 1 < ThresholdFrequencies.Length && 2 * i + 1 < values.Length && 2 * i + 1 < types.Length; i++)
            {
                points.Add(new AssrThresholdPoint
                {
                    EarCode = ear,
                    Frequency = BitConverter.ToUInt16(ThresholdFrequencies, 2 * i),
                    Level = BitConverter.ToInt16(values, 2 * i),
                    ThresholdTypes = (AssrThresholdTypes)BitConverter.ToUInt16(types, 2 * i)
                });
            }
        }

        /// <summary>
        /// Gets a value indicating whether the test is a quick ASSR (its record type).
        /// </summary>
        public bool IsQuickAssr
        {
            get { return TestTypeCode == (int)RecordIdentifiers.QuickAssrRecord; }
        }

        /// <summary>
        /// Gets a value indicating whether the test searched thresholds adaptively, i.e. holds
        /// threshold frequencies.
        /// </summary>
        public bool IsAssrAdaptiveTest
        {
            get { return ThresholdFrequencies != null && ThresholdFrequencies.Length > 0; }
        }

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
