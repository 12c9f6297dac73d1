#region Using directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using global::DevExpress.XtraGrid.Views.Grid;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress
{
    /// <summary>
    /// Gives the grid views of the program their common settings and reads and sets their rows
    /// as the entities they show.
    /// </summary>
    public static class DevExpressGridViewHelper
    {
        #region Settings

        /// <summary>
        /// The common settings: no group panel and no grouping, columns fill the width and keep
        /// their places, no column menu, no filter editor.
        /// </summary>
        /// <param name="gridView">The grid view.</param>
        public static void InitializeGridView(this GridView gridView)
        {
            if (gridView == null)
            {
                return;
            }

            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ColumnAutoWidth = true;
            gridView.OptionsCustomization.AllowGroup = false;
            gridView.OptionsCustomization.AllowColumnMoving = false;
            gridView.OptionsCustomization.AllowQuickHideColumns = false;
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsFilter.AllowFilterEditor = false;
        }

        /// <summary>
        /// Makes the grid view read-only: its cells can't be edited, and no row is added or deleted.
        /// </summary>
        /// <param name="gridView">The grid view.</param>
        public static void SetReadOnly(this GridView gridView)
        {
            if (gridView == null)
            {
                return;
            }

            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsBehavior.ReadOnly = true;
            gridView.OptionsBehavior.AllowAddRows = global::DevExpress.Utils.DefaultBoolean.False;
            gridView.OptionsBehavior.AllowDeleteRows = global::DevExpress.Utils.DefaultBoolean.False;
        }

        #endregion

        #region Entities

        /// <summary>
        /// The entity of the focused row, or <c>null</c> (no row focused, or another type).
        /// </summary>
        /// <typeparam name="T">The type of the entities.</typeparam>
        /// <param name="gridView">The grid view.</param>
        /// <returns>The entity.</returns>
        public static T GetFocusedEntity<T>(this GridView gridView) where T : class
        {
            return gridView == null ? null : gridView.GetRow(gridView.FocusedRowHandle) as T;
        }

        /// <summary>
        /// The entities of the selected rows, in the order of the rows.
        /// </summary>
        /// <typeparam name="T">The type of the entities.</typeparam>
        /// <param name="gridView">The grid view.</param>
        /// <returns>The entities (empty when none is selected), as the view models take a selection.</returns>
        public static ObservableCollection<T> GetSelectedEntities<T>(this GridView gridView) where T : class
        {
            if (gridView == null)
            {
                return new ObservableCollection<T>();
            }

            return new ObservableCollection<T>(gridView.GetSelectedRows().Select(handle => gridView.GetRow(handle) as T).Where(entity => entity != null));
        }

        /// <summary>
        /// Focuses and selects the row of <paramref name="entity"/>; the selection of the other rows goes.
        /// </summary>
        /// <param name="gridView">The grid view.</param>
        /// <param name="entity">The entity.</param>
        /// <returns><c>true</c> if the grid shows the entity.</returns>
        public static bool SelectAndFocusEntity(this GridView gridView, object entity)
        {
            if (gridView == null || entity == null)
            {
                return false;
            }

            for (int handle = 0; handle < gridView.RowCount; handle++)
            {
                if (Equals(gridView.GetRow(handle), entity))
                {
                    gridView.ClearSelection();
                    gridView.FocusedRowHandle = handle;
                    gridView.SelectRow(handle);
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
