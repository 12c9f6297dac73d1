/*
 * Registers the profile viewer as a plugin component. It passes a unit-of-work factory for the
 * application model context to the shared base, and takes its name and description from resources.
 * It exposes the user account master-detail browser as its main module and, depending on the
 * product name, a configuration module.
 */
using System;
using System.Windows.Forms;

namespace QuareVel.UserProfileManagement.Viewer.WindowsForms
{
    public class UserProfileManagementComponent : UserProfileManagement.UserProfileManagementComponent, Plugin.IProvideMainModule, Plugin.IProvideConfigurationModules
    {
        #region construction

        /// <summary>
        /// The default constructor builds the factory around ApplicationModelContext.Create and
        /// then chains to the other constructor.
        /// </summary>
        public UserProfileManagementComponent()
            : this(new DataPersistence.UnitOfWorkFactory<PersistenceLayer.IApplicationModelContext>(PersistenceLayer.ApplicationModelContext.Create))
        { }

        public UserProfileManagementComponent(DataPersistence.UnitOfWorkFactory<PersistenceLayer.IApplicationModelContext> applicationContextFactory)
            : base(applicationContextFactory)
        {
            Name        = Properties.Resources.UserProfileManagementComponent_ComponentName;
            Description = Properties.Resources.UserProfileManagementComponent_ComponentDescription;

            MainModule = typeof(UserBrowser.UserAccountMasterDetailBrowser);
            // A product name such as "MiraX" gives null, not an empty array. Any other name gives
            // a one-element array. The StartsWith check is case-sensitive.
            ConfigurationModules = Application.ProductName.StartsWith("Mira") ? null: new[] {typeof(Configuration.ConfigurationComponentModule)};
        }

        #endregion

        #region Plugin.IProvideMainModule implementation

        /// <summary>
        /// Private setters mean both plugin properties are fixed once the constructor has run.
        /// </summary>
        public Type MainModule { get; private set; }

        #endregion

        #region Plugin.IProvideConfigurationModules implementation

        public Type[] ConfigurationModules { get; private set; }

        #endregion
    }
}
