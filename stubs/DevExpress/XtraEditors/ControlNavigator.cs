// Stand-in for DevExpress.XtraEditors.ControlNavigator and IEditValue (DevExpress 13.2, not served): the record
// navigator of a grid (its settings are kept; the stand-in's grid shows no navigator), and what the grid's in-place
// editors share.
using System;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>The record navigator of a grid.</summary>
    public class ControlNavigator : Control
    {
        /// <summary>Gets or sets where the text sits.</summary>
        public NavigatorButtonsTextLocation TextLocation { get; set; }

        /// <summary>Gets or sets the tooltip text.</summary>
        public string ToolTip { get; set; }

        /// <summary>Gets or sets the tooltip title.</summary>
        public string ToolTipTitle { get; set; }

        /// <summary>Gets or sets the tooltip icon.</summary>
        public ToolTipIconType ToolTipIconType { get; set; }

        /// <summary>Gets or sets whether the tooltip may hold HTML.</summary>
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
    }

    /// <summary>An editor with a value: what the grid's in-place editing needs.</summary>
    internal interface IEditValue
    {
        /// <summary>Raised when the value changes.</summary>
        event EventHandler EditValueChanged;

        /// <summary>Gets or sets the value.</summary>
        object EditValue { get; set; }
    }
}
