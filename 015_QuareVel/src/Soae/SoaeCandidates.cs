/*
 * Parses a packed byte buffer of fixed 16-byte records into four parallel arrays with one element
 * per candidate, so element i of Index, Frequency, Level and StatValue all describe the same
 * candidate.
 */
namespace QuareVel.Soae
{
    #region Using Directives

    using QuareVel.Type1077.DataExchange;
    using System;
    using System.Linq;
    using System.Diagnostics.Contracts;

    #endregion Using Directives

    public class SoaeCandidates
    {
        #region Constructors

        public SoaeCandidates(byte[] rawData, int numberCandidates)
        {
            // The buffer must hold at least numberCandidates full records, and any extra trailing
            // bytes are ignored.
            Contract.Requires<ArgumentNullException>(rawData != null && (rawData.Length >= 16 * numberCandidates), "rawData != null && rawData.Length >= 16* numberCandidates");

            this.Index = new int[numberCandidates];
            this.Frequency = new float[numberCandidates];
            this.Level = new short[numberCandidates];
            this.StatValue = new short[numberCandidates];

            // Record i starts at byte 16*i. For example, i = 2 reads Index at 32, Frequency from
            // bytes 36 to 39, Level at 40 and StatValue at 42.
            for (int index = 0; index < numberCandidates; index++)
            {
                this.Index[index] = DataConverter.ToInt16(rawData, 16 * index);
                Frequency[index] = DataConverter.ToFloat(rawData.Skip(4 + 16 * index).Take(4).ToArray());
                Level[index] = DataConverter.ToInt16(rawData, 8 + 16 * index);
                StatValue[index] = DataConverter.ToInt16(rawData, 10 + 16 * index);
            }
        }

        #endregion Constructors

        #region Public Properties

        public int[] Index
        {
            get;
            set;
        }

        public float[] Frequency
        {
            get;
            set;
        }

        public short[] Level
        {
            get;
            set;
        }

        public short[] StatValue
        {
            get;
            set;
        }

        #endregion Public Properties
    }
}
