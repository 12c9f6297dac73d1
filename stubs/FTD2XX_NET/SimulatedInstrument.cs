// Stand-in of the Type1077 instruments behind the FTDI driver, see README "Stand-ins". A plain
// simulated instrument: it parses the blocks of the project's protocol (framing, checksum,
// stop-and-wait acknowledges), carries out the commands on its own state (identity, clock,
// message panel, flash records, configuration mode, firmware, external storage) and writes what it
// was sent to its log. Settings: FTD2XX_SIMULATED_INSTRUMENTS (number of instruments, default 1),
// FTD2XX_SIMULATOR_DIRECTORY (folder of state and log, default <temp>/FTD2XX_NET).
namespace FTD2XX_NET
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// One simulated instrument. Its state lives in the simulator folder: instrument-N.ini (its
    /// identity and simulated conditions), instrument-N.flash (the records of its flash),
    /// instrument-N.storage (its external storage), instrument-N.firmware (the last firmware
    /// image) and instrument-N.log (what it was sent and did).
    /// </summary>
    internal sealed class SimulatedInstrument
    {
        #region Constants

        /// <summary>FTDI's vendor id and the FT232R product id.</summary>
        internal const uint UsbId = 0x04036001;

        private const int HeaderSize = 24;
        private const ushort ProtocolVersion = 0x2468;
        private const int AnswerBlockSize = 4096;

        // Block status
        private const ushort Request = 0x0000;
        private const ushort Ack = 0x0001;
        private const ushort Nak = 0x0002;
        private const ushort Abort = 0x0003;

        // Fields of the records
        private const ushort Sync = 0x6000;
        private const ushort RecordIdentifier = 0x6001;
        private const ushort RecordState = 0x6003;
        private const ushort PrimaryId = 0x6005;
        private const ushort ReferenceId = 0x6006;
        private const ushort CreationDate = 0x6009;
        private const ushort Terminator = 0xFFFF;
        private const ushort InstrumentInformationRecord = 0x7700;
        private const ushort PatientRecord = 0x7100;

        private const ushort FileName = 49409;
        private const ushort FreeStorage = 49411;
        private const ushort FileSize = 49412;
        private const long StorageCapacity = 64L * 1024 * 1024;

        /// <summary>
        /// The record types of the configuration that the synchronization sends: users, user profiles,
        /// facilities, location types, risk indicators, predefined comments, patient fields, instrument configuration.
        /// </summary>
        private static readonly HashSet<ushort> ConfigurationRecords = new HashSet<ushort> { 0x20FF, 0x7900, 0xA100, 0xA200, 0x7800, 0x7400, 0xA050, 0xA060 };

        /// <summary>The commands whose data the instrument sends; it sends and the computer acknowledges.</summary>
        private static readonly HashSet<string> SendingToComputer = new HashSet<string> { "GETTIME", "GETFLASH", "GETDIR", "GETLIC", "PRINTREQ" };

        private static readonly Dictionary<string, SimulatedInstrument> Instruments = new Dictionary<string, SimulatedInstrument>();

        #endregion

        #region Fields

        private readonly object _sync = new object();
        private readonly object _answersLock = new object();
        private readonly List<byte> _input = new List<byte>();
        private readonly List<byte> _answers = new List<byte>();
        private readonly string _basePath;

        private Dictionary<string, string> _settings;
        private DateTime _settingsTime;
        private Task _delivery = Task.FromResult(0);

        /// <summary>The payload of the sending command in progress and its last accepted block.</summary>
        private List<byte> _incoming = new List<byte>();
        private int _lastIncomingBlock = -1;
        private byte[] _lastAnswer;

        /// <summary>The blocks of the transfer to the computer in progress.</summary>
        private List<byte[]> _transfer;
        private int _transferBlock;

        /// <summary>The flash during a configuration (null outside one).</summary>
        private byte[] _pendingFlash;
        private TimeSpan _clockOffset;

        /// <summary>Looks for a print request (instrument-N.print) while the instrument is open, and for a measurement (instrument-N.measure).</summary>
        private readonly Timer _printRequestWatch;

        #endregion

        #region Construction

        private SimulatedInstrument(string directory, int index)
        {
            this.Index = index;
            // The location id here is fixed by the index alone, so instrument 1 always reports
            // 0x2101 whatever it is plugged into; a real FTDI device reports a location id taken
            // from the USB hub and port it sits on, and it changes when the device is moved to
            // another port.
            this.LocationId = (uint)(0x2100 + index);
            this._basePath = Path.Combine(directory, "instrument-" + index);
            this.IsConnected = true;
            Directory.CreateDirectory(directory);
            if (!File.Exists(this._basePath + ".ini"))
            {
                this.WriteSettings(DefaultSettings(index));
            }

            if (!File.Exists(this._basePath + ".flash"))
            {
                File.WriteAllBytes(this._basePath + ".flash", SimulatedFlash.Create(index));
            }

            this._printRequestWatch = new Timer(t => { this.SendPrintRequest(); this.Measure(); }, null, 500, 500);
        }

        /// <summary>
        /// Gets the instruments connected now (their number may change between calls).
        /// </summary>
        internal static SimulatedInstrument[] All
        {
            get
            {
                int count;
                if (!int.TryParse(Environment.GetEnvironmentVariable("FTD2XX_SIMULATED_INSTRUMENTS"), out count))
                {
                    count = 1;
                }

                var directory = Environment.GetEnvironmentVariable("FTD2XX_SIMULATOR_DIRECTORY");
                if (string.IsNullOrEmpty(directory))
                {
                    directory = Path.Combine(Path.GetTempPath(), "FTD2XX_NET");
                }

                lock (Instruments)
                {
                    var result = new SimulatedInstrument[Math.Max(0, count)];
                    for (var i = 0; i < result.Length; i++)
                    {
                        var key = Path.GetFullPath(directory) + "|" + (i + 1);
                        SimulatedInstrument instrument;
                        if (!Instruments.TryGetValue(key, out instrument))
                        {
                            instrument = new SimulatedInstrument(directory, i + 1);
                            Instruments[key] = instrument;
                        }

                        result[i] = instrument;
                    }

                    return result;
                }
            }
        }

        #endregion

        #region Properties

        internal int Index { get; private set; }

        internal uint LocationId { get; private set; }

        internal string Description
        {
            get { return "1077 USB " + this.Setting("Name"); }
        }

        /// <summary>Gets the driver handle that has the instrument open.</summary>
        internal FTDI Owner { get; private set; }

        internal bool IsOpen
        {
            get { return this.Owner != null; }
        }

        /// <summary>Gets whether the instrument is on the bus (not restarting).</summary>
        internal bool IsConnected { get; private set; }

        internal int AnswerCount
        {
            get
            {
                lock (this._answersLock)
                {
                    return this._answers.Count;
                }
            }
        }

        #endregion

        #region Driver side

        internal bool TryOpen(FTDI handle)
        {
            lock (this._sync)
            {
                if (this.Owner != null || !this.IsConnected)
                {
                    return false;
                }

                this.Owner = handle;
                this._input.Clear();
                this.Log("Connected");
                return true;
            }
        }

        internal bool IsOpenedBy(FTDI handle)
        {
            return this.Owner == handle && this.IsConnected;
        }

        internal void Close(FTDI handle)
        {
            lock (this._sync)
            {
                if (this.Owner == handle)
                {
                    this.Owner = null;
                    this.Log("Disconnected");
                }
            }
        }

        internal void PurgeAnswers()
        {
            lock (this._answersLock)
            {
                this._answers.Clear();
            }
        }

        internal int ReadAnswers(byte[] buffer, int count)
        {
            lock (this._answersLock)
            {
                var n = Math.Min(count, this._answers.Count);
                this._answers.CopyTo(0, buffer, 0, n);
                this._answers.RemoveRange(0, n);
                return n;
            }
        }

        /// <summary>
        /// Takes the bytes the computer has written and answers every complete block.
        /// </summary>
        internal void Receive(byte[] data)
        {
            lock (this._sync)
            {
                if (!this.IsConnected)
                {
                    return;
                }

                this._input.AddRange(data);
                byte[] block;
                bool intact;
                while (this.TryTakeBlock(out block, out intact))
                {
                    this.Handle(block, intact);
                }
            }
        }

        #endregion

        #region Protocol

        /// <summary>
        /// Takes the next complete block from the input; bytes before a start marker are dropped.
        /// </summary>
        private bool TryTakeBlock(out byte[] block, out bool intact)
        {
            block = null;
            intact = false;
            var start = 0;
            while (start + 1 < this._input.Count && !(this._input[start] == 0x42 && this._input[start + 1] == 0x43))
            {
                start++;
            }

            this._input.RemoveRange(0, start);
            if (this._input.Count < HeaderSize)
            {
                return false;
            }

            var header = this._input.Take(HeaderSize).ToArray();
            var size = (int)Math.Min(BitConverter.ToUInt32(header, 20), int.MaxValue - HeaderSize);
            if (BitConverter.ToUInt16(header, 4) != ProtocolVersion)
            {
                // Not a block: skip the marker and look for the next one.
                this._input.RemoveRange(0, 2);
                return this.TryTakeBlock(out block, out intact);
            }

            if (this._input.Count < HeaderSize + size)
            {
                return false;
            }

            block = this._input.Take(HeaderSize + size).ToArray();
            this._input.RemoveRange(0, block.Length);
            intact = Checksum(block) == BitConverter.ToUInt16(block, 2);
            return true;
        }

        private void Handle(byte[] block, bool intact)
        {
            var command = Encoding.ASCII.GetString(block, 6, 8).TrimEnd('\0');
            var number = BitConverter.ToUInt16(block, 14);
            var total = BitConverter.ToUInt16(block, 16);
            var status = BitConverter.ToUInt16(block, 18);
            var payload = block.Skip(HeaderSize).ToArray();
            this.Log(string.Format("<- {0} block {1}/{2} {3}, {4} bytes{5}", command, number + 1, total, StatusName(status), payload.Length, intact ? string.Empty : ", checksum wrong"));

            if (this.Setting("Silent") == "1")
            {
                this.Log("   not answered (Silent=1)");
                return;
            }

            if (!intact || this.TakeSimulatedLineError())
            {
                this.Log(intact ? "   answered with Nak (NakBlocks: simulated line error)" : "   answered with Nak");
                this.Send(Block(command, number, total, Nak, null));
                return;
            }

            switch (status)
            {
                case Request:
                    if (SendingToComputer.Contains(command))
                    {
                        this.StartTransfer(command, this.Produce(command, payload), Ack);
                    }
                    else
                    {
                        this.ReceiveCommandBlock(command, number, total, payload);
                    }

                    break;
                case Ack:
                    if (this._transfer != null && ++this._transferBlock < this._transfer.Count)
                    {
                        this.Send(this._transfer[this._transferBlock]);
                    }
                    else if (this._transfer != null)
                    {
                        this.Log("   transfer completed");
                        this._transfer = null;
                    }

                    break;
                case Nak:
                    if (this._transfer != null)
                    {
                        this.Send(this._transfer[this._transferBlock]);
                    }
                    else if (this._lastAnswer != null)
                    {
                        this.Send(this._lastAnswer);
                    }

                    break;
                case Abort:
                    this.Log("   aborted by the computer");
                    this._transfer = null;
                    this._lastIncomingBlock = -1;
                    break;
            }
        }

        /// <summary>
        /// Takes one block of a command whose data the computer sends; the last block is carried
        /// out and acknowledged with the answer data.
        /// </summary>
        private void ReceiveCommandBlock(string command, int number, int total, byte[] payload)
        {
            if (number == 0 && this._lastIncomingBlock != 0)
            {
                this._incoming = new List<byte>();
                this._lastIncomingBlock = -1;
            }

            if (number == this._lastIncomingBlock && this._lastAnswer != null)
            {
                // A block sent again after a lost acknowledge is not taken twice.
                this.Send(this._lastAnswer);
                return;
            }

            if (number != this._lastIncomingBlock + 1)
            {
                this.Log("   block out of sequence, aborted");
                this.Send(Block(command, number, total, Abort, null));
                return;
            }

            this._incoming.AddRange(payload);
            this._lastIncomingBlock = number;
            if (number < total - 1)
            {
                this.Send(Block(command, number, total, Ack, null));
                return;
            }

            byte[] answer;
            var known = this.Execute(command, this._incoming.ToArray(), out answer);
            this._lastIncomingBlock = total == 1 ? -1 : this._lastIncomingBlock;
            this.Send(Block(command, number, total, known ? Ack : Abort, answer));
            if (known && (command == "REBOOT" || command == "UPDFW"))
            {
                this.Restart();
            }
        }

        private void StartTransfer(string command, byte[] data, ushort status)
        {
            var blocks = new List<byte[]>();
            var total = Math.Max(1, (data.Length + AnswerBlockSize - 1) / AnswerBlockSize);
            for (var i = 0; i < total; i++)
            {
                blocks.Add(Block(command, i, total, status, data.Skip(i * AnswerBlockSize).Take(AnswerBlockSize).ToArray()));
            }

            this._transfer = blocks;
            this._transferBlock = 0;
            this.Log(string.Format("-> {0}: {1} bytes in {2} blocks", command, data.Length, total));
            this.Send(blocks[0]);
        }

        /// <summary>
        /// Queues a block for the computer; blocks arrive in order, a moment after the request.
        /// </summary>
        private void Send(byte[] block)
        {
            this._lastAnswer = block;
            lock (this._answersLock)
            {
                this._delivery = this._delivery.ContinueWith(t =>
                {
                    Thread.Sleep(2);
                    var owner = this.Owner;
                    if (owner == null || !this.IsConnected)
                    {
                        return;
                    }

                    lock (this._answersLock)
                    {
                        this._answers.AddRange(block);
                    }

                    owner.SignalReceived();
                });
            }
        }

        /// <summary>
        /// Restarts after the answer has gone out: the instrument leaves the bus for two seconds,
        /// then it can be opened again with its configuration mode and message panel closed.
        /// </summary>
        private void Restart()
        {
            lock (this._answersLock)
            {
                this._delivery = this._delivery.ContinueWith(t =>
                {
                    Thread.Sleep(50);
                    lock (this._sync)
                    {
                        this.IsConnected = false;
                        this.Owner = null;
                        this._pendingFlash = null;
                        this._transfer = null;
                        this.Log("Restarting");
                    }

                    Thread.Sleep(2000);
                    lock (this._sync)
                    {
                        this.IsConnected = true;
                        this.Log("Restarted");
                    }
                });
            }
        }

        private static byte[] Block(string command, int number, int total, ushort status, byte[] payload)
        {
            payload = payload ?? new byte[0];
            var block = new byte[HeaderSize + payload.Length];
            block[0] = 0x42;
            block[1] = 0x43;
            BitConverter.GetBytes(ProtocolVersion).CopyTo(block, 4);
            var name = Encoding.ASCII.GetBytes(command);
            Array.Copy(name, 0, block, 6, Math.Min(8, name.Length));
            BitConverter.GetBytes((ushort)number).CopyTo(block, 14);
            BitConverter.GetBytes((ushort)total).CopyTo(block, 16);
            BitConverter.GetBytes(status).CopyTo(block, 18);
            BitConverter.GetBytes((uint)payload.Length).CopyTo(block, 20);
            payload.CopyTo(block, HeaderSize);
            BitConverter.GetBytes(Checksum(block)).CopyTo(block, 2);
            return block;
        }

        /// <summary>The 16-bit sum of every byte from offset 4 on.</summary>
        private static ushort Checksum(byte[] block)
        {
            var sum = 0;
            for (var i = 4; i < block.Length; i++)
            {
                sum += block[i];
            }

            return unchecked((ushort)sum);
        }

        private static string StatusName(ushort status)
        {
            switch (status)
            {
                case Request: return "Request";
                case Ack: return "Ack";
                case Nak: return "Nak";
                case Abort: return "Abort";
                default: return "status " + status;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Produces the data of a command whose data the instrument sends.
        /// </summary>
        private byte[] Produce(string command, byte[] payload)
        {
            switch (command)
            {
                case "GETTIME":
                    return Token(0x5000, Date(this.Now));
                case "GETFLASH":
                    this.Measure();
                    var flash = this.Flash;
                    this.Log(string.Format("   flash read: {0} records", Records(flash).Count()));
                    return flash.Concat(Token(Terminator, new byte[0])).ToArray();
                case "GETDIR":
                    var directory = new List<byte>();
                    long used = 0;
                    foreach (var file in this.StorageFiles())
                    {
                        used += file.Length;
                        directory.AddRange(Token(FileName, Encoding.ASCII.GetBytes(file.Name)));
                        directory.AddRange(Token(FileSize, BitConverter.GetBytes((uint)file.Length)));
                    }

                    directory.AddRange(Token(FreeStorage, BitConverter.GetBytes((uint)(StorageCapacity - used))));
                    return directory.ToArray();
                case "GETLIC":
                    // The licence record: the modules licensed on the instrument, the modules the firmware supports.
                    var license = new List<byte>();
                    license.AddRange(Token(Sync, BitConverter.GetBytes((ushort)0xC3C3)));
                    license.AddRange(Token(RecordIdentifier, BitConverter.GetBytes((ushort)0xD000)));
                    license.AddRange(Token(RecordState, BitConverter.GetBytes((ushort)0x00F0)));
                    license.AddRange(Token(0xD001, BitConverter.GetBytes(0u)));
                    license.AddRange(Token(0xD002, Latin1(this.Setting("LicensedModules"))));
                    license.AddRange(Token(0xD003, Latin1(this.Setting("SupportedModules"))));
                    return license.ToArray();
                default:
                    return payload;
            }
        }

        /// <summary>
        /// Carries out a command whose data the computer has sent.
        /// </summary>
        /// <returns>false for a command the instrument doesn't know.</returns>
        private bool Execute(string command, byte[] payload, out byte[] answer)
        {
            answer = null;
            switch (command)
            {
                case "GETINFO":
                    this.Log("   computer software: " + DescribeTokens(payload));
                    answer = this.InstrumentInformation();
                    return true;
                case "DEVREADY":
                    var ready = ushort.Parse(this.Setting("DeviceReady"), NumberStyles.HexNumber);
                    this.Log(string.Format("   device ready status 0x{0:X4}", ready));
                    answer = Token(0x0000, BitConverter.GetBytes(ready));
                    return true;
                case "SETBAUD":
                    this.Log("   speed " + (payload.Length >= 4 ? BitConverter.ToUInt32(payload, 0) : 0) + " Bd");
                    return true;
                case "SETTIME":
                    var time = Tokens(payload).Select(t => ReadDate(t.Value)).FirstOrDefault(d => d.HasValue);
                    if (time.HasValue)
                    {
                        this._clockOffset = time.Value - DateTime.Now;
                        this.Log("   clock set to " + time.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                    }

                    return true;
                case "OPENMSG":
                    this.Log("   message panel opened: " + Encoding.Unicode.GetString(payload).TrimEnd('\0'));
                    return true;
                case "CLOSEMSG":
                    this.Log("   message panel closed");
                    return true;
                case "BEGINCFG":
                    this._pendingFlash = this.Flash;
                    this.Log("   configuration begun");
                    return true;
                case "COMMITCF":
                    if (this._pendingFlash != null)
                    {
                        File.WriteAllBytes(this._basePath + ".flash", this._pendingFlash);
                        this._pendingFlash = null;
                    }

                    this.Log("   configuration committed");
                    return true;
                case "APPFLASH":
                    var appended = Records(payload).ToList();
                    foreach (var record in appended)
                    {
                        this.Log("   appended " + DescribeRecord(record));
                    }

                    // Within a configuration the settings records sent replace those of their types: an
                    // instrument keeps one configuration. Patients sent are added to those it holds.
                    var replaced = this._pendingFlash != null ? appended.Select(RecordType).Where(ConfigurationRecords.Contains).ToList() : new List<ushort>();
                    this.Flash = Records(this.Flash).Where(r => !replaced.Contains(RecordType(r))).Concat(appended).SelectMany(r => r).ToArray();
                    return true;
                case "ERAFLASH":
                    this.Log(string.Format("   flash erased ({0} records)", Records(this.Flash).Count()));
                    this.Flash = new byte[0];
                    return true;
                case "DELBLOCK":
                    var types = Enumerable.Range(0, payload.Length / 4).Select(i => (ushort)BitConverter.ToUInt32(payload, i * 4)).ToList();
                    var kept = Records(this.Flash).Where(r => !types.Contains(Field(r, RecordIdentifier).Select(f => BitConverter.ToUInt16(f, 0)).FirstOrDefault())).ToList();
                    this.Log(string.Format("   removed records of type {0}: {1} left", string.Join(", ", types.Select(t => "0x" + t.ToString("X4"))), kept.Count));
                    this.Flash = kept.SelectMany(r => r).ToArray();
                    return true;
                case "DELDUPL":
                    var records = Records(this.Flash).ToList();
                    var unique = records.Where((r, i) => !records.Skip(i + 1).Any(later => SameId(r, later))).ToList();
                    this.Log(string.Format("   removed {0} duplicates", records.Count - unique.Count));
                    this.Flash = unique.SelectMany(r => r).ToArray();
                    return true;
                case "RSTLOCKS":
                case "LASTPAT":
                case "APPSET":
                    this.Log("   done");
                    return true;
                case "UPDFW":
                    File.WriteAllBytes(this._basePath + ".firmware", payload);
                    this.Log(string.Format("   firmware image of {0} bytes received", payload.Length));
                    return true;
                case "REBOOT":
                    this.Log("   rebooting");
                    return true;
                case "SETLIC":
                    // Licence codes are made for real instruments: the simulated one can't verify
                    // any and refuses them.
                    this.Log("   licence refused: " + DescribeTokens(payload));
                    return false;
                case "DELFILE":
                    var name = Encoding.ASCII.GetString(payload).TrimEnd('\0');
                    var removed = this.StorageFiles().FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (removed != null)
                    {
                        removed.Delete();
                    }

                    this.Log("   file removed: " + name);
                    return true;
                case "COPYFILE":
                    if (payload.Length < 512)
                    {
                        return false;
                    }

                    var fileName = Encoding.ASCII.GetString(payload, 0, 14).TrimEnd('\0');
                    var size = (int)Math.Min(BitConverter.ToUInt32(payload, 14), payload.Length - 512);
                    File.WriteAllBytes(Path.Combine(this._basePath + ".storage", Path.GetFileName(fileName)), payload.Skip(512).Take(size).ToArray());
                    this.Log(string.Format("   file written: {0} ({1} bytes)", fileName, size));
                    return true;
                case "QFORMAT":
                    foreach (var file in this.StorageFiles())
                    {
                        file.Delete();
                    }

                    this.Log("   storage formatted");
                    return true;
                default:
                    this.Log("   unknown command");
                    return false;
            }
        }

        /// <summary>
        /// Builds the instrument information record.
        /// </summary>
        private byte[] InstrumentInformation()
        {
            var flash = Records(this.Flash).ToList();
            var patients = flash.Count(r => RecordType(r) == PatientRecord);
            var record = new List<byte>();
            record.AddRange(Token(Sync, BitConverter.GetBytes((ushort)0xC3C3)));
            record.AddRange(Token(RecordIdentifier, BitConverter.GetBytes(InstrumentInformationRecord)));
            record.AddRange(Token(RecordState, BitConverter.GetBytes((ushort)0x00F0)));
            record.AddRange(Token(0x5000, Date(this.Now)));
            record.AddRange(Token(0x5001, BitConverter.GetBytes(ushort.Parse(this.Setting("InstrumentType"), NumberStyles.HexNumber))));
            record.AddRange(Token(0x5002, Latin1(this.Setting("Name"))));
            record.AddRange(Token(0x5003, BitConverter.GetBytes((uint)this.Flash.Length)));
            record.AddRange(Token(0x5004, BitConverter.GetBytes(16u * 1024 * 1024)));
            record.AddRange(Token(0x5005, BitConverter.GetBytes((ushort)100)));
            record.AddRange(Token(0x5006, Latin1(this.Setting("FirmwareRevision"))));
            record.AddRange(Token(0x5007, new byte[] { 0 }));
            record.AddRange(Token(0x5008, Latin1(this.Setting("Language"))));
            record.AddRange(Token(0x5009, BitConverter.GetBytes(uint.Parse(this.Setting("SerialNumber"), CultureInfo.InvariantCulture))));
            record.AddRange(Token(0x500A, BitConverter.GetBytes(ushort.Parse(this.Setting("HardwareVersion"), CultureInfo.InvariantCulture))));
            record.AddRange(Token(0x500B, Latin1(this.Setting("LanguagePackName"))));
            record.AddRange(Token(0x500C, BitConverter.GetBytes(uint.Parse(this.Setting("FirmwareBuildNumber"), CultureInfo.InvariantCulture))));
            // This field stays 0; the modules licensed on the instrument are in its licence record (setting LicensedModules).
            record.AddRange(Token(0x500D, BitConverter.GetBytes(0u)));
            record.AddRange(Token(0x5013, BitConverter.GetBytes((ushort)patients)));
            record.AddRange(Token(0x5014, BitConverter.GetBytes((ushort)(flash.Count - patients))));
            record.AddRange(Token(0x8888, BitConverter.GetBytes((ushort)0)));
            var languages = this.Setting("Languages").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < languages.Length && i < 18; i++)
            {
                record.AddRange(Token((ushort)(0x5050 + i), Latin1(languages[i].Trim())));
            }

            record.AddRange(Token(Terminator, new byte[0]));
            return record.ToArray();
        }

        /// <summary>
        /// Sends a print request, as when the user asks the instrument to print the patient it
        /// shows (the last patient of its flash): that patient's record and tests, in blocks the
        /// computer acknowledges one by one. It is started by the file instrument-N.print, which
        /// it removes.
        /// </summary>
        private void SendPrintRequest()
        {
            lock (this._sync)
            {
                var trigger = this._basePath + ".print";
                if (this.Owner == null || !this.IsConnected || this._transfer != null || !File.Exists(trigger))
                {
                    return;
                }

                File.Delete(trigger);
                this.Log("Print request");
                var records = Records(this.Flash).ToList();
                var patient = records.LastOrDefault(r => RecordType(r) == PatientRecord);
                var id = patient == null ? null : Field(patient, PrimaryId).FirstOrDefault();
                var printed = records.Where(r => r == patient || (id != null && Field(r, ReferenceId).Any(f => f.SequenceEqual(id))));
                this.StartTransfer("PRINTREQ", printed.SelectMany(r => r).Concat(Token(Terminator, new byte[0])).ToArray(), Request);
            }
        }

        /// <summary>
        /// Measures, as when the user tests the patient the instrument shows (the last patient of
        /// its flash, e.g. the one just uploaded): a TEOAE screening of both ears is added to the
        /// flash. It is started by the file instrument-N.measure, which it removes.
        /// </summary>
        private void Measure()
        {
            lock (this._sync)
            {
                var trigger = this._basePath + ".measure";
                if (!File.Exists(trigger))
                {
                    return;
                }

                File.Delete(trigger);
                var patient = Records(this.Flash).LastOrDefault(r => RecordType(r) == PatientRecord);
                var id = patient == null ? null : Field(patient, PrimaryId).FirstOrDefault();
                if (id == null || id.Length != 16)
                {
                    this.Log("Measurement: no patient in the flash");
                    return;
                }

                this.Flash = this.Flash.Concat(SimulatedFlash.Measure(new Guid(id), this.Now)).ToArray();
                this.Log("Measured TEOAE of both ears: " + DescribeRecord(patient));
            }
        }

        private bool TakeSimulatedLineError()
        {
            int count;
            if (!int.TryParse(this.Setting("NakBlocks"), out count) || count <= 0)
            {
                return false;
            }

            this._settings["NakBlocks"] = (count - 1).ToString(CultureInfo.InvariantCulture);
            this.WriteSettings(this._settings);
            return true;
        }

        #endregion

        #region Records

        internal static byte[] Token(ushort field, byte[] data)
        {
            return BitConverter.GetBytes(field).Concat(BitConverter.GetBytes((ushort)data.Length)).Concat(data).ToArray();
        }

        internal static byte[] Date(DateTime time)
        {
            return BitConverter.GetBytes((ushort)time.Year).Concat(new[] { (byte)time.Month, (byte)time.Day, (byte)time.Hour, (byte)time.Minute, (byte)time.Second }).ToArray();
        }

        private static DateTime? ReadDate(byte[] data)
        {
            try
            {
                return data.Length >= 7 ? new DateTime(BitConverter.ToUInt16(data, 0), data[2], data[3], data[4], data[5], data[6]) : (DateTime?)null;
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
        }

        private static byte[] Latin1(string text)
        {
            return Encoding.GetEncoding(28591).GetBytes(text ?? string.Empty);
        }

        /// <summary>
        /// Splits a token stream into its tokens; it ends at the terminator or the end of the data.
        /// </summary>
        private static IEnumerable<KeyValuePair<ushort, byte[]>> Tokens(byte[] data)
        {
            var position = 0;
            while (position + 4 <= data.Length)
            {
                var field = BitConverter.ToUInt16(data, position);
                var length = BitConverter.ToUInt16(data, position + 2);
                if (field == Terminator || position + 4 + length > data.Length)
                {
                    yield break;
                }

                yield return new KeyValuePair<ushort, byte[]>(field, data.Skip(position + 4).Take(length).ToArray());
                position += 4 + length;
            }
        }

        /// <summary>
        /// Splits a token stream into its records (each starts with a sync field).
        /// </summary>
        private static IEnumerable<byte[]> Records(byte[] data)
        {
            var record = new List<byte>();
            foreach (var token in Tokens(data))
            {
                if (token.Key == Sync && record.Any())
                {
                    yield return record.ToArray();
                    record.Clear();
                }

                record.AddRange(Token(token.Key, token.Value));
            }

            if (record.Any())
            {
                yield return record.ToArray();
            }
        }

        private static IEnumerable<byte[]> Field(byte[] record, ushort field)
        {
            return Tokens(record).Where(t => t.Key == field).Select(t => t.Value);
        }

        private static ushort RecordType(byte[] record)
        {
            return Field(record, RecordIdentifier).Where(f => f.Length >= 2).Select(f => BitConverter.ToUInt16(f, 0)).FirstOrDefault();
        }

        private static bool SameId(byte[] record, byte[] other)
        {
            var id = Field(record, PrimaryId).FirstOrDefault();
            return id != null && RecordType(record) == RecordType(other) && Field(other, PrimaryId).Any(o => o.SequenceEqual(id));
        }

        private static string DescribeRecord(byte[] record)
        {
            var id = Field(record, PrimaryId).FirstOrDefault();
            var text = string.Format("record 0x{0:X4} {1}", RecordType(record), id != null && id.Length == 16 ? new Guid(id).ToString() : "without id");
            if (RecordType(record) == PatientRecord)
            {
                var names = new[] { (ushort)0x7103, (ushort)0x7105 }.SelectMany(f => Field(record, f)).Select(n => Encoding.Unicode.GetString(n).TrimEnd('\0'));
                text += " patient " + string.Join(" ", names);
            }

            return text;
        }

        private static string DescribeTokens(byte[] data)
        {
            return string.Join(", ", Tokens(data).Select(t => string.Format("0x{0:X4}={1}", t.Key, t.Value.Length == 4 ? BitConverter.ToInt32(t.Value, 0).ToString(CultureInfo.InvariantCulture) : BitConverter.ToString(t.Value))));
        }

        #endregion

        #region State

        private DateTime Now
        {
            get { return DateTime.Now + this._clockOffset; }
        }

        /// <summary>
        /// Gets or sets the flash; during a configuration the changes are kept until the commit.
        /// </summary>
        private byte[] Flash
        {
            get { return this._pendingFlash ?? File.ReadAllBytes(this._basePath + ".flash"); }
            set
            {
                if (this._pendingFlash != null)
                {
                    this._pendingFlash = value;
                }
                else
                {
                    File.WriteAllBytes(this._basePath + ".flash", value);
                }
            }
        }

        private IEnumerable<FileInfo> StorageFiles()
        {
            var directory = Directory.CreateDirectory(this._basePath + ".storage");
            return directory.GetFiles().OrderBy(f => f.Name).ToList();
        }

        private static Dictionary<string, string> DefaultSettings(int index)
        {
            return new Dictionary<string, string>
            {
                { "Name", "Simulated instrument " + index },
                { "SerialNumber", (770000 + index).ToString(CultureInfo.InvariantCulture) },
                { "InstrumentType", "7503" },
                { "FirmwareBuildNumber", "7500" },
                { "FirmwareRevision", "4.2.0" },
                { "HardwareVersion", "1" },
                { "LanguagePackName", "EN" },
                { "Language", "EN" },
                { "Languages", "EN, DE, FR" },
                { "LicensedModules", string.Empty },
                { "SupportedModules", string.Empty },
                { "DeviceReady", "0000" },
                { "NakBlocks", "0" },
                { "Silent", "0" },
            };
        }

        /// <summary>
        /// Reads a setting; the file is read again when it has changed.
        /// </summary>
        private string Setting(string name)
        {
            var file = this._basePath + ".ini";
            var time = File.GetLastWriteTimeUtc(file);
            if (this._settings == null || time != this._settingsTime)
            {
                var settings = DefaultSettings(this.Index);
                foreach (var line in File.ReadAllLines(file))
                {
                    var separator = line.IndexOf('=');
                    if (separator > 0 && !line.StartsWith("#", StringComparison.Ordinal))
                    {
                        settings[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                    }
                }

                this._settings = settings;
                this._settingsTime = time;
            }

            string value;
            return this._settings.TryGetValue(name, out value) ? value : string.Empty;
        }

        private void WriteSettings(Dictionary<string, string> settings)
        {
            var lines = new List<string>
            {
                "# Simulated Type1077 instrument (stubs/FTD2XX_NET). InstrumentType, DeviceReady: hex.",
                "# DeviceReady: 0000 ready, 8046 busy, 8047 not logged in. NakBlocks: the next n blocks",
                "# received are answered with Nak. Silent=1: the instrument answers nothing.",
            };
            lines.AddRange(settings.Select(s => s.Key + "=" + s.Value));
            File.WriteAllLines(this._basePath + ".ini", lines);
            this._settingsTime = File.GetLastWriteTimeUtc(this._basePath + ".ini");
        }

        private void Log(string text)
        {
            File.AppendAllText(this._basePath + ".log", string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1}{2}", DateTime.Now, text, Environment.NewLine));
        }

        #endregion
    }
}
