// Stand-in for DevExpress.XtraWaitForm.ProgressPanel (DevExpress 13.2, not served): a running (marquee) progress bar
// with a caption and a description of the current step.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraWaitForm
{
    /// <summary>A running progress bar with a caption and a description.</summary>
    public class ProgressPanel : Panel
    {
        private readonly Label caption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20 };
        private readonly Label description = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 18 };
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee, Height = 16 };

        /// <summary>Initializes a new instance of the <see cref="ProgressPanel"/> class.</summary>
        public ProgressPanel()
        {
            this.Controls.Add(this.bar);
            this.Controls.Add(this.description);
            this.Controls.Add(this.caption);
            this.Appearance.Changed += (s, e) => this.BackColor = this.Appearance.BackColor.IsEmpty ? this.BackColor : this.Appearance.BackColor;
            this.AppearanceCaption.Changed += (s, e) => this.caption.Font = this.AppearanceCaption.Font ?? this.Font;
            this.AppearanceDescription.Changed += (s, e) => this.description.Font = this.AppearanceDescription.Font ?? this.Font;
        }

        /// <summary>Gets or sets the caption.</summary>
        public string Caption { get => this.caption.Text; set => this.caption.Text = value; }

        /// <summary>Gets or sets the description of the current step.</summary>
        public string Description { get => this.description.Text; set => this.description.Text = value; }

        /// <summary>Gets the look of the panel.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Gets the look of the caption.</summary>
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();

        /// <summary>Gets the look of the description.</summary>
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();

        /// <summary>Gets or sets the controller that gives the look.</summary>
        public IStyleController StyleController { get; set; }
    }
}
