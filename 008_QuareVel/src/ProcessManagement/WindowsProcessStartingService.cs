/*
 * Starts an executable from a folder after checking that the file exists, and reports whether the
 * start succeeded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using QuareVel.Logging;
using QuareVel.ProcessManagement.Contracts;

namespace QuareVel.ProcessManagement
{
	public class WindowsProcessStartingService : IProvideProcessStartingService
	{
		private static readonly ILogger Logger =
			LogFactory.Instance.Create(Log.Core);

		public bool StartProcess(string path, string executable, bool canRunOnlyOnce = false) {
			// Run-once compares running processes by bare name, so "tool.exe" matches any process
			// called "tool", and a match counts as success without starting another.
			if (canRunOnlyOnce && Process.GetProcessesByName(Path.GetFileNameWithoutExtension(executable)).Any()) {
				return true;
			}

			string completeFile = Path.Combine(path, executable);

			if (!File.Exists(completeFile)) {
				return false;
			}

			var process = new Process {
				StartInfo =
					{
						FileName = completeFile,
						UseShellExecute = false
					}
			};

			// Start failures of these two kinds are logged and turned into false; any other
			// exception propagates.
			try {
				process.Start();
			}
			catch (InvalidOperationException e) {
				Logger.Error(e, "Failure while starting {0}.", completeFile);
				return false;
			}
			catch (global::System.ComponentModel.Win32Exception e) {
				Logger.Error(e, "Failure while starting {0}.", completeFile);
				return false;
			}
			return true;
		}
	}
}
