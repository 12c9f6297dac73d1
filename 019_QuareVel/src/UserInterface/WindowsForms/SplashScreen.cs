#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace QuareVel.UserInterface.WindowsForms
{
    /// <summary>
    /// The window shown while the program starts: the name of the program, the step of the start
    /// and a moving bar. Shown by the starting thread, it is redrawn at each step; shown through
    /// <see cref="SplashScreenManager.Show"/>, it runs on a thread of its own.
    /// </summary>
    internal sealed class SplashScreen : Form, ISupportSplashScreen
    {
        #region Fields

        private readonly Label statusLabel;
        private readonly Timer timer;
        private int barPosition;
        private bool closeRequested;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SplashScreen"/> class.
        /// </summary>
        /// <param name="title">The name of the program shown.</param>
        public SplashScreen(string title)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ClientSize = new Size(460, 200);
            this.BackColor = Color.White;
            this.ProgressBarColor1 = Color.SteelBlue;
            this.ProgressBarColor2 = Color.LightSteelBlue;
            this.DoubleBuffered = true;
            this.Controls.Add(new Label { Text = title, Font = new Font("Arial", 18F, FontStyle.Bold), Location = new Point(20, 40), Size = new Size(420, 40) });
            this.statusLabel = new Label { Location = new Point(20, 130), Size = new Size(420, 20) };
            this.Controls.Add(this.statusLabel);
            this.timer = new Timer { Interval = 50 };
            this.timer.Tick += (s, e) =>
            {
                this.barPosition = (this.barPosition + 8) % this.ClientSize.Width;
                this.Invalidate(new Rectangle(0, 160, this.ClientSize.Width, 12));
            };
        }

        #endregion

        #region ISupportSplashScreen

        /// <summary>
        /// Gets or sets the step of the start shown.
        /// </summary>
        public string StatusMessage
        {
            get { return this.statusLabel.Text; }
            set
            {
                this.Call(() =>
                {
                    this.statusLabel.Text = value ?? string.Empty;
                    this.barPosition = (this.barPosition + 40) % this.ClientSize.Width;
                    this.Invalidate();
                    this.Update();
                });
            }
        }

        /// <summary>
        /// Gets or sets the first colour of the moving bar.
        /// </summary>
        public Color ProgressBarColor1 { get; set; }

        /// <summary>
        /// Gets or sets the second colour of the moving bar.
        /// </summary>
        public Color ProgressBarColor2 { get; set; }

        /// <summary>
        /// Shows the window and runs its messages until it is closed (on the thread that calls it).
        /// </summary>
        public void ShowSplash()
        {
            this.HandleCreated += (s, e) =>
            {
                if (this.closeRequested)
                {
                    this.BeginInvoke(new Action(this.Close));
                }
            };
            this.timer.Start();
            Application.Run(this);
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public void CloseSplash()
        {
            this.closeRequested = true;
            this.Call(this.Close);
        }

        /// <summary>
        /// Marks the start of the measured part of the start (the bar starts again).
        /// </summary>
        public void SetReferencePoint()
        {
            this.Call(() => this.barPosition = 0);
        }

        #endregion

        #region Overrides

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bar = new Rectangle(this.barPosition - 80, 160, 160, 12);
            using (var brush = new LinearGradientBrush(new Rectangle(bar.X, bar.Y, bar.Width + 1, bar.Height), this.ProgressBarColor1, this.ProgressBarColor2, LinearGradientMode.Horizontal))
            {
                e.Graphics.FillRectangle(brush, bar);
            }

            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.timer.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs <paramref name="action"/> on the thread of the window, once it has one.
        /// </summary>
        private void Call(Action action)
        {
            if (this.IsDisposed)
            {
                return;
            }

            if (this.IsHandleCreated && this.InvokeRequired)
            {
                this.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        #endregion
    }
}
