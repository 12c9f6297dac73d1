/*
 * Extends the Magic screen test record with audiogram symbols and thresholds, stored as byte
 * arrays and exposed to data exchange as typed arrays. The stored symbol bytes have two exchange
 * views. AudiogramSymbolList falls back to symbols derived from the thresholds by
 * MagicAudioTestInformationHelper when none are stored. AudiogramSymbolsList returns only what is
 * stored. Threshold data lives in AudiogramThresholds2, because the inherited AudiogramThresholds
 * is blocked at compile time.
 */
using System;
using System.Linq;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange.Description;
using QuareVel.Magic.Screen;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Magic.Audio
{
    [DbTable(Name = "MagicAudioTestInformation", HasHistory = false)]
    [DataExchangeRecord(Identifier = RecordIdentifiers.MagicAudioRecord)]
    public class MagicAudioTestInformation : MagicScreenTestInformation
    {
        public static Guid TestTypeSignature => Signatures.TestMagicAudio;

        public override Guid DetailTestTypeSignature => TestTypeSignature;

        public override TestType TestType => TestType.MagicAudio;

        public override Guid DataExchangeEntitySignature => TestTypeSignature;

        public virtual byte[] AudiogramSymbols { get; set; }

        [DataExchangeColumn]
        public int[] AudiogramSymbolList
        {
            get
            {
                var audiogramSymbols = AudiogramSymbols.CastInt32Array();
                // When nothing is stored, defaults are generated once and cached in
                // generatedAudiogramSymbols, so later threshold changes do not regenerate them. If
                // the helper returns null, generation is retried on the next read.
                if (audiogramSymbols == null || !audiogramSymbols.Any())
                    return generatedAudiogramSymbols ?? (generatedAudiogramSymbols = MagicAudioTestInformationHelper.GetDefaultAudiogramSymbols(this));
                else
                    return audiogramSymbols;
            }
            // Setting replaces the stored bytes but leaves any cached default in place. That
            // default is used again only if the stored array is empty.
            set { AudiogramSymbols = value.CastByteArray(); }
        }

        private int[] generatedAudiogramSymbols;

        /// <summary>
        /// Reads the same stored bytes as AudiogramSymbolList but without the generated fallback,
        /// under its own field identifier.
        /// </summary>
        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-31720)), DataType = DataTypes.Int32Array)]
        public int[] AudiogramSymbolsList
        {
            get { return AudiogramSymbols.CastInt32Array(); }
            set { AudiogramSymbols = value.CastByteArray(); }
        }

        /// <summary>
        /// Marked obsolete with error set to true, so any compile-time use of this property fails
        /// to build.
        /// </summary>
        [Obsolete("Use AudiogramThresholds2 instead", true)]
        public override byte[] AudiogramThresholds { get; set; }

        public byte[] AudiogramThresholds2 { get; set; }

        [DataExchangeColumn(Identifier = unchecked((UniqueFieldNumbers)(-31741)), DataType = DataTypes.Int8Array)]
        public sbyte[] AudiogramThresholdList2
        {
            get { return AudiogramThresholds2.CastSByteArray(8); }
            set { AudiogramThresholds2 = value.CastByteArray(); }
        }
    }
}
