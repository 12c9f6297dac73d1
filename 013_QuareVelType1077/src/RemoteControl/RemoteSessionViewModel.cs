/*
 * Backs a remote-session view: connecting starts a Node.js server from a configured directory and
 * publishes the page URI, and disconnecting kills that process and clears the URI. Whether each
 * command is available depends only on RemoteSystemUri: connect needs it empty, while disconnect
 * and print need it set. URI changes are raised through PropertyChanged so a bound view sees them.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Input;
using QuareVel.Annotations;
using QuareVel.Logging;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using QuareVel.Tap;
using QuareVel.UserInterface;

namespace QuareVel.Type1077.RemoteControl
{
    public class RemoteSessionViewModel : INotifyPropertyChanged
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private readonly IDialogService _dialogService;
        private readonly IPrintService _printService;

        private ICommand _connectRemoteSystemCommand;
        private ICommand _disconnectRemoteSystemCommand;
        private ICommand _printRemotePageCommand;

        private string _remoteSystemUri;
        /// <summary>
        /// Always holds a Process object; DisconnectFromRemoteSystem replaces it after each session
        /// so the next connect starts from new StartInfo.
        /// </summary>
        private Process _remoteServer;

        public string RemoteSystemUri
        {
            get { return _remoteSystemUri; }
            private set
            {
                // Setting the same value again raises no PropertyChanged.
                if (value == _remoteSystemUri)
                    return;

                _remoteSystemUri = value;
                OnPropertyChanged ("RemoteSystemUri");
            }
        }

        /// <summary>
        /// Created on first access and reused after that; the same pattern applies to the other two
        /// commands.
        /// </summary>
        public ICommand ConnectToRemoteSystemCommand
        {
            get
            {
                return _connectRemoteSystemCommand ??
                       (_connectRemoteSystemCommand = new RelayCommand(ConnectToRemoteSystem, IsConnectToRemoteSystemAvailable));
            }
        }

        public ICommand DisconnectFromRemoteSystemCommand
        {
            get
            {
                return _disconnectRemoteSystemCommand ??
                       (_disconnectRemoteSystemCommand = new RelayCommand(DisconnectFromRemoteSystem,
                           IsDisconnectFromRemoteSystemAvailable));
            }
        }

        public ICommand PrintRemotePageCommand
        {
            get
            {
                return _printRemotePageCommand ??
                       (_printRemotePageCommand = new RelayCommand(PrintRemotePage, IsRemotePageAvailable));
            }
        }

        public RemoteSessionViewModel (IDialogService dialogService, IPrintService printService)
        {
            // Requires:
            {
                if (dialogService == null) throw new ArgumentNullException ("dialogService");
                if (printService == null) throw new ArgumentNullException ("printService");
            }

            _dialogService = dialogService;
            _printService = printService;

            _remoteServer = new Process();
        }

        private bool IsConnectToRemoteSystemAvailable (object obj)
        {
            return string.IsNullOrEmpty (RemoteSystemUri);
        }

        /// <summary>
        /// The published URI falls back to "about:blank", which is not empty, so even a failed
        /// connect disables connect and enables disconnect.
        /// </summary>
        private void ConnectToRemoteSystem (object obj)
        {
            var remoteSystemUriValue = new Uri ("about:blank").ToString();
            try
            {
                var remoteServerPath = ConfigurationManager.AppSettings ["RemoteServerPath"];
                // The setting is joined to "node.exe" without a separator, so it must end with
                // one; for example "tools\" checks "tools\node.exe".
                if (!string.IsNullOrEmpty (remoteServerPath) && File.Exists (remoteServerPath + "node.exe"))
                {
                    _remoteServer.StartInfo.WorkingDirectory = remoteServerPath;
                    _remoteServer.StartInfo.FileName = "node.exe";
                    _remoteServer.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // Resolved relative to the working directory set above.
                    _remoteServer.StartInfo.Arguments = @"server\server_new.js";
                    _remoteServer.Start();

                    var remoteSystemUriPageParams = string.Empty;

                    var currentUserCulture = SystemConfigurationManager.Instance.CurrentUserLanguage;
                    if (currentUserCulture != null)
                    {
                        // For example, a user culture of de-DE gives "/index.html?de-DE".
                        remoteSystemUriPageParams = string.Format ("/index.html?{0}",
                            currentUserCulture.IetfLanguageTag);
                    }

                    var remoteSessionHost = ConfigurationManager.AppSettings ["RemoteSessionHost"];
                    if (!string.IsNullOrEmpty (remoteSessionHost))
                    {
                        // Without a RemoteSessionHost setting, the server is still started but the
                        // URI stays "about:blank".
                        remoteSystemUriValue = string.Format ("{0}{1}", remoteSessionHost, remoteSystemUriPageParams);
                    }
                }
                else
                {
                    remoteSystemUriValue = "about:blank";
                }
            }
            catch (ConfigurationErrorsException)
            {
            }
            // Assigned after the try, so a swallowed configuration error still leaves
            // "about:blank" as the URI.
            RemoteSystemUri = remoteSystemUriValue;
        }

        private bool IsDisconnectFromRemoteSystemAvailable (object obj)
        {
            return !string.IsNullOrEmpty (RemoteSystemUri);
        }

        private void DisconnectFromRemoteSystem (object obj)
        {
            // The URI is cleared and the server process, if one was started, is stopped and
            // replaced by a fresh Process object for the next connect.
            try
            {
                // HasExited throws InvalidOperationException when this Process was never started,
                // and Kill can throw Win32Exception; both are ignored so that the reset below
                // always runs.
                if (!_remoteServer.HasExited)
                    _remoteServer.Kill();
            }
            catch (InvalidOperationException)
            {
            }
            catch (Win32Exception)
            {
            }
            _remoteServer.Dispose();
            _remoteServer = new Process();
            RemoteSystemUri = null;
        }

        /// <summary>
        /// Reads the field directly; it holds the same value as RemoteSystemUri.
        /// </summary>
        private bool IsRemotePageAvailable (object obj)
        {
            return !string.IsNullOrEmpty (_remoteSystemUri);
        }

        /// <summary>
        /// Only a Bitmap argument sets print parameters, a dictionary holding one default
        /// PrintParameter; any other argument, including null, shows the information message.
        /// </summary>
        private void PrintRemotePage (object obj)
        {
            var bitmap = obj as Bitmap;
            if (bitmap != null)
            {
                // Construct the print job configuration and send it to print service.
                var parameters = new PrintParameterDictionary();
                parameters.Add (new PrintParameter());

                _printService.PrintParameters = parameters;
            }
            else
            {
                // Print feature is not available
                if (_dialogService != null)
                {
                    _dialogService.ShowMessage ("No remote session to print available.",
                        AppResources.Common_WindowTitle_Attention, DialogButton.Ok, DialogImage.Information);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged (string propertyName)
        {
            // Copied to a local first, so a handler removed by another thread between the check
            // and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler.Invoke (this, new PropertyChangedEventArgs (propertyName));
        }
    }
}
