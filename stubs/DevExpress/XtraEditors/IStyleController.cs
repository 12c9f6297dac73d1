// Stand-in for DevExpress.XtraEditors.IStyleController (DevExpress 13.2, not served): what gives editors a common
// look; the layout control is one. The stand-in's editors keep it and paint in their own Windows Forms style.
namespace DevExpress.XtraEditors
{
    /// <summary>Gives editors a common look.</summary>
    public interface IStyleController
    {
    }

    /// <summary>Where a label's image sits beside its text.</summary>
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }

    /// <summary>Where a button's image sits.</summary>
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight, TopCenter, BottomCenter }

    /// <summary>Where the text of a data navigator sits.</summary>
    public enum NavigatorButtonsTextLocation { None, Center, End, Begin }
}
