/*
 * Model holding one selected entity, with generic queries over subtypes T of TEntity about
 * selection and availability.
 */
namespace QuareVel.UserInterface.ModelViewController
{
    public interface ISingleSelectionModel<TEntity> : IModel where TEntity : class, new()
    {
        void ChangeSingleSelection(TEntity selection);

        bool IsOneItemSelected<T>() where T : TEntity;

        bool IsOneItemAvailable<T>() where T : TEntity;
    }
}
