#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using QuareVel.Automaton;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.Singleton;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.Tap;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.Properties;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceManagement
{
    /// <summary>
    /// The user interface of the program: the main window with its ribbon, the main modules that
    /// the plug-ins provide (one button each on the left, one active at a time), the modules the
    /// program navigates to (each can go back to the one before), the wizards, the message boxes
    /// and the help.
    /// </summary>
    public class UserInterfaceManager : IUserInterfaceManager
    {
        #region Nested Types

        /// <summary>
        /// A screen shown in the main window: a module, or the view of a model-view-controller module.
        /// </summary>
        private sealed class Screen
        {
            /// <summary>Gets or sets the control shown.</summary>
            public Control Control { get; set; }

            /// <summary>Gets or sets where the ribbon elements come from.</summary>
            public ISupportUserInterfaceManager Toolbar { get; set; }

            /// <summary>Gets or sets the caption of the screen's ribbon page.</summary>
            public string Caption { get; set; }

            /// <summary>Gets or sets what suspends the screen (its argument forces it).</summary>
            public Func<bool, bool> Suspend { get; set; }

            /// <summary>Gets or sets what starts the screen again when it is shown again.</summary>
            public Action Restart { get; set; }

            /// <summary>Gets or sets the model-view-controller module, if it is one.</summary>
            public IApplicationComponentModule ComponentModule { get; set; }
        }

        /// <summary>
        /// A main module of a plug-in, created when first shown.
        /// </summary>
        private sealed class MainModule
        {
            /// <summary>Gets or sets the plug-in.</summary>
            public IProvideMainModule Plugin { get; set; }

            /// <summary>Gets or sets the module, once created.</summary>
            public IProvideUserInterfaceModule Instance { get; set; }

            /// <summary>Gets or sets the button of the module.</summary>
            public ToolStripButton Button { get; set; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("UserInterface");

        /// <summary>
        /// The main modules.
        /// </summary>
        private readonly List<MainModule> mainModules = new List<MainModule>();

        /// <summary>
        /// The screens to go back to, the last one on top.
        /// </summary>
        private readonly Stack<Screen> history = new Stack<Screen>();

        /// <summary>
        /// The main window, once created.
        /// </summary>
        private MainWindow mainWindow;

        /// <summary>
        /// The screen shown.
        /// </summary>
        private Screen current;

        /// <summary>
        /// The ribbon page of the screen shown.
        /// </summary>
        private RibbonPage screenPage;

        #endregion

        #region Constructor

        /// <summary>
        /// Only <see cref="Singleton{T}"/> creates the instance.
        /// </summary>
        private UserInterfaceManager()
        {
            this.DialogService = new DialogService();
        }

        #endregion

        #region Singleton Instance Accessor

        /// <summary>
        /// Gets the one instance.
        /// </summary>
        public static UserInterfaceManager Instance
        {
            get { return Singleton<UserInterfaceManager>.Instance; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the help file; "{0}" in it stands for the language ("Help\Mira_{0}.pdf").
        /// </summary>
        public string HelpUrl { get; set; }

        /// <summary>
        /// Gets or sets the start-up helper that configured the program.
        /// </summary>
        public SystemStartUpHelper SystemStartUpHelper { get; set; }

        /// <summary>
        /// Gets the dialog service of the main window.
        /// </summary>
        public IDialogService DialogService { get; private set; }

        /// <summary>
        /// Gets the main window (created on first use).
        /// </summary>
        public Form MainWindow
        {
            get { return this.Window; }
        }

        /// <summary>
        /// Gets the ribbon of the main window.
        /// </summary>
        public RibbonControl Ribbon
        {
            get { return this.Window.Ribbon; }
        }

        /// <summary>
        /// Gets the window that owns the dialogs: the main window while it shows, else the active form.
        /// </summary>
        internal IWin32Window DialogOwner
        {
            get { return this.mainWindow != null && this.mainWindow.Visible ? this.mainWindow : Form.ActiveForm; }
        }

        /// <summary>
        /// Gets the main window, creating it on first use.
        /// </summary>
        private MainWindow Window
        {
            get
            {
                if (this.mainWindow == null || this.mainWindow.IsDisposed)
                {
                    this.mainWindow = new MainWindow();
                    this.mainWindow.FormClosing += this.OnMainWindowClosing;
                }

                return this.mainWindow;
            }
        }

        #endregion

        #region Main Window & Main Modules

        /// <summary>
        /// Shows the main window with a button for the main module of every plug-in that provides
        /// one, and the first of these modules.
        /// </summary>
        public void ShowMainWindow()
        {
            foreach (var plugin in ComponentManager.Instance.Get<IProvideMainModule>())
            {
                if (plugin.MainModule != null && this.mainModules.All(m => m.Plugin != plugin))
                {
                    var mainModule = new MainModule { Plugin = plugin };
                    mainModule.Button = new ToolStripButton(plugin.Name) { CheckOnClick = false, TextImageRelation = TextImageRelation.ImageAboveText, ToolTipText = plugin.Description };
                    mainModule.Button.Click += (s, e) => this.ActivateMainModule(mainModule);
                    this.mainModules.Add(mainModule);
                    this.Window.NavigationBar.Items.Add(mainModule.Button);
                }
            }

            this.Window.Show();
            if (this.current == null && this.mainModules.Count > 0)
            {
                this.ActivateMainModule(this.mainModules[0]);
            }
        }

        /// <summary>
        /// Shows a main module in place of the screens shown since the last one.
        /// </summary>
        /// <returns><c>true</c> if it is shown.</returns>
        private bool ActivateMainModule(MainModule mainModule)
        {
            if (this.current != null && mainModule.Instance != null && this.current.Toolbar == mainModule.Instance)
            {
                return true;
            }

            try
            {
                if (mainModule.Instance == null)
                {
                    mainModule.Instance = (IProvideUserInterfaceModule)Activator.CreateInstance(mainModule.Plugin.MainModule);
                }

                if (!this.Show(this.CreateScreen(mainModule.Instance, mainModule.Plugin.Name), null, false))
                {
                    return false;
                }

                this.history.Clear();
                foreach (var other in this.mainModules)
                {
                    other.Button.Checked = other == mainModule;
                }

                return true;
            }
            catch (System.Exception ex)
            {
                this.ShowFailure(mainModule.Plugin.Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Asks the screen shown whether the program may close.
        /// </summary>
        private void OnMainWindowClosing(object sender, FormClosingEventArgs e)
        {
            if (this.current != null && !this.current.Suspend(e.CloseReason != CloseReason.UserClosing))
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region Modules

        /// <summary>
        /// Shows a module in the main window; the screen shown before can be gone back to.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="parameter">The parameter its start gets.</param>
        /// <returns><c>true</c> if it is shown (the screen shown before may refuse to be left).</returns>
        public bool ShowModule(IProvideUserInterfaceModule module, object parameter)
        {
            if (module == null)
            {
                return false;
            }

            var control = module as Control;
            return this.Show(this.CreateScreen(module, control != null && !string.IsNullOrEmpty(control.Text) ? control.Text : null), parameter, true);
        }

        /// <summary>
        /// Shows the view of a model-view-controller module in the main window (at once when it is
        /// shown already); the screen shown before can be gone back to.
        /// </summary>
        /// <param name="module">The module.</param>
        public void ShowApplicationComponentModule(IApplicationComponentModule module)
        {
            if (module == null || (this.current != null && this.current.ComponentModule == module))
            {
                return;
            }

            var screen = new Screen
            {
                Control = module.ContentControl as Control,
                Toolbar = module.ContentControl,
                Caption = module.Name,
                Suspend = force => module.Suspend() || force,
                Restart = () => module.Start(new TriggerEventArgs(Triggers.StartModule)),
                ComponentModule = module
            };
            this.Show(screen, null, true);
        }

        /// <summary>
        /// Goes back to the screen shown before the one shown now.
        /// </summary>
        /// <returns><c>true</c> if there was one and the screen shown now could be left.</returns>
        public bool GoBack()
        {
            if (this.history.Count == 0 || (this.current != null && !this.current.Suspend(false)))
            {
                return false;
            }

            this.current = this.history.Pop();
            this.Display(this.current);
            this.Start(this.current);
            return true;
        }

        /// <summary>
        /// Opens a module of <paramref name="moduleType"/>: in the main window, or in a window of its
        /// own that closes when the wizard is done.
        /// </summary>
        /// <param name="navigationTarget">Where the module opens.</param>
        /// <param name="moduleType">The type of the module.</param>
        /// <param name="parameters">The parameters its start gets (a model-view-controller module's
        /// start trigger carries them as its <see cref="EntityTriggerContext{TEntity}"/>).</param>
        /// <returns><c>true</c> if the module opened.</returns>
        public bool Navigate(NavigationTarget navigationTarget, Type moduleType, object parameters)
        {
            if (moduleType == null)
            {
                return false;
            }

            try
            {
                if (typeof(IApplicationComponentModule).IsAssignableFrom(moduleType))
                {
                    var componentModule = ApplicationComponentModuleManager.Instance.Get(moduleType);
                    componentModule.Start(new TriggerEventArgs(Triggers.StartModule, new EntityTriggerContext<CommandParameterSet>(parameters as CommandParameterSet)));
                    return true;
                }

                var module = (IProvideUserInterfaceModule)Activator.CreateInstance(moduleType);
                return navigationTarget == NavigationTarget.NewWizard ? this.ShowWizard(module, parameters) : this.ShowModule(module, parameters);
            }
            catch (System.Exception ex)
            {
                this.ShowFailure(moduleType.Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Opens the module registered under <paramref name="userInterfaceModule"/> in the main
        /// window, created with <paramref name="constructorArguments"/> and started with <paramref name="trigger"/>.
        /// </summary>
        /// <param name="userInterfaceModule">The full name of the module's type.</param>
        /// <param name="trigger">The trigger its start gets.</param>
        /// <param name="constructorArguments">The arguments of its constructor.</param>
        /// <returns><c>true</c> if the module opened.</returns>
        public bool Navigate(string userInterfaceModule, Trigger trigger, params object[] constructorArguments)
        {
            try
            {
                var module = TypeManager.Instance.CreateInstance(userInterfaceModule, constructorArguments) as IProvideUserInterfaceModule;
                return this.ShowModule(module, trigger);
            }
            catch (System.Exception ex)
            {
                this.ShowFailure(userInterfaceModule, ex);
                return false;
            }
        }

        /// <summary>
        /// Opens <paramref name="userInterfaceModule"/> in the main window, started with <paramref name="trigger"/>.
        /// </summary>
        /// <param name="userInterfaceModule">The module.</param>
        /// <param name="trigger">The trigger its start gets.</param>
        /// <returns><c>true</c> if the module opened.</returns>
        public bool Navigate(IProvideUserInterfaceModule userInterfaceModule, Trigger trigger)
        {
            return this.ShowModule(userInterfaceModule, trigger);
        }

        /// <summary>
        /// Opens a module (a wizard) in a window of its own and waits until it is closed; the
        /// window closes only when the module may be left.
        /// </summary>
        private bool ShowWizard(IProvideUserInterfaceModule module, object parameters)
        {
            var control = module as Control;
            if (control == null)
            {
                return false;
            }

            using (var form = new Form())
            {
                form.Text = string.IsNullOrEmpty(control.Text) ? Application.ProductName : control.Text;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowInTaskbar = false;
                form.MinimizeBox = false;
                form.ClientSize = control.Size;
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.FormClosing += (s, e) => e.Cancel = !module.Suspend(e.CloseReason != CloseReason.UserClosing);
                module.Start(parameters);
                form.ShowDialog(this.DialogOwner);
            }

            GlobalCommandManager.Requery(this);
            return true;
        }

        /// <summary>
        /// Leaves the screen shown (unless it refuses), then shows and starts <paramref name="screen"/>.
        /// </summary>
        private bool Show(Screen screen, object parameter, bool keepHistory)
        {
            if (this.current != null && !this.current.Suspend(false))
            {
                return false;
            }

            if (keepHistory && this.current != null)
            {
                this.history.Push(this.current);
            }

            this.current = screen;
            this.Display(screen);
            if (parameter != null || screen.ComponentModule == null)
            {
                var module = screen.Toolbar as IProvideUserInterfaceModule;
                if (module != null)
                {
                    module.Start(parameter);
                }
            }

            return true;
        }

        /// <summary>
        /// Starts a screen shown again.
        /// </summary>
        private void Start(Screen screen)
        {
            try
            {
                screen.Restart();
            }
            catch (System.Exception ex)
            {
                this.ShowFailure(screen.Caption, ex);
            }
        }

        /// <summary>
        /// The screen of a module.
        /// </summary>
        private Screen CreateScreen(IProvideUserInterfaceModule module, string caption)
        {
            return new Screen
            {
                Control = module as Control,
                Toolbar = module,
                Caption = caption ?? Application.ProductName,
                Suspend = force => module.Suspend(force),
                Restart = () => module.Start()
            };
        }

        #endregion

        #region Ribbon

        /// <summary>
        /// Shows <paramref name="screen"/> in the main window: its control in the middle, its
        /// groups on a ribbon page of its own, its further pages and its context pages beside it;
        /// then its ribbon elements ask their commands again.
        /// </summary>
        private void Display(Screen screen)
        {
            var window = this.Window;
            window.SuspendLayout();
            try
            {
                this.DetachToolbar();
                window.ModulePanel.Controls.Clear();
                if (screen.Control != null)
                {
                    screen.Control.Dock = DockStyle.Fill;
                    window.ModulePanel.Controls.Add(screen.Control);
                }

                var ribbon = window.Ribbon;
                while (ribbon.PageCategories.Count > 0)
                {
                    ribbon.PageCategories.RemoveAt(0);
                }

                while (ribbon.Pages.Count > 0)
                {
                    ribbon.Pages.RemoveAt(0);
                }

                window.StatusBar.Items.Clear();
                this.screenPage = new RibbonPage(screen.Caption);
                var toolbar = screen.Toolbar;
                if (toolbar != null)
                {
                    foreach (var group in toolbar.ToolbarElements.OfType<RibbonPageGroup>())
                    {
                        this.screenPage.Groups.Add(group);
                    }

                    ribbon.Pages.Add(this.screenPage);
                    foreach (var page in toolbar.ToolBarOptions.OfType<RibbonPage>())
                    {
                        ribbon.Pages.Add(page);
                    }

                    foreach (var category in toolbar.ContextPageCategories.OfType<RibbonPageCategory>())
                    {
                        ribbon.PageCategories.Add(category);
                    }

                    window.StatusBar.Items.AddRange(toolbar.StatusBarElements.OfType<ToolStripItem>().ToArray());
                    toolbar.ToolbarElements.CollectionChanged += this.OnToolbarElementsChanged;
                    toolbar.ContextPageCategories.CollectionChanged += this.OnContextPageCategoriesChanged;
                }
                else
                {
                    ribbon.Pages.Add(this.screenPage);
                }

                ribbon.SelectedPage = this.screenPage;
            }
            finally
            {
                window.ResumeLayout(true);
            }

            GlobalCommandManager.Requery(this);
        }

        /// <summary>
        /// Stops following the ribbon elements of the screen shown.
        /// </summary>
        private void DetachToolbar()
        {
            foreach (var screen in this.history.Concat(new[] { this.current }).Where(s => s != null && s.Toolbar != null))
            {
                screen.Toolbar.ToolbarElements.CollectionChanged -= this.OnToolbarElementsChanged;
                screen.Toolbar.ContextPageCategories.CollectionChanged -= this.OnContextPageCategoriesChanged;
            }
        }

        /// <summary>
        /// Follows the groups the screen shown adds or removes.
        /// </summary>
        private void OnToolbarElementsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Window.InvokeIfRequired(() =>
            {
                foreach (var group in (e.OldItems ?? new object[0]).OfType<RibbonPageGroup>())
                {
                    this.screenPage.Groups.Remove(group);
                }

                foreach (var group in (e.NewItems ?? new object[0]).OfType<RibbonPageGroup>())
                {
                    this.screenPage.Groups.Add(group);
                }
            });
        }

        /// <summary>
        /// Follows the context pages the screen shown adds or removes (a module showing a viewer
        /// takes the viewer's pages in and out).
        /// </summary>
        private void OnContextPageCategoriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Window.InvokeIfRequired(() =>
            {
                var categories = this.Window.Ribbon.PageCategories;
                foreach (var category in (e.OldItems ?? new object[0]).OfType<RibbonPageCategory>())
                {
                    categories.Remove(category);
                }

                foreach (var category in (e.NewItems ?? new object[0]).OfType<RibbonPageCategory>())
                {
                    if (!categories.Contains(category))
                    {
                        categories.Add(category);
                    }
                }
            });
        }

        /// <summary>
        /// Brings a ribbon page (a context page, say) to the front.
        /// </summary>
        /// <param name="toolbarOption">The page.</param>
        public void SwitchToolbarOption(RibbonPage toolbarOption)
        {
            if (toolbarOption != null && this.mainWindow != null)
            {
                this.mainWindow.Ribbon.SelectedPage = toolbarOption;
            }
        }

        /// <summary>
        /// Asks all commands whether they can run, and redraws the main window.
        /// </summary>
        public void Refresh()
        {
            GlobalCommandManager.Requery(this);
            if (this.mainWindow != null)
            {
                this.mainWindow.Refresh();
            }
        }

        #endregion

        #region Messages & Help

        /// <summary>
        /// Shows a message box and waits for the answer.
        /// </summary>
        /// <param name="text">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="answerOptions">The buttons offered.</param>
        /// <param name="icon">The icon.</param>
        /// <returns>The answer of the user.</returns>
        public AnswerType ShowMessageBox(string text, string caption, AnswerOptionType answerOptions, MessageIcon icon)
        {
            var buttons = answerOptions == AnswerOptionType.OKCancel ? MessageBoxButtons.OKCancel
                          : answerOptions == AnswerOptionType.AbortRetryIgnore ? MessageBoxButtons.AbortRetryIgnore
                          : answerOptions == AnswerOptionType.YesNoCancel ? MessageBoxButtons.YesNoCancel
                          : answerOptions == AnswerOptionType.YesNo ? MessageBoxButtons.YesNo
                          : answerOptions == AnswerOptionType.RetryCancel ? MessageBoxButtons.RetryCancel
                          : MessageBoxButtons.OK;
            var result = MessageBox.Show(this.DialogOwner, text ?? string.Empty, caption ?? Application.ProductName, buttons, (MessageBoxIcon)(int)icon);
            switch (result)
            {
                case DialogResult.OK:
                    return AnswerType.OK;
                case DialogResult.Cancel:
                    return AnswerType.Cancel;
                case DialogResult.Abort:
                    return AnswerType.Abort;
                case DialogResult.Retry:
                    return AnswerType.Retry;
                case DialogResult.Ignore:
                    return AnswerType.Ignore;
                case DialogResult.Yes:
                    return AnswerType.Yes;
                case DialogResult.No:
                    return AnswerType.No;
                default:
                    return AnswerType.None;
            }
        }

        /// <summary>
        /// Opens the help for a view and one of its fields.
        /// </summary>
        /// <param name="view">The view asking for help.</param>
        /// <param name="fieldId">The field, or <c>null</c> for the view itself.</param>
        public void GetHelp(IMvcView view, string fieldId)
        {
            var module = view as UserInterfaceModule;
            this.ShowHelp(fieldId ?? (module != null ? module.HelpMarker : null));
        }

        /// <summary>
        /// Opens the help file in the language of the user interface (in English when there is
        /// none in that language).
        /// </summary>
        /// <param name="topic">The topic asked for (logged; the file opens at its start).</param>
        public void ShowHelp(string topic)
        {
            if (string.IsNullOrEmpty(this.HelpUrl))
            {
                return;
            }

            Logger.Info("Help asked for {0}.", topic);
            var file = this.GetHelpFile(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            if (!File.Exists(file))
            {
                file = this.GetHelpFile("en");
            }

            if (!File.Exists(file))
            {
                this.ShowMessageBox(string.Format(Resources.Help_FileNotFound, file), Resources.RibbonHelper_HelpButtonName, AnswerOptionType.OK, MessageIcon.Warning);
                return;
            }

            try
            {
                Process.Start(file);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "The help file {0} can't be opened.", file);
                this.ShowMessageBox(string.Format(Resources.Help_FileNotOpened, file, ex.Message), Resources.RibbonHelper_HelpButtonName, AnswerOptionType.OK, MessageIcon.Warning);
            }
        }

        /// <summary>
        /// The full path of the help file of a language.
        /// </summary>
        private string GetHelpFile(string language)
        {
            var file = string.Format(CultureInfo.InvariantCulture, this.HelpUrl, language);
            return Path.IsPathRooted(file) ? file : Path.Combine(Application.StartupPath, file);
        }

        /// <summary>
        /// Logs and shows that a module failed.
        /// </summary>
        private void ShowFailure(string module, System.Exception exception)
        {
            Logger.Error(exception, "The module {0} failed.", module);
            var cause = exception is System.Reflection.TargetInvocationException && exception.InnerException != null ? exception.InnerException : exception;
            this.ShowMessageBox(string.Format(Resources.Module_Failure, module, cause.Message), Application.ProductName, AnswerOptionType.OK, MessageIcon.Error);
        }

        #endregion
    }
}
