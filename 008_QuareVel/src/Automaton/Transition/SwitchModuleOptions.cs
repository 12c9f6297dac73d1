using System;
using System.Diagnostics.Contracts;
using QuareVel.Automaton.Guard;

namespace QuareVel.Automaton.Transition
{
    /// <summary>
    /// Describes a switch to another module: the trigger that starts it, the module and the
    /// permissions it needs.
    /// </summary>
    public class SwitchModuleOptions
    {
        private readonly Guid[] permissionIds;

        #region propertys

        /// <summary>
        /// Gets the trigger that switches the module.
        /// </summary>
        public Trigger Trigger { get; private set; }

        /// <summary>
        /// Gets the type of the module switched to.
        /// </summary>
        public Type ModuleType { get; private set; }

        #endregion

        #region construction and finalization

        public SwitchModuleOptions(Trigger trigger, Type moduleType, params Guid[] permissionIds)
        {
            Contract.Requires<ArgumentNullException>(trigger != null);
            Contract.Requires<ArgumentNullException>(moduleType != null);

            this.Trigger = trigger;
            this.ModuleType = moduleType;
            this.permissionIds = permissionIds;
        }

        #endregion

        #region implementation

        /// <summary>
        /// Gets a guard that passes when the user holds any of the needed permissions.
        /// </summary>
        public PermissionGuard GetPermissionGuard()
        {
            return new PermissionGuard(this.permissionIds);
        }

        #endregion
    }
}
