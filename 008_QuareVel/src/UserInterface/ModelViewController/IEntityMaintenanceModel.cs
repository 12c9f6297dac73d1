/*
 * Model contract for saving, deleting, refreshing and reverting entities of a class T that has a
 * parameterless constructor.
 */
using System.Collections.Generic;

namespace QuareVel.UserInterface.ModelViewController
{
    public interface IEntityMaintenanceModel<T> : IModel where T : class, new()
    {
        void Save();

        void Delete(T entity);

        void Delete(IEnumerable<T> entities);

        void Refresh(T entity);

        void RevertEntityChanges(T entity);
    }
}
