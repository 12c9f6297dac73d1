/*
 * Exposes the static FileSystemHelper routines through IProvideFileSystemHelper by passing each
 * call straight through. It adds two routines of its own that work with the stricter set of
 * characters barred from a bare file name: one checks a name and one replaces those characters.
 */
using System;
using System.Diagnostics.Contracts;
using System.IO;
using QuareVel.FileSystem.Contracts.Services;

namespace QuareVel.FileSystem
{
	public class FileSystemHelperService : IProvideFileSystemHelper
	{
		public bool DoesFileExist(string fileName) {
			return FileSystemHelper.DoesFileExist(fileName);
		}

		public void CopyFile(string fileName, string destinationFolder) {
			FileSystemHelper.CopyFile(fileName, destinationFolder);
		}

		public void DeleteFile(string fileName, bool throwExceptionIfFileDoesNotExist = true) {
			FileSystemHelper.DeleteFile(fileName, throwExceptionIfFileDoesNotExist);
		}

		public bool IsFullFilenameValid(string fileName) {
			return FileSystemHelper.IsFullFilenameValid(fileName);
		}

		/// <summary>
		/// Uses the invalid file-name characters, which include path separators, so "a.txt" passes
		/// while "dir/a.txt", accepted by IsFullFilenameValid, fails; whitespace-only names fail
		/// too.
		/// </summary>
		public bool IsFilenameOnlyValid(string fileName) {
			Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(fileName));

			if (string.IsNullOrWhiteSpace(fileName)) {
				return false;
			}

			var invalidChars = Path.GetInvalidFileNameChars();

			int pos = fileName.IndexOfAny(invalidChars);
			if (pos >= 0) {
				return false;
			}

			return true;
		}

		public string GetDateFileName(DateTime dateTime) {
			return FileSystemHelper.GetDateFileName(dateTime);
		}

		public string ReplaceInvalidChars(string fileName) {
			string retVal = fileName;
			foreach (var invalidChar in Path.GetInvalidFileNameChars()) {
				retVal = retVal.Replace(invalidChar, '@');
			}
			return retVal;
		}

		public bool DoesFolderExist(string folderName) {
			return FileSystemHelper.DoesFolderExist(folderName);
		}

		public void CreateFolder(string folderName) {
			FileSystemHelper.CreateFolder(folderName);
		}

		public bool IsDirectoryNameValid(string directoryName) {
			return FileSystemHelper.IsDirectoryNameValid(directoryName);
		}

		public void CheckAndCreateFolder(string folderName) {
			FileSystemHelper.CheckAndCreateFolder(folderName);
		}
	}
}
