/*
 * Polls a set of named mutexes on a watchdog timer with a 5000 interval and raises Changed when
 * the combined answer flips: none existed and now at least one does, or the reverse.
 * DoesMutexExist exposes the last poll's result, which stays false until Start has begun polling.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.WatchDog;

namespace QuareVel.Infrastructure
{
	public class MutexChangedEventArgs : EventArgs
	{
		public bool IsExistent { get; private set; }

		public MutexChangedEventArgs(bool isExistent) {
			IsExistent = isExistent;
		}
	}

	public class MutexSpy
	{
		private readonly string[] _mutexObservationNames;

		private bool _doesOneObservedMutexExist;

		private readonly WatchDogTimer _watchDog;

		private bool _isCheckingMutex;

		private readonly object _isCheckingMutexLocker;

		public bool DoesMutexExist => _doesOneObservedMutexExist;

		public event EventHandler<MutexChangedEventArgs> Changed;

		public MutexSpy(string[] mutexNames) {
			Contract.Requires<ArgumentNullException>(mutexNames != null);
			Contract.Requires<ArgumentNullException>(mutexNames.Length > 0);
			_mutexObservationNames = mutexNames;
			_isCheckingMutexLocker = new object();
			_watchDog = new WatchDogTimer(5000, OnObserveMutexExistence);
		}

		public void Start() {
			if (_watchDog != null) {
				_watchDog.Activate();
			}
		}

		public void Stop() {
			if (_watchDog != null) {
				if (_watchDog.IsRunning) {
					_watchDog.DeActivate();
				}
			}
		}

		private void OnObserveMutexExistence() {
			// Skips a tick while a previous check is still running; the unlocked read is repeated
			// under the lock so two ticks can't both claim the check.
			if (_isCheckingMutex) {
				return;
			}
			try {
				lock (_isCheckingMutexLocker) {
					if (_isCheckingMutex) {
						return;
					}
					_isCheckingMutex = true;
				}
				bool current = false;
				// Once one mutex is found, the short-circuit skips probing the remaining names.
				foreach (string mutexName in _mutexObservationNames) {
					// ReSharper disable once InvocationIsSkipped
					current = current || MutexHelper.DoesMutexExist(mutexName);
				}
				bool last = _doesOneObservedMutexExist;
				_doesOneObservedMutexExist = current;
				if (last) {
					if (!current) {
						if (Changed != null) {
							var e = new MutexChangedEventArgs(current);
							Changed.Invoke(this, e);
						}
					}
				}
				else {
					if (current) {
						if (Changed != null) {
							var e = new MutexChangedEventArgs(current);
							Changed.Invoke(this, e);
						}
					}
				}
			}
			finally {
				_isCheckingMutex = false;
			}
		}
	}
}
