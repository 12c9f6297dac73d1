using System;
using System.Diagnostics;
using System.Linq;
using QuareVel.Permission;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// Passes when the logged-in user holds any of the given permissions, or when none is given.
    /// </summary>
    [DebuggerDisplay("{this.Name}")]
    public class PermissionGuard : GuardBase
    {
        private readonly Guid[] permissionIds;

        public PermissionGuard(params Guid[] permissionIds)
        {
            this.permissionIds = permissionIds ?? new Guid[0];
            Name = "PermissionGuard";
        }

        /// <summary>
        /// Executes the guard's evaluation.
        /// </summary>
        /// <param name="e">TriggerEventArgs</param>
        /// <returns>bool</returns>
        public override bool Execute(TriggerEventArgs e)
        {
            return this.permissionIds.Length == 0 || this.permissionIds.Any(id => PermissionManager.Instance.HasPermission(id));
        }
    }
}
