// Stand-in for DevExpress.XtraGauges (DevExpress 13.2, not served): a gauge control that draws state indicator
// gauges (the "traffic light"): each indicator is a lamp drawn in the colour of its current state's shape (light 1,
// neutral: grey; light 2: red; light 3: yellow; light 4 and on: green), with text labels; the gauge's components
// are scaled from their model coordinates into the gauge's bounds.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGauges.Base;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Drawing;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Win.Base;
using DevExpress.XtraGauges.Win.Gauges.State;

namespace DevExpress.XtraGauges.Base
{
    /// <summary>A gauge of a gauge control.</summary>
    public interface IGauge
    {
        /// <summary>Gets or sets the bounds in the control.</summary>
        Rectangle Bounds { get; set; }

        /// <summary>Draws the gauge.</summary>
        /// <param name="graphics">The graphics.</param>
        void Draw(Graphics graphics);
    }
}

namespace DevExpress.XtraGauges.Core.Base
{
    /// <summary>A point in a gauge's model coordinates.</summary>
    public struct PointF2D
    {
        /// <summary>Initializes a new instance of the <see cref="PointF2D"/> struct.</summary>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        public PointF2D(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>Gets or sets the x coordinate.</summary>
        public float X { get; set; }

        /// <summary>Gets or sets the y coordinate.</summary>
        public float Y { get; set; }
    }
}

namespace DevExpress.XtraGauges.Core.Drawing
{
    /// <summary>A solid brush given as "Color:Name".</summary>
    public class SolidBrushObject
    {
        /// <summary>Initializes a new instance of the <see cref="SolidBrushObject"/> class.</summary>
        /// <param name="description">"Color:" and a colour name or #RRGGBB.</param>
        public SolidBrushObject(string description)
        {
            var name = (description ?? string.Empty).Replace("Color:", string.Empty).Trim();
            this.Color = name.Length == 0 ? Color.Black : ColorTranslator.FromHtml(name);
        }

        /// <summary>Gets the colour.</summary>
        public Color Color { get; }
    }
}

namespace DevExpress.XtraGauges.Core.Model
{
    /// <summary>The shape (and colour) of an indicator state.</summary>
    public enum StateIndicatorShapeType { CircularNeutral, CircularOn, ElectricLight1, ElectricLight2, ElectricLight3, ElectricLight4 }

    /// <summary>A state of a state indicator.</summary>
    public interface IIndicatorState
    {
        /// <summary>Gets or sets the name.</summary>
        string Name { get; set; }

        /// <summary>Gets or sets the shape.</summary>
        StateIndicatorShapeType ShapeType { get; set; }
    }

    /// <summary>A state of a state indicator.</summary>
    public class IndicatorState : IIndicatorState
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the shape.</summary>
        public StateIndicatorShapeType ShapeType { get; set; }
    }

    /// <summary>The states of an indicator.</summary>
    public class IndicatorStateCollection : Collection<IIndicatorState>
    {
        /// <summary>Adds states.</summary>
        /// <param name="states">The states.</param>
        public void AddRange(IIndicatorState[] states)
        {
            foreach (var state in states)
            {
                this.Add(state);
            }
        }
    }
}

namespace DevExpress.XtraGauges.Win
{
    /// <summary>A control that draws gauges over its background.</summary>
    public class GaugeControl : Control, ISupportInitialize
    {
        /// <summary>Initializes a new instance of the <see cref="GaugeControl"/> class.</summary>
        public GaugeControl()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            this.Gauges = new GaugeCollection(this);
            this.BackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>Gets the gauges.</summary>
        public GaugeCollection Gauges { get; }

        /// <summary>Gets or sets the border.</summary>
        public BorderStyles BorderStyle { get; set; }

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit() => this.Invalidate();

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var gauge in this.Gauges)
            {
                gauge.Draw(e.Graphics);
            }

            if (this.BorderStyle == BorderStyles.Simple)
            {
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }
        }
    }

    /// <summary>The gauges of a gauge control.</summary>
    public class GaugeCollection : Collection<IGauge>
    {
        private readonly GaugeControl owner;

        internal GaugeCollection(GaugeControl owner) => this.owner = owner;

        /// <summary>Adds gauges.</summary>
        /// <param name="gauges">The gauges.</param>
        public void AddRange(IGauge[] gauges)
        {
            foreach (var gauge in gauges)
            {
                this.Add(gauge);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, IGauge item)
        {
            base.InsertItem(index, item);
            if (item is StateIndicatorGauge gauge)
            {
                gauge.Owner = this.owner;
            }

            this.owner.Invalidate();
        }
    }
}

namespace DevExpress.XtraGauges.Win.Base
{
    /// <summary>A text on a gauge.</summary>
    public class LabelComponent : Component, ISupportInitialize
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the centre in model coordinates.</summary>
        public PointF2D Position { get; set; } = new PointF2D(125F, 125F);

        /// <summary>Gets or sets the size in model units.</summary>
        public SizeF Size { get; set; } = new SizeF(100F, 25F);

        /// <summary>Gets or sets the drawing order (kept).</summary>
        public int ZOrder { get; set; }

        /// <summary>Gets the look of the text.</summary>
        public GaugeTextAppearance AppearanceText { get; } = new GaugeTextAppearance();

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit()
        {
        }
    }

    /// <summary>The look of a gauge text.</summary>
    public class GaugeTextAppearance
    {
        /// <summary>Gets or sets the font.</summary>
        public Font Font { get; set; }

        /// <summary>Gets or sets the brush.</summary>
        public SolidBrushObject TextBrush { get; set; }
    }

    /// <summary>The labels of a gauge.</summary>
    public class LabelComponentCollection : Collection<LabelComponent>
    {
        /// <summary>Adds labels.</summary>
        /// <param name="labels">The labels.</param>
        public void AddRange(LabelComponent[] labels)
        {
            foreach (var label in labels)
            {
                this.Add(label);
            }
        }
    }
}

