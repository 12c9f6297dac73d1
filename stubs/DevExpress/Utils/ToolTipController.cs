// Stand-in for DevExpress.Utils.ToolTipController (DevExpress 13.2, not served): the tooltip settings of an editor,
// shown through a Windows Forms ToolTip.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>Shows the tooltips of the editors that it is set on.</summary>
    public class ToolTipController : Component
    {
        private readonly ToolTip toolTip = new ToolTip();

        /// <summary>Gets or sets the kind of tooltip.</summary>
        public ToolTipType ToolTipType { get; set; }

        /// <summary>Gets or sets how long (ms) a tooltip stays.</summary>
        public int AutoPopDelay { get => this.toolTip.AutoPopDelay; set => this.toolTip.AutoPopDelay = value; }

        /// <summary>Gets or sets whether tooltip text may hold HTML tags (the stand-in shows them as text).</summary>
        public bool AllowHtmlText { get; set; }

        /// <summary>Gets or sets where the tooltip shows.</summary>
        public ToolTipLocation ToolTipLocation { get; set; }

        /// <summary>Shows <paramref name="text"/> as the tooltip of <paramref name="control"/>.</summary>
        internal void SetToolTip(Control control, string text) => this.toolTip.SetToolTip(control, text);

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.toolTip.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
