using System;
using QuareVel.Login;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using QuareVel.DataPersistence;
using QuareVel.PersistenceLayer;
using QuareVel.Permission;
using QuareVel.SiteAndFacilityManagement;
using QuareVel.SystemConfiguration;
using QuareVel.Extensions;
using QuareVel.Properties;
using QuareVel.Tap;
using System.Diagnostics.Contracts;
using QuareVel.Infrastructure;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.Logging;
using QuareVel.Automaton.Command;
using QuareVel.InstrumentManagement;
using QuareVel.Plugin;
using QuareVel.PatientManagement;
using QuareVel.UserInterface;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// <para>The model of the MVVM user view.</para>
    /// <para>A user is a person who works with the device.</para>
    /// </summary>
    public class UserViewModel : INotifyPropertyChanged, INotifyPropertyChanging
    {
        #region private methods

        private bool IsChangeFocusedUserCommandAvailable(object obj)
        {
            return PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.ViewUsers);
        }

        /// <summary>
        /// Moves the focus to the given user after settling pending edits. Input that is not a
        /// User, or a click on the user already focused, changes nothing.
        /// </summary>
        private void ChangeFocusedUser(object obj)
        {
            User user = obj as User;

            if (user == null)
            {
                // can only select users from users collection
                return;
            }

            if (user.Equals(FocusedUser))
            {
                // Don't change anything, the user has clicked the already selected user
                return;
            }

            // PrepareForUserSwitching may show dialogs and save or discard. Only a true result
            // lets the selection move.
            if (PrepareForUserSwitching(wantToOpenWizard: false))
            {
                // load filtered facilities
                LoadRelatedFacilitiesOfUserSite(user.SiteId); // Has to be called here, so that SiteFacilities are already set when the bound items of FocusedUser are changed

                FocusedUser = user;

                if (PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.AddAndEditUsers))
                {
                    UserToAddOrEdit = FocusedUser;
                    ViewMode = ViewModeType.Editing;
                }
                else
                {
                    ViewMode = ViewModeType.Viewing;
                }
            }
            else
            {
                // Switching was refused, so the selection is pushed back to the user still being
                // edited.
                FocusedUser = UserToAddOrEdit;
            }
        }

        private void LoadLoggedInUser(object obj)
        {
            var loggedInUserId = LoginManager.Instance.LoggedInUserData.Id;

            var actualUser = _userRepository.Query(u => u.Id == loggedInUserId).FirstOrDefault();
            // Refresh replaces cached, possibly edited values with the database state.
            _userRepository.Refresh(actualUser);

            LoggedInUser = actualUser;
        }
        #endregion
        
        #region commands

        private bool IsAddUserCommandAvailable(object obj)
        {
            return (ViewMode != ViewModeType.Adding) && (PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.AddAndEditUsers));
        }

        private void AddUser(object obj)
        {
            // Pending edits are settled first. A Cancel or a failed save leaves everything as it
            // was.
            if (!PrepareForUserSwitching(wantToOpenWizard: false))
            {
                return;
            }

            User user = new User();

            UserToAddOrEdit = user;

            // The new user has to be in Users before it is focused, because validation checks
            // names and active state against this collection.
            Users.Add(UserToAddOrEdit);
            // ChangeFocusedUser runs PrepareForUserSwitching again and passes, since the first
            // call left nothing unsaved. It also sets ViewMode to Editing or Viewing.
            ChangeFocusedUserCommand.Execute(UserToAddOrEdit);

            // Must follow the focus change, which would otherwise overwrite the mode. Adding mode is
            // what marks this user as not yet stored.
            ViewMode = ViewModeType.Adding;
        }

        private bool IsSaveCommandAvailable(object obj)
        {
            return _commandManager.IsUnsaved;
        }

        private void RevertLastChange(object obj)
        {
            // at least add command to do something useful.
            if (_commandManager.CanUndo)
            {
                _commandManager.Undo();
            }
        }

        private bool IsRevertLastChangeAvailable(object obj)
        {
            return _commandManager.IsUndoEnabled && _commandManager.CanUndo;
        }

        private void RevertAllChanges(object obj)
        {
            RevertAllChanges(obj, false);
        }

        /// <summary>
        /// Drops the whole change log, restores the stored user being edited from the database
        /// (the reload keeps the edited values the context holds) and reloads users. Nothing
        /// happens while revert is disabled or there is nothing to undo.
        /// </summary>
        private void RevertAllChanges(object obj, bool forPrivateUserSettings)
        {
            if (_commandManager.IsRevertEnabled && _commandManager.CanUndo)
            {
                _commandManager.Reset();
                if (ViewMode != ViewModeType.Adding)
                {
                    RefreshUserAndFixSpecialFields(_userToAddOrEdit);
                }

                LoadUsers(null);

                if (forPrivateUserSettings)
                {
                    // For private settings the logged-in user is reloaded as well.
                    LoadLoggedInUser(obj);
                }
            }
        }

        private void RevertAllChangesPrivateUserSettings(object obj)
        {
            RevertAllChanges(obj, true);
        }

        private bool IsRevertAllChangesAvailable(object obj)
        {
            return _commandManager.CanUndo;
        }

        private bool IsDeleteUserCommandAvailable(object obj)
        {
            return PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.DeleteUsers) && (_focusedUser != null);
        }

        private void DeleteUser(object obj)
        {
            User userToDelete = _focusedUser;

            if (userToDelete == null)
            {
                return;
            }

            var allowed = true;
            var message = string.Empty;
            // Built-in users, the logged-in user and the auto-login user can never be deleted. The
            // list holds Guid? values, so a null AutoLoginUserId matches no user.
            if(new List<Guid?>{Signatures.AdministratorUserId, Signatures.StandardUserId, LoggedInUser.Id, SystemConfigurationManager.Instance.AutoLoginUserId}.Contains(userToDelete.Id))
            {
                allowed = false;
                message = AppResources.CannotDeleteUser;
            }

            if(allowed)
            {
                // A user in Add mode is not stored yet, so the rule about other active users is
                // skipped for it.
                if (ViewMode != ViewModeType.Adding)
                {
                    // At least one other active user must remain. Deleting the only active user
                    // among three users is refused.
                    if (!Users.Any(u => u.Id != userToDelete.Id && u.IsActive))
                    {
                        allowed = false;
                        message = AppResources.ActiveUserRequired;
                    }
                }
            }

            if (!allowed)
            {
                _dialogService.ShowMessage(message, AppResources.CannotDeleteUser_WindowTitle, DialogButton.Ok, DialogImage.Information);
                return;
            }

            DialogResponse response = _dialogService.ShowMessage(AppResources.DeleteUserCommand_QuestionMessage, AppResources.DeleteUserCommand_WindowTitle, DialogButton.YesNo, DialogImage.Question);

            if (response == DialogResponse.No)
            {
                return;
            }

            try
            {
                // In Add mode nothing exists in the database; the reload below is what drops the
                // unsaved entry.
                if (ViewMode != ViewModeType.Adding)
                {
                    // Associations go first, in the same unit of work, so no association row is
                    // left pointing at the deleted user. One Save commits both.
                    List<InstrumentUserAssociation> instrumentUserAssociations = _instrumentUserAssociationRepository.Query(a => a.UserId == userToDelete.Id).ToList();

                    if (instrumentUserAssociations != null)
                    {
                        if (instrumentUserAssociations.Any())
                        {
                            foreach (var instrumentUserAssociation in instrumentUserAssociations)
                            {
                                _instrumentUserAssociationRepository.Delete(instrumentUserAssociation);
                            }
                        }
                    }

                    _userRepository.Delete(userToDelete);
                    _context.Save();
                }

                // Recorded commands refer to the old set of users and are dropped before the list
                // is rebuilt.
                _commandManager.Reset();
                try
                {
                    // Any PrepareForUserSwitching reached during the reload returns true without
                    // asking about the deleted user.
                    _isDiscardingChanges = true;
                    LoadUsers(null);
                }
                finally
                {
                    _isDiscardingChanges = false;
                }

                if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulDeleteOperation == DeletionConfirmation.Yes)
                {
                    _dialogService.ShowMessage(AppResources.DeleteUserCommand_ConfirmationDeleteMessage, AppResources.DeleteUserCommand_WindowTitle, DialogButton.Ok, DialogImage.Information);
                }
            }
            catch (System.Exception e)
            {
                // Any failure, including one in the database save, ends here. The dialog names the
                // login that could not be deleted.
                Logger.Error(e, "Cannot delete user");
                string tmp = string.Format(AppResources.UserViewModel_CantDeleteUser, userToDelete.LoginName);
                _dialogService.ShowException(tmp, e, DialogImage.Error);
            }
        }

        private bool IsUnlockUserCommandAvailable(object obj)
        {
            return PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.ResetUsers)
                && FocusedUser != null
                && FocusedUser.LockTimestamp != null;
        }

        private void UnlockUser(object obj)
        {
            bool result = false;
            User currentUser = FocusedUser;

            try
            {
                // A null LockTimestamp is what marks a user as not locked.
                if (currentUser != null && currentUser.LockTimestamp != null)
                {
                    currentUser.LockTimestamp = null;

                    string errorMessage;
                    bool validationFailed;
                    // TryToSave validates the whole user, so unlocking fails with a message when,
                    // for example, the profile is missing or the password fields differ.
                    if (TryToSave(currentUser, out errorMessage, out validationFailed))
                    {
                        result = true;
                    }
                    else
                    {
                        _dialogService.ShowMessage(string.Format(AppResources.UnlockUserAccountCommand_UnlockUserInvalid, errorMessage), AppResources.UnlockUserAccountCommand_UnlockUserInvalidWindowTitle, DialogButton.Ok, DialogImage.Warning);
                    }
                }

                // The confirmation appears only after a successful store, and only if the
                // configuration asks for it.
                if (result)
                {
                    if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulStorageOperation == StorageConfirmation.Yes)
                    {
                        _dialogService.ShowMessage(AppResources.UnlockUserAccountCommand_ConfirmationUnlockMessage, AppResources.UnlockUserAccountCommand_ConfirmationUnlockMessageWindowTitle, DialogButton.Ok, DialogImage.Information);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Cannot unlock user");
                string errorMessage = string.Format(@"Can't unlock user {0}", currentUser != null ? currentUser.LoginName : string.Empty);
                _dialogService.ShowException(errorMessage, ex, DialogImage.Error);
            }
        }

        /// <summary>
        /// if data of currently focused user were changed, ask for storing or discarding then.
        /// Also ensure discarding if target user is selected or wizard should be opened, but data weren't changed 
        /// (e.g. user has to leave a new, empty user or one with complete invalid data to avoid validation errors)
        /// </summary>
        /// <param name="wantToOpenWizard">distinguished between plain switching of users and opening the wizard</param>
        /// <returns></returns>
        private bool PrepareForUserSwitching(bool wantToOpenWizard)
        {
            // Set only while a discard or the reload after a delete is running. Any switch check
            // reached in that time returns true at once, so no second prompt or nested discard can
            // start.
            if (_isDiscardingChanges)
            {
                // was called while discarding the changes of current user, so don't do anything
                return true;
            }

            bool result = true;
            bool discardChangedData = false;
            User oldUser = null;
            
            // Only Adding mode, or Editing mode with recorded commands, needs attention. Viewing and a
            // clean Editing fall through and return true.
            if (ViewModeType.Adding.Equals(ViewMode) || (ViewModeType.Editing.Equals(ViewMode) && _commandManager.IsUnsaved))
            {   // wants to switch, so check if current data were changed
                oldUser = _userToAddOrEdit;
                string validationMessage;

                if (_commandManager.IsUnsaved)
                {
                    // Stays false for Cancel, for a failed save and for keeping invalid data.
                    // False tells the caller not to leave the current user.
                    result = false;

                    if (ValidateAndPrepareForSaving(oldUser, out validationMessage))
                    {   // data valid, but selected target -> ask for discard changes
                        DialogResponse dialogResponse = _dialogService.ShowMessage(Resources.StoreUnsavedChanges, AppResources.SaveUser_WindowTitle, DialogButton.YesNoCancel, DialogImage.Question);

                        switch (dialogResponse)
                        {
                            case DialogResponse.No:
                                // discard changes
                                discardChangedData = true;
                                break;

                            case DialogResponse.Yes:
                                // save changed data
                                if (wantToOpenWizard)
                                {
                                    // Save shows its own confirmation or error and turns Adding into
                                    // Editing on success, which the wizard path relies on.
                                    result = Save(oldUser);
                                }
                                else
                                {
                                    bool validationFailed;

                                    if (TryToSave(oldUser, out validationMessage, out validationFailed))
                                    {
                                        if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulStorageOperation == StorageConfirmation.Yes)
                                        {
                                            _dialogService.ShowMessage(AppResources.SaveUserCommand_ConfirmationMessage, AppResources.SaveUser_WindowTitle, DialogButton.Ok, DialogImage.Information);
                                        }
                                        result = true;
                                    }
                                    else
                                    {
                                        _dialogService.ShowMessage(string.Format(AppResources.CannotSaveUser, validationMessage), AppResources.CannotSaveUser_WindowTitle, DialogButton.Ok, DialogImage.Error);
                                    }
                                }
                                break;
                            
                            case DialogResponse.Cancel:
                                // do nothing here
                                break;

                        }
                   }
                    else
                    {   // data invalid, maybe desired target. ask for discarding changes
                        // The question offers to keep the data. Only No discards; Yes keeps
                        // editing and the switch is refused.
                        discardChangedData = _dialogService.ShowMessage(string.Format(AppResources.DataNotCompleteKeepOrDiscard, validationMessage), AppResources.CannotSaveUser_WindowTitle, DialogButton.YesNo, DialogImage.Question) == DialogResponse.No;
                    }
                }
                else
                {
                    // Reached only in Add mode with nothing recorded, so an untouched new user is
                    // dropped without asking.
                    discardChangedData = true;
                }
            }

            if (discardChangedData && !_isDiscardingChanges)
            {
                try
                {
                    // ensure discarding only once
                    _isDiscardingChanges = true;
                    // A user that was never stored has nothing to reload, so the view is told to
                    // remove its entry. A stored user is reloaded from the database instead.
                    if (ViewMode == ViewModeType.Adding)
                    {
                        NotifyPropertyChanged(YouHaveToRemoveCurrentNotification);
                    }
                    else
                    {
                        RefreshUserAndFixSpecialFields(oldUser);
                        NotifyPropertyChanged(ItemContentHasChangedNotification);
                    }

                    // The change log belongs to the discarded edits and is dropped last, after the
                    // entity has been restored.
                    _commandManager.Reset();
                }
                finally
                {
                    // Cleared in finally, so a throwing refresh or notification handler cannot
                    // leave later switch checks short-circuited for good.
                    _isDiscardingChanges = false;
                }
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Restores a user from the database and re-links its profile to the instance held in
        /// UserProfiles, so the bound profile is an item of that collection. A null user is
        /// ignored.
        /// </summary>
        private void RefreshUserAndFixSpecialFields(User user)
        {
            if (user == null)
            {
                return;
            }

            _userRepository.Refresh(user);

            // Re-linking happens only when the profile is missing or differs from ProfileId. While
            // UserProfiles is not loaded the profile stays as refreshed.
            if (user.UserProfile == null || user.UserProfile.Id != user.ProfileId)
            {   // ensure reference to currently available user profile
                if (UserProfiles != null)
                {
                    UserProfile profile = UserProfiles.FirstOrDefault(pro=>pro.Id == user.ProfileId);
                    user.UserProfile = profile;
                }
            }

            // Typed passwords are not part of the stored data and would otherwise outlive the
            // discard.
            user.EnteredPassword = null;
            user.PasswordVerification = null;
        }

        private bool IsSuspendCommandAvailable(object obj) 
        { 
            // This availability check has side effects: it may show the save/discard dialogs and
            // save or discard before returning. Suspend itself only raises the notification.
            return PrepareForUserSwitching(wantToOpenWizard: false); 
        }

        private bool IsSuspendForWizardCommandAvailable(object obj)
        {
            // Same check for leaving towards the wizard. It is also handed to the plugin
            // navigation command as its guard.
            return PrepareForUserSwitching(wantToOpenWizard: true);
        }

        private void Suspend(object obj)
        {
            NotifyPropertyChanged(SuspendDialogNotification);
        }

        private bool IsSuspendPrivateUserSettingsCommandAvailable(object obj)
        {
            // Same flow as PrepareForUserSwitching, but for the logged-in user, independent of
            // ViewMode and without the discard flag.
            bool result = true;
            bool discardChangedData = false;

            if (_commandManager.IsUnsaved)
            {   // wants to leave -> check if current data were changed
                User user = LoggedInUser;
                string validationMessage;

                // False keeps the dialog open unless a save succeeds or the user chooses to
                // discard.
                result = false;

                if (ValidateAndPrepareForSaving(user, out validationMessage))
                {   // data valid, but selected target -> ask for discard changes
                    DialogResponse dialogResponse = _dialogService.ShowMessage(Resources.StoreUnsavedChanges, AppResources.SaveUser_WindowTitle, DialogButton.YesNoCancel, DialogImage.Question);

                    switch (dialogResponse)
                    {
                        case DialogResponse.No:
                            // discard changes
                            discardChangedData = true;
                            break;

                        case DialogResponse.Yes:
                            // save changed data
                            {
                                bool validationFailed;

                                if (TryToSave(user, out validationMessage, out validationFailed))
                                {
                                    if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulStorageOperation == StorageConfirmation.Yes)
                                    {
                                        _dialogService.ShowMessage(AppResources.SaveUserCommand_ConfirmationMessage, AppResources.SaveUser_WindowTitle, DialogButton.Ok, DialogImage.Information);
                                    }
                                    result = true;
                                }
                                else
                                {
                                    _dialogService.ShowMessage(string.Format(AppResources.CannotSaveUser, validationMessage), AppResources.CannotSaveUser_WindowTitle, DialogButton.Ok, DialogImage.Error);
                                }
                            }
                            break;
                        
                        case DialogResponse.Cancel:
                            // do nothing here
                            break;

                    }
               }
                else
                {   // data invalid, maybe desired target. ask for discarding changes
                    discardChangedData = _dialogService.ShowMessage(string.Format(AppResources.DataNotCompleteKeepOrDiscard, validationMessage), AppResources.CannotSaveUser_WindowTitle, DialogButton.YesNo, DialogImage.Question) == DialogResponse.No;
                }

                if (discardChangedData)
                {
                    // Reloads the logged-in user from the database and clears its typed passwords
                    // before the change log is dropped.
                    RefreshUserAndFixSpecialFields(user);

                    _commandManager.Reset();
                    result = true;
                }
            }
            return result;
        }

        private void PasswordCase(object obj)
        {
            // Any value that is not a bool leaves the mode unchanged. The mode affects hashing and
            // the password match check.
            if (obj is bool)
            {
                _upperCasePasswordsOnly = (bool)obj;
            }
        }

        private bool IsLoadInstrumentPluginsAvailable(object obj)
        {
            if (PermissionManager.Instance.HasPermission(PatientManagementPermissions.AddAndEditPatients))
            {
                // Double-checked lock on a volatile field. The outer test skips locking once
                // loaded, and the inner one keeps two threads from loading twice.
                if (_instrumentPlugins == null)
                {
                    // loading happens in a separate thread, so all of these have to be thread safe
                    lock (_instrumentPluginLocker)
                    {
                        if (_instrumentPlugins == null)
                        {
                            // A non-null result, even an empty one, is kept for the lifetime of
                            // this view model. A null one is retried at the next check.
                            _instrumentPlugins = InstrumentPluginHelper.GetActiveInstrumentPlugins();
                        }
                    }
                }
                return _instrumentPlugins != null && _instrumentPlugins.Any();
            }
            return false;
        }

        private void LoadInstrumentPlugins(object obj)
        {
            if (_instrumentPlugins == null || !_instrumentPlugins.Any())
            {
                return;
            }

            // Only the first active plugin is offered.
            var instrumentPlugin = _instrumentPlugins.FirstOrDefault();

            if (instrumentPlugin == null)
            {
                return;
            }

            InstrumentPluginCaption = instrumentPlugin.Name;

            var nc = instrumentPlugin.ShowConfigurationSynchronizationCommand as NavigationCommand;
            if (nc != null)
            {
                nc.NavigationService = _navigationService;
                // Before the plugin is reached, pending edits are settled through the same prompts
                // as opening the wizard.
                nc.NavigationGuard = () => this.IsSuspendForWizardCommandAvailable(null);
                NavigateToInstrumentConfigurationSynchronizationCommand = nc;
            }
        }

        private bool IsCallHelpCommandAvailable(object obj)
        {
            return PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.ViewUsers);
        }

        private void CallHelp(object obj)
        {
            if (_dialogService != null)
            {
                string helpEntryName = obj as string;
                _dialogService.GetHelp(helpEntryName);
            }
        }
        #endregion

        #region data persistence methods
        private bool Save(object obj)
        {
            string validationMessage;
            bool validationFailed;
            
            // A User passed as command parameter wins. Otherwise the user being added or edited is
            // saved.
            User user = obj as User ?? _userToAddOrEdit;

            bool result = TryToSave(user, out validationMessage, out validationFailed);

            if (result)
            {
                if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulStorageOperation == StorageConfirmation.Yes)
                {
                    _dialogService.ShowMessage(AppResources.SaveUserCommand_ConfirmationMessage, AppResources.SaveUser_WindowTitle, DialogButton.Ok, DialogImage.Information);
                }

                // After the first successful store a new user is treated as an existing one.
                if (ViewMode == ViewModeType.Adding)
                {
                    ViewMode = ViewModeType.Editing;
                    return result;
                }
            }
            else
            {
                _dialogService.ShowMessage(validationMessage, AppResources.ErrorDuringSavingTitle, DialogButton.Ok, DialogImage.Error);
            }

            return result;
        }

        private void SavePrivateUserSettings(object obj)
        {
            Save(_loggedInUser);
        }

        /// <summary>
        /// Stores the source user to database by using Unit of Work pattern 
        /// </summary>
        /// <param name="user">The source user</param>
        /// <param name="errorMessage">Maybe validation or internal error message</param>
        /// <param name="validationFailed">Whether the validation failed or there was an internal error</param>
        /// <returns>Result of operation as true or false</returns>
        private bool TryToSave(User user, out string errorMessage, out bool validationFailed)
        {
            validationFailed = false;

            // Without a unit of work nothing can be written. validationFailed stays false, so
            // callers can tell this apart from invalid input.
            if(_context == null)
            {
                errorMessage = "Internal error: no context";
                return false;
            }

            try
            {
                string userEnteredPassword;
                // On failure errorMessage carries the validation text and nothing is written.
                if (!ValidateAndPrepareForSaving(user, out errorMessage))
                {
                    validationFailed = true;
                    return false;
                }

                userEnteredPassword = user.EnteredPassword;

                // In upper-case mode the entry is hashed in upper case, so "abc" and "ABC" produce
                // the same stored hash.
                if (userEnteredPassword != null && _upperCasePasswordsOnly)
                {
                    userEnteredPassword = userEnteredPassword.ToUpperInvariant();
                }

                bool changePassword;

                // Stored hash as of the last load or save. It is null for a user missing from that
                // snapshot, such as a new one, and such a user always gets a password written.
                string oldPassword = _userPasswords.GetValueOrDefault(user.Id);
                if (oldPassword == null)
                {
                    // new password
                    changePassword = true;
                }
                else if (string.IsNullOrEmpty(userEnteredPassword))
                {
                    // An empty entry on an existing user keeps the stored hash and salt.
                    changePassword = false;
                }
                else
                {
                    // The entry is hashed with the user's current salt. An equal hash means the
                    // same password was typed again, so hash and salt stay as they are.
                    string encryptedNewPassword = LoginManager.Instance.EncryptPassword(userEnteredPassword, user.PasswordSalt);
                    changePassword = !oldPassword.Equals(encryptedNewPassword, StringComparison.OrdinalIgnoreCase); //test if passwords are different
                }

                if (changePassword)
                {
                    // Every real change gets a fresh random salt, so the same password stored
                    // again yields a different hash.
                    Guid salt = Guid.NewGuid();
                    string encryptedPassword = LoginManager.Instance.EncryptPassword(userEnteredPassword, salt);

                    user.Password = encryptedPassword;
                    user.PasswordSalt = salt;
                    // The plain-text fields are cleared once the hash is set, so the typed
                    // password does not stay on the entity.
                    user.EnteredPassword = null;
                    user.PasswordVerification = null;
                }

                if (user.Id == Guid.Empty)
                {
                    // generate new guid for user id and do an initial save to receive guid and orderId
                    user.Id = Guid.NewGuid();
                    _userRepository.Add(user);
                }

                // The snapshot is rebuilt from Users, so it holds the hashes just set, and the
                // next save compares against them.
                RememberPasswords();
                _context.Save();

                // After a successful save nothing counts as unsaved any more.
                _commandManager.Reset();
            }
            catch (System.Exception e)
            {
                // Failures from hashing or the database come back as text instead of an exception;
                // validationFailed stays false for them.
                Logger.Error(e, "Failure while saving user");
                errorMessage = string.Format("Failure while saving user: {0}", e.Message);
                return false;
            }

            return true;
        }
        #endregion
        
        #region data loading methods
        private void LoadUsers(object obj)
        {
            try
            {
                LoadLoggedInUser(null);

                //order by OrderNumber. If OrderNumber is equal, order by LoginName. If OrderNumber is not specified (=null) should be interpreted as zero.

                var orderedUsers = _userRepository.All()
                    .OrderBy(u => u.OrderNumber ?? 0)
                    .ThenBy(u => u.LoginName);

                // Users with orders (C, 1), (B, null) and (A, 0) come out as A, B, C: A and B both
                // count as 0 and sort by name.
                Users = orderedUsers.ToObservableCollection();

                // The snapshot is taken right after Users is replaced, since it reads that
                // collection.
                RememberPasswords();
                    
                // Editing mode needs both the edit permission and at least one user. Otherwise the
                // list is read-only.
                if (PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.AddAndEditUsers) && Users.Any())
                {
                    ViewMode = ViewModeType.Editing;
                }
                else
                {
                    ViewMode = ViewModeType.Viewing;
                }

                // A null or non-User parameter leaves the focus unchanged.
                ChangeFocusedUser(obj);
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while loading users.");
                _dialogService.ShowException(AppResources.UserViewModel_LoadUsersFailure, e, DialogImage.Error);
            }
        }

        private void LoadUserProfiles(object obj)
        {
            try
            {
                UserProfiles = new ObservableCollection<UserProfile>(_userProfileRepository.All());
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while loading user profiles.");
                _dialogService.ShowException(AppResources.UserViewModel_AvailableUserProfilesLoadingFailure, e, DialogImage.Error);
            }
        }

        private void LoadSites(object obj)
        {
            try
            {
                // A site counts as active while Inactive is null. The result is sorted by name.
                Sites = _siteRepository.Query(s => s.Inactive == null).OrderBy(s=>s.Name).ToObservableCollection();
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while loading user sites.");
                _dialogService.ShowException(AppResources.UserViewModel_LoadSites_AvailableSitesLoadingFailure, e, DialogImage.Error);
            }
        }
        
        private void LoadFacilities(object obj)
        {
            try
            {
                Facilities = _facilityRepository.Query(s => s.Inactive == null).OrderBy(s => s.Name).ToObservableCollection();
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while loading user facilities.");
                _dialogService.ShowException(AppResources.UserViewModel_AvailableFacilitiesLoadingFailure, e, DialogImage.Error);
            }
        }

        /// <summary>
        /// Replaces SiteFacilities with the active facilities of the given site, sorted by name.
        /// Null, a value that is not a Guid or an unknown site give an empty list. Sites must be
        /// loaded, or the catch below reports the failure.
        /// </summary>
        private void LoadRelatedFacilitiesOfUserSite(object obj)
        {
            try
            {
                ObservableCollection<Facility> facilities = new ObservableCollection<Facility>();

                Guid siteId = Guid.Empty;
                
                if (obj != null)
                {
                    try
                    {
                        // A boxed Guid? with a value unboxes as a Guid. One without a value
                        // arrives as null and never gets here.
                        siteId = (Guid)obj; // obj should be site id
                    }
                    catch (InvalidCastException)
                    {
                        SiteFacilities = facilities;
                        return;
                    }

                    Site site = Sites.FirstOrDefault(s => s.Id == siteId);

                    if (site != null)
                    {
                        facilities = site.Facilities.Where(f => !f.Inactive.HasValue).OrderBy(f => f.Name).ToObservableCollection();
                    }
                }

                SiteFacilities = facilities;
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while loading facilities for a specific site.");
                _dialogService.ShowException(AppResources.UserViewModel_AvaialbleFacilitiesForSitesLoadingFailure, e, DialogImage.Error);
            }
        }

        private void LoadLanguages(object obj)
        {
            try
            {
                Languages = SystemConfigurationManager.Instance.SupportedLanguages.ToObservableCollection();
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while loading supported user languages.");
                _dialogService.ShowException(@"Failure while loading supported languages for a user.", e, DialogImage.Error);
            }
        }

        private void LoadActiveStates(object obj)
        {
            try
            {
                ActiveStates = new ObservableCollection<UserState>
                {
                    new UserState { Enabled = true, Name = AppResources.UserState_Active },
                    new UserState { Enabled = false, Name = AppResources.UserState_Inactive },
                };
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while loading supported user languages.");
                _dialogService.ShowException(@"Failure while loading supported languages for a user.", e, DialogImage.Error);
            }
        }
        #endregion

        #region private fields
        private ViewModeType _viewMode;

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private Repository<IApplicationModelContext, User> _userRepository;
        private Repository<IApplicationModelContext, InstrumentUserAssociation> _instrumentUserAssociationRepository;
        private ObservableCollection<User> _users;
        private User _focusedUser;
        private User _userToAddOrEdit;
        private User _loggedInUser;

        private Repository<IApplicationModelContext, UserProfile> _userProfileRepository;
        private Repository<IApplicationModelContext, Site> _siteRepository;
        private Repository<IApplicationModelContext, Facility> _facilityRepository;

        private ObservableCollection<UserProfile> _userProfiles;
        private UnitOfWork _context;

        private readonly INavigationService _navigationService;
        private readonly IDialogService _dialogService;
        volatile private ObservableCollection<IInstrumentPlugin> _instrumentPlugins;
        readonly private object _instrumentPluginLocker;
        private bool _isDiscardingChanges;

        private bool _upperCasePasswordsOnly;
        private Dictionary<Guid, string> _userPasswords;

        private ObservableCollection<Site> _sites;
        private ObservableCollection<Facility> _facilities;
        private ObservableCollection<Facility> _siteFacilities;

        private readonly ICommandManager _commandManager;

        private string _instrumentPluginCaption;

        #endregion

        #region internal properties
        /// <summary>
        /// Which view is shown to the user
        /// </summary>
        public ViewModeType ViewMode
        {
            get
            {
                return _viewMode;
            }
            set
            {
                NotifyPropertyChanging(UserViewModeNotification);
                _viewMode = value;
                NotifyPropertyChanged(UserViewModeNotification);
            }
        }

        /// <summary>
        /// During Editing this user is editable (instead of the focused user, because LoginName needs to be editable (and the focused user is displayed in a table row). Because users don't change often this should be ok.
        /// </summary>
        private User UserToAddOrEdit
        {
            get
            {
                return _userToAddOrEdit;
            }
            set 
            {
                NotifyPropertyChanging(UserToAddOrEditNotification);
                _userToAddOrEdit = value;
                NotifyPropertyChanged(UserToAddOrEditNotification);
            }
        }

        /// <summary>
        /// This collection holds all users that may worked with the currently active device - also users without profile
        /// </summary>
        public ObservableCollection<User> Users
        {
            get { return _users; }
            private set
            {
                NotifyPropertyChanging(UsersNotification);
                _users = value;
                NotifyPropertyChanged(UsersNotification);
            }
        }

        public User LoggedInUser
        {
            get { return _loggedInUser; }
            private set
            {
                NotifyPropertyChanging(LoggedInUserNotification);
                _loggedInUser = value;
                NotifyPropertyChanged(LoggedInUserNotification);
            }
        }

        public User FocusedUser
        {
            get { return _focusedUser; }
            set
            {
                // The SiteId listener moves from the old user to the new one. Only site changes of
                // the focused user reload facilities, and no user is subscribed twice.
                if (_focusedUser != null)
                {
                    _focusedUser.PropertyChanged -= OnFocusedUserPropertyChanged;
                }

                NotifyPropertyChanging(FocusedUserNotification);
                _focusedUser = value;
                NotifyPropertyChanged(FocusedUserNotification);

                if (value != null)
                {
                    value.PropertyChanged += OnFocusedUserPropertyChanged;
                }
            }
        }
        
        /// <summary>
        /// Collection of available user profiles that could be set for individual users
        /// </summary>
        public ObservableCollection<UserProfile> UserProfiles
        {
            get { return _userProfiles; }
            private set
            {
                NotifyPropertyChanging(UserProfilesNotification);
                _userProfiles = value;
                NotifyPropertyChanged(UserProfilesNotification);
            }
        }

        /// <summary>
        /// Available sites
        /// </summary>
        public ObservableCollection<Site> Sites
        {
            get { return _sites; }
            set
            {
                NotifyPropertyChanging(SitesNotification);
                _sites = value;
                NotifyPropertyChanged(SitesNotification);
            }
        }

        /// <summary>
        /// Available facilities
        /// </summary>
        public ObservableCollection<Facility> Facilities
        {
            get { return _facilities; }
            set
            {
                NotifyPropertyChanging(FacilityNotification);
                _facilities = value;
                NotifyPropertyChanged(FacilityNotification);
            }
        }

        /// <summary>
        /// Available facilities of selected site. List of facilities changes with thx user_to_add_or_edit_switches of site.
        /// </summary>
        public ObservableCollection<Facility> SiteFacilities
        {
            get { return _siteFacilities; }
            set
            {
                NotifyPropertyChanging(SiteFacilitiesNotification);
                _siteFacilities = value;
                NotifyPropertyChanged(SiteFacilitiesNotification);
            }
        }

        /// <summary>
        /// Available languages
        /// </summary>
        public ObservableCollection<CultureInfo> Languages
        {
            get { return _languages; }
            set
            {
                NotifyPropertyChanging(LanguageNotification);
                _languages = value;
                NotifyPropertyChanged(LanguageNotification);
            }
        }

        public ObservableCollection<UserState> ActiveStates
        {
            get { return _activeStates; }
            set
            {
                NotifyPropertyChanging(ActiveStatesNotification);
                _activeStates = value;
                NotifyPropertyChanged(ActiveStatesNotification);
            }
        }

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    // All repositories share this unit of work, so one Save commits users,
                    // associations and the rest together.
                    _context = value;
                    // The factory must be assigned before this setter runs; the constructor does
                    // so first.
                    _context.Register<IApplicationModelContext>(_applicationContextFactory);

                    _userRepository = new Repository<IApplicationModelContext, User>(_context, ctx => ctx.Users);
                    _userRepository.Context.ContextOptions.LazyLoadingEnabled = true;
                    _userRepository.Context.ContextOptions.ProxyCreationEnabled = true;

                    _instrumentUserAssociationRepository = new Repository<IApplicationModelContext, InstrumentUserAssociation>(_context, ctx => ctx.InstrumentUserAssociations);

                    _userProfileRepository = new Repository<IApplicationModelContext, UserProfile>(_context, ctx => ctx.UserProfiles);
                    _userProfileRepository.Context.ContextOptions.LazyLoadingEnabled = true;
                    _userProfileRepository.Context.ContextOptions.ProxyCreationEnabled = true;

                    _siteRepository = new Repository<IApplicationModelContext, Site>(_context, ctx => ctx.Sites);
                    _siteRepository.Context.ContextOptions.LazyLoadingEnabled = true;
                    _siteRepository.Context.ContextOptions.ProxyCreationEnabled = true;

                    _facilityRepository = new Repository<IApplicationModelContext, Facility>(_context, ctx => ctx.Facilities);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
                    // Logged and rethrown, so a failing context also fails the constructor.
                    throw;
                }
            }
        }

        public string InstrumentPluginCaption
        {
            get { return _instrumentPluginCaption; }
            set
            {
                NotifyPropertyChanging(InstrumentPluginCaptionNotification);
                _instrumentPluginCaption = value;
                NotifyPropertyChanged(InstrumentPluginCaptionNotification);
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets the save command - results in calling instances save delegate.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public ICommand SaveCommand
        {
            get
            {
                return _saveChangesCommand ?? (_saveChangesCommand = new RelayCommand(o => { Save(o); }, IsSaveCommandAvailable));
            }
        }

        /// <summary>
        /// Gets the save private user settings command - results in calling instances save delegate.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public ICommand SavePrivateUserSettingsCommand
        {
            get
            {
                return _savePrivateUserSettingsCommand = _savePrivateUserSettingsCommand ?? new RelayCommand((SavePrivateUserSettings), IsSaveCommandAvailable);
            }
        }
        
        /// <summary>
        /// Gets the revert last change command - results in reverting the last change to the model.
        /// </summary>
        /// <value>
        /// The remove content changes command.
        /// </value>
        public ICommand RevertLastChangeCommand
        {
            get
            {
                return _revertLastChangeCommand ?? (_revertLastChangeCommand = new RelayCommand(RevertLastChange, IsRevertLastChangeAvailable));
            }
        }
        
        /// <summary>
        /// Gets the revert all changes command - discard whole changelog.
        /// </summary>
        /// <value>
        /// The remove all changes command.
        /// </value>
        public ICommand RevertAllChangesCommand
        {
            get
            {
                return _revertAllChangesCommand ?? (_revertAllChangesCommand = new RelayCommand(RevertAllChanges, IsRevertAllChangesAvailable));
            }
        }
        
        /// <summary>
        /// Gets the revert all changes command for private user settings - discard whole changelog.
        /// </summary>
        /// <value>
        /// The remove all changes command.
        /// </value>
        public ICommand RevertAllChangesPrivateUserSettingsCommand
        {
            get
            {
                return _revertAllChangesPrivateUserSettingsCommand ?? (_revertAllChangesPrivateUserSettingsCommand = new RelayCommand(RevertAllChangesPrivateUserSettings, IsRevertAllChangesAvailable));
            }
        }

        /// <summary>
        /// Gets the load users command - results in loading all configured users in the ListView.
        /// </summary>
        /// <value>
        /// The list load users command.
        /// </value>
        public ICommand LoadUsersCommand
        {
            get
            {
                return _loadUsersCommand ?? (_loadUsersCommand = new RelayCommand(LoadUsers));
            }
        }

        /// <summary>
        /// Gets the load user profiles command - results in loading all available user profiles for a specific user.
        /// </summary>
        /// <value>
        /// The list load user's profile command.
        /// </value>
        public ICommand LoadUserProfilesCommand
        {
            get
            {
                return _loadUserProfilesCommand ?? (_loadUserProfilesCommand = new RelayCommand(LoadUserProfiles));
            }
        }

        /// <summary>
        /// Gets the load sites command - results in loading all available sites for a specific user.
        /// </summary>
        /// <value>
        /// The list load user's sites command.
        /// </value>
        public ICommand LoadSitesCommand
        {
            get
            {
                return _loadSitesCommand ?? (_loadSitesCommand = new RelayCommand(LoadSites));
            }
        }

        /// <summary>
        /// Gets the load facilities command - results in loading all available facilities for a specific user.
        /// </summary>
        /// <value>
        /// The list load user's facilities command.
        /// </value>
        public ICommand LoadFacilitiesCommand
        {
            get
            {
                return _loadFacilitiesCommand ?? (_loadFacilitiesCommand = new RelayCommand(LoadFacilities));
            }
        }

        /// <summary>
        /// Gets the load related site facilities command - results in loading all available site facilities for a specific user.
        /// </summary>
        /// <value>
        /// The list load user's facilities command.
        /// </value>
        public ICommand LoadRelatedSiteFacilitiesCommand
        {
            get
            {
                return _loadRelatedSiteFacilitiesCommand ?? (_loadRelatedSiteFacilitiesCommand = new RelayCommand(LoadRelatedFacilitiesOfUserSite));
            }
        }

        /// <summary>
        /// Gets the load languages command - results in loading all supported languages for a specific user.
        /// </summary>
        /// <value>
        /// The list load user's facilities command.
        /// </value>
        public ICommand LoadLanguagesCommand
        {
            get
            {
                return _loadLanguagesCommand ?? (_loadLanguagesCommand = new RelayCommand(LoadLanguages));
            }
        }

        /// <summary>
        /// Gets the load active states command - results in loading available active states for a specific user.
        /// </summary>
        /// <value>
        /// The list load user's active state command.
        /// </value>
        public ICommand LoadUserActiveStates
        {
            get
            {
                return _loadUserActiveStates ?? (_loadUserActiveStates = new RelayCommand(LoadActiveStates));
            }
        }

        /// <summary>
        /// Gets the load instrument plugins command - results in loading all available instrument plugins for a specific user.
        /// </summary>
        /// <value>
        /// The load instrument plugins command.
        /// </value>
        public ICommand LoadInstrumentPluginsCommand
        {
            get
            {
                return _loadInstrumentPluginsCommand ?? (_loadInstrumentPluginsCommand = new RelayCommand(LoadInstrumentPlugins, IsLoadInstrumentPluginsAvailable));
            }
        }

        /// <summary>
        /// Gets the select user command - Changes active displayed user in auto collapsed profile manager
        /// </summary>
        /// <value>
        /// The change active user command.
        /// </value>
        public ICommand ChangeFocusedUserCommand
        {
            get { return _changeFocusedUserCommand ?? (_changeFocusedUserCommand = new RelayCommand(ChangeFocusedUser, IsChangeFocusedUserCommandAvailable)); }
        }
        
        /// <summary>
        /// Gets the LoggedIn user command - results in loading the user actually logged in.
        /// </summary>
        /// <value>
        /// The load LoggedIn user command.
        /// </value>
        public ICommand LoadLoggedInUserCommand
        {
            get
            {
                return _loadLoggedInUserCommand ?? (_loadLoggedInUserCommand = new RelayCommand(LoadLoggedInUser));
            }
        }
        
        /// <summary>
        /// Gets the add user in the current user list.
        /// </summary>
        /// <value>
        /// The add user command.
        /// </value>
        public ICommand AddUserCommand
        {
            get
            {
                return _addUserCommand ?? (_addUserCommand = new RelayCommand(AddUser, IsAddUserCommandAvailable));
            }
        }

        /// <summary>
        /// Gets the delete user from list command.
        /// </summary>
        /// <value>
        /// The delete user command.
        /// </value>
        public ICommand DeleteUserCommand
        {
            get
            {
                return _deleteUserCommand ?? (_deleteUserCommand = new RelayCommand(DeleteUser, IsDeleteUserCommandAvailable));
            }
        }

        /// <summary>
        /// Gets the set IsLocked to false in the current list and saves it directky.
        /// </summary>
        /// <value>
        /// The unlock user account command.
        /// </value>
        public ICommand UnlockUserCommand
        {
            get
            {
                return _unlockUserCommand ?? (_unlockUserCommand = new RelayCommand(UnlockUser, IsUnlockUserCommandAvailable));
            }
        }

        /// <summary>
        /// Gets the switches the to profile browser.
        /// </summary>
        /// <value>
        /// The switch to profile browser command.
        /// </value>
        public ICommand SwitchToProfileBrowser { get; set; }

        /// <summary>
        /// Gets the suspend to user interface which displays the general user interface
        /// </summary>
        /// <value>
        /// The show dialog command.
        /// </value>
        public ICommand SuspendCommand
        {
            get
            {
                return _suspendCommand = _suspendCommand ?? new RelayCommand(Suspend, IsSuspendCommandAvailable);
            }
        }

        /// <summary>
        /// Gets the suspend changes for private user settings to user interface which displays the general user interface and saves all changes
        /// </summary>
        /// <value>
        /// The suspend private user settings command.
        /// </value>
        public ICommand SuspendPrivateUserSettingsCommand
        {
            get
            {
                return _suspendPrivateUserSettingsCommand = _suspendPrivateUserSettingsCommand ?? new RelayCommand(Suspend, IsSuspendPrivateUserSettingsCommandAvailable);
            }
        }
        public ICommand PasswordCaseCommand
        {
            get
            {
                return _passwordCaseCommand ?? (_passwordCaseCommand = new RelayCommand(PasswordCase));
            }
        }

        /// <summary>
        /// Gets the navigate to instrument configuration synchronization command. This is passed to external plugin implementation.
        /// </summary>
        /// <value>
        /// The navigate to instrument configuration synchronization command.
        /// </value>
        public NavigationCommand NavigateToInstrumentConfigurationSynchronizationCommand
        {
            get { return _navigateToInstrumentConfigurationSynchronizationCommand; }
            protected set 
            {
                NotifyPropertyChanging(InstrumentConfigurationSynchronizationNotification);
                _navigateToInstrumentConfigurationSynchronizationCommand = value;
                NotifyPropertyChanged(InstrumentConfigurationSynchronizationNotification);
            }
        }

        public ICommand CallHelpCommand
        {
            get
            {
                return _callHelpCommand ?? (_callHelpCommand = new RelayCommand(CallHelp, IsCallHelpCommandAvailable));
            }
        }
        #endregion

        #region public events
        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        #endregion

        #region public methods
        public UserViewModel(INavigationService navigationService, IDialogService dialogService, UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, ICommandManager commandManager)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
            Contract.Requires<ArgumentNullException>(navigationService != null);
            Contract.Requires<ArgumentNullException>(dialogService != null);

            _applicationContextFactory = applicationContextFactory;
            _navigationService = navigationService;
            _dialogService = dialogService;
            // Goes through the Context setter so that the repositories exist from construction on.
            // _applicationContextFactory has to be assigned above this line.
            Context = new UnitOfWork { ContextOptions = { LazyLoadingEnabled = true } };
            _instrumentPluginLocker = new object();
            _commandManager = commandManager;
            _upperCasePasswordsOnly = false;
        }
        #endregion

        #region helper methods
        #region event handling
        private void OnFocusedUserPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_focusedUser != null && e.PropertyName == "SiteId")
            {
                // The selected facility may not belong to the new site, so it is cleared before
                // the list for that site is loaded.
                _focusedUser.FacilityId = null;
                LoadRelatedSiteFacilitiesCommand.Execute(_focusedUser.SiteId);
            }
        }
        #endregion

        private bool ValidateAndPrepareForSaving(User user, out string errorMessage)
        {
            bool result = true;
            // Checks run in order, and each later one only while result is still true, so the
            // message names the first rule broken.
            errorMessage = string.Empty;
            
            if (user == null)
            {
                result = false;
                errorMessage = "Internal error: No user";
            }
            else if (string.IsNullOrEmpty(user.LoginName))
            {
                result = false;
                errorMessage = AppResources.LoginNameIsMandetory;
            }
            else if (Users.Any(u => u.Id != user.Id && u.LoginName.Equals(user.LoginName, StringComparison.InvariantCultureIgnoreCase)))
            {
                result = false;
                errorMessage = AppResources.UserWithSameNameExists;
            }

            // An inactive user may only be saved while Users still holds an active user.
            if(result && !user.IsActive)
            {
                if(!Users.Any(u=>u.IsActive))
                {
                    result = false;
                    errorMessage = AppResources.ActiveUserRequired;
                }
            }

            if (result && user.UserProfile == null)
            {
                result = false;
                errorMessage = AppResources.ProfileIsEmpty;
            }

            // Password rules apply only once the snapshot exists, that is after users were loaded
            // or a save ran.
            if (result && _userPasswords != null)
            {
                // Case is ignored in upper-case mode because TryToSave upper-cases the entry
                // anyway. Outside Add mode two empty fields count as a match and keep the current
                // password.
                if (string.Equals(user.EnteredPassword,user.PasswordVerification,_upperCasePasswordsOnly ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                {
                    //we also need to test if the entered password is empty
                    if (ViewModeType.Adding.Equals(ViewMode)
                        && (string.IsNullOrEmpty(user.EnteredPassword) || string.IsNullOrEmpty(user.PasswordVerification)))
                    {
                        // for new users password must be set
                        result = false;
                        errorMessage =  AppResources.PasswordIsEmpty;
                    }
                }
                else
                {
                    result = false;
                    errorMessage = AppResources.PasswordsDontMatch;
                }
            }

            return result;
        }

        private readonly static ILogger Logger = LogFactory.Instance.Create(Log.UserProfileManagement);

        /// <summary>
        /// Notifies the property changing.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChanging([Localizable(false)] string propertyName)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(propertyName));

            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChanged([Localizable(false)] string propertyName)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(propertyName));

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void RememberPasswords()
        {
            // ToDictionary throws on a duplicate Id, and a user that was never stored is keyed by
            // Guid.Empty. Users must already be loaded.
            _userPasswords = _users.ToDictionary(u => u.Id, u => u.Password);
        }

        /// <summary>
        /// Events carry these strings, which are not always the property names: ViewMode raises
        /// "UserViewMode" and LoggedInUser raises "LoggedInUserNotification". Listeners must
        /// compare against these constants.
        /// </summary>
        public const string UsersNotification = "Users";
        public const string LoggedInUserNotification = "LoggedInUserNotification";
        public const string FocusedUserNotification = "FocusedUser";
        /// <summary>
        /// This constant and the next two are signals to the view, not property names.
        /// </summary>
        public const string ItemContentHasChangedNotification = "SomeContentHasChanged";
        public const string YouHaveToRemoveCurrentNotification = "RemoveCurrentElement";
        public const string UserToAddOrEditNotification = "UserToAddOrEdit";
        public const string UserViewModeNotification = "UserViewMode";
        public const string UserProfilesNotification = "UserProfiles";
        public const string SitesNotification = "Sites";
        public const string FacilityNotification = "Facilities";
        public const string SiteFacilitiesNotification = "SiteFacilities";
        public const string LanguageNotification = "Languages";
        public const string ActiveStatesNotification = "ActiveStates";
        public const string InstrumentConfigurationSynchronizationNotification = "NavigateToInstrumentConfigurationSynchronizationCommand";
        public const string InstrumentPluginCaptionNotification = "InstrumentPluginCaption";
        public const string SuspendDialogNotification = "YouMaySuspendYourDialog";

        private ICommand _saveChangesCommand;
        private ICommand _savePrivateUserSettingsCommand;
        private ICommand _revertLastChangeCommand;
        private ICommand _revertAllChangesCommand;
        private ICommand _revertAllChangesPrivateUserSettingsCommand;
        private ICommand _loadUsersCommand;
        private ICommand _loadUserProfilesCommand;
        private ICommand _loadSitesCommand;
        private ICommand _loadFacilitiesCommand;
        private ICommand _loadRelatedSiteFacilitiesCommand;
        private ICommand _loadLanguagesCommand;
        private ICommand _loadUserActiveStates;
        private ICommand _loadInstrumentPluginsCommand;
        private ICommand _changeFocusedUserCommand;
        private ICommand _loadLoggedInUserCommand;
        private ICommand _addUserCommand;
        private ICommand _deleteUserCommand;
        private ICommand _unlockUserCommand;
        private ICommand _suspendCommand;
        private ICommand _suspendPrivateUserSettingsCommand;
        private ICommand _passwordCaseCommand;
        private NavigationCommand _navigateToInstrumentConfigurationSynchronizationCommand;
        private ICommand _callHelpCommand;

        private ObservableCollection<CultureInfo> _languages;
        private ObservableCollection<UserState> _activeStates;
        #endregion
    }
}
