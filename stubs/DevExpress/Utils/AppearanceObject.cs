// Stand-in for DevExpress.Utils.AppearanceObject, TextOptions and AppearanceOptions (DevExpress 13.2, not served):
// the look (colours, font, image, text alignment) that a control, item, column or cell is given. Setting a value
// raises Changed, so the owner applies it.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>Colours, font, image and text options of a control, item, column or cell.</summary>
    public class AppearanceObject
    {
        private Color backColor = Color.Empty;
        private Color backColor2 = Color.Empty;
        private Color foreColor = Color.Empty;
        private Color borderColor = Color.Empty;
        private Font font;
        private Image image;
        private ContentAlignment imageAlign = ContentAlignment.MiddleCenter;
        private Brush textBrush;

        /// <summary>Initializes a new instance of the <see cref="AppearanceObject"/> class.</summary>
        public AppearanceObject()
        {
            this.TextOptions = new TextOptions(this);
            this.Options = new AppearanceOptions();
        }

        /// <summary>Raised when a value is set.</summary>
        public event EventHandler Changed;

        /// <summary>Gets or sets the background colour.</summary>
        public Color BackColor { get => this.backColor; set { this.backColor = value; this.Options.UseBackColor = true; this.OnChanged(); } }

        /// <summary>Gets or sets the second background colour (of a gradient; the stand-in paints the first).</summary>
        public Color BackColor2 { get => this.backColor2; set { this.backColor2 = value; this.OnChanged(); } }

        /// <summary>Gets or sets the text colour.</summary>
        public Color ForeColor { get => this.foreColor; set { this.foreColor = value; this.Options.UseForeColor = true; this.OnChanged(); } }

        /// <summary>Gets or sets the border colour.</summary>
        public Color BorderColor { get => this.borderColor; set { this.borderColor = value; this.Options.UseBorderColor = true; this.OnChanged(); } }

        /// <summary>Gets or sets the font (null: the owner's own).</summary>
        public Font Font { get => this.font; set { this.font = value; this.Options.UseFont = value != null; this.OnChanged(); } }

        /// <summary>Gets or sets the image.</summary>
        public Image Image { get => this.image; set { this.image = value; this.Options.UseImage = value != null; this.OnChanged(); } }

        /// <summary>Gets or sets where the image sits.</summary>
        public ContentAlignment ImageAlign { get => this.imageAlign; set { this.imageAlign = value; this.OnChanged(); } }

        /// <summary>Gets or sets the brush that paints text (gauge labels).</summary>
        public Brush TextBrush { get => this.textBrush; set { this.textBrush = value; this.OnChanged(); } }

        /// <summary>Gets the text alignment options.</summary>
        public TextOptions TextOptions { get; }

        /// <summary>Gets the flags that say which values are used.</summary>
        public AppearanceOptions Options { get; }

        /// <summary>The text format for drawing text with these options.</summary>
        public StringFormat GetStringFormat()
        {
            var format = new StringFormat { Alignment = ToStringAlignment(this.TextOptions.HAlignment), LineAlignment = ToStringAlignment(this.TextOptions.VAlignment == VertAlignment.Default ? VertAlignment.Center : this.TextOptions.VAlignment) };
            if (this.TextOptions.WordWrap == WordWrap.NoWrap)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }

            format.Trimming = StringTrimming.EllipsisCharacter;
            return format;
        }

        /// <summary>The string alignment for a horizontal alignment.</summary>
        public static StringAlignment ToStringAlignment(HorzAlignment alignment) => alignment == HorzAlignment.Center ? StringAlignment.Center : alignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;

        /// <summary>The string alignment for a vertical alignment.</summary>
        public static StringAlignment ToStringAlignment(VertAlignment alignment) => alignment == VertAlignment.Center ? StringAlignment.Center : alignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near;

        /// <summary>The content alignment for a horizontal and vertical alignment.</summary>
        public static ContentAlignment ToContentAlignment(HorzAlignment horizontal, VertAlignment vertical)
        {
            int column = horizontal == HorzAlignment.Center ? 1 : horizontal == HorzAlignment.Far ? 2 : 0;
            int row = vertical == VertAlignment.Top ? 0 : vertical == VertAlignment.Bottom ? 2 : 1;
            return (ContentAlignment)(1 << (row * 4 + column));
        }

        internal void OnChanged() => this.Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>The text alignment and wrapping of an appearance.</summary>
    public class TextOptions
    {
        private readonly AppearanceObject owner;
        private HorzAlignment hAlignment;
        private VertAlignment vAlignment;
        private WordWrap wordWrap;

        internal TextOptions(AppearanceObject owner) => this.owner = owner;

        /// <summary>Gets or sets the horizontal alignment.</summary>
        public HorzAlignment HAlignment { get => this.hAlignment; set { this.hAlignment = value; this.owner.OnChanged(); } }

        /// <summary>Gets or sets the vertical alignment.</summary>
        public VertAlignment VAlignment { get => this.vAlignment; set { this.vAlignment = value; this.owner.OnChanged(); } }

        /// <summary>Gets or sets whether text wraps.</summary>
        public WordWrap WordWrap { get => this.wordWrap; set { this.wordWrap = value; this.owner.OnChanged(); } }
    }

    /// <summary>Which values of an appearance are used.</summary>
    public class AppearanceOptions
    {
        /// <summary>Gets or sets whether the background colour is used.</summary>
        public bool UseBackColor { get; set; }

        /// <summary>Gets or sets whether the border colour is used.</summary>
        public bool UseBorderColor { get; set; }

        /// <summary>Gets or sets whether the text colour is used.</summary>
        public bool UseForeColor { get; set; }

        /// <summary>Gets or sets whether the font is used.</summary>
        public bool UseFont { get; set; }

        /// <summary>Gets or sets whether the image is used.</summary>
        public bool UseImage { get; set; }

        /// <summary>Gets or sets whether the text options are used.</summary>
        public bool UseTextOptions { get; set; }
    }
}
