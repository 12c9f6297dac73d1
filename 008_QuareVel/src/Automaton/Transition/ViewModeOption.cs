using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using QuareVel.Automaton.Guard;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Transition
{
    /// <summary>
    /// Describes a view mode a module starts in: the state it leads to, the permissions it needs
    /// and the view modes that take precedence over it.
    /// </summary>
    public class ViewModeOption
    {
        private readonly PermissionGuardComposition permissionGuard = new PermissionGuardComposition();

        #region propertys

        /// <summary>
        /// Gets the view mode.
        /// </summary>
        public ViewModeType ViewMode { get; private set; }

        /// <summary>
        /// Gets the state the module starts in with this view mode.
        /// </summary>
        public State State { get; private set; }

        /// <summary>
        /// Gets the guard that passes when the user holds any of the needed permissions.
        /// </summary>
        public PermissionGuard PermissionGuard
        {
            get { return this.permissionGuard; }
        }

        /// <summary>
        /// Gets the view modes that, when allowed, are started instead of this one.
        /// </summary>
        public List<ViewModeType> PreventedByAnyViewMode { get; private set; }

        #endregion

        #region construction and finalization

        public ViewModeOption(ViewModeType viewMode, State state)
        {
            Contract.Requires<ArgumentNullException>(state != null);

            this.ViewMode = viewMode;
            this.State = state;
            this.PreventedByAnyViewMode = new List<ViewModeType>();
        }

        #endregion

        #region implementation

        public ViewModeOption NeedsAnyPermission(params Guid[] permissionIds)
        {
            this.permissionGuard.Add(new PermissionGuard(permissionIds));
            return this;
        }

        public ViewModeOption PreventedByViewMode(ViewModeType viewMode)
        {
            this.PreventedByAnyViewMode.Add(viewMode);
            return this;
        }

        #endregion
    }
}
