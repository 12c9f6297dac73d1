/*
 * File system helper for file existence checks, copy and delete, folder checks and creation, name
 * validation, invalid character replacement and date-based file names.
 */
using System;

namespace QuareVel.FileSystem.Contracts.Services
{
    public interface IProvideFileSystemHelper
    {
        bool DoesFileExist(string fileName);

        void CopyFile(string fileName, string destinationFolder);

        /// <summary>
        /// throwExceptionIfFileDoesNotExist defaults to true.
        /// </summary>
        void DeleteFile(string fileName, bool throwExceptionIfFileDoesNotExist = true);

        bool IsFullFilenameValid(string fileName);

        bool IsFilenameOnlyValid(string fileName);

        string GetDateFileName(DateTime dateTime);

        string ReplaceInvalidChars(string fileName);

        bool DoesFolderExist(string folderName);

        void CreateFolder(string folderName);

        bool IsDirectoryNameValid(string directoryName);

        void CheckAndCreateFolder(string folderName);
    }
}
