// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItem and its kinds (DevExpress 13.2, not served): the
// settings of an editor (its "Properties"), shared by a standalone editor and by grid columns that edit or show
// their cells with it. A change of a setting raises PropertiesChanged, so the editor applies it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;
        private BorderStyles borderStyle;

        /// <summary>Initializes a new instance of the <see cref="RepositoryItem"/> class.</summary>
        public RepositoryItem()
        {
            this.Appearance.Changed += (s, e) => this.OnPropertiesChanged();
        }

        /// <summary>Raised when the value of an editor with these settings changed.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>Raised when the value of an editor with these settings is about to change (each keystroke).</summary>
        public event ChangingEventHandler EditValueChanging;

        /// <summary>Raised when an editor with these settings gets the focus.</summary>
        public event EventHandler Enter;

        /// <summary>Raised when an editor with these settings loses the focus.</summary>
        public event EventHandler Leave;

        /// <summary>Raised when a setting changes.</summary>
        internal event EventHandler PropertiesChanged;

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets the appearance of the editor.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Gets the appearance when disabled.</summary>
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();

        /// <summary>Gets the appearance when read-only.</summary>
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();

        /// <summary>Gets the appearance when focused.</summary>
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();

        /// <summary>Gets the look and feel.</summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary>Gets or sets the border.</summary>
        public BorderStyles BorderStyle { get => this.borderStyle; set { this.borderStyle = value; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets whether the value can be changed.</summary>
        public bool ReadOnly { get => this.readOnly; set { this.readOnly = value; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets whether the editor's height follows its font.</summary>
        public bool AutoHeight { get; set; } = true;

        /// <summary>Gets or sets the shortcut menu of the editor.</summary>
        public ContextMenu ContextMenu { get; set; }

        /// <summary>Gets or sets when EditValueChanged is raised.</summary>
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

        /// <summary>Gets or sets the pause in typing (ms) after which a buffered EditValueChanged is raised.</summary>
        public int EditValueChangedDelay { get; set; } = 500;

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer): the editor applies the settings.</summary>
        public void EndInit() => this.OnPropertiesChanged();

        /// <summary>The display text of <paramref name="value"/> in a cell shown with these settings.</summary>
        internal virtual string GetDisplayText(object value) => value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value);

        /// <summary>The image of <paramref name="value"/> in a cell shown with these settings, or null.</summary>
        internal virtual Image GetDisplayImage(object value) => null;

        /// <summary>Creates an editor that edits with these settings (for bar items and cells).</summary>
        internal virtual Control CreateEditor() => new TextEdit(this as RepositoryItemTextEdit ?? new RepositoryItemTextEdit());

        /// <summary>Gets or sets whether the events are held back (while a grid sets up an in-place editor).</summary>
        internal bool SuppressEvents { get; set; }

        internal void RaiseEditValueChanged(object sender, EventArgs e)
        {
            if (!this.SuppressEvents)
            {
                this.EditValueChanged?.Invoke(sender, e);
            }
        }

        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) => this.EditValueChanging?.Invoke(sender, e);

        internal void RaiseEnter(object sender, EventArgs e) => this.Enter?.Invoke(sender, e);

        internal void RaiseLeave(object sender, EventArgs e) => this.Leave?.Invoke(sender, e);

        /// <summary>Raises <see cref="PropertiesChanged"/>.</summary>
        protected void OnPropertiesChanged() => this.PropertiesChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>The settings of a text edit.</summary>
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int maxLength;
        private string nullText = string.Empty;

        /// <summary>Gets or sets the longest text (0: no limit).</summary>
        public int MaxLength { get => this.maxLength; set { this.maxLength = value; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets the text shown when there is no value.</summary>
        public string NullText { get => this.nullText; set { this.nullText = value ?? string.Empty; this.OnPropertiesChanged(); } }

        /// <summary>Gets how the value is displayed.</summary>
        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        /// <summary>Gets how the value is displayed (same as <see cref="DisplayFormat"/>).</summary>
        public FormatInfo Format => this.DisplayFormat;

        /// <summary>Gets the input mask.</summary>
        public MaskProperties Mask { get; } = new MaskProperties();

        /// <inheritdoc/>
        internal override string GetDisplayText(object value) => value == null || value == DBNull.Value ? this.NullText : this.DisplayFormat.GetDisplayText(value);
    }

    /// <summary>The settings of a memo (multi-line text) edit.</summary>
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        /// <inheritdoc/>
        internal override Control CreateEditor() => new MemoEdit(this);
    }

    /// <summary>The settings of a button edit.</summary>
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        /// <inheritdoc/>
        internal override Control CreateEditor() => new ButtonEdit(this);

        private TextEditStyles textEditStyle;

        /// <summary>Initializes a new instance of the <see cref="RepositoryItemButtonEdit"/> class.</summary>
        public RepositoryItemButtonEdit()
        {
            this.Buttons.Changed += (s, e) => this.OnPropertiesChanged();
        }

        /// <summary>Raised when a button of an editor with these settings is pressed.</summary>
        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Gets the buttons.</summary>
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        /// <summary>Gets or sets whether the text can be typed.</summary>
        public TextEditStyles TextEditStyle { get => this.textEditStyle; set { this.textEditStyle = value; this.OnPropertiesChanged(); } }

        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) => this.ButtonClick?.Invoke(sender, e);
    }

    /// <summary>The settings of a combo box edit.</summary>
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        /// <inheritdoc/>
        internal override Control CreateEditor() => new ComboBoxEdit(this);

        /// <summary>Initializes a new instance of the <see cref="RepositoryItemComboBox"/> class.</summary>
        public RepositoryItemComboBox()
        {
            this.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
            this.Items.Changed += (s, e) => this.OnPropertiesChanged();
        }

        /// <summary>Raised when the selected item of an editor with these settings changes.</summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>Gets the items.</summary>
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        /// <summary>Gets or sets whether the mouse wheel changes the selection.</summary>
        public bool AllowMouseWheel { get; set; } = true;

        /// <summary>Gets the items the list shows.</summary>
        internal virtual System.Collections.Generic.IEnumerable<object> ListItems => this.Items;

        /// <summary>The value of a list item.</summary>
        internal virtual object ValueOf(object item) => item;

        /// <summary>The list item of a value, or null.</summary>
        internal virtual object ItemOf(object value) => this.Items.Contains(value) ? value : null;

        internal void RaiseSelectedValueChanged(object sender, EventArgs e) => this.SelectedValueChanged?.Invoke(sender, e);
    }

    /// <summary>The settings of an image combo box: values shown by an image and/or a text.</summary>
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        /// <summary>Initializes a new instance of the <see cref="RepositoryItemImageComboBox"/> class.</summary>
        public RepositoryItemImageComboBox()
        {
            this.Items.Changed += (s, e) => this.OnPropertiesChanged();
        }

        /// <summary>Gets the items.</summary>
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();

        /// <summary>Gets or sets the small images the items pick by index.</summary>
        public ImageCollection SmallImages { get; set; }

        /// <summary>Gets or sets the large images (the stand-in shows the small ones when set).</summary>
        public ImageCollection LargeImages { get; set; }

        /// <summary>Gets or sets where the image sits.</summary>
        public HorzAlignment GlyphAlignment { get; set; }

        /// <summary>Gets or sets when the list drops down.</summary>
        public ShowDropDown ShowDropDown { get; set; }

        /// <summary>Gets the appearance of the list.</summary>
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();

        /// <inheritdoc/>
        internal override string GetDisplayText(object value)
        {
            var item = this.Items.GetItem(value);
            return item == null ? base.GetDisplayText(value) : item.Description ?? string.Empty;
        }

        /// <inheritdoc/>
        internal override System.Collections.Generic.IEnumerable<object> ListItems => this.Items;

        /// <inheritdoc/>
        internal override object ValueOf(object item) => (item as ImageComboBoxItem)?.Value;

        /// <inheritdoc/>
        internal override object ItemOf(object value) => this.Items.GetItem(value);

        /// <inheritdoc/>
        internal override Image GetDisplayImage(object value)
        {
            var item = this.Items.GetItem(value);
            return item == null ? null : (this.SmallImages ?? this.LargeImages)?.GetImage(item.ImageIndex);
        }
    }

    /// <summary>The settings of a look-up edit: a list from a data source, showing one member and keeping another.</summary>
    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        /// <inheritdoc/>
        internal override Control CreateEditor() => new LookUpEdit(this);

        private object dataSource;
        private string displayMember = string.Empty;
        private string valueMember = string.Empty;

        /// <summary>Initializes a new instance of the <see cref="RepositoryItemLookUpEdit"/> class.</summary>
        public RepositoryItemLookUpEdit()
        {
            this.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
            this.Columns.Changed += (s, e) => this.OnPropertiesChanged();
        }

        /// <summary>Gets or sets the list.</summary>
        public object DataSource { get => this.dataSource; set { this.dataSource = value; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets the member shown.</summary>
        public string DisplayMember { get => this.displayMember; set { this.displayMember = value ?? string.Empty; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets the member kept as the value.</summary>
        public string ValueMember { get => this.valueMember; set { this.valueMember = value ?? string.Empty; this.OnPropertiesChanged(); } }

        /// <summary>Gets the columns of the list.</summary>
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
    }

    /// <summary>The settings of a check edit.</summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        /// <inheritdoc/>
        internal override Control CreateEditor() => new CheckEdit(this);

        private string caption = string.Empty;

        /// <summary>Gets or sets the caption beside the box.</summary>
        public string Caption { get => this.caption; set { this.caption = value ?? string.Empty; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets whether the box can get the focus.</summary>
        public bool AllowFocused { get; set; } = true;

        /// <summary>Gets or sets whether the caption sizes the editor.</summary>
        public bool AutoWidth { get; set; }

        /// <inheritdoc/>
        internal override string GetDisplayText(object value) => value is bool b ? (b ? "\u2611" : "\u2610") : base.GetDisplayText(value);
    }

    /// <summary>The settings of a toggle switch.</summary>
    public class RepositoryItemToggleSwitch : RepositoryItemCheckEdit
    {
        /// <inheritdoc/>
        internal override Control CreateEditor() => new ToggleSwitch(this);

        private string onText = "On";
        private string offText = "Off";

        /// <summary>Gets or sets the text shown when on.</summary>
        public string OnText { get => this.onText; set { this.onText = value; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets the text shown when off.</summary>
        public string OffText { get => this.offText; set { this.offText = value; this.OnPropertiesChanged(); } }
    }

    /// <summary>The settings of a picture edit.</summary>
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        /// <inheritdoc/>
        internal override Control CreateEditor() => new PictureEdit(this);

        private PictureSizeMode sizeMode;
        private ContentAlignment pictureAlignment = ContentAlignment.MiddleCenter;

        /// <summary>Gets or sets how the image is sized.</summary>
        public PictureSizeMode SizeMode { get => this.sizeMode; set { this.sizeMode = value; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets where the image sits.</summary>
        public ContentAlignment PictureAlignment { get => this.pictureAlignment; set { this.pictureAlignment = value; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets the text shown when there is no image.</summary>
        public string NullText { get; set; }

        /// <summary>Gets or sets the image shown while loading.</summary>
        public Image InitialImage { get; set; }

        /// <summary>Gets or sets the image shown when loading fails.</summary>
        public Image ErrorImage { get; set; }

        /// <summary>Gets or sets whether the picture's own menu shows.</summary>
        public bool ShowMenu { get; set; } = true;

        /// <summary>Gets or sets whether the picture scrolls by dragging.</summary>
        public bool AllowScrollViaMouseDrag { get; set; }

        /// <summary>Gets or sets whether the mouse wheel zooms or scrolls.</summary>
        public bool AllowMouseWheel { get; set; } = true;

        /// <summary>Gets or sets whether the picture can get the focus.</summary>
        public bool AllowFocused { get; set; } = true;

        /// <inheritdoc/>
        internal override string GetDisplayText(object value) => string.Empty;

        /// <inheritdoc/>
        internal override Image GetDisplayImage(object value) => value as Image ?? (value is byte[] bytes ? Image.FromStream(new System.IO.MemoryStream(bytes)) : null);
    }

    /// <summary>The settings of a progress bar.</summary>
    public class RepositoryItemProgressBar : RepositoryItem
    {
        /// <inheritdoc/>
        internal override Control CreateEditor() => new ProgressBarControl(this);

        private int minimum;
        private int maximum = 100;
        private ProgressKind progressKind;

        /// <summary>Gets or sets the smallest position.</summary>
        public int Minimum { get => this.minimum; set { this.minimum = value; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets the largest position.</summary>
        public int Maximum { get => this.maximum; set { this.maximum = value; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets the direction.</summary>
        public ProgressKind ProgressKind { get => this.progressKind; set { this.progressKind = value; this.OnPropertiesChanged(); } }

        /// <summary>Gets or sets how the progress is drawn.</summary>
        public ProgressViewStyle ProgressViewStyle { get; set; }
    }

    /// <summary>The settings of a marquee progress bar.</summary>
    public class RepositoryItemMarqueeProgressBar : RepositoryItemProgressBar
    {
        /// <inheritdoc/>
        internal override Control CreateEditor() => new MarqueeProgressBarControl(this);

    }

    /// <summary>The settings of a radio group.</summary>
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        /// <inheritdoc/>
        internal override Control CreateEditor() => new RadioGroup(this);

        /// <summary>Initializes a new instance of the <see cref="RepositoryItemRadioGroup"/> class.</summary>
        public RepositoryItemRadioGroup()
        {
            this.Items.Changed += (s, e) => this.OnPropertiesChanged();
        }

        /// <summary>Gets the items.</summary>
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    }
}
