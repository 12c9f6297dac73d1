/*
 * Reads string values from HKEY_LOCAL_MACHINE in a chosen registry view. The instance reader
 * supports only the LocalMachine hive and throws NotSupportedException for any other, and writing
 * always throws.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;
using QuareVel.Exception;
using QuareVel.Logging;
using QuareVel.RegistryManagement.Contracts;

namespace QuareVel.RegistryManagement
{
	public class RegistryHelper : IReadRegistryEntries
	{
		private static readonly ILogger Logger =
			LogFactory.Instance.Create(Log.Core);

		private readonly RegistryHive _registryHive;

		private readonly RegistryView _registryView;

		public RegistryHelper(RegistryHive registryHive,
			RegistryView registryView = RegistryView.Default) {
			_registryHive = registryHive;
			_registryView = registryView;
		}

		public string GetHKeyLocalMachineStringValue(string path, string key, string defaultValue) {
			string value = defaultValue;
			if (_registryHive == RegistryHive.LocalMachine) {
				string read = GetLocalMachineRegistryKeyValue(path, key, _registryView);
				// Only a null read falls back to defaultValue; the static reader returns empty
				// text for an empty path or key, a missing subkey or a failed read, so those cases
				// yield "" rather than the default.
				if (read != null) {
					value = read;
				}
			}
			else {
				throw ExceptionFactory.Instance.CreateException<NotSupportedException>();
			}
			return value;
		}

		public void SetStringRegistryValue(string key, string stringValue) {
			throw ExceptionFactory.Instance.CreateException<NotSupportedException>();
		}

		[Localizable(false)]
		public static string GetLocalMachineRegistryKeyValue(string path, string key,
			RegistryView registryView = RegistryView.Default) {
			if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(key)) {
				return string.Empty;
			}

			RegistryKey localMachineBaseKey = null;
			RegistryKey baseKey = null;

			try {
				localMachineBaseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
				if (localMachineBaseKey != null) {
					baseKey = localMachineBaseKey.OpenSubKey(path);
					if (baseKey != null) {
						// A missing value or a binary value yields null, a multi-string array such
						// as {"a","b"} becomes "a\r\n\tb", and any other kind uses its ToString.
						object value = baseKey.GetValue(key);
						string result = null;
						if (value != null) {
							RegistryValueKind kind = baseKey.GetValueKind(key);
							switch (kind) {
								case RegistryValueKind.Binary:
									break;
								case RegistryValueKind.MultiString:
									result = string.Join("\r\n\t", (string[]) value);
									break;
								default:
									result = value.ToString();
									break;
							}
						}
						return result;
					}
				}
			}
			catch (System.Exception ex) {
				Logger.Error(ex, "Failure while access registry path {0} to query key {1} in LocalMachine",
					path, key);
			}
			finally {
				// Both keys are closed on every path, including the return from inside the try.
				if (baseKey != null) {
					baseKey.Close();
				}
				if (localMachineBaseKey != null) {
					localMachineBaseKey.Close();
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Creates a helper bound to LocalMachine, the only hive GetHKeyLocalMachineStringValue
		/// accepts.
		/// </summary>
		public static RegistryHelper CreateMiraHKeyLocalMachineRegistryHelper(
			RegistryView registryView = RegistryView.Default) {
			return new RegistryHelper(RegistryHive.LocalMachine, registryView);
		}
	}
}
