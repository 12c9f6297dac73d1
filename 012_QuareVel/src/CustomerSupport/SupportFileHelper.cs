using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading;

using QuareVel.Logging;
using QuareVel.Events;
using QuareVel.SystemConfiguration;
using Ionic.Zip;

//********************************************************************************
namespace QuareVel.CustomerSupport
{
	/// <summary>
	/// Class SupportFileHelper.
	/// </summary>
	public static class SupportFileHelper
	{
		private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

		/// <summary>
		/// Attaches the BLOB.
		/// </summary>
		/// <param name="supportFile">The support file.</param>
		/// <param name="name">The name.</param>
		/// <param name="blob">The BLOB.</param>
		public static void AttachBlob(SupportFile supportFile,
			string name,
			byte[] blob)
		{
			// The first blob attached under a name wins; later blobs with the same name are
			// dropped silently.
			if(supportFile.Blobs.ContainsKey(name))
				return;

			supportFile.Blobs.Add(name, blob);
		}
		
		/// <summary>
		/// Attaches the text data.
		/// </summary>
		/// <param name="supportFile">The support file.</param>
		/// <param name="text">The text.</param>
		public static void AttachTextData(SupportFile supportFile,
			string text)
		{
			// Null, empty or whitespace-only text is ignored, so it never becomes an entry in the
			// zip.
			if (string.IsNullOrWhiteSpace(text))
				return;

			supportFile.TextData.Add(text);
		}

		/// <summary>
		/// Attaches the event log.
		/// </summary>
		/// <param name="supportFile">The support file.</param>
		/// <param name="eventLog">The event log.</param>
		public static void AttachEventLog(SupportFile supportFile,
			EventLog eventLog)
		{
			// Null is not filtered here; each event log is dumped in Pack in the order attached.
			supportFile.EventLogs.Add(eventLog);
		}

		//********************************************************************************
		/// <summary>
		/// Packs the in file.
		/// </summary>
		/// <param name="supportFile">The support file.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="password">The password.</param>
		/// <param name="useEncryption">Encrpytion should be used</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>System.String.</returns>
		public static string Pack(SupportFile supportFile,
			string fileName,
			string password,
			bool useEncryption,
			CancellationToken cancellationToken)
		{
			// A null support file produces no zip and an empty string instead of a path.
			if (supportFile == null) return string.Empty;

			try
			{
				if (string.IsNullOrWhiteSpace(fileName))
				{
					var directory = SystemConfigurationManager.Instance.TemporaryInstrumentDataDirectory;
					if (!Directory.Exists(directory))
						Directory.CreateDirectory(directory);
					// Timestamped to the millisecond, e.g. SupportFile-20240102-030405-678.dump,
					// so repeated packs rarely collide.
					fileName = Path.Combine(directory, string.Format("SupportFile-{0:yyyy}{0:MM}{0:dd}-{0:HH}{0:mm}{0:ss}-{0:fff}.{1}", DateTime.Now, "dump"));
				}

				using (var zipFile = new ZipFile())
				{
					// The password is set only when non-blank; AES-256 is used only when
					// useEncryption is also true, otherwise DotNetZip's default encryption applies
					// with the password.
					if (!string.IsNullOrWhiteSpace(password))
					{
						zipFile.Password = password;
						if (useEncryption)
							zipFile.Encryption = EncryptionAlgorithm.WinZipAes256;
					}

					if (supportFile.Blobs != null && supportFile.Blobs.Any())
						foreach (var blob in supportFile.Blobs)
						{
							// Null or empty blobs are skipped, so the zip holds no empty entries
							// from them.
							if (blob.Value == null || !blob.Value.Any())
								continue;

							zipFile.AddEntry(blob.Key, blob.Value);
						}

					if (supportFile.TextData != null && supportFile.TextData.Any())
						for (var index = 0; index < supportFile.TextData.Count; index++)
						{
							// Entries are named by index, e.g. TextFile_0, TextFile_1, in the
							// order they were attached.
							zipFile.AddEntry(string.Format("TextFile_{0}", index), supportFile.TextData[index]);
						}


					if (supportFile.EventLogs != null && supportFile.EventLogs.Any())
						for (var index = 0; index < supportFile.EventLogs.Count; index++)
						{
							var eventLogDump = EventLogHelper.Dump(supportFile.EventLogs[index]);
							zipFile.AddEntry(string.Format("EventLog_{0}", index), eventLogDump);
						}

					// Save writes the whole archive at the end; the cancellation token is never
					// consulted during packing.
					zipFile.Save(fileName);
				}
			}
			catch (System.Exception ex)
			{
				Logger.Error(ex, "The dump for instrument data can't be created.");
				var stringBuilder = new StringBuilder();
				stringBuilder.Append("Can't save instrument raw data to support file.");
				stringBuilder.Append(" ");
				stringBuilder.AppendFormat("{0}", ex.Message);
				// The original exception is rethrown after logging, so callers must handle
				// failures themselves.
				throw;
			}
			return fileName;
		}
	}
}
