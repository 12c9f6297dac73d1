// Stand-in for the element base classes and collections of System.Windows.Forms.DataVisualization.Charting (the
// Microsoft chart control): every element knows the element or chart that holds it, so a change redraws the chart;
// named collections give unnamed elements a name ("Series1", "ChartArea1", ...) and find elements by name.
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A part of a chart.</summary>
    public abstract class ChartElement
    {
        /// <summary>Gets or sets an object that the caller keeps with the element.</summary>
        public object Tag { get; set; }

        /// <summary>Gets or sets the element or collection that holds this element.</summary>
        internal object Parent { get; set; }

        /// <summary>Gets the chart that shows this element, or null.</summary>
        internal Chart Chart
        {
            get
            {
                object current = this.Parent;
                while (current != null)
                {
                    switch (current)
                    {
                        case Chart chart:
                            return chart;
                        case ChartElement element:
                            current = element.Parent;
                            break;
                        case IChartElementCollection collection:
                            current = collection.Owner;
                            break;
                        default:
                            return null;
                    }
                }

                return null;
            }
        }

        /// <summary>Redraws the chart that shows this element.</summary>
        internal void Invalidate()
        {
            this.Chart?.InvalidateLayout();
        }

        /// <summary>Sets a field and redraws the chart when the value changes.</summary>
        /// <typeparam name="T">The type of the field.</typeparam>
        /// <param name="field">The field.</param>
        /// <param name="value">The new value.</param>
        protected void Set<T>(ref T field, T value)
        {
            if (!Equals(field, value))
            {
                field = value;
                this.Invalidate();
            }
        }
    }

    /// <summary>A part of a chart with a name.</summary>
    public abstract class ChartNamedElement : ChartElement
    {
        private string name = string.Empty;

        /// <summary>Initializes a new instance of the <see cref="ChartNamedElement"/> class.</summary>
        protected ChartNamedElement()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ChartNamedElement"/> class.</summary>
        /// <param name="name">The name.</param>
        protected ChartNamedElement(string name)
        {
            this.name = name ?? string.Empty;
        }

        /// <summary>Gets or sets the name, unique in its collection.</summary>
        public virtual string Name
        {
            get => this.name;
            set
            {
                if (this.Parent is IChartElementCollection collection && value != this.name)
                {
                    collection.CheckName(value, this);
                }

                this.Set(ref this.name, value ?? string.Empty);
            }
        }
    }

    /// <summary>What elements see of the collection that holds them.</summary>
    internal interface IChartElementCollection
    {
        /// <summary>Gets the element or chart that holds the collection.</summary>
        object Owner { get; }

        /// <summary>Throws when another element of the collection has <paramref name="name"/>.</summary>
        /// <param name="name">The name.</param>
        /// <param name="element">The element that is to take the name.</param>
        void CheckName(string name, ChartElement element);
    }

    /// <summary>A collection of chart elements that redraws the chart when it changes.</summary>
    /// <typeparam name="T">The type of the elements.</typeparam>
    public abstract class ChartElementCollection<T> : Collection<T>, IChartElementCollection
        where T : ChartElement
    {
        /// <summary>Initializes a new instance of the <see cref="ChartElementCollection{T}"/> class.</summary>
        /// <param name="owner">The element or chart that holds the collection.</param>
        internal ChartElementCollection(object owner)
        {
            this.Owner = owner;
        }

        /// <summary>Gets the element or chart that holds the collection.</summary>
        internal object Owner { get; }

        /// <inheritdoc/>
        object IChartElementCollection.Owner => this.Owner;

        /// <inheritdoc/>
        void IChartElementCollection.CheckName(string name, ChartElement element)
        {
            this.CheckName(name, element);
        }

        /// <summary>Throws when another element of the collection has <paramref name="name"/>.</summary>
        /// <param name="name">The name.</param>
        /// <param name="element">The element that is to take the name.</param>
        internal virtual void CheckName(string name, ChartElement element)
        {
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            this.Adopt(item);
            base.InsertItem(index, item);
            this.Changed();
        }

        /// <inheritdoc/>
        protected override void SetItem(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            this.Release(this[index]);
            this.Adopt(item);
            base.SetItem(index, item);
            this.Changed();
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            this.Release(this[index]);
            base.RemoveItem(index);
            this.Changed();
        }

        /// <inheritdoc/>
        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                this.Release(item);
            }

            base.ClearItems();
            this.Changed();
        }

        /// <summary>Makes <paramref name="item"/> an element of this collection.</summary>
        /// <param name="item">The element.</param>
        internal virtual void Adopt(T item)
        {
            item.Parent = this;
        }

        /// <summary>Redraws the chart.</summary>
        private void Changed()
        {
            switch (this.Owner)
            {
                case Chart chart:
                    chart.InvalidateLayout();
                    break;
                case ChartElement element:
                    element.Invalidate();
                    break;
            }
        }

        /// <summary>Lets <paramref name="item"/> go, when this collection holds it.</summary>
        /// <param name="item">The element.</param>
        private void Release(T item)
        {
            if (item.Parent == this)
            {
                item.Parent = null;
            }
        }
    }

    /// <summary>A collection of named chart elements.</summary>
    /// <typeparam name="T">The type of the elements.</typeparam>
    public abstract class ChartNamedElementCollection<T> : ChartElementCollection<T>
        where T : ChartNamedElement
    {
        private readonly string namePrefix;

        /// <summary>Initializes a new instance of the <see cref="ChartNamedElementCollection{T}"/> class.</summary>
        /// <param name="owner">The element or chart that holds the collection.</param>
        /// <param name="namePrefix">The prefix of the names given to unnamed elements.</param>
        internal ChartNamedElementCollection(object owner, string namePrefix)
            : base(owner)
        {
            this.namePrefix = namePrefix;
        }

        /// <summary>Gets the element named <paramref name="name"/>.</summary>
        /// <param name="name">The name.</param>
        /// <returns>The element.</returns>
        /// <exception cref="ArgumentException">No element has the name.</exception>
        public T this[string name] => this.FindByName(name) ?? throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "A chart element with the name '{0}' could not be found in the '{1}'.", name, this.GetType().Name));

        /// <summary>Finds the element named <paramref name="name"/>.</summary>
        /// <param name="name">The name.</param>
        /// <returns>The element, or null.</returns>
        public T FindByName(string name)
        {
            return this.FirstOrDefault(item => item.Name == name);
        }

        /// <inheritdoc/>
        internal override void CheckName(string name, ChartElement element)
        {
            if (this.Any(item => item != element && item.Name == name))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "A chart element with the name '{0}' already exists in the '{1}'.", name, this.GetType().Name));
            }
        }

        /// <inheritdoc/>
        internal override void Adopt(T item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                var number = 1;
                while (this.FindByName(this.namePrefix + number.ToString(CultureInfo.InvariantCulture)) != null)
                {
                    number++;
                }

                item.Name = this.namePrefix + number.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                this.CheckName(item.Name, item);
            }

            base.Adopt(item);
        }
    }

    /// <summary>The chart areas of a chart.</summary>
    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart chart)
            : base(chart, "ChartArea")
        {
        }

        /// <summary>Adds a new chart area named <paramref name="name"/>.</summary>
        /// <param name="name">The name.</param>
        /// <returns>The chart area.</returns>
        public ChartArea Add(string name)
        {
            var area = new ChartArea(name);
            this.Add(area);
            return area;
        }
    }

    /// <summary>The series of a chart.</summary>
    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(Chart chart)
            : base(chart, "Series")
        {
        }

        /// <summary>Adds a new series named <paramref name="name"/> (named by the chart when empty).</summary>
        /// <param name="name">The name.</param>
        /// <returns>The series.</returns>
        public Series Add(string name)
        {
            var series = new Series(name);
            this.Add(series);
            return series;
        }
    }

    /// <summary>The legends of a chart.</summary>
    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection(Chart chart)
            : base(chart, "Legend")
        {
        }

        /// <summary>Adds a new legend named <paramref name="name"/>.</summary>
        /// <param name="name">The name.</param>
        /// <returns>The legend.</returns>
        public Legend Add(string name)
        {
            var legend = new Legend(name);
            this.Add(legend);
            return legend;
        }
    }

    /// <summary>The titles of a chart.</summary>
    public class TitleCollection : ChartNamedElementCollection<Title>
    {
        internal TitleCollection(Chart chart)
            : base(chart, "Title")
        {
        }

        /// <summary>Adds a new title that shows <paramref name="text"/>.</summary>
        /// <param name="text">The text.</param>
        /// <returns>The title.</returns>
        public Title Add(string text)
        {
            var title = new Title(text);
            this.Add(title);
            return title;
        }
    }

    /// <summary>The annotations of a chart.</summary>
    public class AnnotationCollection : ChartNamedElementCollection<Annotation>
    {
        internal AnnotationCollection(Chart chart)
            : base(chart, "Annotation")
        {
        }
    }

    /// <summary>The named images of a chart, used by marker images and image annotations.</summary>
    public class NamedImagesCollection : ChartNamedElementCollection<NamedImage>
    {
        internal NamedImagesCollection(Chart chart)
            : base(chart, "NamedImage")
        {
        }
    }

    /// <summary>The columns of a legend.</summary>
    public class LegendCellColumnCollection : ChartNamedElementCollection<LegendCellColumn>
    {
        internal LegendCellColumnCollection(Legend legend)
            : base(legend, "Column")
        {
        }
    }

    /// <summary>The custom labels of an axis.</summary>
    public class CustomLabelsCollection : ChartElementCollection<CustomLabel>
    {
        internal CustomLabelsCollection(Axis axis)
            : base(axis)
        {
        }
    }

    /// <summary>The strip lines of an axis.</summary>
    public class StripLinesCollection : ChartElementCollection<StripLine>
    {
        internal StripLinesCollection(Axis axis)
            : base(axis)
        {
        }
    }
}
