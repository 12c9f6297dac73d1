using System;
using QuareVel.Automaton.Command;
using QuareVel.UserProfileManagement.Viewer.WindowsForms.ProfileBrowser;

namespace QuareVel.UserProfileManagement.Command
{
    /// <summary>
    /// Takes a change the user made in the profile browser into the model: the name and
    /// description of the selected profile, and the right of the selected access permission as
    /// the view shows it. Undo restores all three.
    /// </summary>
    public class ChangePermissionRightCommand : CommandBase, IUndoableCommand
    {
        private readonly UserProfileManager _model;
        private readonly ProfileMasterDetailBrowser _view;
        private UserProfile _profile;
        private string _name;
        private string _description;
        private AccessPermission _accessPermission;
        private bool _wasGranted;

        public ChangePermissionRightCommand(UserProfileManager model, ProfileMasterDetailBrowser view)
        {
            if (model == null) throw new ArgumentNullException("model");
            if (view == null) throw new ArgumentNullException("view");

            Name = "ChangePermissionRightCommand";
            _model = model;
            _view = view;
        }

        public override void Execute()
        {
            _profile = _model.SelectedProfile;
            if (_profile == null)
            {
                return;
            }

            _name = _profile.Name;
            _description = _profile.Description;
            _accessPermission = _model.SelectedAccessPermission;
            _wasGranted = _model.IsGranted(_accessPermission);

            _view.CopyUIToModel();
            _model.ChangePermissionRight(_accessPermission, _view.IsSelectedAccessPermissionGranted);
        }

        public void Undo()
        {
            if (_profile == null)
            {
                return;
            }

            _profile.Name = _name;
            _profile.Description = _description;
            if (_model.SelectedProfile != _profile)
            {
                _model.ChangeSingleSelection(_profile);
            }

            _model.ChangePermissionRight(_accessPermission, _wasGranted);
        }
    }
}
