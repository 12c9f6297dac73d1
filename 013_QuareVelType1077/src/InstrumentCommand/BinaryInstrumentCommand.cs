using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DeviceCommunication.Command;
using QuareVel.Type1077.DataPackage;

namespace QuareVel.Type1077.InstrumentCommand
{
    /// <summary>
    /// A command of the Type1077 protocol: its name on the wire, its direction, its payload (cut
    /// into blocks of <see cref="BlockSize"/> bytes) and the timeouts the command manager waits
    /// with. <see cref="InstrumentCommands"/> creates a new instance for every use.
    /// </summary>
    [CLSCompliant(false)]
    public class BinaryInstrumentCommand
    {
        #region Constants

        /// <summary>
        /// The payload size of a block, unless the port or the firmware asks for less.
        /// </summary>
        public const int DefaultBlockSize = 8192;

        #endregion

        #region Fields

        private readonly List<byte> _payload;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryInstrumentCommand"/> class.
        /// </summary>
        /// <param name="name">The name shown to the user.</param>
        /// <param name="executionCommand">The name of the command on the wire.</param>
        /// <param name="executionCommandType">Whether the computer sends the data or receives it.</param>
        /// <param name="actionDescription">What the command does, for the progress display.</param>
        public BinaryInstrumentCommand(string name, string executionCommand, BinaryInstrumentCommandType executionCommandType, string actionDescription)
        {
            this.Id = Guid.NewGuid();
            this.Name = name;
            this.ExecutionCommand = executionCommand;
            this.ExecutionCommandType = executionCommandType;
            this.ActionDescription = actionDescription;

            this.FirstAcknowledgeTimeout = 3000;
            this.ExecutionTimeout = 5000;
            this.LastAcknowledgeTimeout = 5000;
            this.MaximumNumberOfPackageRetransmissions = 3;
            this.BlockSize = DefaultBlockSize;
            this.ExecutionState = CommandState.Unknown;

            this._payload = new List<byte>();
            this.ReceivedPayloadData = new List<byte>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the identifier of this instance.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the name shown to the user.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the name of the command on the wire.
        /// </summary>
        public string ExecutionCommand { get; private set; }

        /// <summary>
        /// Gets whether the computer sends the data (the instrument acknowledges each block) or
        /// receives it (the computer acknowledges each block).
        /// </summary>
        public BinaryInstrumentCommandType ExecutionCommandType { get; private set; }

        /// <summary>
        /// Gets what the command does, for the progress display.
        /// </summary>
        public string ActionDescription { get; private set; }

        /// <summary>
        /// Gets or sets the time in ms to wait for the first answer of the instrument.
        /// </summary>
        public uint FirstAcknowledgeTimeout { get; set; }

        /// <summary>
        /// Gets or sets the time in ms to wait for each further answer.
        /// </summary>
        public uint ExecutionTimeout { get; set; }

        /// <summary>
        /// Gets or sets the time in ms to wait for the acknowledge of the last block sent.
        /// </summary>
        public int LastAcknowledgeTimeout { get; set; }

        /// <summary>
        /// Gets or sets the time in ms to wait after the command has ended.
        /// </summary>
        public uint WaitPeriodAfterExecution { get; set; }

        /// <summary>
        /// Gets or sets how often a block is sent again after a Nak, a bad block or a timeout.
        /// </summary>
        public int MaximumNumberOfPackageRetransmissions { get; set; }

        /// <summary>
        /// Gets or sets the maximum payload size of a block sent.
        /// </summary>
        public int BlockSize { get; set; }

        /// <summary>
        /// Gets or sets the state the command has ended in.
        /// </summary>
        public CommandState ExecutionState { get; set; }

        /// <summary>
        /// Gets the data the instrument has sent.
        /// </summary>
        public List<byte> ReceivedPayloadData { get; private set; }

        /// <summary>
        /// Gets the blocks to send: the payload cut into blocks of <see cref="BlockSize"/> bytes,
        /// each with status Request; at least one block, empty when there is no payload.
        /// </summary>
        public BinaryBlockDataPackage[] DataBlocks
        {
            get
            {
                var blockSize = this.BlockSize > 0 ? this.BlockSize : DefaultBlockSize;
                var totalBlocks = Math.Max(1, (this._payload.Count + blockSize - 1) / blockSize);
                var blocks = new BinaryBlockDataPackage[totalBlocks];
                for (var i = 0; i < totalBlocks; i++)
                {
                    var data = this._payload.Skip(i * blockSize).Take(blockSize).ToArray();
                    blocks[i] = new BinaryBlockDataPackage(this.ExecutionCommand, i, totalBlocks, CommandRequestType.Request, data);
                }

                return blocks;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Appends data to the payload.
        /// </summary>
        /// <param name="data">The data.</param>
        public void Append(byte[] data)
        {
            if (data != null)
            {
                this._payload.AddRange(data);
            }
        }

        /// <summary>
        /// Returns the name and the wire name, for messages and the log.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", this.Name, this.ExecutionCommand);
        }

        #endregion
    }
}
