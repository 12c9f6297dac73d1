/*
 * Model for a selection collection and a focused item, with generic queries over subtypes T of
 * TEntity that ask about one selected or focused item.
 */
using System.Collections.Generic;

namespace QuareVel.UserInterface.ModelViewController
{
    public interface IMultiSelectionModel<TEntity> : IModel where TEntity : class, new()
    {
        void ChangeSelectedItems(ICollection<TEntity> multiSelection);

        bool IsOneItemSelected<T>() where T : TEntity;

        void ChangeFocusedItem(TEntity item);

        bool IsOneItemFocused<T>() where T : TEntity;

    }
}
