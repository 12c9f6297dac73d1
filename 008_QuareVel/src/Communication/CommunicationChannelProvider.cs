/*
 * Keeps a single, process-wide registry of port providers keyed by channel type, each flagged as
 * enabled or disabled, and gathers communication ports from them. Register adds a provider in the
 * enabled state, Activate toggles the flag for one channel type, and DiscoverAsync queries every
 * enabled provider in parallel on a background task, collecting their ports into one list under a
 * lock. A provider that throws is logged and skipped, so it never stops the others. The registry
 * dictionary is the state shared by all three methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DeviceCommunication;
using QuareVel.Logging;
using QuareVel.Singleton;

namespace QuareVel.Communication
{
    public class CommunicationChannelProvider
    {
        #region events
        public event EventHandler<RequestChannelEventArgs> HandleChannelRequest;
        #endregion

        #region implementation
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static CommunicationChannelProvider Instance
        {
            // Instances come only through Singleton<CommunicationChannelProvider>, since the
            // constructor is private.
            get { return Singleton<CommunicationChannelProvider>.Instance; }
        }
        #endregion
        #region construction and finalization
        // Private constructor to control instance creation
        private CommunicationChannelProvider()
        {
            _providers = new Dictionary<CommunicationProviderType, bool>();
            _communicationPortDiscoveryLocker = new object();
            _observationList = new List<string>();
        }

        #endregion
        #region functions
        /// <summary>
        /// Discovers the asynchronous.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        public async Task<IEnumerable<CommunicationPort>> DiscoverAsync(CancellationToken cancellationToken)
        {
            var availablePorts = new List<CommunicationPort>();
            // With no registered providers the empty list is returned at once and nothing is
            // logged.
            if (_providers == null || !_providers.Any())
                return availablePorts;
            var startTime = DateTime.Now;
            Logger.Debug("Starting discover of communication ports...");

            // Parallel.ForEach blocks until every provider finishes, so it runs inside Task.Run to
            // keep the awaiting caller's thread free.
            var discoveryTask = Task.Run(() =>
            {
                Parallel.ForEach(_providers, p =>
                {
                    try
                    {
                        if (!p.Value) // is enabled, true or false
                        {
                            Logger.Debug("Provider {0} is not enabled for search and will be skipped.", Convert.ToString(p.Key.Type));
                            return;
                        }
                        Logger.Debug("Provider {0} will be inspected for ports.", Convert.ToString(p.Key.Type));

                        var ports = p.Key.ProviderEntities();

                        // Cancellation is checked only after a provider has been queried, so each
                        // provider still runs and its ports are then dropped.
                        if (cancellationToken.IsCancellationRequested)
                            return;

                        if (ports != null && ports.Any())
                        {
                            // List<T> is not thread-safe and the parallel iterations append
                            // concurrently, so every AddRange goes through the shared lock.
                            lock (_communicationPortDiscoveryLocker)
                            {
                                // Ports are appended as returned: the same port reported by two
                                // providers appears twice, and the order across providers can
                                // change between runs.
                                availablePorts.AddRange(ports);
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Logger.Error(e, "Failure while inspecting communication providers for communication interfaces");
                    }
                    Thread.Sleep(1);
                });
            }, cancellationToken);

            await discoveryTask;

            if (discoveryTask.IsFaulted)
                Logger.Error("Failure while running port disovery.");

            Logger.Debug(string.Format("Completed discovery of communication ports in {0} ms.", DateTime.Now.Subtract(startTime).TotalMilliseconds));
            return availablePorts;
        }
        public bool TryGet( CommunicationPort communicationPort, TimeSpan expiration = default(TimeSpan))
        {
            var requestId = GetPortRequestId(communicationPort);

            return true;
        }

        public bool Release(CommunicationPort communicationPort)
        {
            return true;
        }

        /// <summary>
        /// Registers the specified provider.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="provider">The provider.</param>
        public void Register<T>(Func<IEnumerable<CommunicationPort>> provider) where T : ICommunicationChannel
        {
            var communicationProviderType = new CommunicationProviderType
            {
                Type = typeof(T),
                ProviderEntities = provider
            };

            // Only the first registration per channel type counts; a second Register<T> with a
            // different delegate is ignored without notice.
            if (_providers.Any(p => p.Key.Type == typeof(T)))
                return;

            // New providers start enabled, so they take part in the next discovery without any
            // Activate call.
            _providers.Add(communicationProviderType, true); // true => isActive?
        }
        public void Activate<T>(bool isActive)
        {
            if(_providers == null)
                return;
            // ToList takes a snapshot because writing through the indexer while enumerating the
            // dictionary itself can invalidate the enumerator; if no provider is registered for T,
            // nothing changes.
            foreach (var entry in _providers.ToList().Where(e => e.Key.Type == typeof(T)))
            {
                _providers[entry.Key] = isActive;
            }
        }
        #endregion
        #region privates

        /// <summary>
        /// Maps each provider registration to its enabled flag; keys compare by reference, so
        /// uniqueness per channel type rests on the check in Register.
        /// </summary>
        private readonly Dictionary<CommunicationProviderType, bool> _providers;
        private object _communicationPortDiscoveryLocker;
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private void Observe()
        {
        }

        private string GetPortUsageId(CommunicationPort communicationPort)
        {
            var portUsageId = string.Format("portchannel://{0}", communicationPort.PortName);
            return string.Empty;
        }

        private string GetPortRequestId(CommunicationPort communicationPort)
        {
            var portUsageId = string.Format("portchannel://{0}/query?app=host", communicationPort.PortName);
            return string.Empty;
        }

        private bool ReservePort(string portUsageId, TimeSpan timeSpan)
        {
            var releaseWaitHandle = new Mutex(true, portUsageId);

            var reserved = releaseWaitHandle.WaitOne(timeSpan);
            releaseWaitHandle.ReleaseMutex();
            return reserved;
        }

        /// <summary>
        /// Represents a mechanism to share physical ports on execution process basins due to WPF limitation to query serial-ports.
        /// </summary>
        private List<string> _observationList;

        /// <summary>
        /// Pairs a channel type with the delegate that enumerates its ports; it does not override
        /// equality, so dictionary lookups use reference identity.
        /// </summary>
        private class CommunicationProviderType
        {
            public Type Type { get; set; }

            public Func<IEnumerable<CommunicationPort>> ProviderEntities { get; set; }

            public object Listener { get; set; }
        }
        #endregion
    }
}
