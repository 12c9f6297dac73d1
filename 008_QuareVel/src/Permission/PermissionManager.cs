/*
 * Singleton facade that forwards permission checks by Guid to whatever IPermissionManager is
 * assigned to ConcretePermissionManager.
 */
using System;
using QuareVel.Singleton;

namespace QuareVel.Permission
{
    public class PermissionManager
    {
        public static PermissionManager Instance
        {
            get { return Singleton<PermissionManager>.Instance; }
        }

        private PermissionManager()
        {
        }

        public IPermissionManager ConcretePermissionManager { get; set; }
        public bool HasPermission(Guid accessPermissionId)
        {
            // ConcretePermissionManager must be assigned first; while it is null this call throws
            // NullReferenceException.
            return ConcretePermissionManager.HasPermission(accessPermissionId);
        }
    }
}