namespace DevExpress.XtraGauges.Win.Gauges.State
{
    /// <summary>A lamp that shows one of its states.</summary>
    public class StateIndicatorComponent : Component, ISupportInitialize
    {
        private int stateIndex;

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the centre in model coordinates.</summary>
        public PointF2D Center { get; set; } = new PointF2D(125F, 125F);

        /// <summary>Gets or sets the size in model units.</summary>
        public SizeF Size { get; set; } = new SizeF(100F, 100F);

        /// <summary>Gets the states.</summary>
        public IndicatorStateCollection States { get; } = new IndicatorStateCollection();

        /// <summary>Gets or sets the index of the state shown.</summary>
        public int StateIndex
        {
            get => this.stateIndex;
            set
            {
                this.stateIndex = value;
                this.Gauge?.Owner?.Invalidate();
            }
        }

        /// <summary>Gets or sets the gauge that holds the lamp.</summary>
        internal StateIndicatorGauge Gauge { get; set; }

        /// <summary>Gets the colour of the state shown.</summary>
        internal Color StateColor
        {
            get
            {
                var state = this.stateIndex >= 0 && this.stateIndex < this.States.Count ? this.States[this.stateIndex] : null;
                switch (state?.ShapeType)
                {
                    case StateIndicatorShapeType.ElectricLight2: return Color.Red;
                    case StateIndicatorShapeType.ElectricLight3: return Color.Gold;
                    case StateIndicatorShapeType.ElectricLight4:
                    case StateIndicatorShapeType.CircularOn: return Color.LimeGreen;
                    default: return Color.DimGray;
                }
            }
        }

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit()
        {
        }
    }

    /// <summary>A gauge of lamps and texts.</summary>
    public class StateIndicatorGauge : Component, IGauge, ISupportInitialize
    {
        /// <summary>Initializes a new instance of the <see cref="StateIndicatorGauge"/> class.</summary>
        public StateIndicatorGauge()
        {
            this.Indicators = new StateIndicatorComponentCollection(this);
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the bounds in the control.</summary>
        public Rectangle Bounds { get; set; }

        /// <summary>Gets the lamps.</summary>
        public StateIndicatorComponentCollection Indicators { get; }

        /// <summary>Gets the texts.</summary>
        public LabelComponentCollection Labels { get; } = new LabelComponentCollection();

        /// <summary>Gets or sets the control that draws the gauge.</summary>
        internal Control Owner { get; set; }

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit() => this.Owner?.Invalidate();

        /// <summary>Draws the lamps and texts, scaled from their model extent into <see cref="Bounds"/>.</summary>
        /// <param name="graphics">The graphics.</param>
        public void Draw(Graphics graphics)
        {
            var parts = this.Indicators.Select(i => Box(i.Center, i.Size)).Concat(this.Labels.Select(l => Box(l.Position, l.Size))).ToList();
            if (parts.Count == 0)
            {
                return;
            }

            var extent = parts.Aggregate(RectangleF.Union);
            var bounds = this.Bounds.IsEmpty && this.Owner != null ? this.Owner.ClientRectangle : this.Bounds;
            float scale = Math.Min(bounds.Width / extent.Width, bounds.Height / extent.Height);
            float left = bounds.Left + (bounds.Width - extent.Width * scale) / 2 - extent.Left * scale;
            float top = bounds.Top + (bounds.Height - extent.Height * scale) / 2 - extent.Top * scale;
            RectangleF Map(RectangleF r) => new RectangleF(left + r.Left * scale, top + r.Top * scale, r.Width * scale, r.Height * scale);

            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            foreach (var indicator in this.Indicators)
            {
                var lamp = Map(Box(indicator.Center, indicator.Size));
                lamp.Inflate(-lamp.Width * 0.1f, -lamp.Height * 0.1f);
                using (var brush = new SolidBrush(indicator.StateColor))
                {
                    graphics.FillEllipse(brush, lamp);
                }

                graphics.DrawEllipse(Pens.Black, lamp);
            }

            foreach (var label in this.Labels.Where(l => !string.IsNullOrEmpty(l.Text)))
            {
                var font = label.AppearanceText.Font ?? SystemFonts.DefaultFont;
                using (var scaled = new Font(font.FontFamily, Math.Max(1f, font.Size * scale), font.Style))
                using (var brush = new SolidBrush(label.AppearanceText.TextBrush?.Color ?? Color.Black))
                using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    graphics.DrawString(label.Text, scaled, brush, Map(Box(label.Position, label.Size)), format);
                }
            }
        }

        private static RectangleF Box(PointF2D center, SizeF size) => new RectangleF(center.X - size.Width / 2, center.Y - size.Height / 2, size.Width, size.Height);
    }

    /// <summary>The lamps of a gauge.</summary>
    public class StateIndicatorComponentCollection : Collection<StateIndicatorComponent>
    {
        private readonly StateIndicatorGauge gauge;

        internal StateIndicatorComponentCollection(StateIndicatorGauge gauge) => this.gauge = gauge;

        /// <summary>Adds lamps.</summary>
        /// <param name="indicators">The lamps.</param>
        public void AddRange(StateIndicatorComponent[] indicators)
        {
            foreach (var indicator in indicators)
            {
                this.Add(indicator);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, StateIndicatorComponent item)
        {
            base.InsertItem(index, item);
            item.Gauge = this.gauge;
        }
    }
}
