using System;
using System.Collections.ObjectModel;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.Login;
using QuareVel.PersistenceLayer;
using QuareVel.Singleton;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// The model of the user accounts: the users, kept in one unit of work until a change is
    /// stored or the list is loaded again.
    /// </summary>
    public class UserManager : IModel
    {
        #region Fields

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private UnitOfWork _context;

        #endregion

        #region Construction

        /// <summary>
        /// Private so instances come only through Instance.
        /// </summary>
        private UserManager()
        {
            _applicationContextFactory = new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create);
            Refresh();
        }

        public static UserManager Instance
        {
            get { return Singleton<UserManager>.Instance; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The users, ordered as the user browser lists them: by order number (none counts as 0),
        /// then by login name.
        /// </summary>
        public ObservableCollection<User> Users { get; private set; }

        #endregion

        #region IModel

        public event EventHandler<ModelChangedEventArgs> Changed;

        /// <summary>
        /// Loads the users into a new unit of work, dropping what was not stored.
        /// </summary>
        public void Refresh()
        {
            if (_context != null)
            {
                _context.Dispose();
            }

            _context = new UnitOfWork();
            _context.Register(_applicationContextFactory);
            Users = new Repository<IApplicationModelContext, User>(_context, ctx => ctx.Users).All()
                .OrderBy(u => u.OrderNumber ?? 0)
                .ThenBy(u => u.LoginName)
                .ToObservableCollection();

            OnChanged(ModelChangedEventArgs.Create(Users, ChangeType.ListLoaded));
        }

        #endregion

        #region Private user settings

        /// <summary>
        /// Stores the settings that a user changed of their own account; a password entered is
        /// stored as its hash under a new salt, as the user browser stores it.
        /// </summary>
        public void ChangePrivateUserSettings(User user)
        {
            if (!string.IsNullOrEmpty(user.EnteredPassword))
            {
                user.PasswordSalt = Guid.NewGuid();
                user.Password = LoginManager.Instance.EncryptPassword(user.EnteredPassword, user.PasswordSalt);
                user.EnteredPassword = null;
                user.PasswordVerification = null;
            }

            _context.Save();
            OnChanged(ModelChangedEventArgs.Create(user, ChangeType.ItemEdited));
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
