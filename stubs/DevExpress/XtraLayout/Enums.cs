// Stand-in for the enumerations and the Padding of DevExpress.XtraLayout (DevExpress 13.2, not served).
namespace DevExpress.XtraLayout
{
    /// <summary>Whether an item's size constraints are the default ones or its own MinSize/MaxSize.</summary>
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    /// <summary>How the caption width of an item is found.</summary>
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }
}

namespace DevExpress.XtraLayout.Utils
{
    /// <summary>When a layout item shows.</summary>
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

    /// <summary>The inner space of a layout item or group.</summary>
    public struct Padding
    {
        /// <summary>Initializes a new instance of the <see cref="Padding"/> struct with the same space on each side.</summary>
        /// <param name="all">The space.</param>
        public Padding(int all) : this(all, all, all, all)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Padding"/> struct.</summary>
        /// <param name="left">The left space.</param>
        /// <param name="right">The right space.</param>
        /// <param name="top">The top space.</param>
        /// <param name="bottom">The bottom space.</param>
        public Padding(int left, int right, int top, int bottom)
        {
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
        }

        /// <summary>Gets or sets the left space.</summary>
        public int Left { get; set; }

        /// <summary>Gets or sets the right space.</summary>
        public int Right { get; set; }

        /// <summary>Gets or sets the top space.</summary>
        public int Top { get; set; }

        /// <summary>Gets or sets the bottom space.</summary>
        public int Bottom { get; set; }
    }
}
