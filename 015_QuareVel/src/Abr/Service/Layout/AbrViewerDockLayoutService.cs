/*
 * Loads and stores the ABR viewer docking layout for each test type. GetLayout maps the test type
 * code to a configuration setting name, reads a Base64 string from system configuration and
 * decodes it. When that setting is missing or empty, it falls back to the built-in factory layout.
 * SetLayout encodes the bytes and writes them under a name chosen by the same rule. Create
 * connects the reading and writing services to one shared configuration context.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.Abr.Contracts.Service.Layout;
using QuareVel.Logging;
using QuareVel.SystemConfiguration.Contracts.Services;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.SystemConfiguration.Services;

namespace QuareVel.Abr.Service.Layout
{
    public class AbrViewerDockLayoutService : IProvideAbrViewerDockLayoutService
    {
        private readonly ISystemConfigurationReadingService _systemConfigurationReadingService;
        private readonly ISystemConfigurationWritingService _systemConifgurationWritingService;
        /// <summary>
        /// Source of the built-in layouts returned when nothing is stored for a test type.
        /// </summary>
        private readonly IProvideAbrViewerDockLayoutFactoryDataService _factoryDockLayoutDataProviderService;
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// Initializes a new instance of the <see cref="AbrViewerDockLayoutService"/> class.
        /// </summary>
        public AbrViewerDockLayoutService(ISystemConfigurationReadingService systemConfigurationReadingService,
                                          ISystemConfigurationWritingService systemConifgurationWritingService,
                                          IProvideAbrViewerDockLayoutFactoryDataService factoryDockLayoutDataProviderService)
        {
            Contract.Requires<ArgumentNullException>(systemConfigurationReadingService != null, "systemConfigurationReadingService != null");
            Contract.Requires<ArgumentNullException>(systemConifgurationWritingService != null, "systemConifgurationWritingService != null");
            Contract.Requires<ArgumentNullException>(factoryDockLayoutDataProviderService != null, "factoryDockLayoutDataProviderService != null");

            _systemConfigurationReadingService = systemConfigurationReadingService;
            _systemConifgurationWritingService = systemConifgurationWritingService;
            _factoryDockLayoutDataProviderService = factoryDockLayoutDataProviderService;
        }

        public static AbrViewerDockLayoutService Create()
        {
            // The reader and the writer share this context instance, so a layout written by
            // SetLayout is read back from the same store.
            var context = SystemConfigurationContext.Create();
            var readingService = new SystemConfigurationReadingService(context);
            var writingService = new SystemConfigurationWritingService(context);
            var factoryDockLayoutDataProviderService = new AbrDockingLayoutFactoryDataService();
            return new AbrViewerDockLayoutService(readingService, writingService, factoryDockLayoutDataProviderService);
        }


        /// <inheritdoc />
        public byte[] GetLayout(int? testTypeCode)
        {
            byte[] dockLayoutData;
            // The standard viewer setting is the default. Quick ABR codes (bone or headphone) and
            // the eABR code switch to their own setting, and a null code keeps the default.
            string configSettingName = Signatures.AbrViewerLayoutConfigurationSettingName;
            if (testTypeCode == Signatures.AbrQuickAuditoryBrainstemResponseBoneTestSchemaCode ||
                testTypeCode == Signatures.AbrQuickAuditoryBrainstemResponseHeadphoneTestSchemaCode)
            {
                configSettingName = Signatures.AbrQuickViewerLayoutConfigurationSettingName;
            }
            else if (testTypeCode == Signatures.TestTypeCodeEAbr)
            {
                configSettingName = Signatures.EAbrViewerLayoutConfigurationSettingName;
            }
                

            var base64Layout = _systemConfigurationReadingService.GetSettingOrDefault(Signatures.ComponentPatientTestManagement, configSettingName);
            // A missing or empty setting falls back to the factory layout. A non-empty value that
            // is not valid Base64 makes FromBase64String throw FormatException, and nothing here
            // catches it.
            if (!string.IsNullOrEmpty(base64Layout))
            {
                dockLayoutData = Convert.FromBase64String(base64Layout);
            }
            else
            {
                dockLayoutData = _factoryDockLayoutDataProviderService.GetLayout(testTypeCode);
            }

            return dockLayoutData;
        }

        public void SetLayout(int? testTypeCode, byte[] dockLayoutData)
        {
            // Null or empty layout data is ignored, so a stored layout is never replaced with
            // nothing.
            if (dockLayoutData == null || !dockLayoutData.Any())
                return;

            // Encoding and writing errors are logged and swallowed, and the caller gets no sign
            // that the layout was not stored.
            try
            {
                var base64Layout = Convert.ToBase64String(dockLayoutData);
                string configSettingName = Signatures.AbrViewerLayoutConfigurationSettingName;
                // This must pick the same setting name as GetLayout for the same code; otherwise a
                // stored layout would never be read back.
                if (testTypeCode == Signatures.AbrQuickAuditoryBrainstemResponseBoneTestSchemaCode ||
                    testTypeCode == Signatures.AbrQuickAuditoryBrainstemResponseHeadphoneTestSchemaCode)
                {
                    configSettingName = Signatures.AbrQuickViewerLayoutConfigurationSettingName;
                }
                else if (testTypeCode == Signatures.TestTypeCodeEAbr)
                {
                    configSettingName = Signatures.EAbrViewerLayoutConfigurationSettingName;
                }

                _systemConifgurationWritingService.Set(Signatures.ComponentPatientTestManagement, configSettingName, base64Layout);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, @"Failure while storing docking layout for test viewer");
            }
        }
    }
}
