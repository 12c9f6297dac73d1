/*
 * Dialog contract for messages, exceptions, folder and file-save pickers, a progress dialog and
 * help lookup. The message, exception and file-save methods return a DialogResponse.
 */
using QuareVel.DataExchange;
using System;

namespace QuareVel.UserInterface
{
    public interface IDialogService
    {
        DialogResponse ShowException(string message, System.Exception exception, DialogImage image = DialogImage.Error);
        
        DialogResponse ShowMessage(string message, string windowTitle, DialogButton button = DialogButton.Ok, DialogImage image = DialogImage.Information);
        
        string SelectFolderDialog(string caption, bool modal);

        /// <summary>
        /// The chosen path comes back through selectedFileName. By default the optional flags
        /// prompt before overwriting, require the path to exist and add an extension, but do not
        /// require the file itself to exist.
        /// </summary>
        DialogResponse ShowFileSaveDialog(
            string caption,
            string filter,
            string fileName,
            out string selectedFileName,
            string initialDirectory = null,
            string defaultExtension = null,
            bool overwritePrompt = true,
            bool checkFileExists = false,
            bool checkPathExists = true,
            bool addExtension = true);

        /// <summary>
        /// The progress dialog is handled by three calls: open it, show it with
        /// ProgressingEventArgs, then close it.
        /// </summary>
        void OpenProgressingDialog();

        void ShowProgressingDialog(ProgressingEventArgs progressingEventArgs);

        void CloseProgressingDialog();

        void GetHelp(string helpContext);
    }
}
