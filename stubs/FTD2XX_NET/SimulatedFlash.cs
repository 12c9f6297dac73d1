// Stand-in of the Type1077 instruments behind the FTDI driver, see README "Stand-ins": the records
// a simulated instrument has in its flash when it is first used.
namespace FTD2XX_NET
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Builds the first flash content of a simulated instrument: two patients and their tests
    /// (TEOAE screenings of both ears, a DPOAE screening and a tympanogram), as token streams: field number
    /// (2 bytes), length (2 bytes), data; each record starts with the sync field.
    /// </summary>
    internal static class SimulatedFlash
    {
        private const ushort TestedEar = 0x8003;
        private const ushort TestTimeStamp = 0x8007;
        private const ushort TestName = 0x800B;
        private const ushort TestResult = 0x8080;
        private const ushort TransducerSerialNumbers = 0x5033;
        private const uint ProbeSerialNumber = 880001;
        private const byte LeftEar = 0x07;
        private const byte RightEar = 0x70;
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
            flash.AddRange(Test(0x80E0, Id(index, 11), first, "TEOAE", LeftEar, Pass, day.AddMinutes(5)));
            flash.AddRange(Test(0x80E0, Id(index, 12), first, "TEOAE", RightEar, Refer, day.AddMinutes(7)));
            flash.AddRange(Dpoae(Test(0x80A2, Id(index, 13), second, "DPOAE", LeftEar, Pass, day.AddMinutes(20))));
            flash.AddRange(Tympanogram(Test(0x80C5, Id(index, 14), second, "Tymp", RightEar, Pass, day.AddMinutes(31))));
            return flash.ToArray();
        }

        /// <summary>
        /// Builds the records of a measurement of the patient: a TEOAE screening of each ear.
        /// </summary>
        internal static byte[] Measure(Guid patient, DateTime time)
        {
            return Test(0x80E0, Guid.NewGuid(), patient, "TEOAE", LeftEar, Pass, time)
                .Concat(Test(0x80E0, Guid.NewGuid(), patient, "TEOAE", RightEar, Pass, time.AddMinutes(1))).ToArray();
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

        private static byte[] Test(ushort type, Guid id, Guid patient, string name, byte ear, ushort result, DateTime time)
        {
            var record = Header(type, id, patient, time);
            record.AddRange(SimulatedInstrument.Token(TestedEar, new[] { ear }));
            record.AddRange(SimulatedInstrument.Token(TestTimeStamp, SimulatedInstrument.Date(time)));
            record.AddRange(Text(TestName, name));
            record.AddRange(SimulatedInstrument.Token(TestResult, BitConverter.GetBytes(result)));
            record.AddRange(SimulatedInstrument.Token(TransducerSerialNumbers, BitConverter.GetBytes(ProbeSerialNumber)));
            return record.ToArray();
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
