using System;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using QuareVel.Properties;
using QuareVel.Exception;

namespace QuareVel.FileSystem
{
	public static class FileSystemHelper
	{
		/// <summary>
		/// Checks if a file exists to avoid ambigous results. Be careful as it still requires that you have rights to query the
		/// filesystem.
		/// </summary>
		/// <param name="fileName">path to a folder or file to query if it exists</param>
		/// <returns>true if we can determine that it exists</returns>
		public static bool DoesFileExist(this string fileName) {
			bool exists = false;

			if (string.IsNullOrEmpty(fileName)) {
				return false;
			}

			try {
				// Demanding all access turns a denied path into false instead of an exception.
				// Malformed paths throw here and also end as false in the outer catch.
				var permission = new FileIOPermission(FileIOPermissionAccess.AllAccess, fileName);
				try {
					permission.Demand();
				}
				catch (SecurityException) {
					// can't access
					return false;
				}
				if (File.Exists(fileName)) {
					// demand succeed: it's a legal file
					return true;
				}
				// Directories count too, so a folder path gives true.
				if (Directory.Exists(fileName)) {
					// it's a legal directory
					return true;
				}
			}
			catch (System.Exception) {
				// return false because it definitely wasn't a legal file
				return false;
			}

			return exists;
		}

		public static bool DoesFolderExist(this string folderName) {
			bool exists = false;

			if (string.IsNullOrEmpty(folderName)) {
				return false;
			}

			try {
				var permission = new FileIOPermission(FileIOPermissionAccess.AllAccess, folderName);

				try {
					permission.Demand();
				}
				catch (SecurityException) {
					// can't access
					return false;
				}
				// Unlike DoesFileExist, a file at this path gives false.
				if (Directory.Exists(folderName)) {
					// demand succeed: it's a legal directory
					return true;
				}
			}
			catch (System.Exception) {
				// return false because it definitely wasn't a legal folder
				return false;
			}

			return exists;
		}

		public static void CreateFolder(string folderName) {
			if (string.IsNullOrEmpty(folderName) || DoesFolderExist(folderName)) {
				return;
			}

			// CreateDirectory also creates any missing parent folders.
			Directory.CreateDirectory(folderName);
		}

		public static void CopyFile(string fileName, string destinationFolder) {
			Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(destinationFolder));

			if (String.IsNullOrEmpty(fileName)) {
				return;
			}

			if (!DoesFileExist(fileName)) {
				throw ExceptionFactory.Instance.CreateException<FileNotFoundException>(string.Format(Resources.FileSystemHelper_FileMissing, fileName));
			}

			// The copy keeps the source file name. File.Copy without overwrite throws if that name
			// already exists in the destination.
			string destFile = Path.Combine(destinationFolder, new FileInfo(fileName).Name);
			File.Copy(fileName, destFile);
		}

		public static void DeleteFile(string fileName, bool throwExceptionIfFileDoesNotExist = true) {
			if (string.IsNullOrEmpty(fileName)) {
				return;
			}

			if (DoesFileExist(fileName)) {
				File.Delete(fileName);
			}
			else {
				if (throwExceptionIfFileDoesNotExist) {
					throw ExceptionFactory.Instance.CreateException<FileNotFoundException>(string.Format(Resources.FileSystemHelper_FileMissing, fileName));
				}
			}
		}

		[Pure]
		public static bool IsDirectoryNameValid(string directoryName) {
			if (string.IsNullOrEmpty(directoryName)) {
				return false;
			}
			// Only invalid path characters are checked, so characters such as '*' or '?' still
			// pass.
			if (directoryName.IndexOfAny(Path.GetInvalidPathChars()) >= 0) {
				return false;
			}
			return true;
		}

		public static bool IsFullFilenameValid(string fileName) {
			// Whitespace-only names are rejected here, while IsDirectoryNameValid accepts them.
			if (string.IsNullOrWhiteSpace(fileName)) {
				return false;
			}

			var invalidChars = Path.GetInvalidPathChars();

			int pos = fileName.IndexOfAny(invalidChars);
			if (pos >= 0) {
				return false;
			}
			return true;
		}

		/// <summary> 
		/// Generates a file name from a <see cref="System.DateTime" /> value.
		/// </summary>
		/// <param name="dateTime"><see cref="System.DateTime" /> value to convert to filename.</param>
		/// <returns>file name representing given <see cref="System.DateTime" />.</returns>
		public static string GetDateFileName(DateTime dateTime) {
			Contract.Requires<ArgumentNullException>(dateTime != null);
			// Zero-padded as 8 digits, dash, 6 digits, dash, 3 millisecond digits, so the names
			// sort in time order as text. Two calls in the same millisecond give the same name.
			return string.Format("{0:yyyy}{0:MM}{0:dd}-{0:HH}{0:mm}{0:ss}-{0:fff}", dateTime);
		}

		public static void CheckAndCreateFolder(string folderName) {
			Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(folderName));
			if (!DoesFolderExist(folderName)) {
				CreateFolder(folderName);
			}
		}
	}
}
