/*
 * Runs as a tray-only form that starts the view model's background daemons when it is built and
 * listens to the view model's PropertyChanged events. Depending on the property named, it pops up
 * a DevExpress alert, swaps the tray icon, or prints or previews a report through the shared
 * DocumentPrintManager. Closing the window only hides it unless a close menu handler first set the
 * force flag, and only then are the daemons stopped. Work triggered from the view model is moved
 * onto the form's thread with BeginInvoke whenever InvokeRequired is true.
 */
namespace QuareVel.Mira.View
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using DevExpress.XtraBars.Alerter;
    using QuareVel.Logging;
    using QuareVel.Mira.Properties;
    using QuareVel.Mira.ViewModel;
    using QuareVel.SystemConfiguration;
    using QuareVel.UserInterface;
    using QuareVel.UserInterface.WindowsForms;

    public class MiraPrintTray : Form
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// While false, OnApplicationClosing cancels every close request and just hides the form;
        /// only the close menu handlers set it to true.
        /// </summary>
        private bool _forceCloseApplication;

        private readonly ITrayViewModel _trayViewModel;

        private System.ComponentModel.IContainer components;

        private AlertControl printRequestInformationControl;

        private AlertControl instrumentConnectionInformationControl;

        private NotifyIcon printTrayNotification;

        private ContextMenuStrip trayContextMenu;

        private ToolStripMenuItem trayMenuItemClose;

        /// <summary>
        /// Builds a TrayViewModel over the shared PrintService instance.
        /// </summary>
        public MiraPrintTray()
            : this(new TrayViewModel(QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.PrintService.Instance))
        {
        }

        public MiraPrintTray(ITrayViewModel trayViewModel)
        {
            Contract.Requires<ArgumentNullException>(trayViewModel != null);

            // Runs before InitializeComponent, so any language it sets is already in effect when
            // ApplyResources loads the localized texts there.
            SystemConfigurationManager.Instance.SetLanguage(SystemConfigurationManager.Instance.BaseLanguage);
            InitializeComponent();

            printTrayNotification.Text = string.Format(Resources.DirectPrint_ApplicationTitle, Application.ProductName);
            _forceCloseApplication = false;

            // hook closing event of main form
            Closing += OnApplicationClosing;

            // Showing the icon and minimizing makes the tray icon the only visible part of the
            // application.
            if (printTrayNotification != null)
            {
                printTrayNotification.Visible = true;
                WindowState = FormWindowState.Minimized;
            }

            if (trayMenuItemClose != null)
            {
                trayMenuItemClose.Click += OnCloseTrayClick;
            }

            // setup TrayViewModel 
            _trayViewModel = trayViewModel;
            if (_trayViewModel != null)
            {
                _trayViewModel.PropertyChanged += OnTrayViewModelPropertyChanged;

                // The daemons start once, here; OnApplicationClosing stops them with
                // StopDaemonsCommand on a forced close.
                _trayViewModel.StartDaemonsCommand.Execute(null);
            }
        }

        private void OnTrayViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Property names are matched as string literals, so renaming a view model property
            // silently stops its handling here.
            if (e.PropertyName == "ReportInformation")
            {
                ShowPrintNotification(Resources.MiraDirectPrint_ReportRequest, _trayViewModel.ReportInformation);
                return;
            }

            if (e.PropertyName == "DaemonStateInformation")
            {
                ShowPrintNotification(string.Format(Resources.DirectPrint_ApplicationTitle, Application.ProductName), _trayViewModel.DaemonStateInformation);
                return;
            }

            if (e.PropertyName == "PrintJob")
            {
                PrintReport(_trayViewModel.PrintJob);
                return;
            }

            if (e.PropertyName == "DaemonStateImage")
            {
                // Only Icon instances are applied; any other image type leaves the current tray
                // icon in place.
                var newIcon = _trayViewModel.DaemonStateImage as Icon;
                if (newIcon != null)
                {
                    printTrayNotification.Icon = newIcon;
                    WindowsTrayHelper.RefreshTrayArea();
                }
            }
        }

        private void OnCloseTrayClick(object sender, EventArgs e)
        {
            // The flag must be set before Close, or OnApplicationClosing would cancel the close;
            // the icon is cleared and the tray refreshed so no stale icon remains after exit.
            _forceCloseApplication = true;
            printTrayNotification.Icon = null;
            WindowsTrayHelper.RefreshTrayArea();
            Application.Exit();
            Close();
        }

        private void OnFormShow(object sender, EventArgs e)
        {
            // Hides the form as soon as it is first shown, so the window never stays on screen.
            Hide();
            WindowState = FormWindowState.Minimized;
        }

        private void OnApplicationClosing(object sender, CancelEventArgs e)
        {
            if (!_forceCloseApplication)
            {
                // Cancelling keeps the process alive, so the daemons keep running in the
                // background.
                e.Cancel = true;
                Hide();
                WindowState = FormWindowState.Minimized;
                return;
            }

            if (_trayViewModel != null)
            {
                _trayViewModel.StopDaemonsCommand.Execute(null);
            }
        }

        private void OnWindowSizeChanged(object sender, EventArgs e)
        {
            // Any size change, including minimizing, hides the form again.
            Hide();
        }

        private void OnCloseMenuClick(object sender, EventArgs e)
        {
            _forceCloseApplication = true;
            Application.Exit();
            Close();
        }

        private void OnPrintFileButtonClick(object sender, AlertClickEventArgs e)
        {
            if (e != null && e.Info != null && e.Info.Tag != null)
            {
                // get file path from tagged information
                var filePath = Convert.ToString(e.Info.Tag);
                if (!string.IsNullOrEmpty(filePath))
                {
                    // The tag is the path stored by ShowPrintNotification; Process.Start opens it
                    // with the application associated with its file type.
                    Process.Start(filePath);
                }
            }
        }

        private void OnShowInstrumentInformationForm(object sender, AlertFormLoadEventArgs e)
        {
            if (e != null && e.Buttons != null && e.Buttons.PinButton != null)
            {
                // Pressing the pin button keeps the alert open until the user closes it.
                e.Buttons.PinButton.SetDown(true);
            }
        }

        /// <summary>
        /// Shows the print notification.
        /// </summary>
        /// <param name="caption">Caption.</param>
        /// <param name="message">Message.</param>
        /// <param name="reportFile">Report file.</param>
        private void ShowPrintNotification(string caption, string message, string reportFile = null)
        {
            var instrumentConnectionInformation =
                new AlertInfo(caption, message, QuareVel.Type1077.Properties.Resources.Sentiero_32x32);

            // The hot-tracked text and tag are only set when a report file is given;
            // OnPrintFileButtonClick reads the tag back as the path to open.
            if (!string.IsNullOrEmpty(reportFile))
            {
                instrumentConnectionInformation.HotTrackedText = Resources.MiraDirectPrint_OpenReportFile;
                instrumentConnectionInformation.Tag = reportFile;
            }

            // Every alert is shown through printRequestInformationControl, queued onto the UI
            // thread when called from another thread.
            Action showAlert = () => printRequestInformationControl.Show(this, instrumentConnectionInformation);
            if (InvokeRequired)
            {
                BeginInvoke(showAlert);
            }
            else
            {
                showAlert.Invoke();
            }
        }

        private void PrintReport(PrintJob printJob)
        {
            // Returns without doing anything when no print manager is configured or no job was
            // given.
            if (SystemConfigurationManager.Instance.DocumentPrintManager == null || printJob == null)
            {
                return;
            }

            Action<PrintJob> showPreviewDialog = (job) =>
                {
                    // The manager keeps the parameters as state, so they must be set before
                    // printing or previewing.
                    SystemConfigurationManager.Instance.DocumentPrintManager.PrintParameters = job.PrintParameters;
                    // Only DefaultPrinter prints directly; any other target, including the
                    // PrintPreview default, opens the preview dialog.
                    if (printJob.PrintTarget == PrintTarget.DefaultPrinter)
                    {
                        SystemConfigurationManager.Instance.DocumentPrintManager.PrintToDefaultPrinter(job.ReportType);
                    }
                    else
                    {
                        SystemConfigurationManager.Instance.DocumentPrintManager.ShowPreviewDialog(job.ReportType);
                    }
                };

            if (InvokeRequired)
            {
                // BeginInvoke returns at once, so the print or preview runs later on the UI
                // thread.
                BeginInvoke(showPreviewDialog, printJob);
            }
            else
            {
                showPreviewDialog.Invoke(printJob);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiraPrintTray));
            printRequestInformationControl = new AlertControl(components);
            instrumentConnectionInformationControl = new AlertControl(components);
            printTrayNotification = new System.Windows.Forms.NotifyIcon(components);
            trayContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            trayMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            trayContextMenu.SuspendLayout();
            SuspendLayout();
            // 
            // printRequestInformationControl
            // 
            printRequestInformationControl.FormShowingEffect = DevExpress.XtraBars.Alerter.AlertFormShowingEffect.SlideHorizontal;
            printRequestInformationControl.AlertClick += OnPrintFileButtonClick;
            // 
            // instrumentConnectionInformationControl
            // 
            instrumentConnectionInformationControl.FormLoad += OnShowInstrumentInformationForm;
            // 
            // printTrayNotification
            // 
            resources.ApplyResources(printTrayNotification, "printTrayNotification");
            printTrayNotification.ContextMenuStrip = trayContextMenu;
            // 
            // trayContextMenu
            // 
            resources.ApplyResources(trayContextMenu, "trayContextMenu");
            trayContextMenu.Items.AddRange(new ToolStripItem[] { trayMenuItemClose });
            trayContextMenu.Name = "trayContextMenu";
            // 
            // trayMenuItemClose
            // 
            resources.ApplyResources(trayMenuItemClose, "trayMenuItemClose");
            trayMenuItemClose.Name = "trayMenuItemClose";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "MiraPrintTray";
            ShowInTaskbar = false;
            Shown += OnFormShow;
            SizeChanged += OnWindowSizeChanged;
            trayContextMenu.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
