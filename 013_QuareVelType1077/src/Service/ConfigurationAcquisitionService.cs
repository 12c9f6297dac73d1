/*
 * Builds one byte payload of configuration records for a connected instrument client. It reads the
 * client's configuration result set through ClientConfigurationService and decides, category by
 * category, whether to include users, profiles, facilities, location types, risk indicators,
 * predefined comments, patient fields, instrument settings and test presets. Each included
 * category is converted into Type1077 records and appended in a fixed order to one MemoryStream.
 * The Context setter must run before GetClientConfiguration, because it registers the unit-of-work
 * factories and creates the helper services the build depends on. Progress is raised through the
 * Progressing event, and failures are logged and rethrown.
 */
using QuareVel.InstrumentManagement;
using QuareVel.InstrumentManagement.Services;
using QuareVel.Tracking;
using QuareVel.UserInterface;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.Properties;
using QuareVel.SiteAndFacilityManagement;
using QuareVel.SystemConfiguration;
using QuareVel.UserProfileManagement;
using QuareVel.Type1077.DataExchange;
using QuareVel.Plugin;
using QuareVel.SystemConfiguration.Component;

namespace QuareVel.Type1077.Service
{
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration.PersistenceLayer;
using System.Globalization;
using UniqueFieldNumbers = QuareVel.Type1077.DataExchange.Column.UniqueFieldNumbers;
    /// <summary>
    /// Provides functions to transfer configuration data to a client.
    /// </summary>
    internal class ConfigurationAcquisitionService : IProvideProgressInformation
    {
        #region constants

        private const int MaximumOfPatientFields = 15;

        /// <summary>
        ///     Maximum number of risk indicators that are written into the firmware configuration.
        /// </summary>
        private const int MaximumNumberOfRiskIndicators = 20;

        /// <summary>
        ///     Maximum number of predefined comments that are written into the firmware configuration.
        /// </summary>
        private const int MaximumNumberOfPredefinedComments = 20;

        /// <summary>
        ///     Maximum number of users that are written into the firmware configuration.
        /// </summary>
        private const int MaximumNumberOfUsers = 100;

        /// <summary>
        ///     Maximum number of facilities that are written into the firmware configuration.
        /// </summary>
        private const int MaximumNumberOfFacilities = 5;

        /// <summary>
        ///     Maximum number of location types that are written into the firmware configuration.
        /// </summary>
        private const int MaximumNumberOfLocationTypes = 5;

        #endregion

        #region fields

        /// <summary>
        /// Supplied by the constructor and registered with every unit of work assigned through
        /// Context, so the repositories and services built there can open these contexts.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;
        private readonly UnitOfWorkFactory<ISystemConfigurationContext> _systemConfigurationContextFactory;

        private Repository<ISystemConfigurationContext, SystemConfigurationEntry> _systemConfigurationEntryRepository;

        /// <summary>
        /// Created in the Context setter and null until then. It supplies the result set that every
        /// category in GetClientConfiguration reads from.
        /// </summary>
        private ClientConfigurationService _clientConfigurationService;

        /// <summary>
        /// Created in the Context setter. GetCultureNames uses it to look up the firmware languages
        /// that drive the translations of risk indicators and predefined comments.
        /// </summary>
        private FirmwareAcquisitionService _firmwareAcquisitionService;

        /// <summary>
        /// Shared unit of work, passed to the helper services and also handed to plugin providers
        /// in WriteTestPluginConfigurations before they are asked for data.
        /// </summary>
        private UnitOfWork _context;

        #endregion

        #region Properties

        /// <summary>
        /// These flags default to true in the constructor. GetClientConfiguration copies them into
        /// locals and may narrow them per instrument. Setting a flag to false always excludes its
        /// category, while true only makes the category eligible.
        /// </summary>
        public Boolean DoProvideUsers { get; set; }

        public Boolean DoProvideProfiles { get; set; }

        public Boolean DoProvideFacilities { get; set; }

        public Boolean DoProvideLocationTypes { get; set; }

        public Boolean DoProvidePredefinedComments { get; set; }

        public Boolean DoProvideRiskIndicators { get; set; }
        public Boolean DoProvideTrackingRoles { get; set; }

        public Boolean DoProvidePatientFields { get; set; }

        public Boolean DoProvideInstrumentConfiguration { get; set; }

        public Boolean DoProvideTestPresets { get; set; }

        /// <summary>
        /// 	Context.
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    // The field is assigned before registration, so if a later step throws,
                    // _context still holds the new value while the helper services may still be
                    // the ones built for the previous context.
                    _context = value;
                    // The factories are registered before the repository and services are
                    // constructed, because those objects are built on this unit of work. Each
                    // assignment creates fresh helper services bound to the new context.
                    _context.Register(_applicationContextFactory);
                    _context.Register(_resourceContextFactory);
                    _context.Register(_systemConfigurationContextFactory);
                    _systemConfigurationEntryRepository = new Repository<ISystemConfigurationContext, SystemConfigurationEntry>(_context);
                    _clientConfigurationService = new ClientConfigurationService(_applicationContextFactory, _resourceContextFactory, _systemConfigurationContextFactory) {Context = _context };

