using System;
using System.Linq;
using System.Text;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.InstrumentCommand;

namespace QuareVel.Type1077.DataPackage
{
    /// <summary>
    /// One block of the Type1077 protocol, in both directions. All numbers are little-endian:
    /// <code>
    /// offset size
    ///  0      2   start marker "BC" (0x42 0x43)
    ///  2      2   checksum: the 16-bit sum of every byte from offset 4 to the end of the block
    ///  4      2   protocol version 0x2468
    ///  6      8   command name, ASCII, padded with zeros
    /// 14      2   block number, zero based
    /// 16      2   total number of blocks of the transfer
    /// 18      2   status (<see cref="CommandRequestType"/>)
    /// 20      4   block size: the number of payload bytes after the header
    /// 24      n   payload
    /// </code>
    /// </summary>
    [CLSCompliant(false)]
    public class BinaryBlockDataPackage
    {
        #region Constants

        /// <summary>
        /// The number of bytes before the payload.
        /// </summary>
        public const int TransmissionHeaderSize = 24;

        /// <summary>
        /// The version word at offset 4.
        /// </summary>
        public const ushort ProtocolVersion = 0x2468;

        /// <summary>
        /// The number of bytes of the command name.
        /// </summary>
        public const int CommandNameSize = 8;

        private static readonly byte[] StartMarker = { 0x42, 0x43 };

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        #endregion

        #region Construction

        /// <summary>
        /// Reads a block from received bytes. The bytes may be incomplete or hold more than the
        /// block; <see cref="Validate"/> tells which.
        /// </summary>
        /// <param name="entireDataPackageBlock">The received bytes, starting with the start marker.</param>
        public BinaryBlockDataPackage(byte[] entireDataPackageBlock)
        {
            this.EntireDataPackageBlock = entireDataPackageBlock ?? new byte[0];
            this.DataBlock = new byte[0];
            this.Command = string.Empty;

            var data = this.EntireDataPackageBlock;
            if (data.Length < TransmissionHeaderSize)
            {
                this.PackageBlock = data;
                return;
            }

            this.Checksum = DataConverter.ToUInt16(data, 2);
            this.Version = DataConverter.ToUInt16(data, 4);
            this.Command = Encoding.ASCII.GetString(data, 6, CommandNameSize).TrimEnd('\0');
            this.BlockNumber = DataConverter.ToUInt16(data, 14);
            this.TotalBlocks = DataConverter.ToUInt16(data, 16);
            this.StatusCode = (CommandRequestType)DataConverter.ToUInt16(data, 18);
            this.BlockSize = (int)Math.Min(DataConverter.ToUInt32(data, 20), int.MaxValue - TransmissionHeaderSize);

            var available = Math.Min(this.BlockSize, data.Length - TransmissionHeaderSize);
            this.DataBlock = data.Skip(TransmissionHeaderSize).Take(available).ToArray();
            this.PackageBlock = data.Take(TransmissionHeaderSize + available).ToArray();
        }

