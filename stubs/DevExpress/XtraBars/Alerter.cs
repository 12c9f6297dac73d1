// Stand-in for DevExpress.XtraBars.Alerter (DevExpress 13.2, not served): small notice windows at the lower right of
// the screen with an image, caption, text and an optional link text; they close after a while unless pinned.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Alerter
{
    /// <summary>How an alert window appears.</summary>
    public enum AlertFormShowingEffect { FadeIn, SlideHorizontal, SlideVertical, MoveHorizontal, MoveVertical }

    /// <summary>Shows alert windows.</summary>
    public class AlertControl : Component
    {
        /// <summary>Initializes a new instance of the <see cref="AlertControl"/> class.</summary>
        public AlertControl()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="AlertControl"/> class in <paramref name="container"/>.</summary>
        /// <param name="container">The container.</param>
        public AlertControl(IContainer container) => container?.Add(this);

        /// <summary>Raised when the link text of an alert is clicked.</summary>
        public event AlertClickEventHandler AlertClick;

        /// <summary>Raised when an alert window is loaded.</summary>
        public event AlertFormLoadEventHandler FormLoad;

        /// <summary>Gets or sets how the window appears (the stand-in shows it at once).</summary>
        public AlertFormShowingEffect FormShowingEffect { get; set; }

        /// <summary>Gets or sets how long (ms) an unpinned window stays.</summary>
        public int AutoFormDelay { get; set; } = 7000;

        /// <summary>Shows an alert window for <paramref name="info"/>.</summary>
        /// <param name="owner">The owner form.</param>
        /// <param name="info">The caption, text and image.</param>
        public void Show(Form owner, AlertInfo info)
        {
            var form = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual, Size = new Size(320, 110), Text = info.Caption };
            var picture = new PictureBox { Image = info.Image, Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };
            var text = new Label { Text = info.Text, Dock = DockStyle.Fill, Padding = new Padding(4) };
            var buttons = new AlertButtons();
            var pin = new CheckBox { Text = "Pin", Dock = DockStyle.Right, Appearance = Appearance.Button, Width = 40 };
            buttons.PinButton.DownChanged += (s, e) => pin.Checked = buttons.PinButton.Down;
            form.Controls.Add(text);
            if (!string.IsNullOrEmpty(info.HotTrackedText))
            {
                var link = new LinkLabel { Text = info.HotTrackedText, Dock = DockStyle.Bottom };
                link.LinkClicked += (s, e) => this.AlertClick?.Invoke(this, new AlertClickEventArgs(info, form));
                form.Controls.Add(link);
            }

            form.Controls.Add(pin);
            form.Controls.Add(picture);
            var area = Screen.PrimaryScreen.WorkingArea;
            form.Location = new Point(area.Right - form.Width - 8, area.Bottom - form.Height - 8);
            var timer = new Timer { Interval = Math.Max(1, this.AutoFormDelay) };
            timer.Tick += (s, e) =>
            {
                if (!pin.Checked)
                {
                    timer.Dispose();
                    form.Close();
                }
            };
            form.FormClosed += (s, e) => timer.Dispose();
            form.Load += (s, e) => this.FormLoad?.Invoke(this, new AlertFormLoadEventArgs(form, buttons));
            form.Show(owner);
            timer.Start();
        }
    }

    /// <summary>The caption, text, image and data of an alert.</summary>
    public class AlertInfo
    {
        /// <summary>Initializes a new instance of the <see cref="AlertInfo"/> class.</summary>
        /// <param name="caption">The caption.</param>
        /// <param name="text">The text.</param>
        /// <param name="image">The image.</param>
        public AlertInfo(string caption, string text, Image image)
        {
            this.Caption = caption;
            this.Text = text;
            this.Image = image;
        }

        /// <summary>Gets or sets the caption.</summary>
        public string Caption { get; set; }

        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the image.</summary>
        public Image Image { get; set; }

        /// <summary>Gets or sets the link text, which raises AlertClick.</summary>
        public string HotTrackedText { get; set; }

        /// <summary>Gets or sets data of the caller.</summary>
        public object Tag { get; set; }
    }

    /// <summary>The alert whose link was clicked.</summary>
    public class AlertClickEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="AlertClickEventArgs"/> class.</summary>
        /// <param name="info">The alert.</param>
        /// <param name="alertForm">Its window.</param>
        public AlertClickEventArgs(AlertInfo info, Form alertForm)
        {
            this.Info = info;
            this.AlertForm = alertForm;
        }

        /// <summary>Gets the alert.</summary>
        public AlertInfo Info { get; }

        /// <summary>Gets its window.</summary>
        public Form AlertForm { get; }
    }

    /// <summary>Handles a click on an alert's link.</summary>
    public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);

    /// <summary>An alert window was loaded.</summary>
    public class AlertFormLoadEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="AlertFormLoadEventArgs"/> class.</summary>
        /// <param name="alertForm">The window.</param>
        /// <param name="buttons">Its buttons.</param>
        public AlertFormLoadEventArgs(Form alertForm, AlertButtons buttons)
        {
            this.AlertForm = alertForm;
            this.Buttons = buttons;
        }

        /// <summary>Gets the window.</summary>
        public Form AlertForm { get; }

        /// <summary>Gets its buttons.</summary>
        public AlertButtons Buttons { get; }
    }

    /// <summary>Handles a loaded alert window.</summary>
    public delegate void AlertFormLoadEventHandler(object sender, AlertFormLoadEventArgs e);

    /// <summary>The buttons of an alert window.</summary>
    public class AlertButtons
    {
        /// <summary>Gets the pin button: a pinned window stays open.</summary>
        public AlertButton PinButton { get; } = new AlertButton();
    }

    /// <summary>A button of an alert window that stays down.</summary>
    public class AlertButton
    {
        internal event EventHandler DownChanged;

        /// <summary>Gets whether the button is down.</summary>
        public bool Down { get; private set; }

        /// <summary>Sets whether the button is down.</summary>
        /// <param name="down">Whether it is down.</param>
        public void SetDown(bool down)
        {
            this.Down = down;
            this.DownChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