                    _firmwareAcquisitionService = new FirmwareAcquisitionService(_applicationContextFactory) {Context = _context};
                }
                catch (System.Exception ex)
                {
                    // The failure is logged with the concrete type name and then rethrown, so the
                    // caller still sees the original exception.
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().Name);
                    throw;
                }
            }
        }

        #endregion

        /// <summary>
        ///     Default constructor.
        /// </summary>
        public ConfigurationAcquisitionService()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create))
        {
        }

         /// <summary>
         /// Rejects null factories and enables all ten content categories. This constructor keeps
         /// the factories but creates no services; Context must still be set before building a
         /// configuration.
         /// </summary>
         public ConfigurationAcquisitionService(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IResourceContext> resourceContextFactory,
            UnitOfWorkFactory<ISystemConfigurationContext> systemConfigurationContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");
            Contract.Requires<ArgumentNullException>(systemConfigurationContextFactory != null, "systemConfigurationContextFactory != null");
            _applicationContextFactory = applicationContextFactory;
            _resourceContextFactory = resourceContextFactory;
            _systemConfigurationContextFactory = systemConfigurationContextFactory;

            DoProvideUsers = true;
            DoProvideProfiles = true;
            DoProvideFacilities = true;
            DoProvideLocationTypes = true;
            DoProvidePredefinedComments = true;
            DoProvideRiskIndicators = true;
            DoProvidePatientFields = true;
            DoProvideInstrumentConfiguration = true;
            DoProvideTestPresets = true;
            DoProvideTrackingRoles = true;
        }

        /// <summary>
        /// Shared static logger used by every method here, including the static writer methods.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        ///     Get all data for instrument configuration.
        /// </summary>
        /// <param name="client">
        /// </param>
        /// <param name="currentConfiguration">
        /// </param>
        /// <returns>
        ///     An instance of <see cref="byte" /> with stream data for client.
        /// </returns>
        public byte[] GetClientConfiguration(IClient client, object currentConfiguration, DataExchangeSessionConfiguration sessionConfiguration)
        {
            // Preconditions: the client needs a non-empty serial number and a signature, and a
            // session configuration is required because it is passed to
            // ClientConfigurationService.
            Contract.Requires<ArgumentNullException>(client != null, "client != null");
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(client.SerialNumber), "!String.IsNullOrEmpty(client.SerialNumber)");
            Contract.Requires<ArgumentNullException>(client.ClientSignature != null, "client.ClientSignature != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");

            try
            {
                // Start time used only for the duration written to the log after the payload is
                // built.
                var computationStartTime = DateTime.Now;

                // The properties are copied into locals so that the instrument-specific narrowing
                // below changes only this build and leaves the configured flags untouched.
                bool provideFacilities = DoProvideFacilities;
                bool provideLocationTypes = DoProvideLocationTypes;
                bool provideUsers = DoProvideUsers;
                bool provideProfiles = DoProvideProfiles;
                bool provideRiskIndicators = DoProvideRiskIndicators;
                bool providePredefinedComments = DoProvidePredefinedComments;
                bool providePatientFields = DoProvidePatientFields;
                bool provideTrackingRoles = DoProvideTrackingRoles;
                bool provideInstrumentConfiguration = DoProvideInstrumentConfiguration;
                bool provideTestPresets = DoProvideTestPresets;
                
                bool isVeroClassInstrument = false;

                // A client that is not a Type1077Instrument skips both checks, so the locals keep
                // the property values unchanged.
                var type1077Instrument = client as Type1077Instrument;
                if (type1077Instrument != null && type1077Instrument.IsAccuScreen())
                {
                    // For IsAccuScreen() instruments, tracking roles are turned off for this
                    // build.
                    provideTrackingRoles = false;
                }
                if (type1077Instrument != null && type1077Instrument.IsSentiOrVeroClassInstrument(false))
                {
                    // A null build number counts as 0. For example, build 5650 gives true, while
                    // build 5602 or a missing build gives false.
                    isVeroClassInstrument = (type1077Instrument.FirmwareBuildNumber ?? 0) > 5602;
                    if (SystemConfigurationManager.Instance != null)
                    {
                        // Users are sent only when user management on the instrument is set to No.
                        // If the manager instance is null, the flag is left as configured.
                        provideUsers &= SystemConfigurationManager.Instance.DoUserManagementOnInstrument == UserManagementOnInstrument.No;
                    }
                    // Profiles are sent only together with users.
                    provideProfiles &= provideUsers;
                    provideFacilities &= isVeroClassInstrument;
                    provideLocationTypes &= isVeroClassInstrument; // locationypes depend on facilities
                    providePatientFields &= isVeroClassInstrument;
                    providePredefinedComments &= isVeroClassInstrument;
                    var isVeroClassInstrumentVersion44Plus = (type1077Instrument.FirmwareBuildNumber ?? 0) > 5702;
                    // The value comes from the property rather than the local, so this assignment
                    // replaces any earlier change to provideTrackingRoles for these instruments.
                    // Build 5702 excludes tracking roles and build 5703 includes them.
                    provideTrackingRoles = DoProvideTrackingRoles && isVeroClassInstrumentVersion44Plus;
                    provideRiskIndicators &= (type1077Instrument.FirmwareBuildNumber ?? 0) > 5702;
                    // Test presets are never sent to instruments that match
                    // IsSentiOrVeroClassInstrument.
                    provideTestPresets = false; // not yet implemented in firmware
                }

                // Counts the enabled categories for the progress total. Example: build 5650, user
                // management set to No and all properties true gives users, profiles, facilities,
                // location types, patient fields, predefined comments and instrument
                // configuration, for a total of 7. Tracking roles, risk indicators and test
                // presets are excluded.
                int totalSteps = 0;
                if (provideFacilities) totalSteps++;
                if (provideLocationTypes) totalSteps++;
                if (provideUsers) totalSteps++;
                if (provideProfiles) totalSteps++;
                if (provideRiskIndicators) totalSteps++;
                if (providePredefinedComments) totalSteps++;
                if (provideTrackingRoles) totalSteps++;
                if (providePatientFields) totalSteps++;
                if (provideInstrumentConfiguration) totalSteps++;
                if (provideTestPresets) totalSteps++;

                ProgressingEventArgs progressingEventArgs = new ProgressingEventArgs(totalSteps);
                ReportProgress(Progressing, progressingEventArgs, Properties.Resources.Type1077ConfigurationService_GetClientConfiguration_Collecting_Configuration_Data);

                using (var stream = new MemoryStream())
                {
                    // Resolved before the result set is read. An empty array makes the risk
                    // indicator and predefined comment block below skip entirely.
                    var cultureNames = GetCultureNames(client);

                    // Guid.Empty is only a fallback; the precondition above already requires a
                    // signature.
                    var signature = Guid.Empty;
                    if (client.ClientSignature != null)
                    {
                        signature = client.ClientSignature.Value;
                    }

                    // The step counter is advanced once here, before the result set is fetched,
                    // and then once more for each category that runs.
                    ReportProgress(Progressing, progressingEventArgs, null, ++progressingEventArgs.CurrentStep);
                    var resultSet = _clientConfigurationService.GetClientConfiguration(client.SerialNumber, signature, sessionConfiguration);

                    if (provideUsers)
                    {
                        ReportProgress(Progressing, progressingEventArgs, null, ++progressingEventArgs.CurrentStep);
                        // Users are sorted by login name and capped at 100 before being written,
                        // so any users beyond the first 100 alphabetically are left out.
                        WriteUsers(resultSet.Get<User>().OrderBy(user => user.LoginName).Take(MaximumNumberOfUsers).ToList(), stream);
                    }

                    if (provideProfiles)
                    {
                        ReportProgress(Progressing, progressingEventArgs, null, ++progressingEventArgs.CurrentStep);
                        // Profiles are not capped. The instrument-class flag decides whether
                        // path-instrument permissions are included alongside the core permissions.
                        WriteUserProfiles(resultSet.Get<UserProfile>().ToList(), stream, isVeroClassInstrument);
                    }

                    if (provideFacilities)
                    {
                        ReportProgress(Progressing, progressingEventArgs, null, ++progressingEventArgs.CurrentStep);
                        // Facilities are ordered by OrderNumber and then Name, and only the first
                        // five are written. Location types below follow the same rule.
                        WriteFacilities(resultSet.Get<Facility>().OrderBy(x => x.OrderNumber).ThenBy(x => x.Name).Take(MaximumNumberOfFacilities).ToList(), stream);
                    }

                    if (provideLocationTypes)
                    {
                        ReportProgress(Progressing, progressingEventArgs, null, ++progressingEventArgs.CurrentStep);
                        WriteLocations(resultSet.Get<LocationType>().OrderBy(x => x.OrderNumber).ThenBy(x => x.Name).Take(MaximumNumberOfLocationTypes).ToList(), stream);
                    }

                    // Both categories need translated texts, so when there are no culture names,
                    // neither is written and neither reports a progress step, even though both
                    // were counted in totalSteps.
                    if ((provideRiskIndicators || providePredefinedComments) && cultureNames != null && cultureNames.Any())
                    {
                        var cultureInfos = new List<CultureInfo>();
                        foreach (var cultureName in cultureNames)
                        {
                            CultureInfo cultureInfo;
                            try
                            {
                                // An unknown culture name throws ArgumentException. It is logged
                                // and a null entry is added instead, so the list still has one
                                // entry per culture name in the same order.
                                cultureInfo = new CultureInfo(cultureName);
                            }
                            catch (ArgumentException argEx)
                            {
                                Logger.Error(argEx, "Detected invalid culture '{0}' in database for firmware image.", cultureName);
                                cultureInfo = null;
                            }
                            cultureInfos.Add(cultureInfo);
                        }

                        if (provideRiskIndicators)
                        {
                            ReportProgress(Progressing, progressingEventArgs, null, ++progressingEventArgs.CurrentStep);
                            // Ordered by OrderNumber and then Name, then capped at 20.
                            var riskIndicators = resultSet.Get<RiskIndicator>().OrderBy(x => x.OrderNumber).ThenBy(x => x.Name).Take(MaximumNumberOfRiskIndicators).ToList();
                            WriteRiskIndicators(riskIndicators, cultureInfos, stream);
                        }

                        if (providePredefinedComments)
                        {
                            ReportProgress(Progressing, progressingEventArgs, null, ++progressingEventArgs.CurrentStep);
                            // Predefined comments are not re-sorted; the first 20 in result-set
                            // order are written.
                            var predefinedComments = resultSet.Get<PredefinedComment>().Take(MaximumNumberOfPredefinedComments).ToList();
                            WritePredefinedComments(predefinedComments, cultureInfos, stream);
                        }
                    }

                    if (providePatientFields)
                    {
                        ReportProgress(Progressing, progressingEventArgs, null, ++progressingEventArgs.CurrentStep);
                        // Only the first PatientConfiguration is used. If there is none, the step
                        // is still reported but nothing is written.
                        var patientConfiguration = resultSet.Get<PatientConfiguration>().FirstOrDefault();
                        // Tracking roles have no record set of their own and travel inside the
                        // patient configuration. They reach the instrument only when patient
                        // fields are provided as well.
                        var trackingRoles = resultSet.Get<TrackingRole>();
                        if (patientConfiguration != null)
                        {
                            WritePatientFieldConfiguration(patientConfiguration, trackingRoles, provideTrackingRoles, stream);
                        }
                    }

                    if (provideInstrumentConfiguration)
                    {
                        ReportProgress(Progressing, progressingEventArgs, null, ++progressingEventArgs.CurrentStep);
                        var instrumentConfiguration = resultSet.Get<InstrumentConfiguration>().FirstOrDefault();
                        if (instrumentConfiguration != null)
                        {
                            // The client's name is passed along and stored as the instrument name
                            // when it is non-empty.
                            WriteCommonInstrumentConfiguration(client.Name, instrumentConfiguration, stream);
                        }
                    }

                    if (provideTestPresets)
                    {
                        ReportProgress(Progressing, progressingEventArgs, null, ++progressingEventArgs.CurrentStep);
                        // This call runs only while provideTestPresets is still true.
                        WriteTestPluginConfigurations(client.ClientSignature, client.SerialNumber, stream);
                    }

                    var endTime = DateTime.Now;
                    double diffInSeconds = (endTime - computationStartTime).TotalSeconds;

                    // Captures all records appended by the writers, in the order the blocks above
                    // ran, before the using block disposes the stream.
                    var bytes = stream.ToArray();
                    Logger.Info("Got {0} bytes of configuration data prepared in {1} seconds", bytes.Length, diffInSeconds);
                    return bytes;
                }
            }
            catch (System.Exception ex)
            {
                // Every failure is logged with the serial number and rethrown unchanged, including
                // failures already logged by the writer methods.
                Logger.Error(ex, "Failure while building instrument configuration for instrument with serial {0}", client.SerialNumber);
                throw;
            }
        }

        /// <summary>
        /// Returns an empty array when the client is not an Instrument or has no language pack
        /// name. Otherwise it returns the firmware languages for the client signature, using
        /// Guid.Empty when the signature is missing.
        /// </summary>
        internal string[] GetCultureNames(IClient client)
        {
            var clientSignature = client.ClientSignature ?? Guid.Empty;
            var instrument = client as Instrument;
            string instrumentLanguagePackName = instrument != null ? instrument.LanguagePackName : string.Empty;
            if (String.IsNullOrEmpty(instrumentLanguagePackName))
            {
                return new string[0];
            }
            return _firmwareAcquisitionService.GetSupportedFirmwareLanguages(clientSignature, instrumentLanguagePackName).ToArray();
        }

        /// <summary>
        /// Raised by ReportProgress with the same ProgressingEventArgs instance throughout a single
        /// GetClientConfiguration call.
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;

        private void WritePredefinedComments(IEnumerable<PredefinedComment> predefinedComments, List<CultureInfo> cultureInfos, Stream stream)
        {
            Contract.Requires<ArgumentNullException>(predefinedComments != null, "predefinedComments != null");
            Contract.Requires<ArgumentNullException>(cultureInfos != null, "cultureInfos != null");
            // A non-empty culture list is required. The caller guarantees this by entering the
            // block only when the culture names are non-empty.
            Contract.Requires<ArgumentOutOfRangeException>(cultureInfos.Any(), "cultureInfos.Any()");
            Contract.Requires<ArgumentNullException>(stream != null, "stream != null");

            try
            {
                var type1077PredefinedComments = new List<Type1077PredefinedComment>();
                foreach (var predefinedComment in predefinedComments)
                {
                    // Each record carries the database Id so the instrument can refer back to it.
                    var type1077PredefinedComment = new Type1077PredefinedComment { PrimaryRecordId = predefinedComment.Id };

                    var commentTranslations = new List<string>();
                    foreach (var cultureInfo in cultureInfos)
                    {
                        // One text is collected per culture, in culture-list order, so the
                        // position of a translation identifies its language. Null entries from
                        // unknown cultures are passed through as they are.
                        var commentTranslation = predefinedComment.GetComment(cultureInfo, true);
                        commentTranslations.Add(commentTranslation);
                    }

                    if (commentTranslations.Any())
                    {
                        type1077PredefinedComment.AssignTranslationNames(commentTranslations.ToArray());
                        type1077PredefinedComments.Add(type1077PredefinedComment);
                    }
                }

                // Appends to the shared stream after the records already written. An empty list is
                // still passed to the writer.
                var writer = new Type1077GenericStreamWriter(stream);
                writer.Write(type1077PredefinedComments);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating predefined comments for instrument.");
                throw;
            }
        }

        private void WriteRiskIndicators(IEnumerable<RiskIndicator> riskIndicators, List<CultureInfo> cultureInfos, Stream stream)
        {
            Contract.Requires<ArgumentNullException>(riskIndicators != null, "riskIndicators != null");
            Contract.Requires<ArgumentNullException>(cultureInfos != null, "cultureInfos != null");
            Contract.Requires<ArgumentOutOfRangeException>(cultureInfos.Any(), "cultureInfos.Any()");
            Contract.Requires<ArgumentNullException>(stream != null, "stream != null");
            try
            {
                var type1077RiskIndicators = new List<Type1077RiskIndicator>();
                foreach (RiskIndicator riskIndicator in riskIndicators)
                {
                    // Built the same way as predefined comments: the Id plus one translated name
                    // per culture, in culture-list order.
                    var type1077RiskIndicator = new Type1077RiskIndicator { PrimaryRecordId = riskIndicator.Id };

                    var translatedNames = new List<string>();
                    foreach (var cultureInfo in cultureInfos)
                    {
                        // Uses GetSafeName, unlike the comments, which call GetComment with a
                        // second argument.
                        var riskIndication = riskIndicator.GetSafeName(cultureInfo);
                        translatedNames.Add(riskIndication);
                    }

                    if (translatedNames.Any())
                    {
                        type1077RiskIndicator.AssignTranslationNames(translatedNames.ToArray());
                        type1077RiskIndicators.Add(type1077RiskIndicator);
                    }
                }

                // Appended to the shared stream after any user, profile, facility and location
                // records.
                var writer = new Type1077GenericStreamWriter(stream);
                writer.Write(type1077RiskIndicators);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating risk indicators for instrument.");
                throw;
            }
        }


        /// <summary>
        /// Maps each patient field setting onto its unique field number, adds up to four tracking
        /// roles and three browser sort lists, and writes everything as a single record.
        /// </summary>
        private void WritePatientFieldConfiguration(PatientConfiguration patientConfiguration,IEnumerable<TrackingRole> trackingRoles, bool provideTrackingRoles,  MemoryStream stream)
        {
            Contract.Requires<ArgumentNullException>(patientConfiguration != null, "patientConfiguration != null");
            Contract.Requires<ArgumentNullException>(stream != null, "stream != null");

            try
            {
                var type1077PatientConfiguration = new Type1077PatientConfiguration();
                // Each field configuration is registered under its fixed unique field number, so
                // the instrument can match settings to fields by number rather than by position.
                type1077PatientConfiguration.Add(UniqueFieldNumbers.PatientRecordNumber, patientConfiguration.PatientRecordNumberFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.PatientHospitalId, patientConfiguration.HospitalIdFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.PatientForename, patientConfiguration.PatientForenameFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.PatientSurname, patientConfiguration.PatientSurnameFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.PatientDob, patientConfiguration.PatientDateOfBirthFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.PatientGender, patientConfiguration.PatientGenderFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.PatientBirthLocation, patientConfiguration.PatientBirthLocationFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.PatientWeight, patientConfiguration.PatientWeightFieldConfiguration);

                type1077PatientConfiguration.Add(UniqueFieldNumbers.MotherForename, patientConfiguration.MotherForenameFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.MotherSurname, patientConfiguration.MotherSurnameFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.MotherStreet, patientConfiguration.MotherStreetFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.MotherZip, patientConfiguration.MotherZipFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.MotherCity, patientConfiguration.MotherCityFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.MotherPhone, patientConfiguration.MotherPhoneFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.MotherDob, patientConfiguration.MotherDobFieldConfiguration);

                type1077PatientConfiguration.Add(UniqueFieldNumbers.CaregiverForename, patientConfiguration.CaregiverForenameFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.CaregiverSurname, patientConfiguration.CaregiverSurnameFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.Nicu, patientConfiguration.NicuFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.ConsentState, patientConfiguration.ConsentStateFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.RiskIndicators, patientConfiguration.RiskIndicatorFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.ScreeningConsent, patientConfiguration.ScreeningConsentFieldConfiguration);
                type1077PatientConfiguration.Add(UniqueFieldNumbers.TrackingConsent, patientConfiguration.TrackingConsentFieldConfiguration);

                // The patient ID format is added under the record-number field only when that
                // field exists and is active.
                if (patientConfiguration.PatientRecordNumberFieldConfiguration != null && patientConfiguration.PatientRecordNumberFieldConfiguration.IsActive)
                {
                    type1077PatientConfiguration.Add(UniqueFieldNumbers.PatientRecordNumber, patientConfiguration.PatientIdFormat);
                }
                
                if (provideTrackingRoles && trackingRoles != null && trackingRoles.Any())
                {
                    // Roles are ordered by OrderNumber, and only the first four fill the Role1 to
                    // Role4 slots; a fifth or later role is ignored. Convert.ToUInt16 throws
                    // OverflowException for numbers outside 0 to 65535, and that exception is
                    // logged and rethrown below.
                    var orderedTrackingRoles = trackingRoles.OrderBy(tr => tr.OrderNumber).ToArray();
                    var index = 0;
                    foreach (var trackingRole in orderedTrackingRoles)
                    {
                        if (index > orderedTrackingRoles.Length) break;

                        if (index == 0)
                        {
                            type1077PatientConfiguration.TrackingRole1Number = Convert.ToUInt16(trackingRole.Number);
                            type1077PatientConfiguration.TrackingRole1Description = trackingRole.Description;
                        }

                        if (index == 1)
                        {
                            type1077PatientConfiguration.TrackingRole2Number = Convert.ToUInt16(trackingRole.Number);
                            type1077PatientConfiguration.TrackingRole2Description = trackingRole.Description;
                        }

                        if (index == 2)
                        {
                            type1077PatientConfiguration.TrackingRole3Number = Convert.ToUInt16(trackingRole.Number);
                            type1077PatientConfiguration.TrackingRole3Description = trackingRole.Description;
                        }

                        if (index == 3)
                        {
                            type1077PatientConfiguration.TrackingRole4Number = Convert.ToUInt16(trackingRole.Number);
                            type1077PatientConfiguration.TrackingRole4Description = trackingRole.Description;
                        }
                        index++;
                    }
                }

                // Each call passes the two fields of one patient browser list, giving three lists
                // of two fields each.
                type1077PatientConfiguration.ApplySortList(patientConfiguration.PatientBrowserListConfigurationList1Field1, patientConfiguration.PatientBrowserListConfigurationList1Field2);
                type1077PatientConfiguration.ApplySortList(patientConfiguration.PatientBrowserListConfigurationList2Field1, patientConfiguration.PatientBrowserListConfigurationList2Field2);
                type1077PatientConfiguration.ApplySortList(patientConfiguration.PatientBrowserListConfigurationList3Field1, patientConfiguration.PatientBrowserListConfigurationList3Field2);

                var writer = new Type1077GenericStreamWriter(stream);
                // Written as a one-element array, so the patient configuration always forms a set
                // with exactly one record.
                writer.Write(new[] { type1077PatientConfiguration });
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating patient field configuration data for instrument.");
                throw;
            }
        }

        private void WriteCommonInstrumentConfiguration(string instrumentName, InstrumentConfiguration instrumentConfiguration, MemoryStream stream)
        {
            Contract.Requires<ArgumentNullException>(instrumentConfiguration != null, "instrumentConfiguration != null");
            Contract.Requires<ArgumentNullException>(stream != null, "stream != null");

            try
            {
                var type1077InstrumentConfiguration = new Type1077InstrumentConfiguration { };
                // A null or zero timeout leaves the record's default in place. Otherwise the
                // stored value is multiplied by 60, so 5 becomes 300. Any product of 30 or less,
                // such as a negative value, is replaced by 120.
                if (instrumentConfiguration.InstrumentDisplayTimeout != null && instrumentConfiguration.InstrumentDisplayTimeout.Value != 0)
                {
                    type1077InstrumentConfiguration.DisplayTimeout = instrumentConfiguration.InstrumentDisplayTimeout.Value * 60;
                    if (type1077InstrumentConfiguration.DisplayTimeout <= 30)
                    {
                        type1077InstrumentConfiguration.DisplayTimeout = 120;
                    }
                }
                if (instrumentConfiguration.InstrumentPowerTimeout != null && instrumentConfiguration.InstrumentPowerTimeout.Value != 0)
                {
                    // Uses the same conversion as the display timeout, but the fallback is 600.
                    // For example, 10 becomes 600 and -1 becomes 600.
                    type1077InstrumentConfiguration.PowerTimeout = instrumentConfiguration.InstrumentPowerTimeout.Value * 60;
                    if (type1077InstrumentConfiguration.PowerTimeout <= 30)
                    {
                        type1077InstrumentConfiguration.PowerTimeout = 600;
                    }
                }

                // Site and tracking values are copied only when present, so missing ones keep the
                // record defaults.
                if (instrumentConfiguration.SiteId != null)
                {
                    type1077InstrumentConfiguration.SiteId = instrumentConfiguration.SiteId.Value;
                }

                if (instrumentConfiguration.SiteName != null)
                {
                    type1077InstrumentConfiguration.SiteName = instrumentConfiguration.SiteName.Value;
                }

                if (instrumentConfiguration.TrackingSystem != null)
                {
                    type1077InstrumentConfiguration.TrackingSystem = instrumentConfiguration.TrackingSystem.Value;
                }

                if (!String.IsNullOrEmpty(instrumentName)) 
                {
                    type1077InstrumentConfiguration.InstrumentName = instrumentName;
                }

                var writer = new Type1077GenericStreamWriter(stream);
                // Written as a one-element set, like the patient configuration.
                writer.Write(new[] {type1077InstrumentConfiguration});

            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating instrument configuration data for instrument.");
                throw;
            }
        }

        /// <summary>
        /// Unlike the other writers, this one writes nothing at all for an empty list, so the
        /// stream then holds no user record set.
        /// </summary>
        private static void WriteUsers(List<User> users, Stream stream)
        {
            Contract.Requires<ArgumentNullException>(users != null, "users != null");
            Contract.Requires<ArgumentNullException>(stream != null, "stream != null");

            if (users == null || !users.Any())
            {
                return;
            }

            try
            {
                // Sorted again, in descending order. The caller's ascending sort and cap decide
                // which users are included, and this sort decides the write order. For example,
                // logins a, b and c are written as c, b, a.
                var orderedUsers = users.OrderByDescending(u => u.LoginName).ToArray();

                var type1077Users = new List<Type1077User>();
                foreach (var user in orderedUsers)
                {
                    // Null entries are skipped without affecting the other users.
                    if (user == null)
                    {
                        continue;
                    }
                    var type1077User = new Type1077User
                                       {
                                           PrimaryRecordId = user.Id,
                                           LoginName = user.LoginName,
                                           Forename = user.Forename,
                                           Surname = user.Surname,
                                           LoginId = user.LoginId,
                                           Language = user.Language,
                                           PasswordSalt = user.PasswordSalt,
                                           ProfileId = user.ProfileId
                                       };

                    // The password is copied only when it is non-empty; otherwise the record keeps
                    // its default.
                    if (!string.IsNullOrEmpty(user.Password))
                    {
                        type1077User.Password = user.Password;
                    }

                    type1077Users.Add(type1077User);
                }

                var writer = new Type1077GenericStreamWriter(stream);
                writer.Write(type1077Users);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating user data for instrument.");
                throw;
            }
        }

        private static void WriteUserProfiles(List<UserProfile> userProfiles, Stream stream, bool includePathPermissions)
        {
            Contract.Requires<ArgumentNullException>(userProfiles != null, "userProfiles != null");
            Contract.Requires<ArgumentNullException>(stream != null, "stream != null");

            try
            {
                var type1077UserProfiles = new List<Type1077UserProfile>();
                foreach (var profile in userProfiles)
                {
                    // Profiles with no permission associations are left out of the output
                    // entirely.
                    if (profile.ProfileAccessPermissionAssociations == null || !profile.ProfileAccessPermissionAssociations.Any())
                    {
                        continue;
                    }

                    var userProfile = new Type1077UserProfile
                                      {
                                          PrimaryRecordId = profile.Id
                                      };
                    
                    // Keeps associations whose permission belongs to ComponentCoreType1077, or to
                    // ComponentCorePathInstruments when includePathPermissions is true. Because &&
                    // binds tighter than ||, the path check applies only to the path component.
                    var permissionsToSet = profile.ProfileAccessPermissionAssociations.Where(pap => pap.AccessPermission != null && (pap.AccessPermission.ComponentId == Signatures.ComponentCoreType1077 || includePathPermissions && pap.AccessPermission.ComponentId == Signatures.ComponentCorePathInstruments)).ToArray();
                    // A profile with no matching associations is also left out.
                    if (permissionsToSet == null || !permissionsToSet.Any())
                    {
                        continue;
                    }

                    var index = 0;
                    foreach (var permission in permissionsToSet)
                    {
                        // Associations whose flag is not set are skipped without using a slot, so
                        // the index counts only granted permissions.
                        if (!permission.AccessPermissionFlag)
                            continue;

                        var permissionId = permission.AccessPermission.Id;
                        // The first ten granted permissions fill Permission1 to Permission10.
                        // Later ones match no case and are dropped; for example, with 12 granted,
                        // only 10 are written. A profile with matches but no granted flags is
                        // still added with empty slots.
                        switch (index)
                        {
                            case 0:
                                userProfile.Permission1 = permissionId;
                                break;
                            case 1:
                                userProfile.Permission2 = permissionId;
                                break;
                            case 2:
                                userProfile.Permission3 = permissionId;
                                break;
                            case 3:
                                userProfile.Permission4 = permissionId;
                                break;
                            case 4:
                                userProfile.Permission5 = permissionId;
                                break;
                            case 5:
                                userProfile.Permission6 = permissionId;
                                break;
                            case 6:
                                userProfile.Permission7 = permissionId;
                                break;
                            case 7:
                                userProfile.Permission8 = permissionId;
                                break;
                            case 8:
                                userProfile.Permission9 = permissionId;
                                break;
                            case 9:
                                userProfile.Permission10 = permissionId;
                                break;
                        }
                        index++;
                    }
                    type1077UserProfiles.Add(userProfile);
                }

                var writer = new Type1077GenericStreamWriter(stream);
                writer.Write(type1077UserProfiles);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating user profile data for instrument.");
                throw;
            }
        }

        private static void WriteFacilities(IEnumerable<Facility> facilities, Stream stream)
        {
            Contract.Requires<ArgumentNullException>(facilities != null, "facilities != null");
            Contract.Requires<ArgumentNullException>(stream != null, "stream != null");

            try
            {
                var type1077Facilities = new List<Type1077Facility>();
                foreach (var facility in facilities)
                {
                    if (facility == null)
                        continue;

                    var type1077Facility = new Type1077Facility
                                            {
                                                PrimaryRecordId = facility.Id,
                                                Name = facility.Name,
                                                Code = facility.Code
                                            };

                    if (facility.LocationTypes != null && facility.LocationTypes.Any())
                    {
                        // Each facility carries the Ids of its location types, which is how the
                        // instrument links facilities to the location type records written next.
                        var locationTypeIds = facility.LocationTypes.Select(lt => lt.Id).ToArray();
                        if (locationTypeIds != null)
                        {
                            type1077Facility.AssignLocationTypeIds(locationTypeIds);
                        }
                    }
                    type1077Facilities.Add(type1077Facility);
                }
                var writer = new Type1077GenericStreamWriter(stream);
                writer.Write(type1077Facilities);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating facility data for instrument.");
                throw;
            }
        }

        private static void WriteLocations(IEnumerable<LocationType> locationTypes, Stream stream)
        {
            Contract.Requires<ArgumentNullException>(locationTypes != null, "locationTypes != null");
            Contract.Requires<ArgumentNullException>(stream != null, "stream != null");

            try
            {
                var type1077LocationTypes = new List<Type1077LocationType>();
                foreach (var locationType in locationTypes)
                {
                    // Null entries are skipped. The remaining location types are reduced to Id and
                    // Name.
                    if (locationType == null)
                        continue;

                    var type1077locationType = new Type1077LocationType
                                       {
                                           PrimaryRecordId = locationType.Id,
                                           Name = locationType.Name
                                       };

                    type1077LocationTypes.Add(type1077locationType);
                }
                var writer = new Type1077GenericStreamWriter(stream);
                writer.Write(type1077LocationTypes);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating location type data for instrument.");
                throw;
            }
        }

        /// <summary>
        /// Gathers raw bytes from every registered IProvideInstrumentConfigurationData provider, in
        /// the order returned, and appends them to the stream directly, without
        /// Type1077GenericStreamWriter.
        /// </summary>
        private void WriteTestPluginConfigurations(Guid? instrumentTypeSignature, string instrumentSerial, MemoryStream stream)
        {
            Contract.Requires<ArgumentNullException>(instrumentTypeSignature != null, "instrumentTypeSignature != null");
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(instrumentSerial), "!String.IsNullOrEmpty(instrumentSerial)");
            Contract.Requires<ArgumentNullException>(stream != null, "stream != null");

            var providers = ComponentManager.Instance.Get<IProvideInstrumentConfigurationData>();
            var providedInstrumentData = new List<Byte>();

            foreach (var provider in providers)
            {
                if (provider == null) continue;
                
                // Providers that are also plugins receive the current unit of work before they are
                // asked for data.
                if (provider is IPlugin)
                {
                    (provider as IPlugin).Context = _context;
                }

                // The precondition guarantees the signature has a value here. Null or empty
                // results are ignored.
                var configurationData = provider.GetInstrumentConfigurationData(instrumentTypeSignature.Value, instrumentSerial);
                if (configurationData != null && configurationData.Length != 0)
                {
                    providedInstrumentData.AddRange(configurationData);
                }
            }

            // When no provider returns data, nothing is written to the stream.
            if (providedInstrumentData != null && providedInstrumentData.Any())
            {
                var instrumentConfigurationData = providedInstrumentData.ToArray();
                stream.Write(instrumentConfigurationData, 0, instrumentConfigurationData.Length);
            }
        }

        /// <summary>
        /// Does nothing when there are no subscribers. A null or empty description keeps the
        /// previous one, so the per-step calls that pass null still show the initial description.
        /// </summary>
        private void ReportProgress(EventHandler<ProgressingEventArgs> progressingEventHandler, ProgressingEventArgs progressingEventArgs, string stepDescription = null, int? currentStep = null)
        {
            if (progressingEventHandler == null)
            {
                return;
            }
            if (!String.IsNullOrEmpty(stepDescription))
            {
                progressingEventArgs.CurrentStepDescription = stepDescription;
            }
            if (currentStep != null)
            {
                // Callers pass ++CurrentStep, so the value is already incremented when it is
                // assigned here.
                progressingEventArgs.CurrentStep = currentStep.Value;
            }
            progressingEventHandler(this, progressingEventArgs);
        }
    }
}
