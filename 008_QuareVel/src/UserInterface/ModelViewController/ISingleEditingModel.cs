namespace QuareVel.UserInterface.ModelViewController
{
    /// <summary>
    /// Provides a model to unambiguously manage the editing-state of certain entities - single vs. multiple entities.
    /// </summary>
    public interface ISingleEditingModel : IModel
    {
        /// <summary>
        /// Stores the current state of the model.
        /// </summary>
        void Store();

        /// <summary>
        /// Deletes the models single entity.
        /// </summary>
        void Delete();

        /// <summary>
        /// Cancels changes of the current model item.
        /// </summary>
        void CancelNewItem();

        /// <summary>
        /// Prepares a new entity to be added.
        /// </summary>
        void PrepareAddItem();

        /// <summary>
        /// Takes no entity, so it acts on the single current item this model manages, like Store
        /// and Delete.
        /// </summary>
        void RevertModifications();
    }
}
