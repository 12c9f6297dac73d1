// Stand-in for DevExpress.LookAndFeel (DevExpress 13.2, not served): the paint style of a control. The stand-in
// keeps it; the controls paint in the plain Windows Forms style.
namespace DevExpress.LookAndFeel
{
    /// <summary>The paint style.</summary>
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    /// <summary>The paint style of a control.</summary>
    public class UserLookAndFeel
    {
        /// <summary>Gets or sets the style.</summary>
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;

        /// <summary>Gets or sets whether the application's default style is used.</summary>
        public bool UseDefaultLookAndFeel { get; set; } = true;

        /// <summary>Gets or sets the look and feel this one follows (kept).</summary>
        public UserLookAndFeel ParentLookAndFeel { get; set; }
    }
}
