using System;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Login;
using QuareVel.Permission;
using QuareVel.PersistenceLayer;
using QuareVel.Plugin;
using QuareVel.Properties;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// Grants the permissions of the profile of the user logged in (the permission authorization
    /// that the authorization configuration names): a permission is granted when the profile holds
    /// it with its flag set. Nobody logged in is granted nothing. Each check reads the database, so
    /// a changed profile takes effect at once.
    /// </summary>
    public class UserPermissionManager : PluginBase, IPermissionManager
    {
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        public UserPermissionManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        public UserPermissionManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            if (applicationContextFactory == null) throw new ArgumentNullException("applicationContextFactory");

            _applicationContextFactory = applicationContextFactory;
            Name = AppResources.UserProfileManagementComponent_ComponentName;
            Description = AppResources.UserProfileManagementComponent_ComponentDescription;
            Fingerprint = Signatures.ComponentUserProfileManagement;
        }

        /// <summary>
        /// Not used: each check reads through a unit of work of its own.
        /// </summary>
        public override UnitOfWork Context { get; set; }

        public bool HasPermission(Guid accessPermissionId)
        {
            LoggedInUserData loggedInUser = LoginManager.Instance.LoggedInUserData;
            if (loggedInUser == null)
            {
                return false;
            }

            using (var context = new UnitOfWork())
            {
                context.Register(_applicationContextFactory);
                var user = new Repository<IApplicationModelContext, User>(context, ctx => ctx.Users)
                    .Query(u => u.Id == loggedInUser.Id, NavigationPropertyIncluder.Create().Include("UserProfile.ProfileAccessPermissionAssociations"))
                    .FirstOrDefault();

                return user != null
                       && user.UserProfile != null
                       && user.UserProfile.ProfileAccessPermissionAssociations.Any(a => a.AccessPermissionId == accessPermissionId && a.AccessPermissionFlag);
            }
        }
    }
}
