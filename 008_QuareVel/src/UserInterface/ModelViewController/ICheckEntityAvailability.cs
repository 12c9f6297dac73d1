/*
 * Answers, as booleans, whether entities are available, selected or focused.
 */
namespace QuareVel.UserInterface.ModelViewController
{
    public interface ICheckEntityAvailability<TEntity>
    {
        bool AreEntitiesAvailable();

        bool AreEntitiesSelected();

        bool IsEntityFocused();
    }
}
