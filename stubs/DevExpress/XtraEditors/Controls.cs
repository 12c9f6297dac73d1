// Stand-in for DevExpress.XtraEditors.SimpleButton, LabelControl, PanelControl and XtraUserControl (DevExpress 13.2,
// not served): a button, a label whose Appearance gives its font, colours, alignment and image, a panel and a user
// control.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>A push button.</summary>
    public class SimpleButton : Button
    {
        /// <summary>Initializes a new instance of the <see cref="SimpleButton"/> class.</summary>
        public SimpleButton()
        {
            // Mono's button keeps its caption 4 pixels off each edge and draws no line that does not fit; a button
            // of 20 pixels, as the layouts give, would show none. The caption may use the frame's height.
            this.Padding = new Padding(0, -2, 0, -2);
            this.Appearance.Changed += (s, e) => this.ApplyAppearance();
        }

        /// <summary>Gets the look of the button.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Gets or sets where the image sits.</summary>
        public ImageLocation ImageLocation
        {
            get => this.imageLocation;
            set
            {
                this.imageLocation = value;
                this.ImageAlign = value == ImageLocation.MiddleLeft ? ContentAlignment.MiddleLeft : value == ImageLocation.MiddleRight ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
                this.TextImageRelation = value == ImageLocation.MiddleLeft ? TextImageRelation.ImageBeforeText : value == ImageLocation.MiddleRight ? TextImageRelation.TextBeforeImage : TextImageRelation.Overlay;
            }
        }

        /// <summary>Gets or sets whether the image takes the text colour (kept).</summary>
        public DefaultBoolean AllowGlyphSkinning { get; set; }

        /// <summary>Gets or sets the controller that gives the look.</summary>
        public IStyleController StyleController { get; set; }

        private ImageLocation imageLocation;

        private void ApplyAppearance()
        {
            if (this.Appearance.Options.UseBackColor && !this.Appearance.BackColor.IsEmpty)
            {
                this.BackColor = this.Appearance.BackColor;
            }

            if (this.Appearance.Options.UseForeColor && !this.Appearance.ForeColor.IsEmpty)
            {
                this.ForeColor = this.Appearance.ForeColor;
            }

            if (this.Appearance.Font != null)
            {
                this.Font = this.Appearance.Font;
            }

            if (this.Appearance.Image != null)
            {
                this.Image = this.Appearance.Image;
            }
        }
    }

    /// <summary>A label.</summary>
    public class LabelControl : Label
    {
        private bool allowHtmlString;

        /// <summary>Initializes a new instance of the <see cref="LabelControl"/> class.</summary>
        public LabelControl()
        {
            this.AutoSize = true;
            this.Appearance.Changed += (s, e) => this.ApplyAppearance();
        }

        /// <summary>Gets the look of the label.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Gets or sets whether the text may hold HTML tags (the stand-in shows the text without them).</summary>
        public bool AllowHtmlString
        {
            get => this.allowHtmlString;
            set
            {
                this.allowHtmlString = value;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets where the image sits beside the text.</summary>
        public ImageAlignToText ImageAlignToText { get; set; }

        /// <summary>Gets or sets the controller that gives the look.</summary>
        public IStyleController StyleController { get; set; }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!this.allowHtmlString && this.Image == null)
            {
                base.OnPaint(e);
                return;
            }

            var bounds = this.ClientRectangle;
            if (this.Image != null)
            {
                var imageTop = this.ImageAlignToText == ImageAlignToText.LeftBottom ? bounds.Bottom - this.Image.Height : this.ImageAlignToText == ImageAlignToText.LeftTop ? bounds.Top : bounds.Top + (bounds.Height - this.Image.Height) / 2;
                e.Graphics.DrawImage(this.Image, bounds.Left, imageTop, this.Image.Width, this.Image.Height);
                if (this.ImageAlignToText != ImageAlignToText.None)
                {
                    bounds = Rectangle.FromLTRB(bounds.Left + this.Image.Width + 4, bounds.Top, bounds.Right, bounds.Bottom);
                }
            }

            var text = this.allowHtmlString ? Regex.Replace(this.Text ?? string.Empty, "<[^>]*>", string.Empty) : this.Text;
            TextRenderer.DrawText(e.Graphics, text, this.Font, bounds, this.Enabled ? this.ForeColor : SystemColors.GrayText, ToTextFormatFlags(this.TextAlign) | TextFormatFlags.WordBreak);
        }

        private static TextFormatFlags ToTextFormatFlags(ContentAlignment alignment)
        {
            var flags = TextFormatFlags.Left;
            if ((alignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
            {
                flags = TextFormatFlags.HorizontalCenter;
            }
            else if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
            {
                flags = TextFormatFlags.Right;
            }

            if ((alignment & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
            {
                flags |= TextFormatFlags.VerticalCenter;
            }
            else if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
            {
                flags |= TextFormatFlags.Bottom;
            }

            return flags;
        }

        private void ApplyAppearance()
        {
            if (this.Appearance.Options.UseBackColor && !this.Appearance.BackColor.IsEmpty)
            {
                this.BackColor = this.Appearance.BackColor;
            }

            if (this.Appearance.Options.UseForeColor && !this.Appearance.ForeColor.IsEmpty)
            {
                this.ForeColor = this.Appearance.ForeColor;
            }

            if (this.Appearance.Font != null)
            {
                this.Font = this.Appearance.Font;
            }

            if (this.Appearance.Image != null)
            {
                this.Image = this.Appearance.Image;
                this.ImageAlign = this.Appearance.ImageAlign;
            }

            var options = this.Appearance.TextOptions;
            if (options.HAlignment != HorzAlignment.Default || options.VAlignment != VertAlignment.Default)
            {
                this.TextAlign = AppearanceObject.ToContentAlignment(options.HAlignment, options.VAlignment);
            }

            this.Invalidate();
        }
    }

    /// <summary>A panel.</summary>
    public class PanelControl : Panel, System.ComponentModel.ISupportInitialize
    {
        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit()
        {
        }
    }

    /// <summary>A user control.</summary>
    public class XtraUserControl : UserControl
    {
    }
}
