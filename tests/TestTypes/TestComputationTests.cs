/*
 * Exercises the calculations that the test types' records and helpers perform on raw instrument
 * data, with no database or instrument involved. Each test builds a record from literal arrays,
 * fills only the fields its calculation reads and asserts the derived values, traced by hand.
 * Marker tests call a helper to place or repair markers and then read them back. Other tests read
 * computed properties directly after setting the raw lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.AbrQuick;
using QuareVel.DpoaeDiagnostic;
using QuareVel.Magic.Audio;
using QuareVel.Magic.Screen;
using QuareVel.Maus;
using QuareVel.Reflex;
using QuareVel.Soae;
using QuareVel.Tymp;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.Ust;
using QuareVel.Vemp;
using Xunit;

namespace QuareVel.Tests.TestTypes
{
    /// <summary>
    /// The computations that the test viewers and exports rest on.
    /// </summary>
    public class TestComputationTests
    {
        [Fact]
        public void JewettMarkersAreKeptApartWithinTheTraceAndDefaultPerRecordKind()
        {
            var test = new AbrQuickTestInformation { TestTypeCode = (int)RecordIdentifiers.AbrRecord, NumberOfTraces = 1, PlotStart = 0, AbrTrace1 = new sbyte[100] };
            var marker = new AbrQuickJewettMarker();
            // Marker 2 sits only 2 after marker 1, marker 3 lies past the 100-sample trace and
            // marker 4 before its start; all four start out valid.
            var values = new[] { 50, 52, 200, -5 };
            for (var jewett = 1; jewett <= 4; jewett++)
            {
                marker.SetJewettValueList(jewett, new[] { values[jewett - 1] }, true);
                marker.SetJewettValidFlags(jewett, new byte[] { 1 });
            }

            // True here because markers were moved; the second call, over markers already in
            // place, returns false.
            Assert.True(AbrQuickTestHelper.FixJewetts(test, marker));

            // Too close, past the trace end or below its start: moved at least 4 apart into 0..99 and no longer valid.
            Assert.Equal(new[] { 50, 54, 95, 99 }, Enumerable.Range(1, 4).Select(j => marker.GetJewettValue(j, 0)).ToArray());
            // 200 lands at 95 and −5 at 99: the last marker sits at the trace end and the one
            // before it 4 earlier. Only the untouched first marker stays valid.
            Assert.Equal(new byte[] { 1, 0, 0, 0 }, Enumerable.Range(1, 4).Select(j => marker.GetJewettValidFlagList(j)[0]).ToArray());
            Assert.False(AbrQuickTestHelper.FixJewetts(test, marker));

            test.TestTypeCode = (int)RecordIdentifiers.ECochGRecord;
            // Defaults depend on the record kind: an ECochG record gets seven markers per trace,
            // and markers of an EAbr record may not be moved.
            Assert.Equal(7, AbrQuickTestHelper.DefaultNumberOfJewettsPerTrace(test));
            test.TestTypeCode = (int)RecordIdentifiers.EAbrRecord;
            Assert.False(AbrQuickTestHelper.IsJewettMovementAllowed(test));
            // With a null second argument, the series index comes back unchanged.
            Assert.Equal(5, AbrQuickTestHelper.ConvertSeriesIndexToJewettMs(5, null));
        }

        [Fact]
        public void VempPeakDefaultsFollowTheProtocolAndStayWithinTheTrace()
        {
            // An 80-sample trace; protocol 0 is the cVEMP case.
            var test = new VempTestInformation { Id = Guid.NewGuid(), TestTypeCode = (int)RecordIdentifiers.VempRecord, NumberOfTraces = 1, PlotStart = 0, TestProtocol = 0, VempTrace1 = new sbyte[80] };

            // cVEMP defaults at 13 and 23 ms; the trace ends at 198.
            var cVemp = VempTestHelper.CreateDefaultPeakMarker(test);
            // Values are tenths of a millisecond: 13 ms gives 130, and 23 ms, which would be 230,
            // is held at the trace end of 198.
            Assert.Equal(new[] { 130, 198 }, new[] { cVemp.GetPeakValueList(1)[0], cVemp.GetPeakValueList(2)[0] });
            // Default peaks are not marked valid.
            Assert.Equal(new[] { 0, 0 }, new[] { cVemp.GetPeakValidFlagList(1)[0], cVemp.GetPeakValidFlagList(2)[0] });

            // oVEMP defaults at 15 and 10 ms keep their order.
            test.TestProtocol = 1;
            var oVemp = VempTestHelper.CreateDefaultPeakMarker(test);
            // 150 comes before 100: the defaults are not sorted.
            Assert.Equal(new[] { 150, 100 }, new[] { oVemp.GetPeakValueList(1)[0], oVemp.GetPeakValueList(2)[0] });

            // A stored valid peak out of range is reset to the start and marked invalid.
            oVemp.SetPeakValueList(1, new[] { 40000 });
            oVemp.SetPeakValidFlags(1, new[] { 1 });
            // 40000 lies far past the trace, so FixPeaks changes the marker and returns true.
            Assert.True(VempTestHelper.FixPeaks(test, oVemp));
            Assert.Equal(0, oVemp.GetPeakValueList(1)[0]);
            Assert.Equal(0, oVemp.GetPeakValidFlagList(1)[0]);
        }

        [Fact]
        public void DpoaeNormAreaBlendsItsTablesAndCloseFrequenciesAreAFineStructure()
        {
            double mean, sd;
            // At 2000 Hz and 45 the values come straight from the table.
            Assert.True(DpoaeHelper.GetSmurzinskyNormAreaValues(2000, 45, out mean, out sd));
            Assert.Equal(7.818, mean, 3);
            Assert.Equal(7.305, sd, 3);
            Assert.True(DpoaeHelper.GetSmurzinskyNormAreaValues(2000, 55, out mean, out sd));
            // 55 lies halfway between the 45 row and a row with 14.146 and 6.971. Means are
            // averaged as e^(0.05·mean) and turned back with 20·ln, giving about 11.23, while the
            // standard deviations average plainly to 7.138.
            Assert.Equal(20 * Math.Log(0.5 * Math.Exp(7.818 * 0.05) + 0.5 * Math.Exp(14.146 * 0.05)), mean, 3);
            Assert.Equal((7.305 + 6.971) / 2, sd, 3);
            // 1000 Hz and level 70 are outside the table, and the method returns false instead of
            // values.
            Assert.False(DpoaeHelper.GetSmurzinskyNormAreaValues(1000, 55, out mean, out sd));
            Assert.False(DpoaeHelper.GetSmurzinskyNormAreaValues(2000, 70, out mean, out sd));

            int maxFrequency;
            // 1000 and 1200 lie close together, so the list counts as a fine structure; the
            // highest frequency, 2000, is returned as well, while the widely spaced list below
            // does not count.
            Assert.True(DpoaeHelper.IsDpoaeFineStructure(new[] { 2000, 1000, 1200, 1000 }, out maxFrequency));
            Assert.Equal(2000, maxFrequency);
            Assert.False(DpoaeHelper.IsDpoaeFineStructure(new[] { 1000, 2000, 4000 }, out maxFrequency));
        }

        [Fact]
        public void TympAdmittanceComesFromTheCalibrationAndTheTypeFromPeakAndVolume()
        {
            // Calibration at the 226 Hz test tone: a = 0, b = 1, so the admittance is 1 / (re + i im).
            var constants = new byte[20];
            BitConverter.GetBytes((ushort)226).CopyTo(constants, 0);
            BitConverter.GetBytes(1f).CopyTo(constants, 12);
            var tymp = new TympTestInformation { ConversionConstantsDB = constants, TraceReList = new[] { 3 }, TraceImList = new[] { 4 } };
            tymp.CalculateTraces();
            // 1/(3+4i) = (3−4i)/25, so the conductance is 0.12, the susceptance −0.16 and the
            // magnitude 0.2.
            Assert.Equal(0.2, tymp.TraceY[0], 6);
            Assert.Equal(0.12, tymp.TraceG[0], 6);
            Assert.Equal(-0.16, tymp.TraceB[0], 6);

            Func<double, double, int, int, string> type = (ecv, ml, daPa, state) =>
                TympHelper.GetTympType(new TympTestInformation { ECV = ecv, Peakml = ml, PeakdaPa = daPa, TympState = state });
            // Both ECV and peak are flagged valid; leaving out PeakValid gives type B below.
            var peak = (int)(TympStateType.EcvValid | TympStateType.PeakValid);
            Assert.Equal("A", type(1, 1, 0, peak));
            // With the same ECV and pressure, only the peak admittance changes the type: 0.2 gives
            // As and 2.5 gives Ad.
            Assert.Equal("As", type(1, 0.2, 0, peak));
            Assert.Equal("Ad", type(1, 2.5, 0, peak));
            // A peak at −150 gives C, while a peak at +100 matches no type and yields an empty
            // string.
            Assert.Equal("C", type(1, 1, -150, peak));
            Assert.Equal(string.Empty, type(1, 1, 100, peak));
            Assert.Equal("B", type(1, 1, 0, (int)TympStateType.EcvValid));
            // An ECV of 3 is reported as ECV? rather than as a peak type.
            Assert.Equal("ECV?", type(3, 1, 0, peak));
        }

        [Fact]
        public void ReflexThresholdIsTheLowestLevelWithAReflexElseTheHighestTried()
        {
            // State bit 1: contralateral; bit 4: reflex seen. Frequency in bytes 2..3.
            Func<int, int, int, byte[]> meta = (state, level, frequency) => new[] { (byte)state, (byte)level, (byte)frequency, (byte)(frequency >> 8) };
            var reflex = new ReflexTestInformation
            {
                ReflexTraceMetadata = new List<byte[]> { meta(0, 80, 1000), meta(4, 90, 1000), meta(4, 85, 1000), meta(1, 90, 2000), meta(1, 100, 2000) },
                ReflexTraceCurve = Enumerable.Repeat(new byte[] { 100, 0xFF }, 5).ToList()
            };

            // At 1000 Hz the ipsilateral entries are 80 without a reflex and 90 and 85 with one,
            // so the threshold is 85 with state 1. At 2000 Hz neither contralateral entry has a
            // reflex, so the highest level tried, 100, comes with state 0.
            Assert.Equal(new[] { 1000 }, reflex.fIpsi);
            Assert.Equal(new[] { 85 }, reflex.Lipsi);
            Assert.Equal(new[] { 1 }, reflex.stateIpsi);
            Assert.Equal(new[] { 100 }, reflex.Lcontra);
            Assert.Equal(new[] { 0 }, reflex.stateContra);
            // The expected trace is 0.0025 times each curve byte read as signed: 100 gives 0.25
            // and 0xFF, as −1, gives −0.0025.
            Assert.Equal(new[] { 0.25f, -0.0025f }, reflex.ReflexTraceList[0].trace);
        }

        [Fact]
        public void SoaeCandidatesAreReadFromTheirRecords()
        {
            // Two candidate records of 16 bytes each: the first stays all zero and the second
            // starts at offset 16.
            var raw = new byte[32];
            BitConverter.GetBytes((short)7).CopyTo(raw, 16);
            BitConverter.GetBytes(1234.5f).CopyTo(raw, 20);
            BitConverter.GetBytes((short)-12).CopyTo(raw, 24);
            BitConverter.GetBytes((short)9).CopyTo(raw, 26);

            // Inside a record, the index is at +0, the frequency as a float at +4, the level at +8
            // and the stat value at +10.
            var candidates = new SoaeTestInformation { Candidates = raw, NumberCandidates = 2 }.SoaeCandidates;

            // The all-zero first record yields index 0.
            Assert.Equal(new[] { 0, 7 }, candidates.Index);
            Assert.Equal(1234.5f, candidates.Frequency[1]);
            Assert.Equal((short)-12, candidates.Level[1]);
            Assert.Equal((short)9, candidates.StatValue[1]);
        }

        [Fact]
        public void MausScoresSumTheirItemsAndRankThemByAge()
        {
            var points = new int[89];
            // Items 0 to 14 score one point each, fifteen in all, and make up the syllable
            // sequences.
            for (var i = 0; i < 15; i++) { points[i] = 1; }
            // These twelve items all count as words under noise on the right; none counts on the
            // left.
            foreach (var i in new[] { 19, 20, 21, 25, 26, 27, 31, 32, 33, 37, 38, 39 }) { points[i] = 1; }
            var maus = new MausTestInformation { PointList = points, AgeRef = 0 };

            Assert.Equal(15, maus.SyllableSequences);
            Assert.Equal(1, maus.SyllableSequencesTestValueRange);
            Assert.Equal(12, maus.WordsUnderNoiseRightRawValue);
            // With AgeRef 0, the raw 15 ranks in range 1 and the raw 12 in range 3.
            Assert.Equal(3, maus.WordsUnderNoiseRightTestValueRange);
            Assert.Equal(0, maus.WordsUnderNoiseLeftRawValue);
            Assert.Equal(12, maus.WordsUnderNoiseRawValue);
            maus.AgeRef = null;
            // Without an age reference no range is assigned, and the value is 0.
            Assert.Equal(0, maus.SyllableSequencesTestValueRange);
        }

        [Fact]
        public void MagicPointsComeFromTheConfiguredLevelsAndSymbolsFromEarAndTransducer()
        {
            // For firmware 4000, every frequency's exported level is the ScreeningLevel of 30.
            var single = new MagicScreenTestInformation { FirmwareVersion = 4000, ScreeningLevel = 30, AudiogramFrequencyList = new[] { 250, 500 }, AudiogramThresholds = new byte[] { 0xAA, 0xBB } };
            Assert.Equal(new[] { (int)MagicSingleTestResult.ValidResponse, (int)MagicSingleTestResult.InvalidResponse }, single.ExportResultList);
            Assert.Equal(new[] { 30, 30 }, single.ExportLevelList);

            // Levels 20 and 30 (bits 0 and 2) at 250 Hz, 30 only at 500 Hz; the history holds the last level heard.
            var flash = new byte[10];
            flash[8] = 5;
            flash[9] = 4;
            var multi = new MagicScreenTestInformation { FirmwareVersion = 5000, FlashSettings = flash, AudiogramFrequencyList = new[] { 250, 500 }, AudiogramThresholds = new byte[] { 0xAA, 0xBB }, AudioHistoryList = new short[] { 30, 20 } };
            // PointList holds four points, while the export has three entries: two levels at 250
            // Hz and one at 500 Hz.
            Assert.Equal(4, multi.PointList.Count);
            Assert.Equal(new[] { (int)MagicSingleTestResult.InvalidResponse, (int)MagicSingleTestResult.ValidResponse, (int)MagicSingleTestResult.Incomplete }, multi.ExportResultList);
            Assert.Equal(new[] { 20, 30, 30 }, multi.ExportLevelList);

            var audio = new MagicAudioTestInformation { Ear = 0x07, AudiogramThresholdList2 = new sbyte[] { 40, 80 } };
            // Within every case the two thresholds get different symbols, and adding transducer
            // 2929 to ear 0x70 shifts them from 0 and 11 to 10 and 22.
            Assert.Equal(new[] { 1, 12 }, audio.AudiogramSymbolList);
            Assert.Equal(new[] { 10, 22 }, new MagicAudioTestInformation { Ear = 0x70, TransducerTypeList = new[] { 2929 }, AudiogramThresholdList2 = new sbyte[] { 40, 80 } }.AudiogramSymbolList);
            Assert.Equal(new[] { 0, 11 }, new MagicAudioTestInformation { Ear = 0x70, AudiogramThresholdList2 = new sbyte[] { 40, 80 } }.AudiogramSymbolList);
        }

        [Fact]
        public void UstPercentageOfCorrectItemsPerSpeechLevel()
        {
            var ust = new UstTestInformation { FixedLevelModeSpeechLevelList = new[] { 60, 70 }, FixedLevelModeNrTotalItemsList = new[] { 3, 0 }, FixedLevelModeNrCorrectItemsList = new[] { 2, 0 } };

            // 2 of 3 correct gives 66, not 67, so the percentage is truncated; a level with no
            // items gives NaN instead of a division error. Both are compared as strings in the
            // current culture.
            Assert.Equal(new[] { 66f.ToString(), float.NaN.ToString() }, ust.PercentageOfCorrectItem);
        }
    }
}
