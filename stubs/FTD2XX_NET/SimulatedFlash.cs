// Stand-in of the Type1077 instruments behind the FTDI driver, see README "Stand-ins": the records
// a simulated instrument has in its flash when it is first used.
namespace FTD2XX_NET
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Builds the first flash content of a simulated instrument: two patients and their tests (the
    /// first: TEOAE screenings of both ears and a test of every other type that Mira imports; the
    /// second: a DPOAE screening and a tympanogram), as token streams: field number (2 bytes),
    /// length (2 bytes), data; each record starts with the sync field.
    /// </summary>
    internal static class SimulatedFlash
    {
        private const ushort TestedEar = 0x8003;
        private const ushort TestTimeStamp = 0x8007;
        private const ushort TestName = 0x800B;
        private const ushort TestResult = 0x8080;
        private const ushort TeoaeTestResult = 0x8101;
        private const ushort TransducerSerialNumbers = 0x5033;
        private const uint ProbeSerialNumber = 880001;
        private const byte LeftEar = 0x07;
        private const byte RightEar = 0x70;
        private const byte BothEars = 0x77;
        private const ushort Pass = 0x3377;
        private const ushort Refer = 0x7777;
        private const int Male = 18177;
        private const int Female = 18178;

        internal static byte[] Create(int index)
        {
            var flash = new List<byte>();
            var day = new DateTime(2024, 3, 4, 9, 30, 0).AddDays(index);
            var first = Id(index, 1);
            var second = Id(index, 2);
            flash.AddRange(Patient(first, "HOSP-" + index + "001", "Jane", "Doe", new DateTime(2024, 2, 27), Female, day));
            flash.AddRange(Patient(second, "HOSP-" + index + "002", "Max", "Mustermann", new DateTime(2024, 2, 29), Male, day));
            flash.AddRange(Teoae(0x80E0, Id(index, 11), first, LeftEar, true, day.AddMinutes(5)));
            flash.AddRange(Teoae(0x80E0, Id(index, 12), first, RightEar, false, day.AddMinutes(7)));
            flash.AddRange(Dpoae(Test(0x80A2, Id(index, 13), second, "DPOAE", LeftEar, day.AddMinutes(20), TestResult, (int)Pass)));
            flash.AddRange(Tympanogram(Test(0x80C5, Id(index, 14), second, "Tymp", RightEar, day.AddMinutes(31), TestResult, (int)Pass)));
            flash.AddRange(Pta(Id(index, 15), first, LeftEar, day.AddMinutes(40)));
            flash.AddRange(Pta(Id(index, 16), first, RightEar, day.AddMinutes(45)));
            flash.AddRange(Abr(Id(index, 17), Id(index, 18), first, LeftEar, 0, day.AddMinutes(50)));
            flash.AddRange(Abr(Id(index, 19), Id(index, 20), first, RightEar, 4, day.AddMinutes(60)));
            flash.AddRange(Vemp(Id(index, 21), Id(index, 22), first, RightEar, day.AddMinutes(70)));
            flash.AddRange(Teoae(0x80E1, Id(index, 23), first, LeftEar, true, day.AddMinutes(75)));
            flash.AddRange(Dpoae(Test(
                0x80A0, Id(index, 24), first, "DPOAE diagnostic", RightEar, day.AddMinutes(80), TestResult, (int)Pass, 0x8502, 1)));
            flash.AddRange(Dpoae(Test(
                0x80AA, Id(index, 25), first, "DPOAE threshold", LeftEar, day.AddMinutes(85),
                TestResult, (int)Pass,
                0x8505, new[] { 1000, 2000, 4000, 6000 },
                0x8507, new[] { 20u, 25u, 30u, 50u },
                0x8506, new[] { 3u, 3u, 2u, 1u })));
            flash.AddRange(Reflexes(index, first, RightEar, day.AddMinutes(90)));
            flash.AddRange(Test(
                0x80FC, Id(index, 29), first, "SOAE", RightEar, day.AddMinutes(100),
                TestResult, (int)Pass,
                0x8326, new[] { 48000, 4096, 500, 8000, 30, 10, -10 },
                0x8321, Enumerable.Range(0, 640).Select(i => (int)(-18 + 2 * Math.Sin(i * 1.3) + 1.5 * Math.Sin(i * 0.37) + 22 * (Math.Exp(-Math.Pow(i - 180, 2) / 4) + Math.Exp(-Math.Pow(i - 310, 2) / 4)))).ToArray(),
                0x8325, 12.5,
                0x8328, 2,
                0x8327, new object[] { (short)180, (short)0, 2613.4f, (short)5, (short)27, 0, (short)310, (short)0, 4136.8f, (short)7, (short)29, 0 }));
            flash.AddRange(Test(0x80CB, Id(index, 30), first, "SUN", LeftEar, day.AddMinutes(105), 0x8801, (int)Pass, 0x8800, 1));
            flash.AddRange(Test(
                0x80CD, Id(index, 31), first, "Match", BothEars, day.AddMinutes(110),
                TestResult, (int)Pass,
                0x8E0B, 1,
                0x8E0D, 1,
                0x8E0E, 1,
                0x8E0C, 0x6465,
                0x8E01, new[] { 70f, 66f, 62f, 58f, 62f, 58f, 54f, 58f },
                0x8E02, new[] { 3, 7, 1, 4, 9, 2, 5, 8 },
                0x8E04, new[] { 3, 7, 1, 6, 9, 2, 1, 8 },
                0x8E09, new[] { 1200, 900, 1500, 2100, 800, 1000, 2500, 1100 },
                0x8E05, 8,
                0x8E06, 6,
                0x8E07, 58.5f,
                0x8E08, 2.5f,
                0x8E0A, 95));
            flash.AddRange(Test(
                0x80A4, Id(index, 32), first, "Tinnitus", LeftEar, day.AddMinutes(115),
                TestResult, (int)Pass,
                0x8001, 1,
                0x8B23, 2,
                0x8B20, new[] { 4000f, 6000f },
                0x8B21, new[] { 45, 50 },
                0x8B22, new[] { 6, 3 }));
            flash.AddRange(Test(
                0x80D0, Id(index, 33), first, "MAGIC screen", LeftEar, day.AddMinutes(120),
                0x8400, (int)Pass,
                0x8415, 25,
                0x8402, new[] { 250, 500, 1000, 2000, 3000, 4000, 6000, 8000 },
                0x8414, new[] { 250, 500, 1000, 2000, 3000, 4000, 6000, 8000 },
                0x8403, new byte[] { 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xBB, 0xAA, 0xCC }));
            flash.AddRange(Test(
                0x80BD, Id(index, 34), first, "MAGIC audio", LeftEar, day.AddMinutes(125),
                0x8400, (int)Pass,
                0x8402, new[] { 500, 1000, 2000, 4000, 6000 },
                0x8414, new[] { 500, 1000, 2000, 4000, 6000 },
                0x8403, new sbyte[] { 10, 15, 20, 35, 40 },
                0x8418, new[] { 1, 1, 1, 1, 1 }));
            flash.AddRange(Test(
                0x80DE, Id(index, 35), first, "MAUS", BothEars, day.AddMinutes(130),
                0x88B1, (short)Pass,
                0x88B0, (short)1,
                0x88B2, (short)1,
                0x88B3, Enumerable.Range(0, 89).Select(i => (short)(i % 5 == 4 ? 0 : 1)).ToArray()));
            flash.AddRange(Test(
                0x80CA, Id(index, 36), first, "UST", RightEar, day.AddMinutes(135),
                TestResult, (int)Pass,
                0x88F0, (short)8,
                0x88C4, (short)2,
                0x88D0, 3L,
                0x88D1, new short[] { 60, 65, 70 },
                0x88D2, new short[] { 65, 65, 65 },
                0x88D3, new byte[] { 3, 7, 10 },
                0x88D4, new byte[] { 10, 10, 10 },
                0x88D5, 63.0));
            flash.AddRange(Test(
                0x80BA, Id(index, 37), first, "BASD", LeftEar, day.AddMinutes(140),
                0x8708, (int)Pass,
                0x8701, 1,
                0x8700, 0x1F,
                0x8704, 0,
                0x8705, 65,
                0x8707, 1000,
                0x8702, 3.5,
                0x8703, new[] { 10f, 8f, 6f, 5f, 4f, 5f, 4f, 3f, 4f, 3f, 3f, 4f },
                0x870A, 12,
                0x870C, 6,
                0x870B, 75,
                0x870D, new[] { 1, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 0 }));
            flash.AddRange(Test(
                0x80D1, Id(index, 38), first, "MIRE", LeftEar, day.AddMinutes(145),
                TestResult, (int)Pass,
                0x8753, 12.5f,
                0x8755, (short)2,
                0x8756, 80f,
                0x8750, new[] { 500, 1000, 2000, 4000 },
                0x8754, new[] { 1.5f, 2.5f, 2f, 3f },
                0x8751, new[] { 55f, 50f, 48f, 45f },
                0x8752, new[] { 80f, 80f, 80f, 80f }));
            flash.AddRange(Assr(Id(index, 39), first, day.AddMinutes(150)));
            return flash.ToArray();
        }

        /// <summary>
        /// Builds the records of a measurement of the patient: a TEOAE screening of each ear.
        /// </summary>
        internal static byte[] Measure(Guid patient, DateTime time)
        {
            return Teoae(0x80E0, Guid.NewGuid(), patient, LeftEar, true, time)
                .Concat(Teoae(0x80E0, Guid.NewGuid(), patient, RightEar, true, time.AddMinutes(1))).ToArray();
        }

        private static byte[] Patient(Guid id, string recordNumber, string forename, string surname, DateTime dateOfBirth, int gender, DateTime created)
        {
            var record = Header(0x7100, id, null, created);
            record.AddRange(Text(0x7101, recordNumber));
            record.AddRange(SimulatedInstrument.Token(0x7102, SimulatedInstrument.Date(dateOfBirth)));
            record.AddRange(Text(0x7103, forename));
            record.AddRange(Text(0x7105, surname));
            record.AddRange(SimulatedInstrument.Token(0x7106, BitConverter.GetBytes(gender)));
            return record.ToArray();
        }

        /// <summary>
        /// Builds a test record: the common header and test fields, then the given fields of its
        /// type as pairs of field number and value (a number in its own width, a text as UTF-16,
        /// a date, or an array of these one after the other).
        /// </summary>
        private static byte[] Test(ushort type, Guid id, Guid patient, string name, byte ear, DateTime time, params object[] fields)
        {
            return Record(type, id, patient, time, new object[] { TestedEar, ear, TestTimeStamp, time, TestName, name, TransducerSerialNumbers, ProbeSerialNumber }.Concat(fields).ToArray());
        }

        /// <summary>
        /// Builds a record: the header, then the fields as pairs of field number and value.
        /// </summary>
        private static byte[] Record(ushort type, Guid id, Guid reference, DateTime created, params object[] fields)
        {
            var record = Header(type, id, reference, created);
            for (var i = 0; i < fields.Length; i += 2)
            {
                record.AddRange(SimulatedInstrument.Token(Convert.ToUInt16(fields[i]), Bytes(fields[i + 1])));
            }

            return record.ToArray();
        }

        /// <summary>
        /// The bytes of a field value, little-endian as the instrument stores them.
        /// </summary>
        private static byte[] Bytes(object value)
        {
            if (value is string)
            {
                return Encoding.Unicode.GetBytes((string)value);
            }

            if (value is DateTime)
            {
                return SimulatedInstrument.Date((DateTime)value);
            }

            if (value is Array)
            {
                return ((Array)value).Cast<object>().SelectMany(Bytes).ToArray();
            }

            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte: return new[] { (byte)value };
                case TypeCode.SByte: return new[] { unchecked((byte)(sbyte)value) };
                case TypeCode.Int16: return BitConverter.GetBytes((short)value);
                case TypeCode.UInt16: return BitConverter.GetBytes((ushort)value);
                case TypeCode.UInt32: return BitConverter.GetBytes((uint)value);
                case TypeCode.Int64: return BitConverter.GetBytes((long)value);
                case TypeCode.Single: return BitConverter.GetBytes((float)value);
                case TypeCode.Double: return BitConverter.GetBytes((double)value);
                default: return BitConverter.GetBytes((int)value);
            }
        }

        /// <summary>
        /// A TEOAE record (quick 0x80E0 or diagnostic 0x80E1) as the TEOAE record description reads
        /// it: the result (valid or no response), the score of 8 bands, artefacts and stability in
        /// %, the two averaged buffers of the response (256 samples each at 16 kHz, a chirp that
        /// decays from 4 to 1 kHz), the spectrum of signal and noise in 125 Hz bins and the
        /// signal, noise and SNR per band.
        /// </summary>
        private static byte[] Teoae(ushort type, Guid id, Guid patient, byte ear, bool response, DateTime time)
        {
            var gain = response ? 1.0 : 0.15;
            var wave = Enumerable.Range(0, 256).Select(i => i / 16.0).Select(t => gain * 100 * Math.Exp(-Math.Pow((t - 6) / 4, 2)) * Math.Sin(2 * Math.PI * (4 - t / 5) * t)).ToArray();
            var buffers = wave.Select(v => (sbyte)v).Concat(wave.Select((v, i) => (sbyte)(v * 0.95 + (i % 7) - 3))).ToArray();
            var bins = Enumerable.Range(0, 40).Select(b => b * 0.125).ToArray();
            var bands = new[] { 1000, 1500, 2000, 3000, 4000 };
            return Test(
                type, id, patient, type == 0x80E0 ? "TEOAE" : "TEOAE diagnostic", ear, time,
                TeoaeTestResult, (int)(response ? Pass : Refer),
                0x8105, response ? 7 : 1,
                0x8104, 4,
                0x8110, 2,
                0x8111, 96,
                0x810E, 16000,
                0x8108, 260,
                0x8106, new[] { 0.02f, 0.02f },
                0x8107, buffers,
                0x8120, bins.Select(f => (sbyte)(f >= 0.75 && f <= 4.5 ? 4 + gain * 14 * Math.Exp(-Math.Pow((f - 2) / 1.5, 2)) : 1)).ToArray(),
                0x8121, bins.Select(f => (sbyte)(f >= 0.75 && f <= 4.5 ? 3 : 1)).ToArray(),
                0x8125, bands.Select(f => (int)(gain * 15)).ToArray(),
                0x8124, bands.Select(f => 3).ToArray(),
                0x8126, bands.Select(f => (short)(gain * 15 - 3)).ToArray(),
                0x8127, bands.Select(f => (uint)f).ToArray(),
                0x8123, response ? 1 : 0,
                0x8135, 83,
                0x8136, 1);
        }

        private static List<byte> Header(ushort type, Guid id, Guid? reference, DateTime created)
        {
            var record = new List<byte>();
            record.AddRange(SimulatedInstrument.Token(0x6000, BitConverter.GetBytes((ushort)0xC3C3)));
            record.AddRange(SimulatedInstrument.Token(0x6001, BitConverter.GetBytes(type)));
            record.AddRange(SimulatedInstrument.Token(0x6003, BitConverter.GetBytes((ushort)0x00F0)));
            record.AddRange(SimulatedInstrument.Token(0x6005, id.ToByteArray()));
            if (reference.HasValue)
            {
                record.AddRange(SimulatedInstrument.Token(0x6006, reference.Value.ToByteArray()));
            }

            record.AddRange(SimulatedInstrument.Token(0x6009, SimulatedInstrument.Date(created)));
            return record;
        }

        /// <summary>
        /// A pure tone audiogram of one ear: air conduction thresholds from 250 Hz to 6 kHz (a mild
        /// high-frequency loss), bone conduction 5 dB better, with the symbols of the ear; neither
        /// masked (-99 in the masking lists of air and bone); the transducer last serviced on
        /// 2024-01-15.
        /// </summary>
        private static byte[] Pta(Guid id, Guid patient, byte ear, DateTime time)
        {
            var left = ear == LeftEar;
            var frequencies = new[] { 250, 500, 1000, 2000, 4000, 6000 };
            var thresholds = new short[] { 15, 15, 20, 30, 45, 50 }.Select(t => (short)(left ? t + 5 : t)).ToArray();
            var notMasked = frequencies.Select(f => (short)-99).ToArray();
            return Test(
                0x80BE, id, patient, "PTA", ear, time,
                0x8600, (int)Pass,
                0x8602, frequencies,
                0x8603, thresholds,
                0x8604, frequencies.Select(f => left ? 1 : 0).ToArray(),
                0x8605, thresholds.Select(t => (short)(t - 5)).ToArray(),
                0x8606, frequencies.Select(f => left ? 5 : 4).ToArray(),
                0x8607, notMasked,
                0x8608, notMasked,
                0x8609, 0,
                0x5031, new[] { new DateTime(2024, 1, 15) });
        }

        /// <summary>
        /// An ABR test of one ear (0x80CE) with two traces, at 60 and 40 dB nHL, of 200 samples at 16
        /// a millisecond (the waves I, III and V at about 1.6, 3.7 and 5.6 ms, later and smaller at
        /// the lower level), and the record of its Jewett markers (0x7200, referring to the test) on
        /// the waves, in 0.1 ms as the instrument stores them.
        /// </summary>
        private static byte[] Abr(Guid id, Guid markers, Guid patient, byte ear, int delay, DateTime time)
        {
            var loud = Trace(200, 1.6 * (16 + delay), 25, 3, 1.6 * (37 + delay), 20, 3, 1.6 * (56 + delay), 60, 4, 1.6 * (66 + delay), -35, 6);
            var soft = Trace(200, 1.6 * (19 + delay), 10, 3, 1.6 * (41 + delay), 10, 3, 1.6 * (62 + delay), 40, 4, 1.6 * (73 + delay), -25, 6);
            var test = Test(
                0x80CE, id, patient, "ABR", ear, time,
                0x8201, (int)Pass,
                0x82B1, 2,
                0x82B3, 0.0,
                0x82B0, new byte[] { 60, 40 },
                0x82B5, 0,
                0x82E1, new[] { 2000, 2000 },
                0x82E9, new[] { 38, 45 },
                0x82E8, new[] { 4f, 4f },
                0x82E7, new[] { 1f, 1f },
                0x8280, loud,
                0x8281, soft);
            var jewett = Record(
                0x7200, markers, id, time,
                0x82C1, new[] { 16 + delay, 19 + delay },
                0x82C3, new[] { 37 + delay, 41 + delay },
                0x82C5, new[] { 56 + delay, 62 + delay },
                0x82CA, new[] { 66 + delay, 73 + delay },
                0x82D1, new byte[] { 1, 1 },
                0x82D3, new byte[] { 1, 1 },
                0x82D5, new byte[] { 1, 1 },
                0x82DA, new byte[] { 1, 1 },
                0x8220, "60 dB",
                0x8221, "40 dB");
            return test.Concat(jewett).ToArray();
        }

        /// <summary>
        /// A cervical VEMP test (protocol 0) at 95 dB with one trace of 50 ms in 0.25 ms samples (P13
        /// and N23), and the record of its peaks (0x7200, referring to the test) in 0.1 ms.
        /// </summary>
        private static byte[] Vemp(Guid id, Guid peaks, Guid patient, byte ear, DateTime time)
        {
            var test = Test(
                0x80D9, id, patient, "VEMP", ear, time,
                TestResult, (int)Pass,
                0x8252, 0,
                0x82B1, 1,
                0x82B2, 200,
                0x82B3, 0f,
                0x82B0, new byte[] { 95 },
                0x82AB, new byte[] { 0 },
                0x82E1, new[] { 100 },
                0x82E7, new[] { 1f },
                0x82E8, new[] { 200f },
                0x8280, Trace(200, 52, 60, 5, 92, -70, 6));
            var marks = Record(
                0x7200, peaks, id, time,
                0x82C6, new[] { 130 },
                0x82C7, new[] { 230 },
                0x82D8, new byte[] { 1 },
                0x82D9, new byte[] { 1 });
            return test.Concat(marks).ToArray();
        }

        /// <summary>
        /// The acoustic reflex tests of an ear at -10 daPa: thresholds at 1 kHz (ipsilateral 85 to 95
        /// dB, seen from 90; contralateral 95 and 100 dB, both seen), a decay test (contralateral,
        /// 1 kHz at 100 dB, no decay within 10 s) and a latency test (ipsilateral, 1 kHz at 95 dB,
        /// 120 ms). Each trace has its metadata (state: bit 0 contralateral, bit 2 reflex seen, bit
        /// 3 decay; level; frequency; time in ms) and its curve of 100 samples, the reflex's
        /// admittance change (0.0025 ml a step).
        /// </summary>
        private static byte[] Reflexes(int index, Guid patient, byte ear, DateTime time)
        {
            Func<int, int, int, int, object[]> trace = (state, level, depth, milliseconds) => new object[]
            {
                0x8CB0, new byte[] { (byte)state, (byte)level, 0xE8, 0x03, (byte)milliseconds, (byte)(milliseconds >> 8) },
                0x8CB1, Enumerable.Range(0, 100).Select(i => (sbyte)(depth * Math.Sin(Math.PI * i / 100.0) + (i % 3) - 1)).ToArray()
            };
            var reflex = new object[] { TestResult, (int)Pass, 0x8C07, -10 }
                .Concat(trace(0, 85, 0, 0)).Concat(trace(4, 90, 20, 0)).Concat(trace(4, 95, 40, 0)).Concat(trace(5, 95, 30, 0)).Concat(trace(5, 100, 50, 0)).ToArray();
            return Test(0x80C6, Id(index, 26), patient, "Reflex", ear, time, reflex)
                .Concat(Test(0x80C8, Id(index, 27), patient, "Reflex decay", ear, time.AddMinutes(3), new object[] { TestResult, (int)Pass, 0x8C07, -10 }.Concat(trace(13, 100, 45, 10000)).ToArray()))
                .Concat(Test(0x80B0, Id(index, 28), patient, "Reflex latency", ear, time.AddMinutes(5), new object[] { TestResult, (int)Pass, 0x8C07, -10 }.Concat(trace(4, 95, 40, 120)).ToArray()))
                .ToArray();
        }

        /// <summary>
        /// An ASSR test of both ears at 500 Hz to 4 kHz (modulated at 90 Hz), at 50, 40 and 30 dB: a
        /// response (40 nV over 8 nV of noise, found after 60 s) down to the threshold of the
        /// frequency, none below it (after the full 180 s). Each point as AssrPoint lays it out,
        /// its critical curve rising to the point it ends at (255 after). The thresholds of each
        /// ear per frequency as 16-bit lists.
        /// </summary>
        private static byte[] Assr(Guid id, Guid patient, DateTime time)
        {
            var frequencies = new short[] { 500, 1000, 2000, 4000 };
            var thresholds = new short[] { 40, 30, 30, 40 };
            var points = new List<byte>();
            foreach (var ear in new[] { RightEar, LeftEar })
            {
                for (var i = 0; i < frequencies.Length; i++)
                {
                    foreach (var level in new[] { 50, 40, 30 })
                    {
                        var found = level >= thresholds[i];
                        points.AddRange(Bytes(new object[] { (int)ear, level, (int)frequencies[i], 9000, found ? 1 : 2, found ? 60f : 180f, 180f, found ? 40f : 9f, found ? 8f : 9f, 4.5f, 5f }));
                        points.AddRange(Enumerable.Range(0, 120).Select(k => (byte)(k < (found ? 40 : 120) ? k * 2 : 255)));
                    }
                }
            }

            return Test(
                0x80C1, id, patient, "ASSR", BothEars, time,
                TestResult, (int)Pass,
                0x81A2, points.ToArray(),
                0x81A3, frequencies,
                0x81A4, thresholds,
                0x81A5, thresholds,
                0x81A6, frequencies.Select(f => (short)1).ToArray(),
                0x81A7, frequencies.Select(f => (short)1).ToArray());
        }

        /// <summary>
        /// An evoked potential trace: a Gaussian wave per triple of sample, amplitude and width, over
        /// a little noise.
        /// </summary>
        private static sbyte[] Trace(int length, params double[] waves)
        {
            return Enumerable.Range(0, length)
                .Select(i => (sbyte)(2 * Math.Sin(i * 1.7) + Enumerable.Range(0, waves.Length / 3).Sum(k => waves[3 * k + 1] * Math.Exp(-Math.Pow((i - waves[3 * k]) / waves[3 * k + 2], 2)))))
                .ToArray();
        }

        /// <summary>
        /// Adds what a tympanometry record holds: the settings (200 to -200 daPa at 200 daPa/s,
        /// 226 Hz), the conversion constants (a = 0, b = 10^6), the pressure trace in 10 daPa steps
        /// with the raw values b / Y of an admittance Y of 0.8 ml ear canal volume and a 0.6 ml
        /// peak at -20 daPa, and the peak values and state.
        /// </summary>
        private static byte[] Tympanogram(byte[] record)
        {
            var pressures = Enumerable.Range(0, 41).Select(i => 200 - i * 10).ToArray();
            // Y = G + iB with G = 0.02; b / Y = 10^6 (G - iB) / (G^2 + B^2).
            var susceptances = pressures.Select(p => 0.8 + 0.6 / (1 + Math.Pow((p + 20) / 40.0, 2))).ToArray();
            var settings = new List<byte>();
            settings.AddRange(BitConverter.GetBytes((short)200));
            settings.AddRange(BitConverter.GetBytes((short)-200));
            settings.AddRange(BitConverter.GetBytes((short)200));
            settings.AddRange(new byte[] { 1, 0 });
            settings.AddRange(BitConverter.GetBytes((ushort)226));
            var constants = BitConverter.GetBytes((uint)226).Concat(new[] { 0f, 0f, 1e6f, 0f }.SelectMany(BitConverter.GetBytes)).ToArray();
            var tymp = new List<byte>(record);
            tymp.AddRange(SimulatedInstrument.Token(0x8C05, BitConverter.GetBytes(0.8f)));
            tymp.AddRange(SimulatedInstrument.Token(0x8C06, BitConverter.GetBytes(0.6f)));
            tymp.AddRange(SimulatedInstrument.Token(0x8C07, BitConverter.GetBytes(-20)));
            tymp.AddRange(SimulatedInstrument.Token(0x8C08, pressures.SelectMany(BitConverter.GetBytes).ToArray()));
            tymp.AddRange(SimulatedInstrument.Token(0x8C09, susceptances.SelectMany(b => BitConverter.GetBytes((int)(1e6 * 0.02 / (0.0004 + b * b)))).ToArray()));
            tymp.AddRange(SimulatedInstrument.Token(0x8C0A, susceptances.SelectMany(b => BitConverter.GetBytes((int)(-1e6 * b / (0.0004 + b * b)))).ToArray()));
            tymp.AddRange(SimulatedInstrument.Token(0x8C0B, BitConverter.GetBytes(pressures.Length)));
            tymp.AddRange(SimulatedInstrument.Token(0x8C0C, settings.ToArray()));
            tymp.AddRange(SimulatedInstrument.Token(0x8C0D, constants));
            tymp.AddRange(SimulatedInstrument.Token(0x8C0E, BitConverter.GetBytes(3u)));
            return tymp.ToArray();
        }

        /// <summary>
        /// Adds what a DPOAE record holds: the number of frequencies and points, the F2 frequencies
        /// (2, 3, 4 and 5 kHz), the nominal levels L1 = 65 and L2 = 55 dB SPL, the single results
        /// (pass), and the raw DP and noise levels (the program subtracts 44.5: 10 and -5 dB SPL).
        /// </summary>
        private static byte[] Dpoae(byte[] record)
        {
            var frequencies = new[] { 2000, 3000, 4000, 5000 };
            Func<byte[], byte[]> each = value => frequencies.SelectMany(f => value).ToArray();
            var dpoae = new List<byte>(record);
            dpoae.AddRange(SimulatedInstrument.Token(0x8503, BitConverter.GetBytes(frequencies.Length)));
            dpoae.AddRange(SimulatedInstrument.Token(0x8504, BitConverter.GetBytes(frequencies.Length)));
            dpoae.AddRange(SimulatedInstrument.Token(0x8510, frequencies.SelectMany(BitConverter.GetBytes).ToArray()));
            dpoae.AddRange(SimulatedInstrument.Token(0x8513, each(BitConverter.GetBytes(65))));
            dpoae.AddRange(SimulatedInstrument.Token(0x8514, each(BitConverter.GetBytes(55))));
            dpoae.AddRange(SimulatedInstrument.Token(0x8519, each(BitConverter.GetBytes((int)Pass))));
            dpoae.AddRange(SimulatedInstrument.Token(0x851A, each(BitConverter.GetBytes(54.5f))));
            dpoae.AddRange(SimulatedInstrument.Token(0x851B, each(BitConverter.GetBytes(39.5f))));
            return dpoae.ToArray();
        }

        private static byte[] Text(ushort field, string text)
        {
            return SimulatedInstrument.Token(field, Encoding.Unicode.GetBytes(text));
        }

        /// <summary>
        /// A fixed id per instrument and record, so the same records keep their ids.
        /// </summary>
        private static Guid Id(int instrument, int record)
        {
            return new Guid(string.Format("5117f1a5-{0:x4}-4077-8000-{1:x12}", instrument, record));
        }
    }
}
