/*
 * MVC view that also exposes its selected items as a non-generic ICollection.
 */
using System.Collections;

namespace QuareVel.UserInterface.ModelViewController
{
    public interface IMultiSelectionMvcView : IMvcView
    {
        ICollection SelectedItems { get; }
    }
}
