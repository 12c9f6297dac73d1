/*
 * Chooses a single or multi selection model; SingleSelectionModel is the zero default.
 */
namespace QuareVel.UserInterface.ModelViewController
{
    public enum SelectionModelType
    { 
        SingleSelectionModel,
        MultiSelectionModel
    }
}
