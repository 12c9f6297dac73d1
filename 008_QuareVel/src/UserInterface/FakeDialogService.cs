/*
 * Answers every dialog request at once with a fixed result and shows no window, so code that asks
 * the user can run unattended.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.DataExchange;

namespace QuareVel.UserInterface
{
    /// <summary>
    /// FakeDialogService implements the <see cref="IDialogService"/> interface.
    /// </summary>
    public class FakeDialogService : IDialogService
    {
        public DialogResponse ShowException(string message, System.Exception exception, DialogImage image = DialogImage.Error)
        {
            // Reports OK whatever message, exception or image is passed.
            return DialogResponse.Ok;
        }

        public DialogResponse ShowMessage(string message, string windowTitle, DialogButton button, DialogImage image)
        {
            // Always answers Yes, so confirmation prompts behave as if the user accepted.
            return DialogResponse.Yes;
        }

        public string SelectFolderDialog(string caption, bool modal)
        {
            // Returns an empty path, as if no folder were chosen.
            return string.Empty;
        }

        public DialogResponse ShowFileSaveDialog(string caption, string filter, string fileName, out string selectedFileName, string initialDirectory = null, string defaultExtension = null, bool overwritePrompt = true, bool checkFileExists = false, bool checkPathExists = true, bool addExtension = true)
        {
            // Reports OK but gives an empty file name, so callers see success with no file chosen.
            selectedFileName = string.Empty;
            return DialogResponse.Ok;
        }

        /// <summary>
        /// The progress dialog methods do nothing, so any order of open, show and close calls is
        /// accepted.
        /// </summary>
        public void OpenProgressingDialog()
        {
        }

        public void ShowProgressingDialog(ProgressingEventArgs progressingEventArgs)
        {
        }

        public void CloseProgressingDialog()
        {

        }

        public void GetHelp(string helpContext)
        {
        }
    }
}
