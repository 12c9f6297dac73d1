/*
 * Exposes UI manager contributions. Context page categories and toolbar elements are observable
 * collections, so only these two raise change notifications; toolbar options and status bar
 * elements are plain lists of objects.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuareVel.UserInterface.ModelViewController
{
    public interface ISupportUserInterfaceManager
    {
        ObservableCollection<object> ContextPageCategories { get; }

        ObservableCollection<object> ToolbarElements { get; }

        List<object> ToolBarOptions { get; }

        List<object> StatusBarElements { get; }
    }
}
