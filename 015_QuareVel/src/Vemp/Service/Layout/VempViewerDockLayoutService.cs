/*
 * Loads and stores the VEMP viewer's docking layout as a Base64 string in system configuration,
 * under one fixed component and setting name. Reading prefers the stored setting and falls back to
 * the factory layout service when nothing is stored; writing encodes the bytes and saves them,
 * logging rather than throwing on failure. Because the setting name does not include the test type
 * code, all test types share one stored layout, and the code only reaches the factory service.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;

using QuareVel.SystemConfiguration.Contracts.Services;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.SystemConfiguration.Services;
using QuareVel.Vemp.Contracts.Service.Layout;
using QuareVel.Logging;
using QuareVel.Infrastructure;

namespace QuareVel.Vemp.Service.Layout
{
    public class VempViewerDockLayoutService : IProvideVempViewerDockLayoutService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        private readonly ISystemConfigurationReadingService _systemConfigurationReadingService;
        private readonly ISystemConfigurationWritingService _systemConifgurationWritingService;

        private readonly IProvideVempViewerDockLayoutFactoryDataService _factoryDockLayoutDataProviderService;

        /// <summary>
        /// All three services are required; a null argument fails its contract check with
        /// ArgumentNullException.
        /// </summary>
        public VempViewerDockLayoutService(ISystemConfigurationReadingService systemConfigurationReadingService, ISystemConfigurationWritingService systemConifgurationWritingService, IProvideVempViewerDockLayoutFactoryDataService factoryDockLayoutDataProviderService)
        {
            Contract.Requires<ArgumentNullException>(systemConfigurationReadingService != null, "systemConfigurationReadingService != null");
            Contract.Requires<ArgumentNullException>(systemConifgurationWritingService != null, "systemConifgurationWritingService != null");
            Contract.Requires<ArgumentNullException>(factoryDockLayoutDataProviderService != null, "factoryDockLayoutDataProviderService != null");

            _systemConfigurationReadingService = systemConfigurationReadingService;
            _systemConifgurationWritingService = systemConifgurationWritingService;
            _factoryDockLayoutDataProviderService = factoryDockLayoutDataProviderService;
        }

        public byte[] GetLayout(int? testTypeCode)
        {
            byte[] layoutData;

            var seetingName = Signatures.VempViewerLayoutConfigurationSettingName;

            var dockLayoutData = _systemConfigurationReadingService.GetSettingOrDefault(Signatures.ComponentPatientTestManagement, seetingName);
            if (!string.IsNullOrEmpty(dockLayoutData))
            {
                // A stored value that is not valid Base64 makes Convert.FromBase64String throw a
                // FormatException, which is not caught here.
                layoutData = Convert.FromBase64String(dockLayoutData);
            }
            else
            {
                layoutData = _factoryDockLayoutDataProviderService.GetLayout(testTypeCode);
            }

            return layoutData;
        }


        public void SetLayout(int? testTypeCode, byte[] dockLayoutData)
        {
            // Null or empty layout data is ignored, so a previously stored layout stays in place.
            if (dockLayoutData == null || !dockLayoutData.Any())
            {
                return;
            }

            // Encoding and writing failures are logged and swallowed, so the caller gets no sign
            // that the layout was not stored.
            try
            {
                var layoutDataString = Convert.ToBase64String(dockLayoutData);
                var seetingName = Signatures.VempViewerLayoutConfigurationSettingName;

                _systemConifgurationWritingService.Set(Signatures.ComponentPatientTestManagement, seetingName, layoutDataString);
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while storing docking layout for test viewer");
            }
        }

        /// <summary>
        /// Builds one system configuration context and shares it between the reading and writing
        /// services, with the resource-based factory layout as fallback.
        /// </summary>
        public static VempViewerDockLayoutService Create()
        {
            var context = SystemConfigurationContext.Create();
            var readingService = new SystemConfigurationReadingService(context);
            var writingService = new SystemConfigurationWritingService(context);

            var factoryDockData = new VempDockingLayoutFactoryDataService();
            return new VempViewerDockLayoutService(readingService, writingService, factoryDockData);
        }


    }
}
