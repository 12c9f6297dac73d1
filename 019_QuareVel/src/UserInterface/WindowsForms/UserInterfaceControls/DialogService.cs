#region Using directives

using System;
using System.Windows.Forms;
using QuareVel.DataExchange;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls
{
    /// <summary>
    /// The dialogs of the program: messages, errors, folder and file choosers, the progress of
    /// long operations and the help, owned by the main window.
    /// </summary>
    public class DialogService : IDialogService
    {
        #region Fields

        /// <summary>
        /// The progress window, while open.
        /// </summary>
        private ProgressDialog progressDialog;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the window that owns the dialogs.
        /// </summary>
        protected virtual IWin32Window Owner
        {
            get { return UserInterfaceManager.Instance.DialogOwner; }
        }

        #endregion

        #region Messages

        /// <summary>
        /// Shows a message with the message of an exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception, or <c>null</c>.</param>
        /// <param name="image">The icon.</param>
        /// <returns>The answer (OK).</returns>
        public DialogResponse ShowException(string message, System.Exception exception, DialogImage image = DialogImage.Error)
        {
            var text = exception == null ? message : string.Format("{0}{1}{1}{2}", message, Environment.NewLine, exception.Message);
            return this.ShowMessage(text, Application.ProductName, DialogButton.Ok, image);
        }

        /// <summary>
        /// Shows a message and waits for the answer.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="windowTitle">The title.</param>
        /// <param name="button">The buttons offered.</param>
        /// <param name="image">The icon.</param>
        /// <returns>The answer.</returns>
        public DialogResponse ShowMessage(string message, string windowTitle, DialogButton button = DialogButton.Ok, DialogImage image = DialogImage.Information)
        {
            var result = MessageBox.Show(this.Owner, message ?? string.Empty, string.IsNullOrEmpty(windowTitle) ? Application.ProductName : windowTitle, ToButtons(button), ToIcon(image));
            switch (result)
            {
                case DialogResult.OK:
                    return DialogResponse.Ok;
                case DialogResult.Yes:
                    return DialogResponse.Yes;
                case DialogResult.No:
                    return DialogResponse.No;
                case DialogResult.Retry:
                    return DialogResponse.Retry;
                case DialogResult.Ignore:
                    return DialogResponse.Ignore;
                case DialogResult.Cancel:
                case DialogResult.Abort:
                    return DialogResponse.Cancel;
                default:
                    return DialogResponse.None;
            }
        }

        #endregion

        #region Choosers

        /// <summary>
        /// Lets the user choose a folder.
        /// </summary>
        /// <param name="caption">The description shown.</param>
        /// <param name="modal">Whether the dialog is owned by the main window.</param>
        /// <returns>The folder, or an empty string when none was chosen.</returns>
        public string SelectFolderDialog(string caption, bool modal)
        {
            using (var dialog = new FolderBrowserDialog { Description = caption, ShowNewFolderButton = true })
            {
                var result = modal ? dialog.ShowDialog(this.Owner) : dialog.ShowDialog();
                return result == DialogResult.OK ? dialog.SelectedPath : string.Empty;
            }
        }

        /// <summary>
        /// Lets the user choose the file to save to.
        /// </summary>
        /// <param name="caption">The title.</param>
        /// <param name="filter">The file types offered ("Excel|*.xlsx").</param>
        /// <param name="fileName">The name proposed.</param>
        /// <param name="selectedFileName">The file chosen (empty when cancelled).</param>
        /// <param name="initialDirectory">The folder opened first.</param>
        /// <param name="defaultExtension">The extension added to a name without one.</param>
        /// <param name="overwritePrompt">Whether overwriting a file is asked for.</param>
        /// <param name="checkFileExists">Whether the file must exist.</param>
        /// <param name="checkPathExists">Whether the folder must exist.</param>
        /// <param name="addExtension">Whether the extension is added.</param>
        /// <returns>OK when a file was chosen, else Cancel.</returns>
        public DialogResponse ShowFileSaveDialog(string caption, string filter, string fileName, out string selectedFileName, string initialDirectory = null, string defaultExtension = null, bool overwritePrompt = true, bool checkFileExists = false, bool checkPathExists = true, bool addExtension = true)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Title = caption;
                dialog.Filter = filter;
                dialog.FileName = fileName;
                dialog.InitialDirectory = initialDirectory;
                dialog.DefaultExt = defaultExtension;
                dialog.OverwritePrompt = overwritePrompt;
                dialog.CheckFileExists = checkFileExists;
                dialog.CheckPathExists = checkPathExists;
                dialog.AddExtension = addExtension;
                if (dialog.ShowDialog(this.Owner) == DialogResult.OK)
                {
                    selectedFileName = dialog.FileName;
                    return DialogResponse.Ok;
                }
            }

            selectedFileName = string.Empty;
            return DialogResponse.Cancel;
        }

        #endregion

        #region Progress

        /// <summary>
        /// Opens the progress window.
        /// </summary>
        public void OpenProgressingDialog()
        {
            this.CloseProgressingDialog();
            this.progressDialog = new ProgressDialog();
            this.progressDialog.Show(this.Owner);
        }

        /// <summary>
        /// Shows a report of progress (opening the window if needed); when the user asked to cancel,
        /// the report is marked cancelled.
        /// </summary>
        /// <param name="progressingEventArgs">The progress.</param>
        public void ShowProgressingDialog(ProgressingEventArgs progressingEventArgs)
        {
            if (progressingEventArgs == null)
            {
                return;
            }

            if (this.progressDialog == null || this.progressDialog.IsDisposed)
            {
                this.OpenProgressingDialog();
            }

            var dialog = this.progressDialog;
            dialog.InvokeIfRequired(() => dialog.ShowProgress(progressingEventArgs));
            if (dialog.CancelRequested)
            {
                progressingEventArgs.Cancel = true;
            }
        }

        /// <summary>
        /// Closes the progress window.
        /// </summary>
        public void CloseProgressingDialog()
        {
            var dialog = this.progressDialog;
            this.progressDialog = null;
            if (dialog != null && !dialog.IsDisposed)
            {
                dialog.InvokeIfRequired(dialog.Close);
            }
        }

        #endregion

        #region Help

        /// <summary>
        /// Opens the help.
        /// </summary>
        /// <param name="helpContext">The topic.</param>
        public void GetHelp(string helpContext)
        {
            UserInterfaceManager.Instance.ShowHelp(helpContext);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The message box buttons of <paramref name="button"/>.
        /// </summary>
        private static MessageBoxButtons ToButtons(DialogButton button)
        {
            switch (button)
            {
                case DialogButton.OkCancel:
                    return MessageBoxButtons.OKCancel;
                case DialogButton.YesNo:
                    return MessageBoxButtons.YesNo;
                case DialogButton.YesNoCancel:
                    return MessageBoxButtons.YesNoCancel;
                case DialogButton.RetryAbortCancel:
                    return MessageBoxButtons.AbortRetryIgnore;
                case DialogButton.RetryCancel:
                    return MessageBoxButtons.RetryCancel;
                default:
                    return MessageBoxButtons.OK;
            }
        }

        /// <summary>
        /// The message box icon of <paramref name="image"/>.
        /// </summary>
        private static MessageBoxIcon ToIcon(DialogImage image)
        {
            switch (image)
            {
                case DialogImage.Asterisk:
                    return MessageBoxIcon.Asterisk;
                case DialogImage.Error:
                    return MessageBoxIcon.Error;
                case DialogImage.Exclamation:
                    return MessageBoxIcon.Exclamation;
                case DialogImage.Hand:
                    return MessageBoxIcon.Hand;
                case DialogImage.Information:
                    return MessageBoxIcon.Information;
                case DialogImage.Question:
                    return MessageBoxIcon.Question;
                case DialogImage.Stop:
                    return MessageBoxIcon.Stop;
                case DialogImage.Warning:
                    return MessageBoxIcon.Warning;
                default:
                    return MessageBoxIcon.None;
            }
        }

        #endregion
    }
}
