using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.PersistenceLayer;
using QuareVel.Singleton;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// The model of the profile browser: the user profiles with their access permissions, the
    /// profile selected and the permission selected in it. Changes are kept in one unit of work
    /// until they are stored or reverted; a new profile starts with every access permission of the
    /// database, none granted.
    /// </summary>
    public class UserProfileManager : IEntityMaintenanceModel<UserProfile>, ISingleEditingModel, ISingleSelectionModel<UserProfile>, ISingleSelectionModel<AccessPermission>
    {
        #region Fields

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private UnitOfWork _context;
        private Repository<IApplicationModelContext, UserProfile> _profileRepository;
        private UserProfile _newProfile;

        #endregion

        #region Construction

        /// <summary>
        /// Private so instances come only through Instance.
        /// </summary>
        private UserProfileManager()
        {
            _applicationContextFactory = new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create);
            Refresh();
        }

        public static UserProfileManager Instance
        {
            get { return Singleton<UserProfileManager>.Instance; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The profiles, ordered by name.
        /// </summary>
        public ObservableCollection<UserProfile> Profiles { get; private set; }

        /// <summary>
        /// The profile selected, or null.
        /// </summary>
        public UserProfile SelectedProfile { get; private set; }

        /// <summary>
        /// The access permission selected in the selected profile, or null.
        /// </summary>
        public AccessPermission SelectedAccessPermission { get; private set; }

        #endregion

        #region IModel

        public event EventHandler<ModelChangedEventArgs> Changed;

        /// <summary>
        /// Loads the profiles with their permissions into a new unit of work, dropping what was not
        /// stored; the selection is kept where the profile still exists.
        /// </summary>
        public void Refresh()
        {
            Guid? selectedId = SelectedProfile != null ? SelectedProfile.Id : (Guid?)null;

            if (_context != null)
            {
                _context.Dispose();
            }

            _context = new UnitOfWork();
            _context.Register(_applicationContextFactory);
            _profileRepository = new Repository<IApplicationModelContext, UserProfile>(_context, ctx => ctx.UserProfiles);
            _newProfile = null;

            Profiles = _profileRepository.All(NavigationPropertyIncluder.Create().Include("ProfileAccessPermissionAssociations.AccessPermission"))
                                         .OrderBy(p => p.Name)
                                         .ToObservableCollection();
            SelectedProfile = Profiles.FirstOrDefault(p => p.Id == selectedId) ?? Profiles.FirstOrDefault();
            SelectedAccessPermission = null;

            OnChanged(ModelChangedEventArgs.Create(Profiles, ChangeType.ListLoaded));
        }

        #endregion

        #region ISingleEditingModel

        /// <summary>
        /// Writes the profiles and their permissions to the database.
        /// </summary>
        public void Store()
        {
            _context.Save();
            _newProfile = null;
            OnChanged(ModelChangedEventArgs.Create(SelectedProfile, ChangeType.ItemEdited));
        }

        /// <summary>
        /// Deletes the selected profile.
        /// </summary>
        public void Delete()
        {
            if (SelectedProfile != null)
            {
                Delete(SelectedProfile);
            }
        }

        /// <summary>
        /// Drops the profile prepared by <see cref="PrepareAddItem"/> before it is stored.
        /// </summary>
        public void CancelNewItem()
        {
            if (_newProfile == null)
            {
                return;
            }

            _profileRepository.Delete(_newProfile);
            Profiles.Remove(_newProfile);
            _newProfile = null;
            SelectedProfile = Profiles.FirstOrDefault();
            OnChanged(ModelChangedEventArgs.Create(Profiles, ChangeType.ItemDeleted));
        }

        /// <summary>
        /// Adds a new profile, holding every access permission of the database without its flag,
        /// and selects it.
        /// </summary>
        public void PrepareAddItem()
        {
            var objectContext = (ObjectContext)_context.GetUnitOfWork<IApplicationModelContext>();
            var profile = new UserProfile
            {
                Id = Guid.NewGuid(),
                ProfileAccessPermissionAssociations = new ObservableCollection<ProfileAccessPermissionAssociation>()
            };

            foreach (var accessPermission in objectContext.CreateObjectSet<AccessPermission>().ToList())
            {
                profile.ProfileAccessPermissionAssociations.Add(new ProfileAccessPermissionAssociation
                {
                    ProfileId = profile.Id,
                    AccessPermissionId = accessPermission.Id,
                    AccessPermission = accessPermission,
                    UserProfile = profile
                });
            }

            _profileRepository.Add(profile);
            Profiles.Add(profile);
            _newProfile = profile;
            SelectedProfile = profile;
            SelectedAccessPermission = null;
            OnChanged(ModelChangedEventArgs.Create(profile, ChangeType.ItemAdded));
        }

        public void RevertModifications()
        {
            Refresh();
        }

        #endregion

        #region IEntityMaintenanceModel<UserProfile>

        public void Save()
        {
            Store();
        }

        /// <summary>
        /// Deletes a profile with its permissions and stores the deletion; its users keep no
        /// profile.
        /// </summary>
        public void Delete(UserProfile entity)
        {
            Delete(new[] { entity });
        }

        public void Delete(IEnumerable<UserProfile> entities)
        {
            var objectContext = (ObjectContext)_context.GetUnitOfWork<IApplicationModelContext>();
            foreach (var profile in entities.Where(p => p != null).ToList())
            {
                foreach (var association in profile.ProfileAccessPermissionAssociations.ToList())
                {
                    objectContext.DeleteObject(association);
                }

                foreach (var user in objectContext.CreateObjectSet<User>().Where(u => u.ProfileId == profile.Id).ToList())
                {
                    user.ProfileId = null;
                }

                _profileRepository.Delete(profile);
                Profiles.Remove(profile);
            }

            _context.Save();
            _newProfile = null;
            SelectedProfile = Profiles.FirstOrDefault();
            OnChanged(ModelChangedEventArgs.Create(Profiles, ChangeType.ItemDeleted));
        }

        public void Refresh(UserProfile entity)
        {
            _profileRepository.Refresh(entity);
            OnChanged(ModelChangedEventArgs.Create(entity, ChangeType.Refresh));
        }

        public void RevertEntityChanges(UserProfile entity)
        {
            Refresh(entity);
        }

        #endregion

        #region ISingleSelectionModel<UserProfile>

        public void ChangeSingleSelection(UserProfile selection)
        {
            SelectedProfile = selection;
            SelectedAccessPermission = null;
            OnChanged(ModelChangedEventArgs.Create(selection, ChangeType.SelectionChanged));
        }

        bool ISingleSelectionModel<UserProfile>.IsOneItemSelected<T>()
        {
            return SelectedProfile is T;
        }

        bool ISingleSelectionModel<UserProfile>.IsOneItemAvailable<T>()
        {
            return Profiles.OfType<T>().Any();
        }

        #endregion

        #region ISingleSelectionModel<AccessPermission>

        public void ChangeSingleSelection(AccessPermission selection)
        {
            SelectedAccessPermission = selection;
            OnChanged(ModelChangedEventArgs.Create(selection, ChangeType.SelectionChanged));
        }

        bool ISingleSelectionModel<AccessPermission>.IsOneItemSelected<T>()
        {
            return SelectedAccessPermission is T;
        }

        bool ISingleSelectionModel<AccessPermission>.IsOneItemAvailable<T>()
        {
            return SelectedProfile != null && SelectedProfile.ProfileAccessPermissionAssociations.Select(a => a.AccessPermission).OfType<T>().Any();
        }

        #endregion

        #region Permission rights

        /// <summary>
        /// Whether the selected profile grants <paramref name="accessPermission"/>.
        /// </summary>
        public bool IsGranted(AccessPermission accessPermission)
        {
            var association = GetAssociation(accessPermission);
            return association != null && association.AccessPermissionFlag;
        }

        /// <summary>
        /// Grants or withdraws <paramref name="accessPermission"/> (if any) in the selected
        /// profile, and tells that the selected profile changed.
        /// </summary>
        public void ChangePermissionRight(AccessPermission accessPermission, bool granted)
        {
            var association = GetAssociation(accessPermission);
            if (association != null)
            {
                association.AccessPermissionFlag = granted;
            }

            OnChanged(ModelChangedEventArgs.Create(SelectedProfile, ChangeType.ItemEdited));
        }

        private ProfileAccessPermissionAssociation GetAssociation(AccessPermission accessPermission)
        {
            return SelectedProfile == null || accessPermission == null
                ? null
                : SelectedProfile.ProfileAccessPermissionAssociations.FirstOrDefault(a => a.AccessPermissionId == accessPermission.Id);
        }

        #endregion

        private void OnChanged(ModelChangedEventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }
    }
}
