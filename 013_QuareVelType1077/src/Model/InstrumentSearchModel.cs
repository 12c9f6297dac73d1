/*
 * Finds connected Type1077 instruments in two stages: it discovers communication ports, then
 * probes every port in parallel with a GetInstrumentInformation command that sends the local
 * software information as payload. Each reply is parsed into a Type1077Instrument, filtered
 * against the supported types, and given its port, signature and image. Accepted instruments are
 * collected into the returned list and also added to ConnectedInstruments as they are found,
 * posted to the synchronization context captured at the start of the search. The public search
 * must run first, because it sets the shared fields that the private overload and the publishing
 * step read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Annotations;
using QuareVel.Communication;
using QuareVel.DeviceCommunication;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.InstrumentManagement;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.InstrumentCommand;

namespace QuareVel.Type1077.Model
{
    internal class InstrumentSearchModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Serializes adds to the ConnectedInstruments collection, which can happen on several
        /// worker threads when no synchronization context was captured.
        /// </summary>
        private readonly object _connectedInstrumentsLocker = new object();

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);
        private System.Collections.ObjectModel.ObservableCollection<IClient> _connectedInstruments;
        /// <summary>
        /// These three fields are overwritten by every call to the public search and are read by
        /// the parallel probes, so they belong to the most recent search.
        /// </summary>
        private CancellationToken _cancellationToken;
        private SynchronizationContext _synchronizationContext;
        private InstrumentTypes[] _supportedInstrumentTypes;

        /// <summary>
        /// The setter raises PropertyChanged so that bindings move to the new collection that each
        /// search creates.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<IClient> ConnectedInstruments
        {
            get { return _connectedInstruments; }
            set
            {
                _connectedInstruments = value;
                OnPropertyChanged("ConnectedInstruments");
            }
        }

        /// <summary>
        /// Returns every accepted instrument. The list is empty when no ports are found or when
        /// cancellation is requested before probing. Any exception is written to the event log and
        /// to the logger, then rethrown.
        /// </summary>
        public async Task<IEnumerable<IClient>> SearchConnectedInstrumentsAsync(InstrumentTypes[] supportedInstrumentTypes, EventLog eventLog, CancellationToken cancellationToken)
        {
            var instruments = new List<IClient>();
            var startTime = DateTime.Now;
            try
            {
                // A new collection replaces the old one instead of clearing it, so results from an
                // earlier search stay in the collection that was handed out for that search.
                ConnectedInstruments = new System.Collections.ObjectModel.ObservableCollection<IClient>();
                _supportedInstrumentTypes = supportedInstrumentTypes;
                _cancellationToken = cancellationToken;
                // This is null when the caller has no synchronization context, for example on a
                // thread-pool thread; the adds then run inline on the probing threads.
                _synchronizationContext = SynchronizationContext.Current;

                Logger.Debug("Initiating communication port disovery...");
                var communicationPorts = await CommunicationChannelProvider.Instance.DiscoverAsync(cancellationToken);
                Logger.Debug("Completed communication port disovery in {0} ms", DateTime.Now.Subtract(startTime).TotalMilliseconds);

                // A null or empty port list, or a cancellation that arrived during discovery, ends
                // the search with an empty result.
                if (communicationPorts == null || !communicationPorts.Any() || cancellationToken.IsCancellationRequested) { return instruments; }
                var foundInstruments = await SearchConnectedInstrumentsAsync(_cancellationToken, eventLog, communicationPorts);
                if (foundInstruments != null && foundInstruments.Any()) { instruments.AddRange(foundInstruments); }
            }
            catch (System.Exception ex)
            {
                EventLogHelper.Add(eventLog, EventSeverity.Error, Type1077.Properties.Resources.InstrumentSearchModel_FailureWhileSearchingForConnectedInstruments, ex);
                Logger.Error(ex, "Failure while searching for connected instruments");
                throw;
            }
            finally
            {
                Logger.Debug("Instrument search completed in {0} ms", DateTime.Now.Subtract(startTime).TotalMilliseconds);
            }
            return instruments;
        }

        /// <summary>
        /// Probes all ports concurrently and returns whatever was collected. A failure on one port
        /// is logged and swallowed, so the other ports are still probed.
        /// </summary>
        private async Task<IEnumerable<IClient>> SearchConnectedInstrumentsAsync(CancellationToken cancellationToken, EventLog eventLog, IEnumerable<CommunicationPort> communicationPorts)
        {
            var availableInstruments = new List<IClient>();

            if (communicationPorts == null || !communicationPorts.Any()) { return availableInstruments; }

            var startTime = DateTime.Now;
            Logger.Debug("Searching communication ports for active instruments...");

            // StartNew moves the blocking Parallel.ForEach off the caller's thread. The token only
            // stops the task from starting; once it runs, cancellation is seen only through the
            // IsCancellationRequested checks in the body. A token that is already canceled makes
            // the await throw, and the public method logs and rethrows that.
            await Task.Factory.StartNew(() => Parallel.ForEach(communicationPorts, cp =>
            {
                try
                {
                    Logger.Debug("Starting Instrument Discovery");

                    var communicationPort = cp;

                    try
                    {
                        // Cancellation is checked before and after each blocking step, so a port
                        // abandons its probe at the next check instead of at once.
                        if (cancellationToken.IsCancellationRequested) { return; }
                        Logger.Info("Checking {0} for a connected instrument.", communicationPort.PortDescription);

                        var command = InstrumentCommands.GetInstrumentInformation;
                        // The probe makes a single attempt and waits 4000 ms for the first
                        // acknowledge, so a port with no instrument is not retried.
                        command.FirstAcknowledgeTimeout = 4000;
                        command.MaximumNumberOfPackageRetransmissions = 0;

                        var payload = Type1077ConfigurationHelper.GetLocalSoftwareInformation();

                        if (cancellationToken.IsCancellationRequested) { return; }

                        Type1077CommandExecutionHelper.ExecuteCommandOnPort(communicationPort, command, eventLog, payload, null, true);

                        if (cancellationToken.IsCancellationRequested) { return; }

                        // Only a command that was performed and returned a non-empty payload
                        // counts as an instrument reply; any other outcome skips the port
                        // silently.
                        if (command.ExecutionState == DeviceCommunication.Command.CommandState.Performed && command.ReceivedPayloadData != null && command.ReceivedPayloadData.Any())
                        {
                            var receivedPayloadData = command.ReceivedPayloadData.ToArray();
                            var instruments = CreateInstruments(communicationPort, _supportedInstrumentTypes, receivedPayloadData, eventLog);
                            if (instruments != null && instruments.Any())
                            {
                                // The loop bodies run concurrently, so the shared List<IClient> is
                                // locked for each AddRange.
                                lock (availableInstruments)
                                {
                                    availableInstruments.AddRange(instruments);
                                }
                            }

                            // This runs even for a null or empty result;
                            // PublishConnectedInstrument returns early in that case.
                            PublishConnectedInstrument(instruments);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        Logger.Debug("Instrument search operation has been canceled");
                    }
                    catch (System.Exception ex)
                    {
                        // Port errors are logged and not rethrown, so Parallel.ForEach never sees
                        // them.
                        Logger.Error(ex, "Failure while executing an instrument search on {0}", communicationPort.PortDescription);

                    }
                }
                finally
                {
                    Logger.Debug("Completed Instrument Discovery");
                }
            }), cancellationToken);

            // After cancellation the partial list is returned without the per-instrument logging
            // below.
            if (cancellationToken.IsCancellationRequested) { return availableInstruments; }

            try
            {
                // The listing runs only when debug logging is enabled, and it reports only the
                // items that are Instrument objects.
                if (Logger.IsDebugEnabled && availableInstruments != null && availableInstruments.Any())
                {
                    foreach (var availableInstrument in availableInstruments)
                    {
                        var instrument = availableInstrument as Instrument;
                        if (instrument != null) { Logger.Info("Found connected instrument {0} on {1}", instrument.Name, instrument.CommunicationPort.PortDescription); }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while logging instruments.");
            }
            finally
            {
                Logger.Debug("Finished check for connected instrument in {0} ms", DateTime.Now.Subtract(startTime).TotalMilliseconds);
            }

            return availableInstruments;
        }

        /// <summary>
        /// Called on parallel worker threads; the add is posted to the caller's synchronization
        /// context when there is one, so CollectionChanged is raised on that thread.
        /// </summary>
        private void PublishConnectedInstrument(IEnumerable<Instrument> instruments)
        {
            // Both the collection and the items are captured now. A later search that replaces
            // ConnectedInstruments therefore cannot receive these items, and the lazy sequence is
            // materialized before a delayed post runs.
            if (instruments == null || !instruments.Any()) { return; }

            var connectedInstruments = ConnectedInstruments;
            var items = instruments.ToList();
            SendOrPostCallback add = state =>
            {
                lock (_connectedInstrumentsLocker)
                {
                    foreach (var instrument in items)
                    {
                        if (instrument != null) { connectedInstruments.Add(instrument); }
                    }
                }
            };
            var context = _synchronizationContext;
            // Post is asynchronous, so items can reach the collection after the search has already
            // returned its list.
            if (context != null) { context.Post(add, null); } else { add(null); }
        }

        /// <summary>
        /// Turns one raw reply into at most one instrument. It returns an empty list for missing
        /// data or unsupported types. If parsing fails, the failure is logged and the list as built
        /// so far is returned.
        /// </summary>
        private static IEnumerable<Instrument> CreateInstruments(CommunicationPort port, InstrumentTypes[] supportedInstrumentTypes, byte[] rawData, EventLog eventLog)
        {
            // The port and the event log are preconditions; the port also appears in the failure
            // message in the catch block.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(port != null);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(eventLog != null);

            var instruments = new List<Type1077Instrument>();
            var instrumentList = new List<Type1077Instrument>();

            if (rawData == null || rawData.Length == 0) { return instrumentList; }

            try
            {
                // A reply always yields exactly one instrument, and the loop body runs once for
                // it.
                instrumentList = new List<Type1077Instrument> { Type1077Instrument.CreateType1077Instrument(rawData) };

                foreach (var instrument in instrumentList)
                {
                    var instrumentType = instrument.GetInstrumentType();

                    // A raw type value that does not map to a known type is reported to the event
                    // log in four hex digits (300 appears as 012C), and the instrument is skipped.
                    if (instrumentType.Equals(InstrumentTypes.Unknown) && instrument.InstrumentType.HasValue)
                    {
                        EventLogHelper.Add(eventLog, EventSeverity.Error, String.Format("We found an instrument type {0:X4} that is not supported. This instrument will be skipped!", instrument.InstrumentType));
                        continue;
                    }

                    // A null list of supported types rejects every instrument.
                    if (supportedInstrumentTypes == null || !supportedInstrumentTypes.Contains(instrumentType))
                    {
                        Logger.Info("Skipping not supported instrument \"{0}\".", instrumentType);
                        continue;
                    }

                    // Language pack names listed in PathLanguagePackAllReplacements are replaced
                    // with "EN".
                    if (Signatures.PathLanguagePackAllReplacements.Contains(instrument.LanguagePackName))
                    {
                        instrument.LanguagePackName = "EN";
                    }

                    instrument.CommunicationPort = port;
                    var signature = InstrumentManagement.InstrumentSignatures.GetInstrumentSignature((int)instrumentType, 0);
                    // An empty Guid means no signature was found, and the instrument keeps its
                    // current ClientSignature.
                    if (signature != Guid.Empty) { instrument.ClientSignature = signature; }

                    // The image is chosen by product family; any type not listed falls back to the
                    // AccuScreen image.
                    switch (instrumentType)
                    {
                        case InstrumentTypes.AccuScreenFeatureInstrument:
                        case InstrumentTypes.AccuScreenBasicInstrument:
                            instrument.Image = Type1077.Properties.Resources.AccuScreen;
                            break;
                        case InstrumentTypes.Senti:
                        case InstrumentTypes.SentiPlus:
                            instrument.Image = Type1077.Properties.Resources.Senti_64x64;
                            break;
                        case InstrumentTypes.SentieroScreen:
                        case InstrumentTypes.SentieroPlus:
                        case InstrumentTypes.SentieroTymp:
                        case InstrumentTypes.Sentiero:
                        case InstrumentTypes.SentieroTympScreen:
                        case InstrumentTypes.SentieroAbrScreen:
                        case InstrumentTypes.SentieroAdvanced:
                            instrument.Image = Type1077.Properties.Resources.Sentiero_64x64;
                            break;
                        case InstrumentTypes.Vero:
                        case InstrumentTypes.Vero2:
                        case InstrumentTypes.Vero2019:
                        case InstrumentTypes.Vera:
                            instrument.Image = Type1077.Properties.Resources.vero64;
                            break;
                        case InstrumentTypes.BiologicAudX:
                            instrument.Image = Type1077.Properties.Resources.BioLogic_AuDX;
                            break;
                        case InstrumentTypes.BiologicAudXPro:
                            instrument.Image = Type1077.Properties.Resources.BioLogic_AuDXPro;
                            break;
                        case InstrumentTypes.BiologicAudXProFlex:
                            instrument.Image = Type1077.Properties.Resources.BioLogic_AuDXProFlex;
                            break;
                        case InstrumentTypes.BiologicNavProOne:
                            instrument.Image = Type1077.Properties.Resources.BioLogic_NavProOne;
                            break;

                        default:
                            instrument.Image = Type1077.Properties.Resources.AccuScreen;
                            break;
                    }

                    // Only an instrument that passes every check above is added.
                    instruments.Add(instrument);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating instrument information from instrument search data.");
                // Because the single parsed instrument is added last, a failure earlier in the
                // loop body leaves the result empty.
                EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Type1077.Properties.Resources.InstrumentSearchViewModel_OnConnectedInstrumentFound_Failure_while_parsing_raw_data_for_instrument, port.PortName), ex);
            }

            return instruments;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(propertyName)); }
        }
    }
}
