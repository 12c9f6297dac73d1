/*
 * Declares a plugin component that takes a unit-of-work factory for the application model context,
 * sets its display name and description from resources, and exposes a viewer type as its main
 * module.
 */
using QuareVel.DataPersistence;
using QuareVel.PersistenceLayer;
using QuareVel.Plugin;
using QuareVel.UserProfileManagement.PrivateUserSettings.Properties;
using QuareVel.UserProfileManagement.PrivateUserSettings.Viewer;
using System;

namespace QuareVel.UserProfileManagement.PrivateUserSettings
{
    public class PrivateUserSettingsComponent : UserProfileManagementComponent, IProvideMainModule, IPlugin
    {
        /// <summary>
        /// Chains to the other constructor with a factory built on ApplicationModelContext.Create.
        /// </summary>
        public PrivateUserSettingsComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        public PrivateUserSettingsComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
            : base(applicationContextFactory)
        {
            Name = Resources.PrivateUserSettingsComponentModule_ModuleName;
            Description = Resources.PrivateUserSettingsComponentModule_ModuleDescription;
            // Stores the viewer's type rather than an instance.
            MainModule = typeof(Viewer.PrivateUserSettings);
        }

        public Type MainModule { get; private set; }
    }
}
