using System.Collections.Generic;
using System.Diagnostics;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// A guard for executing a list of permission guards.
    /// </summary>
    [DebuggerDisplay ("{this.Name}")]
    public class PermissionGuardComposition : PermissionGuard
    {
        /// <summary>
        /// Members combine as OR: one passing guard grants permission.
        /// </summary>
        private readonly List<PermissionGuard> permissionGuards = new List<PermissionGuard> ();

        /// <summary>
        /// Gets the number of PermissionGuards.
        /// </summary>
        public int Count
        {
            get
            {
                int numberOfPermissionGuards = 0;
                if (permissionGuards != null)
                    numberOfPermissionGuards = permissionGuards.Count;
                return numberOfPermissionGuards;
            }
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public PermissionGuardComposition () : base ()
        {
            Name = "PermissionGuardComposition";
        }

        /// <summary>
        /// Adds an guard to this instance if the given guard is not null.
        /// </summary>
        /// <param name="permissionGuard">PermissionGuard</param>
        public void Add (PermissionGuard permissionGuard)
        {
            // Null guards are dropped silently, so Count reflects only the non-null guards added.
            if (permissionGuard != null)
                permissionGuards.Add (permissionGuard);
        }

        /// <summary>
        /// Execute all guards.
        /// </summary>
        /// <param name="e">TriggerEventArgs</param>
        /// <returns>bool</returns>
        public override bool Execute (TriggerEventArgs e)
        {
            // An empty composition grants permission.
            if (permissionGuards == null || permissionGuards.Count == 0)
            {
                return true;
            }

            // Stops at the first member that passes, so later members are not evaluated. False
            // only if every member fails.
            foreach (PermissionGuard permissionGuard in permissionGuards)
            {
                if (permissionGuard.Execute (TriggerEventArgs.Empty))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
