/*
 * Parses switch-style arguments into a dictionary of lower-cased keys and string values; lookups
 * lower-case the queried name the same way.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace QuareVel.FileSystem
{
	public class CommandLineParser
	{

		public Dictionary<string, string> Arguments { get; private set; }

		public CommandLineParser() {
			Arguments = new Dictionary<string, string>();
		}

		public bool TryParse(string[] arguments) {
			Arguments = new Dictionary<string, string>();

			if (arguments == null || arguments.Length == 0) {
				return true;
			}

			// Splits on a leading - or --, a leading /, or an = or :, into at most three parts:
			// "--Port=COM3" gives "", "Port", "COM3", and "/path:C:\x" keeps "C:\x" whole because
			// of the limit.
			var splitter = new Regex(@"^-{1,2}|^/|=|:", RegexOptions.IgnoreCase | RegexOptions.Compiled);
			var remover = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
			string[] arg;

			foreach (string currentArgument in arguments) {
				if (currentArgument == null) {
					return false;
				}
				arg = splitter.Split(currentArgument, 3);

				// An argument without a switch prefix leaves a non-empty first part and fails the
				// whole parse, keeping the arguments stored so far.
				if (arg[0] != String.Empty || arg.Length < 2) {
					return false;
				}

				string key = arg[1].Trim().ToLower();

				if (arg.Length > 2) {
					string value = remover.Replace(arg[2], "$1").Trim();
					if (!String.IsNullOrEmpty(key)) {
						if (!Arguments.ContainsKey(key)) {
							Arguments.Add(key, value);
						}
						else {
							Arguments[key] = value;
						}
					}
				}
				else if ((!String.IsNullOrEmpty(key)) && (!Arguments.ContainsKey(key))) {
					// A bare switch such as "-v" becomes "true" but never overwrites an earlier
					// value, whereas a repeated switch with a value replaces the old one.
					Arguments.Add(key, "true");
				}
			}
			return true;
		}

		public bool TryGet(string argument, out string value) {
			value = null;
			if (!String.IsNullOrEmpty(argument)) {
				string key = argument.ToLower();
				if (Arguments.ContainsKey(key)) {
					value = Arguments[key];
					return true;
				}
			}
			return false;
		}

		public bool IsAvailable(string argument) {
			if (!String.IsNullOrEmpty(argument)) {
				string key = argument.ToLower();
				if (Arguments.ContainsKey(key)) {
					return true;
				}
			}
			return false;
		}
	}
}