        /// <summary>
        /// Builds a block to send.
        /// </summary>
        /// <param name="command">The command name (at most eight ASCII characters).</param>
        /// <param name="blockNumber">The zero based number of the block.</param>
        /// <param name="totalBlocks">The number of blocks of the transfer.</param>
        /// <param name="status">The status of the block.</param>
        /// <param name="dataBlock">The payload, or null for none.</param>
        public BinaryBlockDataPackage(string command, int blockNumber, int totalBlocks, CommandRequestType status, byte[] dataBlock)
        {
            this.Command = command ?? string.Empty;
            this.Version = ProtocolVersion;
            this.BlockNumber = (ushort)blockNumber;
            this.TotalBlocks = (ushort)totalBlocks;
            this.StatusCode = status;
            this.DataBlock = dataBlock ?? new byte[0];
            this.BlockSize = this.DataBlock.Length;

            var block = new byte[TransmissionHeaderSize + this.BlockSize];
            StartMarker.CopyTo(block, 0);
            DataConverter.GetByteArray(ProtocolVersion).CopyTo(block, 4);
            var name = Encoding.ASCII.GetBytes(this.Command);
            Array.Copy(name, 0, block, 6, Math.Min(name.Length, CommandNameSize));
            DataConverter.GetByteArray(this.BlockNumber).CopyTo(block, 14);
            DataConverter.GetByteArray(this.TotalBlocks).CopyTo(block, 16);
            DataConverter.GetByteArray((ushort)status).CopyTo(block, 18);
            DataConverter.GetByteArray((uint)this.BlockSize).CopyTo(block, 20);
            this.DataBlock.CopyTo(block, TransmissionHeaderSize);
            this.Checksum = ComputeChecksum(block, block.Length);
            DataConverter.GetByteArray(this.Checksum).CopyTo(block, 2);

            this.PackageBlock = block;
            this.EntireDataPackageBlock = block;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the command the block belongs to.
        /// </summary>
        public string Command { get; private set; }

        /// <summary>
        /// Gets the zero based number of the block.
        /// </summary>
        public ushort BlockNumber { get; private set; }

        /// <summary>
        /// Gets the number of blocks of the transfer.
        /// </summary>
        public ushort TotalBlocks { get; private set; }

        /// <summary>
        /// Gets the status of the block.
        /// </summary>
        public CommandRequestType StatusCode { get; private set; }

        /// <summary>
        /// Gets the number of payload bytes the header announces.
        /// </summary>
        public int BlockSize { get; private set; }

        /// <summary>
        /// Gets the checksum the header carries.
        /// </summary>
        public ushort Checksum { get; private set; }

        /// <summary>
        /// Gets the protocol version the header carries.
        /// </summary>
        public ushort Version { get; private set; }

        /// <summary>
        /// Gets the payload (what of it has been received); never null.
        /// </summary>
        public byte[] DataBlock { get; private set; }

        /// <summary>
        /// Gets the bytes of the block: header and payload.
        /// </summary>
        public byte[] PackageBlock { get; private set; }

        /// <summary>
        /// Gets all bytes the block was read from.
        /// </summary>
        public byte[] EntireDataPackageBlock { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Checks whether the bytes hold a complete and intact block.
        /// </summary>
        /// <param name="command">The running command, if any.</param>
        /// <param name="isResponse">When true, a block of another command than <paramref name="command"/> is invalid.</param>
        /// <returns>The result of the check.</returns>
        public DataPackageValidationResult Validate(BinaryInstrumentCommand command, bool isResponse)
        {
            var result = this.GetValidationResult(command, isResponse);
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("Validated {0} block: {1}. {2}", isResponse ? "received" : "sent", result, this);
            }

            return result;
        }

        private DataPackageValidationResult GetValidationResult(BinaryInstrumentCommand command, bool isResponse)
        {
            var data = this.EntireDataPackageBlock;
            if (data.Length == 0)
            {
                return DataPackageValidationResult.NoDataAvailable;
            }

            for (var i = 0; i < StartMarker.Length && i < data.Length; i++)
            {
                if (data[i] != StartMarker[i])
                {
                    return DataPackageValidationResult.InvalidData;
                }
            }

            if (data.Length >= 6 && DataConverter.ToUInt16(data, 4) != ProtocolVersion)
            {
                return DataPackageValidationResult.InvalidData;
            }

            if (data.Length < TransmissionHeaderSize || data.Length < TransmissionHeaderSize + this.BlockSize)
            {
                return DataPackageValidationResult.NotEnoughData;
            }

            if (ComputeChecksum(data, TransmissionHeaderSize + this.BlockSize) != this.Checksum)
            {
                return DataPackageValidationResult.ChecksumMismatch;
            }

            if (!Enum.IsDefined(typeof(CommandRequestType), this.StatusCode) || this.TotalBlocks == 0 || this.BlockNumber >= this.TotalBlocks)
            {
                return DataPackageValidationResult.InvalidData;
            }

            if (isResponse && command != null && !string.Equals(command.ExecutionCommand, this.Command, StringComparison.Ordinal))
            {
                return DataPackageValidationResult.InvalidData;
            }

            return DataPackageValidationResult.Valid;
        }

        /// <summary>
        /// Computes the 16-bit sum of the bytes from offset 4 up to <paramref name="length"/>.
        /// </summary>
        private static ushort ComputeChecksum(byte[] block, int length)
        {
            var sum = 0;
            for (var i = 4; i < length; i++)
            {
                sum += block[i];
            }

            return unchecked((ushort)sum);
        }

        /// <summary>
        /// Returns the header fields for the log.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Command [{0}] block [{1}] of [{2}] status [{3}] block size [{4}] received [{5}] bytes: {6}",
                this.Command, this.BlockNumber + 1, this.TotalBlocks, this.StatusCode, this.BlockSize, this.EntireDataPackageBlock.Length, this.PackageBlock.ToHex());
        }

        #endregion
    }
}
