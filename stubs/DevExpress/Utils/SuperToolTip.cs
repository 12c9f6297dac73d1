// Stand-in for DevExpress.Utils.SuperToolTip and SerializableAppearanceObject (DevExpress 13.2, not served): a
// tooltip with title and text, and an appearance kept by the designer.
namespace DevExpress.Utils
{
    /// <summary>A tooltip with a title and text.</summary>
    public class SuperToolTip
    {
    }

    /// <summary>An appearance kept by the designer.</summary>
    public class SerializableAppearanceObject : AppearanceObject
    {
    }
}
