using System;
using System.Threading;
using QuareVel.Logging;

namespace QuareVel.WatchDog
{
    /// <summary>
    /// Calls an action when its interval has elapsed after activation: again and again (a polling
    /// timer) or once (a watchdog that detects a timeout unless it is restarted or deactivated in
    /// time). The action runs on a thread pool thread.
    /// </summary>
    public class WatchDogTimer
    {
        #region Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        private readonly object _locker = new object();
        private readonly Action _elapsedAction;
        private readonly bool _stopWhenElapsed;
        private readonly bool _skipWhileBusy;
        private Timer _timer;
        private int _interval;
        private int _busy;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the timer, not yet active.
        /// </summary>
        /// <param name="interval">The interval in milliseconds.</param>
        /// <param name="elapsedAction">The action called when the interval has elapsed.</param>
        /// <param name="stopWhenElapsed">if set to <c>true</c> the timer stops after calling the action once.</param>
        /// <param name="skipWhileBusy">if set to <c>true</c> an elapse is skipped while the action still runs from the one before.</param>
        public WatchDogTimer(int interval, Action elapsedAction, bool stopWhenElapsed = false, bool skipWhileBusy = true)
        {
            _interval = interval;
            _elapsedAction = elapsedAction;
            _stopWhenElapsed = stopWhenElapsed;
            _skipWhileBusy = skipWhileBusy;
            Id = Guid.NewGuid();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the id of the timer, for the log.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the timer is active.
        /// </summary>
        public bool IsRunning { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the interval.
        /// </summary>
        public void Activate()
        {
            lock (_locker)
            {
                _timer?.Dispose();
                _timer = new Timer(OnElapsed, null, _interval, _stopWhenElapsed ? Timeout.Infinite : _interval);
                IsRunning = true;
            }
        }

        /// <summary>
        /// Stops the timer; the action isn't called any more.
        /// </summary>
        public void DeActivate()
        {
            lock (_locker)
            {
                _timer?.Dispose();
                _timer = null;
                IsRunning = false;
            }
        }

        /// <summary>
        /// Starts the interval anew.
        /// </summary>
        public void Restart()
        {
            Activate();
        }

        /// <summary>
        /// Starts a new interval of the given length.
        /// </summary>
        /// <param name="interval">The interval in milliseconds.</param>
        public void Restart(int interval)
        {
            _interval = interval;
            Activate();
        }

        private void OnElapsed(object state)
        {
            Timer timer = _timer;
            if (_stopWhenElapsed)
            {
                lock (_locker)
                {
                    if (_timer != timer || timer == null)
                    {
                        return;
                    }
                    IsRunning = false;
                }
            }

            if (_skipWhileBusy && Interlocked.Exchange(ref _busy, 1) == 1)
            {
                return;
            }

            try
            {
                _elapsedAction();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Watchdog timer [{0}]: failure in the elapsed action.", Id);
            }
            finally
            {
                if (_skipWhileBusy)
                {
                    Interlocked.Exchange(ref _busy, 0);
                }
            }
        }

        #endregion
    }
}
