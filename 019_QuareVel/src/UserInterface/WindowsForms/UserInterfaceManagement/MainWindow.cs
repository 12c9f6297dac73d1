#region Using directives

using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceManagement
{
    /// <summary>
    /// The main window of the program: the ribbon above, the buttons of the main modules on the
    /// left, the active module in the middle and the status bar below.
    /// </summary>
    internal sealed class MainWindow : Form
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow()
        {
            this.SuspendLayout();
            this.Text = Application.ProductName;
            this.Size = new Size(1280, 860);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ModulePanel = new Panel { Dock = DockStyle.Fill };
            this.NavigationBar = new ToolStrip
            {
                Dock = DockStyle.Left,
                GripStyle = ToolStripGripStyle.Hidden,
                LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow,
                AutoSize = false,
                Width = 140
            };
            this.Ribbon = new RibbonControl { Dock = DockStyle.Top };
            this.StatusBar = new RibbonStatusBar { Dock = DockStyle.Bottom };

            // Added from the centre outwards, so the docked bars take their room first.
            this.Controls.Add(this.ModulePanel);
            this.Controls.Add(this.NavigationBar);
            this.Controls.Add(this.Ribbon);
            this.Controls.Add(this.StatusBar);
            this.ResumeLayout(true);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the ribbon.
        /// </summary>
        public RibbonControl Ribbon { get; private set; }

        /// <summary>
        /// Gets the bar with the buttons of the main modules.
        /// </summary>
        public ToolStrip NavigationBar { get; private set; }

        /// <summary>
        /// Gets the panel that shows the active module.
        /// </summary>
        public Panel ModulePanel { get; private set; }

        /// <summary>
        /// Gets the status bar.
        /// </summary>
        public RibbonStatusBar StatusBar { get; private set; }

        #endregion
    }
}
