/*
 * Exposes the logged-in user's own account as an editable singleton model, finding it through the
 * login manager and the user manager's list. Store passes that account to the user manager's
 * private-settings change. Refresh then reloads the user list and raises Changed with ListLoaded,
 * and reverting also just reloads.
 */
using System;
using System.Linq;

using QuareVel.Login;

using QuareVel.UserInterface.ModelViewController;
using QuareVel.Singleton;

namespace QuareVel.UserProfileManagement
{
    public class PrivateUserSettingsManager : ISingleEditingModel, IModel
    {
        /// <summary>
        /// The constructor is private, so instances come only through the generic Singleton
        /// accessor in Instance.
        /// </summary>
        private PrivateUserSettingsManager()
        {
            UserManager.Instance.Changed += OnUserManagerChanged;
        }


        public static PrivateUserSettingsManager Instance
        {
            get { return Singleton<PrivateUserSettingsManager>.Instance; }
        }


        public User MyUserAccount
        {
            get
            {
                LoggedInUserData loggedInUser = LoginManager.Instance.LoggedInUserData;

                if (loggedInUser != null && loggedInUser.Entity is User)
                {
                    // Returns the matching entry from the user manager's list rather than the
                    // login entity itself. It returns null when the list holds no equal user.
                    return UserManager.Instance.Users.FirstOrDefault((loggedInUser.Entity as User).Equals);
                }

                return null;
            }
        }


        public event EventHandler<ModelChangedEventArgs> Changed;


        public void Refresh()
        {
            UserManager.Instance.Refresh();

            if (Changed != null)
            {
                Changed(this, ModelChangedEventArgs.Create(MyUserAccount, ChangeType.ListLoaded));
            }
        }

        public void Store()
        {
            User user = MyUserAccount;

            if (user != null)
            {
                UserManager.Instance.ChangePrivateUserSettings(user);
            }

            Refresh();
        }

        public void Delete()
        {
        }


        public void CancelNewItem()
        {
        }

        public void PrepareAddItem()
        {
        }

        public void RevertModifications()
        {
            Refresh();
        }


        private void OnUserManagerChanged(object sender, ModelChangedEventArgs e)
        {
        }
    }
}
