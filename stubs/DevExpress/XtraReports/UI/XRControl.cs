// Stand-in for DevExpress.XtraReports.UI.XRControl and its helpers (DevExpress 13.2, not served): a report control
// with its bounds (in 1/100 inch), text, look (font, colours, borders, padding, alignment: taken from the control,
// else from its style, else from its parent), child controls, data bindings, formatting rules and BeforePrint.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>What a control prints when its bound value is null or repeats.</summary>
    public enum ValueSuppressType { Leave, Suppress, SuppressAndShrink, MergeByValue }

    /// <summary>Which band edges a control keeps its distance to (kept).</summary>
    [Flags]
    public enum VerticalAnchorStyles { None = 0, Top = 1, Bottom = 2, Both = 3 }

    /// <summary>A control of a report.</summary>
    public class XRControl : Component
    {
        private Font font;
        private Color? foreColor;
        private Color? backColor;
        private Color? borderColor;
        private BorderSide? borders;
        private float? borderWidth;
        private BorderDashStyle? borderDashStyle;
        private PaddingInfo? padding;
        private TextAlignment? textAlignment;

        /// <summary>Initializes a new instance of the <see cref="XRControl"/> class.</summary>
        public XRControl()
        {
            this.Controls = new XRControlCollection(this);
            this.DataBindings = new XRBindingCollection(this);
        }

        /// <summary>Raised before the control is laid out on a page (after its bindings took their values).</summary>
        public event PrintEventHandler BeforePrint;

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the text.</summary>
        public virtual string Text { get; set; } = string.Empty;

        /// <summary>Gets or sets data of the caller.</summary>
        public object Tag { get; set; }

        /// <summary>Gets or sets whether the control prints.</summary>
        public bool Visible { get; set; } = true;

        /// <summary>Gets or sets the top-left corner (1/100 inch).</summary>
        public PointF LocationF { get; set; }

        /// <summary>Gets or sets the top-left corner (1/100 inch).</summary>
        public PointFloat LocationFloat { get => new PointFloat(this.LocationF.X, this.LocationF.Y); set => this.LocationF = new PointF(value.X, value.Y); }

        /// <summary>Gets or sets the top-left corner (1/100 inch).</summary>
        public Point Location { get => Point.Round(this.LocationF); set => this.LocationF = value; }

        /// <summary>Gets or sets the size (1/100 inch).</summary>
        public virtual SizeF SizeF { get; set; } = new SizeF(100F, 23F);

        /// <summary>Gets or sets the size (1/100 inch).</summary>
        public Size Size { get => Size.Round(this.SizeF); set => this.SizeF = value; }

        /// <summary>Gets or sets the left edge.</summary>
        public float LeftF { get => this.LocationF.X; set => this.LocationF = new PointF(value, this.LocationF.Y); }

        /// <summary>Gets or sets the top edge.</summary>
        public float TopF { get => this.LocationF.Y; set => this.LocationF = new PointF(this.LocationF.X, value); }

        /// <summary>Gets or sets the width.</summary>
        public float WidthF { get => this.SizeF.Width; set => this.SizeF = new SizeF(value, this.SizeF.Height); }

        /// <summary>Gets or sets the height.</summary>
        public virtual float HeightF { get => this.SizeF.Height; set => this.SizeF = new SizeF(this.SizeF.Width, value); }

        /// <summary>Gets or sets the width.</summary>
        public int Width { get => (int)Math.Round(this.WidthF); set => this.WidthF = value; }

        /// <summary>Gets or sets the height.</summary>
        public int Height { get => (int)Math.Round(this.HeightF); set => this.HeightF = value; }

        /// <summary>Gets the bottom edge.</summary>
        public int Bottom => (int)Math.Round(this.TopF + this.HeightF);

        /// <summary>Gets or sets the font (null: the style's or the parent's).</summary>
        public Font Font { get => this.font ?? this.Parent?.Font ?? XtraReport.DefaultFont; set => this.font = value; }

        /// <summary>Gets or sets the text colour.</summary>
        public Color ForeColor { get => this.foreColor ?? this.Parent?.ForeColor ?? Color.Black; set => this.foreColor = value; }

        /// <summary>Gets or sets the background colour.</summary>
        public Color BackColor { get => this.backColor ?? this.Parent?.BackColor ?? Color.Transparent; set => this.backColor = value; }

        /// <summary>Gets or sets the border colour.</summary>
        public Color BorderColor { get => this.borderColor ?? this.Parent?.BorderColor ?? Color.Black; set => this.borderColor = value; }

        /// <summary>Gets or sets the sides with a border.</summary>
        public BorderSide Borders { get => this.borders ?? this.Parent?.Borders ?? BorderSide.None; set => this.borders = value; }

        /// <summary>Gets or sets the border width (in 1/96 inch).</summary>
        public float BorderWidth { get => this.borderWidth ?? this.Parent?.BorderWidth ?? 1F; set => this.borderWidth = value; }

        /// <summary>Gets or sets the border dash style.</summary>
        public BorderDashStyle BorderDashStyle { get => this.borderDashStyle ?? this.Parent?.BorderDashStyle ?? BorderDashStyle.Solid; set => this.borderDashStyle = value; }

        /// <summary>Gets or sets the inner space.</summary>
        public PaddingInfo Padding { get => this.padding ?? this.Parent?.Padding ?? new PaddingInfo(0, 0, 0, 0, 100F); set => this.padding = value; }

        /// <summary>Gets or sets where text sits.</summary>
        public TextAlignment TextAlignment { get => this.textAlignment ?? this.Parent?.TextAlignment ?? TextAlignment.TopLeft; set => this.textAlignment = value; }

        /// <summary>Gets or sets the style (of the report's style sheet).</summary>
        public string StyleName { get; set; }

        /// <summary>Gets or sets the style of even data rows.</summary>
        public string EvenStyleName { get; set; }

        /// <summary>Gets or sets the style of odd data rows.</summary>
        public string OddStyleName { get; set; }

        /// <summary>Gets which style values win over the control's own.</summary>
        public StylePriority StylePriority { get; } = new StylePriority();

        /// <summary>Gets or sets whether the control grows to its content.</summary>
        public bool CanGrow { get; set; } = true;

        /// <summary>Gets or sets whether the control shrinks when empty.</summary>
        public bool CanShrink { get; set; }

        /// <summary>Gets or sets whether the control is kept on one page (kept).</summary>
        public bool KeepTogether { get; set; }

        /// <summary>Gets or sets the band edges the control keeps its distance to (kept).</summary>
        public VerticalAnchorStyles AnchorVertical { get; set; }

        /// <summary>Gets the child controls.</summary>
        public XRControlCollection Controls { get; }

        /// <summary>Gets the data bindings.</summary>
        public XRBindingCollection DataBindings { get; }

        /// <summary>Gets the formatting rules.</summary>
        public FormattingRuleCollection FormattingRules { get; } = new FormattingRuleCollection();

        /// <summary>Gets or sets the parent control.</summary>
        [Browsable(false)]
        public XRControl Parent { get; internal set; }

        /// <summary>Gets the report that holds the control.</summary>
        [Browsable(false)]
        public XtraReport Report => this as XtraReport ?? this.Parent?.Report;

        /// <summary>Raises <see cref="BeforePrint"/>.</summary>
        /// <returns>Whether the handlers let the control print.</returns>
        internal bool RaiseBeforePrint()
        {
            var args = new PrintEventArgs();
            this.BeforePrint?.Invoke(this, args);
            return !args.Cancel;
        }

        /// <summary>Sets the property <paramref name="propertyName"/> from a bound value.</summary>
        internal virtual void SetBoundValue(string propertyName, object value, string formatString)
        {
            if (propertyName == "Text")
            {
                this.Text = value == null || value == DBNull.Value ? string.Empty : string.IsNullOrEmpty(formatString) ? Convert.ToString(value) : string.Format(formatString, value);
            }
            else if (propertyName == "Tag")
            {
                this.Tag = value;
            }
        }

        /// <summary>The look of the control as printed in a row of parity <paramref name="odd"/> (null: no data row).</summary>
        internal ResolvedLook Resolve(bool? odd)
        {
            var parent = this.Parent?.Resolve(odd) ?? ResolvedLook.Default;
            var styles = new[] { odd == null ? null : this.FindStyle(odd.Value ? this.OddStyleName : this.EvenStyleName), this.FindStyle(this.StyleName) }.Where(x => x != null).ToList();
            var priority = this.StylePriority;
            T Pick<T>(T? own, Func<XRControlStyle, T?> fromStyle, bool use, T inherited) where T : struct
            {
                var styled = styles.Select(fromStyle).FirstOrDefault(v => v.HasValue);
                return styled.HasValue && (use || !own.HasValue) ? styled.Value : own ?? inherited;
            }

            Color PickColor(Color? own, Func<XRControlStyle, Color> fromStyle, bool use, Color inherited) => Pick(own, st => fromStyle(st).IsEmpty ? (Color?)null : fromStyle(st), use, inherited);
            var styleFont = styles.Select(st => st.Font).FirstOrDefault(f => f != null);
            return new ResolvedLook
            {
                Font = styleFont != null && (priority.UseFont || this.font == null) ? styleFont : this.font ?? parent.Font,
                ForeColor = PickColor(this.foreColor, st => st.ForeColor, priority.UseForeColor, parent.ForeColor),
                BackColor = PickColor(this.backColor, st => st.BackColor, priority.UseBackColor, parent.BackColor),
                BorderColor = PickColor(this.borderColor, st => st.BorderColor, priority.UseBorderColor, parent.BorderColor),
                Borders = Pick(this.borders, st => st.Borders, priority.UseBorders, parent.Borders),
                BorderWidth = Pick(this.borderWidth, st => st.BorderWidth, priority.UseBorderWidth, parent.BorderWidth),
                BorderDashStyle = Pick(this.borderDashStyle, st => st.BorderDashStyle, priority.UseBorderDashStyle, parent.BorderDashStyle),
                Padding = Pick(this.padding, st => st.Padding, priority.UsePadding, parent.Padding),
                TextAlignment = Pick(this.textAlignment, st => st.TextAlignment, priority.UseTextAlignment, parent.TextAlignment),
            };
        }

        /// <summary>The style named <paramref name="name"/> of the report's style sheets, or null.</summary>
        private XRControlStyle FindStyle(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            for (var report = this.Report; report != null; report = report.Parent?.Report)
            {
                var style = report.StyleSheet.FirstOrDefault(st => st.Name == name);
                if (style != null)
                {
                    return style;
                }
            }

            return null;
        }
    }

    /// <summary>The look of a control as printed.</summary>
    internal sealed class ResolvedLook
    {
        /// <summary>Gets the look of a report without settings.</summary>
        public static ResolvedLook Default => new ResolvedLook { Font = XtraReport.DefaultFont, ForeColor = Color.Black, BackColor = Color.Transparent, BorderColor = Color.Black, BorderWidth = 1F, Padding = new PaddingInfo(0, 0, 0, 0, 100F) };

        public Font Font { get; set; }

        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public Color BorderColor { get; set; }

        public BorderSide Borders { get; set; }

        public float BorderWidth { get; set; }

        public BorderDashStyle BorderDashStyle { get; set; }

        public PaddingInfo Padding { get; set; }

        public TextAlignment TextAlignment { get; set; }
    }

    /// <summary>Which style values win over the control's own (all by default).</summary>
    public class StylePriority
    {
        /// <summary>Gets or sets whether the style's font wins.</summary>
        public bool UseFont { get; set; } = true;

        /// <summary>Gets or sets whether the style's text colour wins.</summary>
        public bool UseForeColor { get; set; } = true;

        /// <summary>Gets or sets whether the style's background colour wins.</summary>
        public bool UseBackColor { get; set; } = true;

        /// <summary>Gets or sets whether the style's border colour wins.</summary>
        public bool UseBorderColor { get; set; } = true;

        /// <summary>Gets or sets whether the style's borders win.</summary>
        public bool UseBorders { get; set; } = true;

        /// <summary>Gets or sets whether the style's border width wins.</summary>
        public bool UseBorderWidth { get; set; } = true;

        /// <summary>Gets or sets whether the style's border dash style wins.</summary>
        public bool UseBorderDashStyle { get; set; } = true;

        /// <summary>Gets or sets whether the style's padding wins.</summary>
        public bool UsePadding { get; set; } = true;

        /// <summary>Gets or sets whether the style's text alignment wins.</summary>
        public bool UseTextAlignment { get; set; } = true;
    }

    /// <summary>A named look of report controls.</summary>
    public class XRControlStyle : Component
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the font.</summary>
        public Font Font { get; set; }

        /// <summary>Gets or sets the text colour (empty: not set).</summary>
        public Color ForeColor { get; set; } = Color.Empty;

        /// <summary>Gets or sets the background colour (empty: not set).</summary>
        public Color BackColor { get; set; } = Color.Empty;

        /// <summary>Gets or sets the border colour (empty: not set).</summary>
        public Color BorderColor { get; set; } = Color.Empty;

        /// <summary>Gets or sets the sides with a border.</summary>
        public BorderSide? Borders { get; set; }

        /// <summary>Gets or sets the border width.</summary>
        public float? BorderWidth { get; set; }

        /// <summary>Gets or sets the border dash style.</summary>
        public BorderDashStyle? BorderDashStyle { get; set; }

        /// <summary>Gets or sets the inner space.</summary>
        public PaddingInfo? Padding { get; set; }

        /// <summary>Gets or sets where text sits.</summary>
        public TextAlignment? TextAlignment { get; set; }
    }

    /// <summary>The styles of a report.</summary>
    public class XRControlStyleSheet : Collection<XRControlStyle>
    {
        /// <summary>Adds styles.</summary>
        /// <param name="styles">The styles.</param>
        public void AddRange(XRControlStyle[] styles)
        {
            foreach (var style in styles)
            {
                this.Add(style);
            }
        }
    }

    /// <summary>The child controls of a control.</summary>
    public class XRControlCollection : Collection<XRControl>
    {
        private readonly XRControl owner;

        internal XRControlCollection(XRControl owner) => this.owner = owner;

        /// <summary>Adds controls.</summary>
        /// <param name="controls">The controls.</param>
        public void AddRange(XRControl[] controls)
        {
            foreach (var control in controls)
            {
                this.Add(control);
            }
        }

        /// <summary>Moves <paramref name="control"/> to <paramref name="index"/>.</summary>
        /// <param name="control">The control.</param>
        /// <param name="index">The position.</param>
        public void SetChildIndex(XRControl control, int index)
        {
            if (this.Remove(control))
            {
                this.Insert(Math.Max(0, Math.Min(index, this.Count)), control);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, XRControl item)
        {
            // A control added again (a designer adding a band its base already added) moves to the end.
            item.Parent?.Controls.Remove(item);
            base.InsertItem(Math.Min(index, this.Count), item);
            item.Parent = this.owner;
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }

    /// <summary>A property of a control bound to a data member.</summary>
    public class XRBinding
    {
        /// <summary>Initializes a new instance of the <see cref="XRBinding"/> class.</summary>
        /// <param name="propertyName">The property ("Text", "Image" ...).</param>
        /// <param name="dataSource">The data (null: the report's).</param>
        /// <param name="dataMember">The member path.</param>
        public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, string.Empty)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="XRBinding"/> class.</summary>
        /// <param name="propertyName">The property ("Text", "Image" ...).</param>
        /// <param name="dataSource">The data (null: the report's).</param>
        /// <param name="dataMember">The member path.</param>
        /// <param name="formatString">The composite format of the value ("{0:d}").</param>
        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            this.PropertyName = propertyName;
            this.DataSource = dataSource;
            this.DataMember = dataMember;
            this.FormatString = formatString;
        }

        /// <summary>Gets the property.</summary>
        public string PropertyName { get; }

        /// <summary>Gets the data.</summary>
        public object DataSource { get; }

        /// <summary>Gets the member path.</summary>
        public string DataMember { get; }

        /// <summary>Gets or sets the composite format.</summary>
        public string FormatString { get; set; }
    }

    /// <summary>The data bindings of a control.</summary>
    public class XRBindingCollection : Collection<XRBinding>
    {
        internal XRBindingCollection(XRControl owner) => this.Owner = owner;

        internal XRControl Owner { get; }

        /// <summary>Adds bindings.</summary>
        /// <param name="bindings">The bindings.</param>
        public void AddRange(XRBinding[] bindings)
        {
            foreach (var binding in bindings)
            {
                this.Add(binding);
            }
        }

        /// <summary>The binding of <paramref name="propertyName"/>, or null.</summary>
        /// <param name="propertyName">The property.</param>
        public XRBinding this[string propertyName] => this.FirstOrDefault(b => b.PropertyName == propertyName);
    }

    /// <summary>A look applied to a control or band when its condition holds for the current row.</summary>
    public class FormattingRule : Component
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the condition: "[Field] op value" terms joined by And (empty: always).</summary>
        public string Condition { get; set; } = string.Empty;

        /// <summary>Gets or sets the data the condition reads (null: the report's).</summary>
        public object DataSource { get; set; }

        /// <summary>Gets the look applied.</summary>
        public Formatting Formatting { get; } = new Formatting();
    }

    /// <summary>The look a formatting rule applies.</summary>
    public class Formatting
    {
        /// <summary>Gets or sets whether the control prints.</summary>
        public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default;

        /// <summary>Gets or sets the background colour (empty: unchanged).</summary>
        public Color BackColor { get; set; } = Color.Empty;

        /// <summary>Gets or sets the text colour (empty: unchanged).</summary>
        public Color ForeColor { get; set; } = Color.Empty;

        /// <summary>Gets or sets the font (null: unchanged).</summary>
        public Font Font { get; set; }
    }

    /// <summary>Formatting rules.</summary>
    public class FormattingRuleCollection : Collection<FormattingRule>
    {
        /// <summary>Adds rules.</summary>
        /// <param name="rules">The rules.</param>
        public void AddRange(FormattingRule[] rules)
        {
            foreach (var rule in rules)
            {
                this.Add(rule);
            }
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary>A point with float coordinates (report units).</summary>
    [TypeConverter(typeof(PointFloatConverter))]
    public struct PointFloat
    {
        /// <summary>Initializes a new instance of the <see cref="PointFloat"/> struct.</summary>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        public PointFloat(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>Gets or sets the x coordinate.</summary>
        public float X { get; set; }

        /// <summary>Gets or sets the y coordinate.</summary>
        public float Y { get; set; }
    }

    /// <summary>Reads a <see cref="PointFloat"/> from text "x, y" (resources).</summary>
    public class PointFloatConverter : TypeConverter
    {
        /// <inheritdoc/>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        /// <inheritdoc/>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string text)
            {
                var parts = text.Split(',');
                return new PointFloat(float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
