// Stand-in for the item classes of DevExpress.XtraEditors.Controls (DevExpress 13.2, not served): combo box items,
// image combo box items, radio group items and look-up columns.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A list of items that tells its owner when it changes.</summary>
    /// <typeparam name="T">The item type.</typeparam>
    public class NotifyingCollection<T> : Collection<T>
    {
        private int updating;

        /// <summary>Raised when the items change (not between BeginUpdate and EndUpdate).</summary>
        internal event EventHandler Changed;

        /// <summary>Adds items.</summary>
        /// <param name="items">The items.</param>
        public void AddRange(IEnumerable<T> items)
        {
            this.BeginUpdate();
            foreach (var item in items)
            {
                this.Add(item);
            }

            this.EndUpdate();
        }

        /// <summary>Holds back the change notice until <see cref="EndUpdate"/>.</summary>
        public void BeginUpdate() => this.updating++;

        /// <summary>Ends <see cref="BeginUpdate"/> and tells the owner.</summary>
        public void EndUpdate()
        {
            this.updating--;
            this.OnChanged();
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            this.OnChanged();
        }

        /// <inheritdoc/>
        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            this.OnChanged();
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            this.OnChanged();
        }

        /// <inheritdoc/>
        protected override void ClearItems()
        {
            base.ClearItems();
            this.OnChanged();
        }

        private void OnChanged()
        {
            if (this.updating <= 0)
            {
                this.Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The items of a combo box edit.</summary>
    public class ComboBoxItemCollection : NotifyingCollection<object>
    {
        /// <summary>Adds items.</summary>
        /// <param name="items">The items.</param>
        public void AddRange(object[] items) => base.AddRange(items);
    }

    /// <summary>An item of an image combo box: a value shown by the image at an index.</summary>
    public class ImageComboBoxItem
    {
        /// <summary>Initializes a new instance of the <see cref="ImageComboBoxItem"/> class.</summary>
        public ImageComboBoxItem()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ImageComboBoxItem"/> class.</summary>
        /// <param name="description">The text.</param>
        /// <param name="value">The value.</param>
        /// <param name="imageIndex">The image index.</param>
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            this.Description = description;
            this.Value = value;
            this.ImageIndex = imageIndex;
        }

        /// <summary>Gets or sets the text.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the value.</summary>
        public object Value { get; set; }

        /// <summary>Gets or sets the index of the image.</summary>
        public int ImageIndex { get; set; } = -1;

        /// <inheritdoc/>
        public override string ToString() => this.Description ?? Convert.ToString(this.Value);
    }

    /// <summary>The items of an image combo box.</summary>
    public class ImageComboBoxItemCollection : NotifyingCollection<ImageComboBoxItem>
    {
        /// <summary>Adds items.</summary>
        /// <param name="items">The items.</param>
        public void AddRange(ImageComboBoxItem[] items) => base.AddRange(items);

        /// <summary>The item with <paramref name="value"/>, or null.</summary>
        internal ImageComboBoxItem GetItem(object value)
        {
            foreach (var item in this)
            {
                if (Equals(item.Value, value))
                {
                    return item;
                }
            }

            return null;
        }
    }

    /// <summary>An item of a radio group: a value and its text.</summary>
    public class RadioGroupItem
    {
        /// <summary>Initializes a new instance of the <see cref="RadioGroupItem"/> class.</summary>
        /// <param name="value">The value.</param>
        /// <param name="description">The text.</param>
        public RadioGroupItem(object value, string description)
        {
            this.Value = value;
            this.Description = description;
        }

        /// <summary>Gets or sets the value.</summary>
        public object Value { get; set; }

        /// <summary>Gets or sets the text.</summary>
        public string Description { get; set; }
    }

    /// <summary>The items of a radio group.</summary>
    public class RadioGroupItemCollection : NotifyingCollection<RadioGroupItem>
    {
        /// <summary>Adds items.</summary>
        /// <param name="items">The items.</param>
        public void AddRange(RadioGroupItem[] items) => base.AddRange(items);
    }

    /// <summary>A column of a look-up edit's list.</summary>
    public class LookUpColumnInfo
    {
        /// <summary>Initializes a new instance of the <see cref="LookUpColumnInfo"/> class.</summary>
        /// <param name="fieldName">The field shown.</param>
        /// <param name="caption">The column caption.</param>
        public LookUpColumnInfo(string fieldName, string caption) : this(fieldName, caption, 0)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="LookUpColumnInfo"/> class.</summary>
        /// <param name="fieldName">The field shown.</param>
        /// <param name="caption">The column caption.</param>
        /// <param name="width">The column width.</param>
        public LookUpColumnInfo(string fieldName, string caption, int width)
        {
            this.FieldName = fieldName;
            this.Caption = caption;
            this.Width = width;
        }

        /// <summary>Gets or sets the field shown.</summary>
        public string FieldName { get; set; }

        /// <summary>Gets or sets the caption.</summary>
        public string Caption { get; set; }

        /// <summary>Gets or sets the width.</summary>
        public int Width { get; set; }
    }

    /// <summary>The columns of a look-up edit's list.</summary>
    public class LookUpColumnInfoCollection : NotifyingCollection<LookUpColumnInfo>
    {
        /// <summary>Adds columns.</summary>
        /// <param name="columns">The columns.</param>
        public void AddRange(LookUpColumnInfo[] columns) => base.AddRange(columns);
    }

    /// <summary>A value typed into a look-up edit that is not in its list.</summary>
    public class GetNotInListValueEventArgs : EventArgs
    {
    }
}
