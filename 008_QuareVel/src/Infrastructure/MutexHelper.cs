/*
 * Handles named mutexes, named by default after the entry assembly's full name. CreateMutex claims
 * a name, DoesMutexExist probes a name and DestroyMutex releases and disposes a mutex.
 */
using System;
using System.Reflection;
using System.Security.AccessControl;
using System.Threading;
using QuareVel.Logging;

namespace QuareVel.Infrastructure
{
	public static class MutexHelper
	{
		private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

		public static bool CreateMutex(out Mutex mutex,
			string applicationName = null //application name is default entry assembly full name
			) {
			mutex = null;
			bool mutexCreated = false;
			string mutexName = null;
			try {
				mutexName = String.IsNullOrEmpty(applicationName) ? Assembly.GetEntryAssembly().FullName : applicationName;
				bool isNew;
				// Created without initial ownership; only the call that creates the name hands the
				// mutex out and returns true, so a second caller with the same name gets null and
				// false.
				var localMutex = new Mutex(false, mutexName, out isNew);
				if (isNew) {
					mutex = localMutex;
					mutexCreated = true;
				}
			}
			catch (System.Exception e) {
				Logger.Error(e, "Failure while creating mutex for {0}.", mutexName);
				throw;
			}
			return mutexCreated;
		}

		public static bool DoesMutexExist(string mutexName) {
			bool doesMutexExist = false;

			if (string.IsNullOrEmpty(mutexName)) {
				return false;
			}

			try {
				Mutex localMutex;
				// The handle opened for the probe is closed at once; an
				// UnauthorizedAccessException means the name is present but not openable with
				// these rights, and an IOException is also counted as existing.
				if (Mutex.TryOpenExisting(mutexName, MutexRights.Synchronize, out localMutex)) {
					doesMutexExist = true;
					try {
						localMutex.Close();
					}
					catch (System.Exception e) {
						Logger.Error(e, "Can't destroy mutext.");
					}
				}
			}
			catch (System.IO.IOException) {
				doesMutexExist = true;
			}
			catch (UnauthorizedAccessException) {
				doesMutexExist = true;
			}
			// Mono shows no named mutex of another process: a program running there is seen by
			// the lock file that ApplicationHelper takes with the mutex.
			return doesMutexExist || SystemConfiguration.ApplicationHelper.IsActiveInAnotherProcess(mutexName);
		}

		public static void DestroyMutex(Mutex mutex) {
			if (mutex == null) {
				return;
			}

			try {
				// ReleaseMutex throws ApplicationException on a thread that doesn't own the mutex,
				// so WaitOne acquires it first, blocking while another holder keeps it; the four
				// listed failures are logged and rethrown.
				mutex.WaitOne();
				mutex.ReleaseMutex();
				mutex.Dispose();
			}
			catch (System.ObjectDisposedException e){
				Logger.Error(e, "Failure while destroying mutex {0}.", mutex.ToString());
				throw;
			}
			catch (System.Threading.AbandonedMutexException e) {
				Logger.Error(e, "Failure while destroying mutex {0}.", mutex.ToString());
				throw;
			}
			catch (System.InvalidOperationException e) {
				Logger.Error(e, "Failure while destroying mutex {0}.", mutex.ToString());
				throw;
			}
			catch (ApplicationException e) {
				Logger.Error(e, "Failure while destroying mutex {0}.", mutex.ToString());
				throw;
			}
		}
	}
}
