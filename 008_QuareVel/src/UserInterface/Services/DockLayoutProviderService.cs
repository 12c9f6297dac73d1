using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;

using QuareVel.Logging;
using QuareVel.SystemConfiguration.Contracts.Services;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.SystemConfiguration.Services;
using QuareVel.UserInterface.Contracts.Services;

namespace QuareVel.UserInterface.Services
{
    /// <summary>
    /// Provides dock layouts based on an underlying <see cref="ISystemConfigurationReadingService"/>.
    /// </summary>
    public class DockLayoutProviderService : IProvideDockLayoutService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DockLayoutProviderService"/> class.
        /// </summary>
        /// <param name="systemConfigurationReadingService">
        /// The underlying reading service providing the data.
        /// </param>
        /// <param name="systemConifgurationWritingService">The service for writing dock layout settings to the database.</param>
        public DockLayoutProviderService(
            ISystemConfigurationReadingService systemConfigurationReadingService,
            ISystemConfigurationWritingService systemConifgurationWritingService)
        {
            // Both services are required; Create supplies them over one shared context.
            Contract.Requires<ArgumentNullException>(systemConfigurationReadingService != null);
            Contract.Requires<ArgumentNullException>(systemConifgurationWritingService != null);
            _systemConfigurationReadingService = systemConfigurationReadingService;
            _systemConifgurationWritingService = systemConifgurationWritingService;
        }

        /// <summary>
        /// Tries to provide dock layout data for the specified <paramref name="dockLayoutSignature"/>.
        /// </summary>
        /// <param name="dockLayoutSignature">The signature of the component which layout should be retrieved.</param>
        /// <param name="dockLayoutData">
        /// The retrieved dock layout data if the <paramref name="dockLayoutSignature"/> was found in the underlying
        /// <see cref="ISystemConfigurationReadingService"/>, null otherwise.
        /// </param>
        /// <returns>
        /// Returns true if dock layout data for the specified the <paramref name="dockLayoutSignature">signature</paramref>
        /// was found, false otherwise.
        /// </returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "This is no runtime exception. It's part of the specification")]
        public bool TryGet(Guid dockLayoutSignature, out Byte[] dockLayoutData)
        {
            // The out value is set first so that every return path, including the catch, leaves it
            // null unless decoding succeeded.
            dockLayoutData = null;
            try
            {
                // The setting key is the Guid in its default hyphenated form, stored under
                // ComponentCoreServices. TrySet builds the key the same way, so the two must
                // change together.
                var settingId = String.Format("{0}", dockLayoutSignature);
                var dockLayout = _systemConfigurationReadingService.GetSettingOrDefault(
                    Signatures.ComponentCoreServices,
                    settingId);
                // A missing or empty setting returns false without logging.
                if (!String.IsNullOrEmpty(dockLayout))
                {
                    // Layouts are stored as Base64 text. Text that does not decode throws
                    // FormatException, which is caught below and reported as false.
                    dockLayoutData = Convert.FromBase64String(dockLayout);
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                // Every exception is logged and turned into false, so callers never see read
                // errors.
                Logger.Error(
                    ex,
                    String.Format("Failure while loading dock data for {0}", dockLayoutSignature));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tries to store the specified <paramref name="dockLayoutData">layout data</paramref>.
        /// </summary>
        /// <param name="dockLayoutSignature">The signature of the viewer which dock layout data should be stored.</param>
        /// <param name="dockLayoutData">The dock layout data to be stored.</param>
        /// <returns>True if the dock layout data was stored successfully, false otherwise.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "This is no runtime exception. It's part of the specification")]
        public bool TrySet(Guid dockLayoutSignature, Byte[] dockLayoutData)
        {
            // Null or zero-length data is refused without writing, so the previously stored layout
            // stays in place.
            if (dockLayoutData == null || !dockLayoutData.Any())
            {
                return false;
            }

            try
            {
                var settingId = String.Format("{0}", dockLayoutSignature);
                // Base64 grows the data by a third: 300 bytes become 400 characters.
                var convertedLayoutData = Convert.ToBase64String(dockLayoutData);
                _systemConifgurationWritingService.Set(Signatures.ComponentCoreServices, settingId, convertedLayoutData);
            }
            catch (System.Exception ex)
            {
                // Every write failure is logged and reported as false instead of propagating.
                Logger.Error(ex, "Failure while storing docking layout for test viewer");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a new instance of <see cref="DockLayoutProviderService"/>.
        /// </summary>
        /// <returns>A new instance of <see cref="DockLayoutProviderService"/>.</returns>
        public static DockLayoutProviderService Create()
        {
            // The reading and writing services share this one context instance.
            var systemConfigurationContext = SystemConfigurationContext.Create();
            return new DockLayoutProviderService(
                new SystemConfigurationReadingService(systemConfigurationContext),
                new SystemConfigurationWritingService(systemConfigurationContext));
        }

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        private readonly ISystemConfigurationReadingService _systemConfigurationReadingService;

        private readonly ISystemConfigurationWritingService _systemConifgurationWritingService;
    }
}
