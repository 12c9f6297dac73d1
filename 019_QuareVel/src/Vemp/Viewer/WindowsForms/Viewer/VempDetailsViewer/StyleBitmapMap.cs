/*
 * Gives a named dictionary type that maps integer keys to Bitmap images and adds no members of its
 * own.
 */
using System.Collections.Generic;
using System.Drawing;

namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer
{
    public class StyleBitmapMap : Dictionary<int, Bitmap>
    {
    }
}
