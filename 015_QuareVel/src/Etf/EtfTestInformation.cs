/*
 * Holds one ETF test record for the database and for Excel data exchange. The pressure trace and
 * the real and imaginary trace parts are stored as byte blobs and exposed to exchange as int
 * arrays through cast helpers. ConversionConstants unpacks two complex values from another packed
 * blob. calculateTraces combines these constants with each trace sample to fill the TraceY, TraceB
 * and TraceG arrays, which are plain fields with no database or exchange attribute.
 */
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange.Description;
using QuareVel.PatientManagement;
using QuareVel.Type1077.DataExchange.Column;
using System;
using System.Numerics;

namespace QuareVel.Etf
{
    /// <summary>
    /// The class is mapped to two Excel record identifiers, non-perforated and perforated, and both
    /// share the same set of exchange columns.
    /// </summary>
    [DbTable(Name = "EtfTestInformation", HasHistory = false)]
    [DataExchangeRecord(DataExchangeSystem.Excel, RecordIdentifiers.EtfNonPerforatedRecord)]
    [DataExchangeRecord(DataExchangeSystem.Excel, RecordIdentifiers.EtfPerforatedRecord)]
    public class EtfTestInformation : TestInformationBase
    {
        public static Guid TestTypeSignature => Signatures.TestEtf;

        public override Guid DetailTestTypeSignature => TestTypeSignature;

        public override TestType TestType => TestType.Etf;

        public override Guid DataExchangeEntitySignature => TestTypeSignature;

        /// <summary>
        /// Overridden only to attach the exchange column attribute; both accessors forward to the
        /// base unchanged.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.RecordIdentifier, DataType = DataTypes.UInt32)]
        public override int? TestTypeCode
        {
            get
            {
                return base.TestTypeCode;
            }
            set
            {
                base.TestTypeCode = value;
            }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympECV, DataType = DataTypes.Float)]
        public virtual double? ECV { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTraceLen, DataType = DataTypes.UInt32)]
        public virtual int? TraceLen { get; set; }

        /// <summary>
        /// Stored pressure trace bytes. TracedaPaList converts them on every read, and assigning it
        /// replaces the whole byte array.
        /// </summary>
        public virtual byte[] TracedaPa { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTracedaPa, DataType = DataTypes.Int32Array)]
        public int[] TracedaPaList
        {
            get
            {
                return TracedaPa.CastInt32Array();
            }
            set
            {
                TracedaPa = value.CastByteArray();
            }
        }

        public virtual byte[] TraceRe { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTraceRe, DataType = DataTypes.Int32Array)]
        public int[] TraceReList
        {
            get
            {
                return TraceRe.CastInt32Array();
            }
            set
            {
                TraceRe = value.CastByteArray();
            }
        }

        public virtual byte[] TraceIm { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTraceIm, DataType = DataTypes.Int32Array)]
        public int[] TraceImList
        {
            get
            {
                return TraceIm.CastInt32Array();
            }
            set
            {
                TraceIm = value.CastByteArray();
            }
        }

        /// <summary>
        /// Packed conversion constants. ConversionConstants reads single-precision floats from this
        /// blob at byte offsets 4, 8, 12 and 16.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympConversionConstants, DataType = DataTypes.Int8Array)]
        public virtual byte[] ConversionConstantsDB { get; set; }

        /// <summary>
        /// Per-sample magnitude, imaginary part and real part produced by calculateTraces. These
        /// stay null until that method runs.
        /// </summary>
        public double[] TraceY;
        public double[] TraceB;
        public double[] TraceG;
        /// <summary>
        /// Returns a new two-element array on each read. Index 0 is built from the floats at
        /// offsets 4 and 8 (real, imaginary) and index 1 from offsets 12 and 16. Both are zero when
        /// the blob is null. A non-null blob shorter than 20 bytes makes BitConverter throw.
        /// </summary>
        public Complex[] ConversionConstants
        {
            get
            {
                Complex up = new Complex(0, 0);
                Complex uv = new Complex(0, 0);
                if (ConversionConstantsDB != null)
                {
                    UInt16 len = BitConverter.ToUInt16(ConversionConstantsDB, 0);
                    up = new Complex(BitConverter.ToSingle(ConversionConstantsDB, 4), BitConverter.ToSingle(ConversionConstantsDB, 8));
                    uv = new Complex(BitConverter.ToSingle(ConversionConstantsDB, 12), BitConverter.ToSingle(ConversionConstantsDB, 16));
                }
                return new Complex[2] { up, uv };
            }
        }

        /// <summary>
        /// Returns at once when TraceRe is null and computes nothing when TraceY is already set.
        /// The results are therefore cached until TraceY is set back to null. TraceIm must hold at
        /// least as many values as TraceRe.
        /// </summary>
        public void calculateTraces()
        {
            if (TraceRe == null)
                return;
            if (TraceY == null)
            {
                Complex up = ConversionConstants[0];
                Complex uv = ConversionConstants[1];
                this.TraceY = new double[this.TraceReList.Length];
                this.TraceB = new double[this.TraceReList.Length];
                this.TraceG = new double[this.TraceReList.Length];
                for (int i = 0; i < this.TraceReList.Length; i++)
                {
                    Complex up2 = new Complex(this.TraceReList[i], this.TraceImList[i]);
                    // Each sample forms the complex number c from its real and imaginary values,
                    // and the result is uv / c minus up. For example, with up = 0, uv = 2 and a
                    // sample (1, 1), uv / c = 1 - i, so G = 1, B = -1 and Y ≈ 1.414.
                    Complex ynbm = (uv / up2) - up;
                    this.TraceY[i] = ynbm.Magnitude;
                    this.TraceB[i] = ynbm.Imaginary;
                    this.TraceG[i] = ynbm.Real;
                }
            }
        }
    }
}
