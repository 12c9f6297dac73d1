// Stand-in for DevExpress.XtraEditors.Mask (DevExpress 13.2, not served): the input mask of a text edit. The
// stand-in knows the regular-expression mask that the parts use: text that doesn't match is not kept.
namespace DevExpress.XtraEditors.Mask
{
    /// <summary>How a mask completes typed text.</summary>
    public enum AutoCompleteType { Default, None, Strong, Optimistic }

    /// <summary>The kind of mask.</summary>
    public enum MaskType { None, RegEx }

    /// <summary>The input mask of a text edit.</summary>
    public class MaskProperties
    {
        /// <summary>Gets or sets the kind of mask.</summary>
        public MaskType MaskType { get; set; }

        /// <summary>Gets or sets the mask (a regular expression for <see cref="MaskType.RegEx"/>).</summary>
        public string EditMask { get; set; } = string.Empty;

        /// <summary>Gets or sets how typed text is completed.</summary>
        public AutoCompleteType AutoComplete { get; set; }

        /// <summary>Gets or sets whether blanks are ignored.</summary>
        public bool IgnoreMaskBlank { get; set; } = true;

        /// <summary>Gets or sets whether placeholders show.</summary>
        public bool ShowPlaceHolders { get; set; } = true;

        /// <summary>Gets or sets whether the mask formats the displayed text.</summary>
        public bool UseMaskAsDisplayFormat { get; set; }

        /// <summary>Whether <paramref name="text"/> is allowed by the mask.</summary>
        internal bool IsMatch(string text) => this.MaskType != MaskType.RegEx || string.IsNullOrEmpty(this.EditMask) || System.Text.RegularExpressions.Regex.IsMatch(text ?? string.Empty, "^(?:" + this.EditMask + ")$");
    }
}
