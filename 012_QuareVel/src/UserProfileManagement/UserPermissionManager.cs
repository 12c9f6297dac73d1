using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Login;
using QuareVel.Permission;
using QuareVel.PersistenceLayer;
using QuareVel.Plugin;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// Answers whether the user logged in holds an access permission: one that the profile of the
    /// user's account grants (the permission manager that the authorization configuration names).
    /// Nobody logged in holds none. The permissions are read once per user logged in.
    /// </summary>
    public class UserPermissionManager : PluginBase, IPermissionManager
    {
        /// <summary>
        /// Factory for the database context.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        /// <summary>
        /// The user whose permissions are read, and the permissions.
        /// </summary>
        private Guid? _permissionsUserId;
        private HashSet<Guid> _permissions;

        public UserPermissionManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        public UserPermissionManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);

            _applicationContextFactory = applicationContextFactory;
        }

        public override UnitOfWork Context { get; set; }

        public bool HasPermission(Guid accessPermissionId)
        {
            var user = LoginManager.Instance.LoggedInUserData;
            if (user == null)
            {
                return false;
            }

            if (_permissionsUserId != user.Id)
            {
                using (var unitOfWork = new UnitOfWork())
                {
                    unitOfWork.Register(_applicationContextFactory);
                    var account = new Repository<IApplicationModelContext, User>(unitOfWork, ctx => ctx.Users)
                        .Query(u => u.Id == user.Id, NavigationPropertyIncluder.Create().Include("UserProfile.ProfileAccessPermissionAssociations"))
                        .FirstOrDefault();
                    _permissions = new HashSet<Guid>(account?.UserProfile?.ProfileAccessPermissionAssociations.Where(a => a.AccessPermissionFlag).Select(a => a.AccessPermissionId) ?? Enumerable.Empty<Guid>());
                    _permissionsUserId = user.Id;
                }
            }

            return _permissions.Contains(accessPermissionId);
        }
    }
}
