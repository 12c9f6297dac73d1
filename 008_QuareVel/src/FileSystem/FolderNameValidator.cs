#region Using directives

using System.ComponentModel;
using System.Linq;
using QuareVel.UserInterface.Fields;

#endregion

namespace QuareVel.FileSystem
{
	/// <summary>
	/// Accepts the name of a folder: an absolute path ("C:\Data", "\\server\share\data" or
	/// "/data") whose parts hold no character that a file name can't hold. An empty name passes;
	/// whether a name is needed at all is the mandatory check's job.
	/// </summary>
	public class FolderNameValidator : ICustomValidator {
		#region Fields

		/// <summary>
		/// The characters that no folder name holds.
		/// </summary>
		private static readonly char[] InvalidNameCharacters = "<>:\"|?*".Concat(Enumerable.Range(0, 32).Select(i => (char)i)).ToArray();

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the message shown when a name is refused.
		/// </summary>
		[Localizable(true)]
		public string ErrorText { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Checks the folder name.
		/// </summary>
		/// <param name="value">The name (a string; anything else is refused).</param>
		/// <returns><c>true</c> if it is a valid folder name or empty.</returns>
		public bool Validate(object value) {
			if (value == null) {
				return true;
			}

			var folderName = value as string;
			if (folderName == null) {
				return false;
			}

			if (folderName.Trim().Length == 0) {
				return true;
			}

			// The root: a drive ("C:\"), a share ("\\server") or the root of this machine ("/").
			string rest;
			if (folderName.Length >= 3 && char.IsLetter(folderName[0]) && folderName[1] == ':' && (folderName[2] == '\\' || folderName[2] == '/')) {
				rest = folderName.Substring(3);
			}
			else if (folderName.StartsWith(@"\\", System.StringComparison.Ordinal)) {
				rest = folderName.Substring(2);
			}
			else if (folderName.StartsWith("/", System.StringComparison.Ordinal)) {
				rest = folderName.Substring(1);
			}
			else {
				return false;
			}

			// Every part is a folder name: none of <>:"|?* or control characters, no trailing blank or dot.
			return rest.Split('\\', '/').All(part => part.Length == 0 || (part.IndexOfAny(InvalidNameCharacters) < 0 && !part.EndsWith(" ", System.StringComparison.Ordinal) && !part.EndsWith(".", System.StringComparison.Ordinal)))
				&& !rest.Contains(@"\\") && !rest.Contains("//");
		}

		#endregion
	}
}
