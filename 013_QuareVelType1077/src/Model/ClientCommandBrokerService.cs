/*
 * Keeps one ClientCommandBroker per communication port, keyed by the port Signature, and relays
 * the JobQueueEntityAvailable event of every broker through its own event of the same name. Add
 * creates, subscribes and starts a broker; Remove stops it and drops it from the map. Both use a
 * quick ContainsKey check outside the lock, then repeat the check inside it, so two threads adding
 * the same port cannot both create a broker. ShutdownLowLevelBrokers removes every broker except
 * direct print pipes, and Shutdown removes them all.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DeviceCommunication;
using QuareVel.JobQueue;
using QuareVel.Logging;

namespace QuareVel.Type1077.Model
{
    public class ClientCommandBrokerService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// One broker per port, keyed by the port signature; adding a port whose signature is
        /// already present does nothing. Concurrent, so the checks outside the lock are safe while
        /// another thread adds or removes a port.
        /// </summary>
        private readonly ConcurrentDictionary<string, ClientCommandBroker> _clientCommandBrokers;
        /// <summary>
        /// Re-raises each broker event with the broker as sender.
        /// </summary>
        public event System.EventHandler<JobQueueEntityEventArgs> JobQueueEntityAvailable;
        /// <summary>
        /// Serializes Add and Remove so that the check, the broker start or stop, and the map
        /// update happen together.
        /// </summary>
        private readonly object _clientCommandBrokersLocker = new object();

        public ClientCommandBrokerService()
        {
            _clientCommandBrokers = new ConcurrentDictionary<string, ClientCommandBroker>();
        }

        /// <summary>
        /// A null port is ignored; a port whose Signature is already present keeps its running
        /// broker.
        /// </summary>
        public void Add(CommunicationPort communicationPort)
        {
            if (communicationPort == null) return;

            if (!_clientCommandBrokers.ContainsKey(communicationPort.Signature))
            {
                lock (_clientCommandBrokersLocker)
                {
                    // Checked again under the lock, because another thread may have added the same
                    // signature after the first check.
                    if (!_clientCommandBrokers.ContainsKey(communicationPort.Signature))
                    {
                        var clientCommandBroker = new ClientCommandBroker(communicationPort);

                        // The broker is stored before it is started, so a Remove that runs after
                        // this lock is released finds it.
                        _clientCommandBrokers.TryAdd(communicationPort.Signature, clientCommandBroker);

                        clientCommandBroker.JobQueueEntityAvailable += OnJobQueueEntityAvailable;
                        clientCommandBroker.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the relay handler before stopping the broker, so no later events from it are
        /// forwarded; Stop returns without waiting for the broker thread.
        /// </summary>
        public void Remove(CommunicationPort communicationPort)
        {
            if (communicationPort == null) return;

            if (_clientCommandBrokers.ContainsKey(communicationPort.Signature))
            {
                lock (_clientCommandBrokersLocker)
                {
                    if (_clientCommandBrokers.ContainsKey(communicationPort.Signature))
                    {
                        ClientCommandBroker clientCommandBroker = _clientCommandBrokers[communicationPort.Signature];
                        if (clientCommandBroker != null)
                        {
                            clientCommandBroker.JobQueueEntityAvailable -= OnJobQueueEntityAvailable;
                            clientCommandBroker.Stop();
                        }

                        _clientCommandBrokers.TryRemove(communicationPort.Signature, out _);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the overload taking a port, this one stops the broker without detaching
        /// OnJobQueueEntityAvailable; both Shutdown methods go through this overload.
        /// </summary>
        public void Remove(string communicationPortSignature)
        {
            if (string.IsNullOrEmpty(communicationPortSignature))
                return;

            if (_clientCommandBrokers.ContainsKey(communicationPortSignature))
            {
                lock (_clientCommandBrokersLocker)
                {
                    if (_clientCommandBrokers.ContainsKey(communicationPortSignature))
                    {
                        var clientCommandBroker = _clientCommandBrokers[communicationPortSignature];
                        if (clientCommandBroker != null)
                        {
                            clientCommandBroker.Stop();
                        }

                        _clientCommandBrokers.TryRemove(communicationPortSignature, out _);
                    }
                }
            }
        }

        public void ShutdownLowLevelBrokers()
        {
            var clientCommandBrokers = _clientCommandBrokers;
            if (clientCommandBrokers == null || !clientCommandBrokers.Any())
                return;

            // Iterates over a snapshot from ToList, because Remove changes the dictionary during
            // the loop.
            foreach (var commandBroker in _clientCommandBrokers.ToList())
            {
                // Keeps every broker whose signature contains "DirectPrintPipe", using the same
                // substring test that the broker applies to its port name.
                if(commandBroker.Key != null && !commandBroker.Key.Contains ("DirectPrintPipe"))
                    Remove(commandBroker.Key);
            }
        }

        public void Shutdown()
        {
            var clientCommandBrokers = _clientCommandBrokers;
            if (clientCommandBrokers == null || !clientCommandBrokers.Any())
                return;

            foreach (var commandBroker in _clientCommandBrokers.ToList())
            {
                if(commandBroker.Key != null)
                    Remove(commandBroker.Key);
            }
        }

        /// <summary>
        /// Passes the original broker as sender; exceptions from subscribers are logged so they do
        /// not reach the broker handler that raised the event.
        /// </summary>
        private void OnJobQueueEntityAvailable(object sender, JobQueueEntityEventArgs e)
        {
            if (e == null)
                return;

            if (JobQueueEntityAvailable != null)
            {
                try
                {
                    JobQueueEntityAvailable(sender, e);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while routing event of client command broker;");
                }
            }
        }
    }

    /// <summary>
    /// A plain holder for a sender and a job-queue entity, filled by its constructor.
    /// </summary>
    public class ClientCommandEventArgs : System.EventArgs
    {
        public object Sender { get; set; }
        public JobQueueEntity JobQueueEntity { get; set; }

        public ClientCommandEventArgs(object sender, JobQueueEntity jobQueueEntity)
        {
            Sender = sender;
            JobQueueEntity = jobQueueEntity;
        }
    }
}
