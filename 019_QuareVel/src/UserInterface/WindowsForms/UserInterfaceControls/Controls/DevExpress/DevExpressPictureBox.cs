#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using QuareVel.UserInterface.Controls;
using QuareVel.UserInterface.Fields;
using System.Drawing;
using System.IO;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress
{
    /// <summary>
    /// A picture editor bound through <see cref="Value"/> (an image, or the bytes of one), with the
    /// editing states of this framework.
    /// </summary>
    [ToolboxItem(true)]
    public class DevExpressPictureBox : global::DevExpress.XtraEditors.PictureEdit, ISupportEditingValidation
    {
        #region Fields

        /// <summary>The shared editing behaviour.</summary>
        private readonly EditorBehavior behavior;

        /// <summary>Whether the bound value is the bytes of the image rather than the image.</summary>
        private bool valueIsBytes;

        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="DevExpressPictureBox"/> class.</summary>
        public DevExpressPictureBox()
        {
            this.behavior = new EditorBehavior(this, readOnly => this.Properties.ReadOnly = readOnly);
            this.EditValueChanged += (s, e) =>
            {
                this.behavior.OnValueChanged(this.Image);
                this.ValueChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        #endregion

        #region Events

        /// <summary>Raised when <see cref="Value"/> changes (data bindings listen to it).</summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value: the image, handed back in the form it was set in (image or bytes).
        /// </summary>
        [Bindable(true)]
        [DefaultValue(null)]
        public object Value
        {
            get
            {
                if (!this.valueIsBytes || this.Image == null)
                {
                    return this.Image;
                }

                using (var stream = new MemoryStream())
                {
                    this.Image.Save(stream, this.Image.RawFormat.Guid == Guid.Empty || this.Image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp) ? System.Drawing.Imaging.ImageFormat.Png : this.Image.RawFormat);
                    return stream.ToArray();
                }
            }
            set
            {
                this.valueIsBytes = value is byte[];
                this.behavior.SetValue(value, v => this.EditValue = v);
            }
        }

        /// <summary>
        /// Sets the image shown after the model already took it (the user loaded a picture), so the
        /// change is marked as the user's.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image UiValue
        {
            get { return this.Image; }
            set
            {
                // The user's value: a change in the editor that has the focus (a step of the undo history).
                this.Focus();
                this.EditValue = value;
            }
        }

        #endregion

        #region ISupportEditingValidation

        /// <summary>Gets or sets whether the value can't be changed.</summary>
        [DefaultValue(false)]
        public bool IsReadOnly { get { return this.behavior.IsReadOnly; } set { this.behavior.IsReadOnly = value; } }

        /// <summary>Gets or sets whether the editor is shown.</summary>
        [DefaultValue(true)]
        public bool IsActive { get { return this.behavior.IsActive; } set { this.behavior.IsActive = value; } }

        /// <summary>Gets or sets whether the editor only takes the focus on its way.</summary>
        [DefaultValue(false)]
        public bool IsNavigationOnly { get { return this.behavior.IsNavigationOnly; } set { this.behavior.IsNavigationOnly = value; } }

        /// <summary>Gets or sets whether the editor's changes are left out of the undo history.</summary>
        [DefaultValue(false)]
        public bool IsUndoDisabled { get { return this.behavior.IsUndoDisabled; } set { this.behavior.IsUndoDisabled = value; } }

        /// <summary>Gets or sets whether a value changed by the user is marked.</summary>
        [DefaultValue(false)]
        public bool ShowModified { get { return this.behavior.ShowModified; } set { this.behavior.ShowModified = value; } }

        /// <summary>Gets or sets the name of the model member that the editor shows.</summary>
        [DefaultValue(null)]
        public string UniqueModelMemberIdentifier { get { return this.behavior.UniqueModelMemberIdentifier; } set { this.behavior.UniqueModelMemberIdentifier = value; } }

        /// <summary>Gets or sets whether the editor undoes a change.</summary>
        [DefaultValue(false)]
        public bool IsUndoing { get { return this.behavior.IsUndoing; } set { this.behavior.IsUndoing = value; } }

        /// <summary>Gets or sets the format of the value shown.</summary>
        [DefaultValue(null)]
        public string FormatString { get { return this.behavior.FormatString; } set { this.behavior.FormatString = value; } }

        /// <summary>Gets or sets whether a value must be entered.</summary>
        [DefaultValue(false)]
        public bool IsMandatory { get { return this.behavior.IsMandatory; } set { this.behavior.IsMandatory = value; } }

        /// <summary>Gets or sets the validator of the value.</summary>
        [DefaultValue(null)]
        public ICustomValidator Validator { get { return this.behavior.Validator; } set { this.behavior.Validator = value; } }

        /// <summary>Gets the message of the last validation that failed.</summary>
        [Browsable(false)]
        public string ValidationMessage { get { return this.behavior.ValidationMessage; } }

        /// <summary>Gets whether the program is setting the value.</summary>
        [Browsable(false)]
        public bool IsValueSetting { get { return this.behavior.IsValueSetting; } }

        /// <summary>Checks the value: a mandatory editor needs one, and the validator must accept it.</summary>
        /// <returns><c>true</c> if the value is valid.</returns>
        public bool Validate()
        {
            return this.behavior.Validate(this.Value);
        }

        #endregion
    }
}
