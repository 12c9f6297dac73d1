/*
 * Plugin that answers whether a permission, given by Guid, is granted.
 */
using QuareVel.Plugin;

namespace QuareVel.Permission
{
    public interface IPermissionManager : IPlugin
    {
        bool HasPermission(System.Guid accessPermissionId);
    }
}
