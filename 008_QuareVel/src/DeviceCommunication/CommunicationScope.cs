/*
 * Wraps one ICommunicationChannel and shares it between nested scopes through a static count per
 * channel Signature, so that only the last scope to be disposed closes the channel. Open and Write
 * add to the count and open the channel if needed. Write also starts listening and takes its own
 * count back in finally. Dispose either lowers the count or, when it is already zero, stops
 * listening, closes and disposes the channel. The count is 0 for the first scope, so a value of n
 * means n nested scopes beyond the first. Event subscriptions are forwarded straight to the
 * channel.
 */
namespace QuareVel.DeviceCommunication
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Threading;
    using Communication;
    using Events;
    using Exception;
    using Logging;

    /// <summary>
    /// Command send and receive context.
    /// </summary>
    public class CommunicationScope : IDisposable
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// Defines whether this instance has been constructed successfully.
        /// </summary>
        private readonly bool _constructorSucceeded;

        /// <summary>
        /// The nested levels of the open channels, by channel signature.
        /// </summary>
        private static Dictionary<string, int> _communicationScopes;

        /// <summary>
        /// Synchronization object.
        /// </summary>
        private static object _communicationScopeLocker;

        /// <summary>
        /// Synchronization object.
        /// </summary>
        private static object _communicationScopesLocker = new object();

        /// <summary>
        /// The active communication channel.
        /// </summary>
        private readonly ICommunicationChannel _activeCommunicationChannel;

        /// <summary>
        /// The data received event handler.
        /// </summary>
        public event EventHandler<ChannelDataReceivedEventArgs> ChannelDataReceivedEventHandler
        {
            // Subscribers are attached to the channel itself, so they keep receiving its events
            // after this scope is disposed unless they are removed through remove.
            add
            {
                if (this._activeCommunicationChannel != null)
                {
                    this._activeCommunicationChannel.ChannelDataReceivedEventHandler += value;
                }
            }

            remove
            {
                if (this._activeCommunicationChannel != null)
                {
                    this._activeCommunicationChannel.ChannelDataReceivedEventHandler -= value;
                }
            }
        }

        /// <summary>
        /// The state event handler.
        /// </summary>
        public event EventHandler<ChannelStateEventArgs> ChannelStateChangedEventHandler
        {
            // Forwarded to the channel in the same way as ChannelDataReceivedEventHandler.
            add
            {
                if (this._activeCommunicationChannel != null)
                {
                    this._activeCommunicationChannel.ChannelStateChangedEventHandler += value;
                }
            }

            remove
            {
                if (this._activeCommunicationChannel != null)
                {
                    this._activeCommunicationChannel.ChannelStateChangedEventHandler -= value;
                }
            }
        }

        /// <summary>
        /// The timeout event handler.
        /// </summary>
        public event EventHandler<EventArgs> ChannelTimeOutEventHandler
        {
            add
            {
                if (this._activeCommunicationChannel != null)
                {
                    this._activeCommunicationChannel.ChannelTimeOutEventHandler += value;
                }
            }

            remove
            {
                if (this._activeCommunicationChannel != null)
                {
                    this._activeCommunicationChannel.ChannelTimeOutEventHandler -= value;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationScope"/> class.
        /// </summary>
        /// <param name="communicationChannel">The serial port.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public CommunicationScope(ICommunicationChannel communicationChannel, CancellationToken cancellationToken = default(CancellationToken))
        {
            Contract.Requires<ArgumentNullException>(communicationChannel != null);
            Logger.Debug($"[CommunicationScope] Constructing communication scope for {communicationChannel.Signature}.");

            try
            {
                this._activeCommunicationChannel = communicationChannel;

                // The static locker is created when still null and then shared by all scopes on
                // all channels. It serialises channel opening in Open, whole Write calls and
                // Dispose. The count dictionary is created under it and kept for the rest of the
                // process.
                if (_communicationScopeLocker == null)
                {
                    _communicationScopeLocker = new object();
                }

                if (_communicationScopes == null)
                {
                    lock (_communicationScopeLocker)
                    {
                        _communicationScopes = new Dictionary<string, int>();
                    }
                }

                // Dispose acts only when this flag is set, so a scope whose construction threw
                // never touches the counts.
                this._constructorSucceeded = true;
            }
            catch (System.Exception ex)
            {
                this._constructorSucceeded = false;
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Create a communication scope for the specified communication channel.
        /// </summary>
        /// <param name="communicationChannel">The communication channel.</param>
        /// <returns>An instance of <see cref="CommunicationScope"/>.</returns>
        public static CommunicationScope Create(ICommunicationChannel communicationChannel)
        {
            // Factory using the default cancellation token, with the same non-null requirement as
            // the constructor.
            Contract.Requires<ArgumentNullException>(communicationChannel != null);

            return new CommunicationScope(communicationChannel);
        }

        /// <summary>
        /// Opens the communication interface.
        /// </summary>
        public void Open()
        {
            // The scope is counted before the channel is opened: the first Open on a signature
            // stores 0, and each later one adds 1.
            this.IncreaseOpenChannel(this._activeCommunicationChannel.Signature);

            if(this._activeCommunicationChannel.IsOpen==false)
            {
                // Checked again under the lock so that two scopes opening at once call Open on the
                // channel only once.
                lock (_communicationScopeLocker)
                {
                    if (this._activeCommunicationChannel.IsOpen==false)
                    {
                        this._activeCommunicationChannel.Open();
                    }
                }
            }

            Logger.Info("Created communication scope for connection of type {0}. {1}", this._activeCommunicationChannel.GetType(), this.GetNestedActivityInformation(this._activeCommunicationChannel));
        }

        /// <summary>
        /// Writes the specified command.
        /// </summary>
        /// <param name="dataToWrite">The serial port.</param>
        /// <param name="eventLog">The event log that receives failures.</param>
        public void Write(BinaryDataPackage dataToWrite, EventLog eventLog = null)
        {
            // The whole write runs under the shared static lock, so writes from all scopes, even
            // on different channels, happen one at a time.
            lock (_communicationScopeLocker)
            {
                try
                {
                    // The count taken here is given back in finally, so a Write leaves the count
                    // unchanged: 0 becomes 1 during the write and 0 afterwards. If no scope had
                    // opened the channel, the entry is created at 0 and stays at 0, so a later
                    // Dispose closes the channel.
                    this.IncreaseOpenChannel(this._activeCommunicationChannel.Signature);

                    var channelAlreadyOpen = this._activeCommunicationChannel.IsOpen;

                    // Open is called whether or not the channel is already open; the named-pipe
                    // server channel, for example, returns early and only raises its Open state
                    // event again.
                    this._activeCommunicationChannel.Open();

                    // On the named-pipe server channel, StartListening can block for up to about a
                    // second while its worker starts.
                    this._activeCommunicationChannel.StartListening();

                    if (Logger.IsDebugEnabled && this._activeCommunicationChannel.CommunicationPort != null)
                    {
                        if (channelAlreadyOpen == false)
                        {
                            Logger.Debug($"[CommunicationScope] Created communication scope for connection of type {this._activeCommunicationChannel.CommunicationPort.PortName}. {this.GetNestedActivityInformation(this._activeCommunicationChannel)}");
                        }
                        else
                        {
                            Logger.Debug($"[CommunicationScope] Reusing communication scope for connection of type {this._activeCommunicationChannel.CommunicationPort}. {this.GetNestedActivityInformation(this._activeCommunicationChannel)}");
                        }
                    }

                    // Data is written only if the channel reports itself open after Open, after a
                    // 10 ms pause; otherwise Write returns with nothing written and no error. The
                    // named-pipe server channel's Write always throws, which leads to the catch
                    // below.
                    if (this._activeCommunicationChannel.IsOpen)
                    {
                        Thread.Sleep(10);
                        this._activeCommunicationChannel.Write(dataToWrite);
                    }
                }
                catch (System.Exception ex)
                {
                    // Failures are logged and, when an event log is given, also recorded with
                    // severity Detail, prefixed with the channel Signature when the channel has a
                    // port; the original exception is then rethrown unchanged.
                    if (this._activeCommunicationChannel != null && this._activeCommunicationChannel.CommunicationPort != null)
                    {
                        if (eventLog != null)
                        {
                            EventLogHelper.Add(eventLog, EventSeverity.Detail, $"[{this._activeCommunicationChannel.Signature}] Failure while writing data to instrument. {ex.Message}");
                        }

                        Logger.Error(ex, $"[CommunicationScope] Failure while writing to communication scope on {this._activeCommunicationChannel.Signature}.");
                    }
                    else
                    {
                        if (eventLog != null)
                        {
                            EventLogHelper.Add(eventLog, EventSeverity.Detail, $"Failure while writing data to instrument. {ex.Message}");
                        }

                        Logger.Error(ex, "[CommunicationScope] Failure while writing to communication scope.");
                    }

                    throw;
                }
                finally
                {
                    // Runs on both success and failure, so the count taken at the start is always
                    // given back.
                    if (this._activeCommunicationChannel != null)
                    {
                        this.DecreaseOpenChannel(this._activeCommunicationChannel.Signature);

                        if (this._activeCommunicationChannel.CommunicationPort != null)
                        {
                            Logger.Debug($"[CommunicationScope] Communication scope for {this._activeCommunicationChannel.CommunicationPort.PortName}. {this.GetNestedActivityInformation(this._activeCommunicationChannel)}");
                        }
                    }
                }
            }
        }
            
        /// <summary>
        /// Start to listen on the port.
        /// </summary>
        public void StartListening()
        {
            if (this._activeCommunicationChannel == null)
            {
                return;
            }

            this._activeCommunicationChannel.StartListening();
        }

        /// <summary>
        /// Stop to listen on the port.
        /// </summary>
        public void StopListening()
        {
            if (this._activeCommunicationChannel == null)
            {
                return;
            }

            this._activeCommunicationChannel.StopListening();
        }

        /// <summary>
        /// The dispose method.
        /// </summary>
        public void Dispose()
        {
            // There is no disposed flag here, so each call releases the count again: disposing one
            // scope twice counts as two releases.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the instance, providing the opportunity to clear all resources depending on the parameter value.
        /// </summary>
        /// <param name="disposing">If set to <c>true</c> clear all resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // A count above 0 is lowered by one. A count of 0 with an open channel removes the
            // entry, then stops, closes and disposes the channel. A missing entry does nothing.
            // Example: two scopes opened on "NamedPipe[PipeA]" leave the count at 1; the first
            // Dispose lowers it to 0 and the second closes the channel.
            if (disposing && this._constructorSucceeded)
            {
                lock (_communicationScopeLocker)
                {
                    var numberOfOpenChannels = 0;
                    if (!_communicationScopes.TryGetValue(this._activeCommunicationChannel.Signature, out numberOfOpenChannels))
                    {
                        return;
                    }

                    if (numberOfOpenChannels > 0)
                    {
                        this.DecreaseOpenChannel(this._activeCommunicationChannel.Signature);
                        return;
                    }

                    // When the count is 0 but the channel is already closed, the entry is kept and
                    // nothing else happens.
                    if (this._activeCommunicationChannel != null && this._activeCommunicationChannel.IsOpen && numberOfOpenChannels == 0)
                    {
                        _communicationScopes.Remove(this._activeCommunicationChannel.Signature);
                        this._activeCommunicationChannel.StopListening();
                        this._activeCommunicationChannel.Close();

                        var disposableChannel = this._activeCommunicationChannel as IDisposable;
                        if (disposableChannel != null)
                        {
                            disposableChannel.Dispose();
                        }

                        Logger.Info("[CommunicationScope] Closed communication interface {0}. ", this._activeCommunicationChannel.CommunicationPort.PortName, this.GetNestedActivityInformation(this._activeCommunicationChannel));
                    }
                }
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            // Uses the channel's own string form, or "Unknown" when there is no channel.
            var result = $"CommunicationScope {(_activeCommunicationChannel != null ? Convert.ToString(_activeCommunicationChannel) : "Unknown")}";

            Contract.Ensures(!ReferenceEquals(Contract.Result<string>(), null));

            return result;
        }

        /// <summary>
        /// Increases the nested level.
        /// </summary>
        private void IncreaseOpenChannel(string channelSignature)
        {
            // Guarded by _communicationScopesLocker. Callers may already hold
            // _communicationScopeLocker, and when both are held they are taken in that order.
            lock (_communicationScopesLocker)
            {
                // A missing entry starts at 0, and an existing entry of 0 or more goes up by one
                // (0 becomes 1 for the second nested scope); a negative entry is reset to 0.
                if (_communicationScopes.ContainsKey(channelSignature))
                {
                    if (_communicationScopes[channelSignature] >= 0)
                    {
                        _communicationScopes[channelSignature]++;
                    }
                    else
                    {
                        _communicationScopes[channelSignature] = 0;
                    }
                }
                else
                {
                    _communicationScopes[channelSignature] = 0;
                }
            }
        }

        /// <summary>
        /// Decreases the nested level.
        /// </summary>
        private void DecreaseOpenChannel(string channelSignature)
        {
            lock (_communicationScopesLocker)
            {
                // Never goes below 0 and ignores unknown signatures, so extra decreases leave an
                // entry at 0.
                if (_communicationScopes.ContainsKey(channelSignature) && _communicationScopes[channelSignature] > 0)
                {
                    _communicationScopes[channelSignature]--;
                }
            }
        }

        /// <summary>
        /// Gets the nested level
        /// </summary>
        /// <param name="communicationChannel">The serial port.</param>
        /// <returns>The textual information.</returns>
        private string GetNestedActivityInformation(ICommunicationChannel communicationChannel)
        {
            // Builds text for the logs. int.MinValue marks a signature with no entry, e.g. after
            // the last Dispose removed it, giving "Nested level for NamedPipe[PipeA]=-2147483648".
            if (communicationChannel == null)
            {
                return string.Empty;
            }

            var nestedLevel = int.MinValue;
            var channelSignature = communicationChannel.Signature;

            if (_communicationScopes.ContainsKey(channelSignature))
            {
                nestedLevel = _communicationScopes[channelSignature];
            }

            return $"Nested level for {communicationChannel.Signature}={nestedLevel}";
        }
    }
}
