/*
 * Maintains an observable list of communication ports that follows what
 * CommunicationChannelProvider reports. Start creates a WatchDogTimer that calls DiscoverAsync
 * repeatedly; each run adds newly reported ports and removes ports that vanished, matching them by
 * PortName, and leaves the collection alone when nothing differs. A running flag guarded by a lock
 * keeps overlapping timer calls from running two discoveries at once, and a second lock guards
 * each add or remove. Stop deactivates and drops the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using QuareVel.Annotations;
using QuareVel.DeviceCommunication;
using QuareVel.WatchDog;

namespace QuareVel.Communication
{
    public class CommunicationPortDiscoverer : INotifyPropertyChanged
    {
        #region implementation

        /// <summary>
        /// Gets the locally available communication ports.
        /// </summary>
        public ObservableCollection<CommunicationPort> CommunicationPorts
        {
            get { return _detectedCommunicationPorts; }
            // Private, so only the constructor replaces the collection; later updates change it in
            // place and raise CollectionChanged rather than PropertyChanged.
            private set
            {
                _detectedCommunicationPorts = value;
                OnPropertyChanged("CommunicationPorts");
            }
        }

        #endregion

        #region construction and finalization
        public CommunicationPortDiscoverer()
        {
            this.CommunicationPorts = new ObservableCollection<CommunicationPort>();
        }

        #endregion

        #region functions
        /// <summary>
        /// Discover for communication ports asynchohroneously.
        /// </summary>
        public async void DiscoverAsync()
        {
            //check if discover is already running
            if (_isDiscoverRunning)
                return;

            //check if discover is already running - but in a locked way
            lock (_isDiscoveryRunningLocker)
            {
                //return if variable was set in the meantime
                if (_isDiscoverRunning)
                    return;

                //set to true to exclude double invication
                _isDiscoverRunning = true;
            }

            // The finally clears the running flag on every exit, including the early return when
            // discovery throws, so the next timer tick can start again.
            try
            {
                //get all available ports
                IEnumerable<CommunicationPort> allCommunicationPorts;
                try
                {
                    // Awaiting with CancellationToken.None means a run is never cut short; while
                    // it is pending, further calls return at the guard above.
                    allCommunicationPorts = await CommunicationChannelProvider.Instance.DiscoverAsync(CancellationToken.None);
                }
                catch
                {
                    // A failed discovery leaves the collection untouched instead of clearing it,
                    // and, since the method is async void, keeps the exception from escaping to
                    // the caller's context.
                    return;
                }

                //Add detected ports
                foreach (var communicationPort in allCommunicationPorts)
                {
                    // Matching uses ordinal, case-sensitive comparison of PortName, so "COM3" and
                    // "com3" count as different ports; a port already listed under the same name
                    // is kept, not replaced.
                    if (communicationPort != null && !CommunicationPorts.Any(cp => string.Equals(cp.PortName, communicationPort.PortName)))
                    {
                        AddPort(communicationPort);
                    }
                }

                //remove vanished ports
                if (CommunicationPorts != null && CommunicationPorts.Any())
                {
                    // Iterates a snapshot because RemovePort changes the collection, which would
                    // otherwise break the enumeration. Example: listed COM1 and COM3 with COM3 and
                    // COM4 discovered ends as COM3 and COM4 after the add and remove passes.
                    foreach (var detectedCommunicationPort in CommunicationPorts.ToList())
                    {
                        if (!allCommunicationPorts.Any(cp => cp != null && string.Equals(cp.PortName, detectedCommunicationPort.PortName)))
                        {
                            RemovePort(detectedCommunicationPort);
                        }
                    }
                }
            }
            finally
            {
                //reset indicator for a running discovery
                lock (_isDiscoveryRunningLocker)
                {
                    _isDiscoverRunning = false;
                }
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied first so a subscriber leaving between the null check and the
            // call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            if (_discoveryTimer != null)
            {
                // Any previous timer is deactivated before replacement, so calling Start twice
                // never leaves two timers driving discovery.
                _discoveryTimer.DeActivate();
                _discoveryTimer = null;
            }

            // Each tick calls DiscoverAsync without waiting for it; overlapping ticks are turned
            // away by the running flag.
            _discoveryTimer = new WatchDogTimer(1000, () => DiscoverAsync(), false, true);
            _discoveryTimer.Activate();
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            if (_discoveryTimer != null)
            {
                _discoveryTimer.DeActivate();
                _discoveryTimer = null;
            }
        }

        #endregion

        #region properties
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region privates

        /// <summary>
        /// Serializes AddPort and RemovePort against each other.
        /// </summary>
        private readonly object _detectedCommunicationPortsLocker = new object();
        private readonly object _isDiscoveryRunningLocker = new object();
        private ObservableCollection<CommunicationPort> _detectedCommunicationPorts;
        private bool _isDiscoverRunning;
        private WatchDogTimer _discoveryTimer;

        /// <summary>
        /// Adds the communication port to locally available ports.
        /// </summary>
        /// <param name="port">The port.</param>
        private void AddPort(CommunicationPort port)
        {
            if (port == null)
                return;

            lock (_detectedCommunicationPortsLocker)
            {
                // Contains compares with CommunicationPort's own equality, a check separate from
                // the PortName match done by the caller.
                if (!this.CommunicationPorts.Contains(port))
                    this.CommunicationPorts.Add(port);
            }
        }

        private void RemovePort(CommunicationPort port)
        {
            if (port == null)
                return;

            lock (_detectedCommunicationPortsLocker)
            {
                // Removing only what Contains finds makes removal of an absent port a no-op.
                if (this.CommunicationPorts.Contains(port))
                    this.CommunicationPorts.Remove(port);
            }
        } 
        #endregion
    }
}
