/*
 * Registers the profile browser as an application component module that pairs the user profile
 * manager with the master-detail browser view and hands control to a profile browser controller.
 */
using System;

using QuareVel.UserInterface;
using QuareVel.UserProfileManagement.Viewer.WindowsForms.Properties;

namespace QuareVel.UserProfileManagement.Viewer.WindowsForms.ProfileBrowser
{
    /// <summary>
    /// The profile browser application component module.
    /// </summary>
    public class ProfileBrowserComponentModule : ApplicationComponentModuleBase<UserProfileManager, ProfileMasterDetailBrowser>
    {
        public ProfileBrowserComponentModule()
        {
            // A constant, so every instance of this module has the same identifier.
            Id = new Guid("4AEFEA27-E80B-46e9-B881-E9418A9CD022");
            Name = Resources.ProfileBrowserComponentModule_ModuleName;
            Description = Resources.ProfileBrowserComponentModule_ModuleDescription;
            // The controller receives this module and sets up its own model, view and state
            // machine.
            Controller = new ProfileBrowserController(this);
        }
    }
}
