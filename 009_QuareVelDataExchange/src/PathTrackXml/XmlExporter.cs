/*
 * Turns a result set of patients, patient risk indicator links, free-text comments and predefined
 * comment links into an in-memory export tree, then writes it as UTF-8 XML to a timestamped file.
 * The caller must assign Context before calling ExchangeResultSet, because that setter creates the
 * repositories used to look up risk indicators, predefined comments and their translations.
 * ExchangeResultSet builds one export patient per non-null patient, attaches that patient's
 * comments and risk factors, and logs a one-line summary per patient. It then writes the file. It
 * returns Warning when there is nothing to write, Failure when any exception escapes, and
 * Successfully once the file is written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using System.Xml;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Stream;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.SiteAndFacilityManagement;
using QuareVel.UserProfileManagement;
using QuareVel.DataExchange.Properties;

namespace QuareVel.DataExchange.PathTrackXml
{
    /// <summary>
    /// Export plugin that maps persisted patient data onto the generated XML export types. It keeps
    /// the last file name it produced in FileName.
    /// </summary>
    public class XmlExporter : IExchangeDataExchangeResultSet
    {
        /// <summary>
        /// Factories supplied at construction and registered on every UnitOfWork assigned through
        /// Context; they are never replaced.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;
        /// <summary>
        /// The repositories stay null until Context is assigned. Any lookup before then would
        /// throw, and inside ExchangeResultSet that would be reported as Failure.
        /// </summary>
        private Repository<IApplicationModelContext, User> _userRepository;
        private Repository<IApplicationModelContext, Facility> _facilityRepository;
        private Repository<IApplicationModelContext, LocationType> _locationTypeRepository;
        private Repository<IApplicationModelContext, PredefinedComment> _predefinedCommentRepository;
        private Repository<IApplicationModelContext, RiskIndicator> _riskIndicatorRepository;
        private Repository<IResourceContext, ResourceTranslation> _resourceTranslationRepository;
        /// <summary>
        /// Unit of work shared by all repositories below; reassigning Context rebinds every
        /// repository to the new one.
        /// </summary>
        private UnitOfWork _context;

        /// <summary>
        /// One static logger shared by all instances; each catch block in this class writes through
        /// it before rethrowing or returning Failure.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Logging.Log.DataExchange);

        /// <summary>
        /// Written into the Version field of every exported document.
        /// </summary>
        private const String ExporterVersion = "1.0";
        /// <summary>
        /// Set to "en" in the constructor and copied into BaseLanguage of each export; nothing else
        /// in this class changes it.
        /// </summary>
        private String _exporterBaseLanguage;

        /// <summary>
        /// Assigning this property both stores the unit of work and wires up every repository, so
        /// it must happen before ExchangeResultSet reaches any lookup.
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            // The field is replaced before registration. If a Register call throws, _context
            // already holds the new value while the repositories still point at the previous unit
            // of work or are null.
            set
            {
                try
                {
                    // The factories are registered on whatever unit of work arrives; assigning the
                    // same one twice registers them again.
                    _context = value;

                    // Register the context according to siteId and order of instantiation
                    _context.Register(_applicationContextFactory);
                    _context.Register(_resourceContextFactory);

                    // Initialize repositories with the specific contexts

                    _userRepository = new Repository<IApplicationModelContext, User>(_context, ctx => ctx.Users);
                    // Each repository receives a selector that picks its entity set from the typed
                    // context, so all six share the same underlying unit of work.
                    _facilityRepository = new Repository<IApplicationModelContext, Facility>(_context, ctx => ctx.Facilities);
                    _locationTypeRepository = new Repository<IApplicationModelContext, LocationType>(_context, ctx => ctx.LocationTypes);
                    _predefinedCommentRepository = new Repository<IApplicationModelContext, PredefinedComment>(_context, ctx => ctx.PredefinedComments);
                    _riskIndicatorRepository = new Repository<IApplicationModelContext, RiskIndicator>(_context, ctx => ctx.RiskIndicators);
                    _resourceTranslationRepository = new Repository<IResourceContext, ResourceTranslation>(_context, ctx => ctx.ResourceTranslations);
                }
                catch (System.Exception ex)
                {
                    // Logs with the concrete type name and rethrows, so the caller still sees the
                    // original exception.
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Set on every call to ExchangeResultSet, including calls that end with Warning because
        /// there were no patients.
        /// </summary>
        public String FileName { get; private set; }

        /// <summary>
        /// The parameterless constructor builds default factories from the two context Create
        /// methods and delegates to the main constructor.
        /// </summary>
        public XmlExporter()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create))
        {

        }

        /// <summary>
        /// Stores the factories only; no repository exists until Context is assigned.
        /// </summary>
        public XmlExporter(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IResourceContext> resourceContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");

            // The base language is fixed here rather than taken from the session configuration.
            _exporterBaseLanguage = "en";

            _applicationContextFactory = applicationContextFactory;
            _resourceContextFactory = resourceContextFactory;
        }

        /// <summary>
        /// The three preconditions cover the result set, session configuration and transmission;
        /// eventLog is written to on every path, including the empty and failure ones. Every
        /// exception inside the body is logged and turned into ExchangeResult.Failure instead of
        /// reaching the caller.
        /// </summary>
        public ExchangeResult ExchangeResultSet(DataExchangeResultSet resultSets, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(resultSets != null, "resultSets != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null, "dataExchangeTransmission != null");

            try
            {
                // Generate filename
                if (!String.IsNullOrEmpty(sessionConfiguration.Options.Folder))
                {
                    // The file name encodes the local time down to milliseconds. For example,
                    // 14:05:09.123 contributes "-140509-123" after the eight-digit date, so two
                    // exports in the same millisecond would get the same name.
                    FileName = String.Format(@"{0}\pathTrack-{1:yyyy}{1:MM}{1:dd}-{1:HH}{1:mm}{1:ss}-{1:fff}.XML", sessionConfiguration.Options.Folder, DateTime.Now);
                }
                else
                {
                    // With no folder configured, the export goes to a fixed local directory. That
                    // directory is not created here.
                    FileName = String.Format(@"C:\temp\pathTrackXmlExport\pathTrack-{0:yyyy}{0:MM}{0:dd}-{0:HH}{0:mm}{0:ss}-{0:fff}.XML", DateTime.Now);
                }

                // The root carries the base language, exporter version and a second DateTime.Now
                // reading, which can differ slightly from the time used in the file name.
                var xml = new PathTrackXimple
                              {
                                  BaseLanguage = _exporterBaseLanguage,
                                  Version = ExporterVersion,
                                  ExportTimestamp = DateTime.Now
                              };

                // The guard checks the session's transmission, but the reference ID comes from the
                // dataExchangeTransmission argument, converted to its string form by
                // GetTargetValue.
                if (sessionConfiguration != null && sessionConfiguration.DataExchangeTransmission != null)
                {
                    xml.ReferenceId = GetTargetValue(dataExchangeTransmission.Id);
                }

                // Collects only the patients that actually get exported, so its length can be
                // smaller than the input when null entries are skipped.
                var exportPatients = new List<PatientType>();

                // Patients and risk links are kept as returned. Comments and comment links are
                // materialized with ToList, because they are scanned once per patient and the
                // comment helpers take List parameters.
                var patients = resultSets.Get<Patient>();
                var patientRiskIndicators = resultSets.Get<PatientRiskIndicator>();
                var freeTextComments = resultSets.Get<FreeTextComment>().ToList();
                var predefinedCommentAssociations = resultSets.Get<PredefinedCommentAssociation>().ToList();

                // An absent or empty patient set ends the export before any file is created, with
                // a Warning and the no-patients summary text.
                if (patients == null || !patients.Any())
                {
                    eventLog.Summary = String.Format(DataExchangeResources.XmlExporter_NoPatientsAndTests);
                    return ExchangeResult.Warning;
                }

                // Each patient is processed fully here: mapping, comments, risk factors, empty
                // tests, then an event log line.
                foreach (var patient in patients)
                {
                    // Null entries are skipped silently. If every entry is null, exportPatients
                    // stays empty and the later Warning branch is taken instead of writing a file.
                    if (patient != null)
                    {
                        // Maps identifiers, consent flags and contacts; comments and risk factors
                        // are added afterwards on the returned object.
                        var exportPatient = CreateExportPatient(patient);
                        exportPatients.Add(exportPatient);

                        // Set comments for the patient
                        var comments = new List<CommentInformationType>();

                        // Free-text comments are matched by the patient's Id as ReferenceId, and
                        // they come before predefined comments in the final array.
                        var freeTextComment = GetFreeTextComments(freeTextComments, patient.Id);
                        if (freeTextComment != null && freeTextComment.Any())
                        {
                            comments.AddRange(freeTextComment);
                        }

                        // Each matched predefined comment triggers a repository query plus a
                        // translation query, so this step needs Context to have been set.
                        var predefinedComments = GetPredefinedComments(predefinedCommentAssociations, patient.Id);
                        if (predefinedComments != null && predefinedComments.Any())
                        {
                            comments.AddRange(predefinedComments);
                        }

                        // Comments is left unset rather than set to an empty array when a patient
                        // has none.
                        if (comments != null && comments.Any())
                        {
                            exportPatient.Comments = comments.ToArray();
                        }

                        // Risk factors are looked up only when the result set has any risk links
                        // at all; an empty result from the helper also leaves the property unset.
                        if (patientRiskIndicators != null && patientRiskIndicators.Any())
                        {
                            var patientRiskFactors = GetRiskIndicators(patientRiskIndicators, patient.Id);
                            if (patientRiskFactors != null && patientRiskFactors.Any())
                            {
                                exportPatient.PatientRiskFactors = patientRiskFactors;
                            }
                        }


                        // Makes sure Tests is never null before the summary is built; nothing in
                        // this method fills it.
                        if (exportPatient.Tests == null)
                        {
                            exportPatient.Tests = new TestsType();
                        }

                        // Adds one Information entry per exported patient, containing the
                        // bracketed summary built from the export object rather than from the
                        // source entity.
                        EventLogHelper.Add(eventLog, EventSeverity.Information, GetPatientSummary(exportPatient), null);
                    }
                }

                // Copies the collected patients onto the root only when there is at least one, so
                // xml.Patients stays null for an all-null input.
                if (exportPatients != null && exportPatients.Any())
                {
                    xml.Patients = exportPatients.ToArray();
                }

                // This second check is what separates the all-null-patients case, which ends in
                // Warning with the no-patients-or-tests text, from a real write.
                if (xml.Patients != null && xml.Patients.Any())
                {
                    // The writer is created before the try, so a failure while opening the file
                    // skips the inner handler and goes straight to the outer one as Failure.
                    var xmlStreamWriter = new XmlStreamWriter<PathTrackXimple>(FileName, new UTF8Encoding());
                    try
                    {
                        // Serializes the whole tree in one call; partial output on failure is not
                        // cleaned up here.
                        xmlStreamWriter.Write(xml);

                        if (sessionConfiguration != null)
                        {
                            // The event log records the target file only after Write has returned
                            // without an exception.
                            EventLogHelper.Add(eventLog, EventSeverity.Information, String.Format(DataExchangeResources.XmlExporter_DataStoredInFile, FileName), null);
                        }

                        // The summary is overwritten with the exported-to message, replacing any
                        // earlier summary text.
                        eventLog.Summary = String.Format(DataExchangeResources.XmlExporter_Data_ExportedTo, FileName);
                    }
                    catch (System.Exception ex)
                    {
                        // Writes a file-specific log and event entry before the rethrow described
                        // below.
                        Logger.Error(ex, "Failure while exporting data to file {0}.", FileName);

                        if (sessionConfiguration != null)
                        {
                            EventLogHelper.Add(eventLog, EventSeverity.Error, String.Format(DataExchangeResources.XmlExporter_FileExportFailure, FileName), null);
                        }

                        // Rethrowing lets the outer handler log once more and turn the failure
                        // into ExchangeResult.Failure; the finally block still closes the writer
                        // first.
                        throw;
                    }
                    finally
                    {
                        // Close runs whether Write succeeded or threw; the null check is always
                        // true here because the writer was assigned before the try.
                        if (xmlStreamWriter != null)
                        {
                            xmlStreamWriter.Close();
                        }
                    }
                }
                else
                {
                    // Reached only when the input had patients but none were exportable, that is,
                    // all entries were null.
                    eventLog.Summary = String.Format(DataExchangeResources.XmlExporter_NoPatientsOrTests);
                    return ExchangeResult.Warning;
                }

                // Success is returned only after the write and Close have both completed without
                // an exception.
                return ExchangeResult.Successfully;
            }
            catch (System.Exception ex)
            {
                // Catches everything from the method body, including rethrown write errors and
                // repository failures, and reports it as a general export failure.
                Logger.Error(ex, "Failure while exporting entites to pathTrack XML.");
                EventLogHelper.Add(eventLog, EventSeverity.Error, DataExchangeResources.XmlExporter_ExportFailure, null);

                // Callers never see the exception itself, only the Failure result and the logged
                // details.
                return ExchangeResult.Failure;
            }
        }

        /// <summary>
        /// Builds the export risk factors for one patient. Each link whose RiskIndicatorId is found
        /// in the repository becomes a factor with the indicator's Id and Name. Links whose
        /// indicator is missing are dropped without notice.
        /// </summary>
        private PatientRiskFactorType[] GetRiskIndicators(IEnumerable<PatientRiskIndicator> riskIndicatorAssociations, Guid patientId)
        {
            List<PatientRiskFactorType> riskIndicators = new List<PatientRiskFactorType>();

            // Returns an empty array rather than null in every no-data case, and the caller relies
            // on its Any check to skip assignment.
            if (riskIndicatorAssociations == null || !riskIndicatorAssociations.Any())
            {
                return riskIndicators.ToArray();
            }

            // Filters the whole link set by patient Id on every call, so the cost grows with
            // patients times links.
            List<PatientRiskIndicator> riskAssociations =
                (from ra in riskIndicatorAssociations
                 where ra.PatientId == patientId
                 select ra).ToList();

            // The null half of this test can never be true after ToList; the emptiness half is
            // what ends the method early.
            if (riskAssociations == null || !riskAssociations.Any())
            {
                return riskIndicators.ToArray();
            }

            foreach (PatientRiskIndicator riskAssociation in riskAssociations)
            {
                if (riskAssociation != null)
                {
                    // The Id is copied into a local before being used in the repository query
                    // expression.
                    Guid riskIndicatorId = riskAssociation.RiskIndicatorId;

                    // One repository query per link; FirstOrDefault yields null for an unknown Id,
                    // and the block below then skips that link.
                    RiskIndicator riskIndicator =
                        (from ri in _riskIndicatorRepository.Query(r => r.Id == riskIndicatorId)
                         select ri).FirstOrDefault();

                    if (riskIndicator != null)
                    {
                        // Load the name translations for the risk indicators
                        if (!String.IsNullOrEmpty(riskIndicator.NameLanguageId))
                        {
                            // Translations are attached to the loaded indicator entity only when
                            // it has a language key; the exported Name below still comes from the
                            // entity's Name.
                            riskIndicator.NameTranslationList = GetResourceTranslations("RiskIndicatorList", riskIndicator.NameLanguageId);
                        }

                        // The Id is the indicator's own Id, not the link's, so two links to the
                        // same indicator produce two factors with the same Id.
                        PatientRiskFactorType riskFactor = new PatientRiskFactorType()
                        {
                            Id = GetTargetValue(riskIndicator.Id),
                            Name = riskIndicator.Name,
                        };

                        // HasValue already covers the null case. Without a value, Value keeps the
                        // default of RiskFactorValueType.
                        if (riskAssociation.RiskIndicatorValue != null && riskAssociation.RiskIndicatorValue.HasValue)
                        {
                            // The stored value is cast directly to the export enum, so both enums
                            // must use the same numbering for Yes, No and Unknown.
                            riskFactor.Value = (RiskFactorValueType) riskAssociation.RiskIndicatorValue.Value;
                        }

                        riskIndicators.Add(riskFactor);
                    }
                }
            }

            // The order of the array follows the order of the filtered links.
            return riskIndicators.ToArray();
        }

        /// <summary>
        /// Resolves one owner's predefined comment links into export comments. The owner can be a
        /// patient or a test, because matching uses ReferenceId, and the text comes from the linked
        /// PredefinedComment.
        /// </summary>
        private CommentInformationType[] GetPredefinedComments(List<PredefinedCommentAssociation> predefinedCommentAssociations, Guid referenceId)
        {
            List<CommentInformationType> comments = new List<CommentInformationType>();
            if (predefinedCommentAssociations == null || !predefinedCommentAssociations.Any())
            {
                return comments.ToArray();
            }

            // ReferenceId is compared with the given Id, so the same list serves both
            // patient-level and test-level comments.
            List<PredefinedCommentAssociation> commentAssociations =
                (from pdc in predefinedCommentAssociations
                 where pdc.ReferenceId == referenceId
                 select pdc).ToList();

            if (commentAssociations != null && commentAssociations.Any())
            {
                foreach (PredefinedCommentAssociation commentAssociation in commentAssociations)
                {
                    if (commentAssociation != null)
                    {
                        // GetComment queries the repository and loads translations; a link to a
                        // missing comment returns null and is skipped.
                        PredefinedComment predefinedComment = GetComment(commentAssociation.PredefinedCommentId);

                        if (predefinedComment != null)
                        {
                            // Only the comment's Text is exported; its translations, loaded by
                            // GetComment, are not copied here.
                            CommentInformationType comment = new CommentInformationType()
                            {
                                Value = predefinedComment.Text,
                            };
                            // The timestamp comes from the link's CreationDate, not from the
                            // predefined comment itself.
                            if (commentAssociation.CreationDate != null && commentAssociation.CreationDate.HasValue)
                            {
                                comment.TimeStamp = commentAssociation.CreationDate.Value;
                                // Under the XmlSerializer Specified convention, TimeStamp is
                                // written only when this flag is true, so undated comments carry
                                // no timestamp.
                                comment.TimeStampSpecified = true;
                            }
                            comments.Add(comment);
                        }
                    }
                }
            }

            return comments.ToArray();
        }
        /// <summary>
        /// Mirrors GetPredefinedComments for free text, but needs no repository because the text is
        /// already on each FreeTextComment.
        /// </summary>
        private CommentInformationType[] GetFreeTextComments(List<FreeTextComment> freeTextComments, Guid referenceId)
        {
            List<CommentInformationType> comments = new List<CommentInformationType>();
            if (freeTextComments == null || !freeTextComments.Any())
            {
                return comments.ToArray();
            }

            // Matches on ReferenceId against the given Id; a list with several owners is scanned
            // in full for each call.
            List<FreeTextComment> freeComments =
                (from ft in freeTextComments
                 where ft.ReferenceId == referenceId
                 select ft).ToList();

            if (freeComments != null && freeComments.Any())
            {
                foreach (FreeTextComment freeTextComment in freeComments)
                {
                    if (freeTextComment != null)
                    {
                        CommentInformationType comment = new CommentInformationType()
                                                             {
                                                                 Value = freeTextComment.Text,
                                                             };
                        // As with predefined comments, the timestamp is emitted only when a
                        // CreationDate exists.
                        if (freeTextComment.CreationDate != null && freeTextComment.CreationDate.HasValue)
                        {
                            comment.TimeStamp = freeTextComment.CreationDate.Value;
                            comment.TimeStampSpecified = true;
                        }

                        comments.Add(comment);
                    }
                }
            }

            return comments.ToArray();
        }

        /// <summary>
        /// Maps one patient entity onto PatientType. It covers identifiers, four optional status
        /// fields and the contact list, and leaves comments, risk factors and tests to the caller.
        /// </summary>
        private PatientType CreateExportPatient(Patient patient)
        {
            // Declares a non-null patient as a precondition; the only caller already skips null
            // entries.
            global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentException>(patient != null, "patient != null");

            var result = new PatientType()
                             {
                                 Id = GetTargetValue(patient.Id),
                                 PatientRecordNumber = patient.PatientRecordNumber,
                                 HospitalId = patient.HospitalId
                             };

            // The raw nullable field decides whether to map, while the E-prefixed enum property
            // decides the value. An enum value other than Yes or No leaves NicuStatus unset.
            if (patient.NicuStatus != null && patient.NicuStatus.HasValue)
            {
                if (patient.ENicuStatus == NicuStatus.Yes)
                {
                    result.NicuStatus = YesNoType.Yes;
                }
                if (patient.ENicuStatus == NicuStatus.No)
                {
                    result.NicuStatus = YesNoType.No;
                }
            }
            // Full, Screening and None map one to one; any other value leaves ConsentState at its
            // default.
            if (patient.ConsentState != null && patient.ConsentState.HasValue)
            {
                if (patient.EConsentState == ConsentStatus.Full)
                {
                    result.ConsentState = ConsentStateType.Full;
                }
                else if (patient.EConsentState == ConsentStatus.Screening)
                {
                    result.ConsentState = ConsentStateType.Screening;
                }
                else if (patient.EConsentState == ConsentStatus.None)
                {
                    result.ConsentState = ConsentStateType.None;
                }
            }
            // The source and export enums have the same name, so the source one is qualified by
            // namespace; unmatched values leave the field unset.
            if (patient.TrackingConsent != null && patient.TrackingConsent.HasValue)
            {
                if (patient.ETrackingConsent == PatientManagement.TrackingConsentType.FullTracking)
                {
                    result.TrackingConsent = TrackingConsentType.FullTracking;
                }
                else if (patient.ETrackingConsent == PatientManagement.TrackingConsentType.SimpleTracking)
                {
                    result.TrackingConsent = TrackingConsentType.SimpleTracking;
                }
                else if (patient.ETrackingConsent == PatientManagement.TrackingConsentType.NoTracking)
                {
                    result.TrackingConsent = TrackingConsentType.NoTracking;
                }
            }

            // Screening consent is reduced to the shared Yes/No export type.
            if (patient.ScreeningConsent != null && patient.ScreeningConsent.HasValue)
            {
                if (patient.EScreeningConsent == ScreeningConsentType.Yes)
                {
                    result.ScreeningConsent = YesNoType.Yes;
                }
                else if (patient.EScreeningConsent == ScreeningConsentType.No)
                {
                    result.ScreeningConsent = YesNoType.No;
                }
            }

            // Built only when the patient has contact associations; otherwise Contacts stays
            // unset.
            var contacts = new List<ContactType>();
            if (patient.PatientContactAssociations != null)
            {
                foreach (PatientContactAssociation pca in patient.PatientContactAssociations)
                {
                    Contact contact = pca.Contact;
                    if (contact != null)
                    {
                        // A contact counts as empty only when all five text fields are null or
                        // empty and neither birth date nor gender is set.
                        bool isContactEmpty = String.IsNullOrEmpty(contact.Forename1) &&
                                              String.IsNullOrEmpty(contact.Surname) &&
                                              String.IsNullOrEmpty(contact.BirthLocation) &&
                                              String.IsNullOrEmpty(contact.Height) &&
                                              String.IsNullOrEmpty(contact.Weight) &&
                                              !contact.DateOfBirth.HasValue &&
                                              !contact.Gender.HasValue;

                        // A missing address counts as empty, and so does an address whose street,
                        // zip and city are all blank.
                        bool isAddressEmpty = contact.PrimaryContactAddress == null ||
                                              (String.IsNullOrEmpty(contact.PrimaryContactAddress.Address1) &&
                                               String.IsNullOrEmpty(contact.PrimaryContactAddress.Zip) &&
                                               String.IsNullOrEmpty(contact.PrimaryContactAddress.City));

                        // Contacts that are blank in both respects are skipped; a contact with
                        // only an address, or only a name, is still exported.
                        if (isContactEmpty && isAddressEmpty)
                            continue;

                        // Only Forename1 is exported as the forename. Null strings pass through as
                        // null.
                        ContactType exportContact = new ContactType()
                                                        {
                                                            Id = GetTargetValue(contact.Id),
                                                            Forename = contact.Forename1,
                                                            Surname = contact.Surname,
                                                            BirthLocation = contact.BirthLocation,
                                                            Height = contact.Height,
                                                            Weight = contact.Weight,
                                                        };

                        // Birth date is copied only when present; the export property keeps its
                        // own default otherwise.
                        if (contact.DateOfBirth != null)
                        {
                            exportContact.DateOfBirth = contact.DateOfBirth;
                        }

                        // Only Male and Female are mapped; any other gender value leaves the
                        // export gender unset.
                        if (contact.Gender != null)
                        {
                            if (contact.EGender == Gender.Male)
                            {
                                exportContact.Gender = GenderType.Male;
                            }
                            if (contact.EGender == Gender.Female)
                            {
                                exportContact.Gender = GenderType.Female;
                            }
                        }

                        // Patient, birth mother and legal guardian become Patient, Mother and
                        // Caregiver; any other relation leaves Type at its default, which the
                        // summary's searches may not find.
                        if (pca.ERelationToPatient == ContactRelationType.Patient)
                        {
                            exportContact.Type = ContactTypeType.Patient;
                        }
                        else if (pca.ERelationToPatient == ContactRelationType.BirthMother)
                        {
                            exportContact.Type = ContactTypeType.Mother;
                        }
                        else if (pca.ERelationToPatient == ContactRelationType.LegalGuardian)
                        {
                            exportContact.Type = ContactTypeType.Caregiver;
                        }

                        // Only the primary address is exported, reduced to street line one, city
                        // and zip.
                        ContactAddress contactAddress = contact.PrimaryContactAddress;
                        if (contactAddress != null)
                        {
                            exportContact.Address = contactAddress.Address1;
                            exportContact.City = contactAddress.City;
                            exportContact.Zip = contactAddress.Zip;
                        }

                        contacts.Add(exportContact);
                    }
                }

                // Contacts is set only when at least one non-empty contact survived the filtering
                // above.
                if (contacts != null && contacts.Any())
                {
                    result.Contacts = contacts.ToArray();
                }
            }

            // The patient is returned without comments, risk factors or tests, which
            // ExchangeResultSet adds afterwards.
            return result;
        }

        /// <summary>
        /// Builds the bracketed one-line event log text for an exported patient. It takes an
        /// identifier, then the first patient, mother and caregiver contacts, then risk counts,
        /// then per-test-type counts, joined with the resource field separator.
        /// </summary>
        private String GetPatientSummary(PatientType patientType)
        {
            Contract.Requires<ArgumentNullException>(patientType != null, "patientType != null");

            // The separator comes from resources, so its text can change with localization.
            String fieldSeperator = DataExchangeResources.EventLog_DumpField_FieldSeperator;
            StringBuilder patientSummary = new StringBuilder();

            // The record number is preferred; the hospital ID is used only when the record number
            // is null or empty.
            if ( !string.IsNullOrEmpty( patientType.PatientRecordNumber ) )
            patientSummary.AppendFormatIfNonEmpty(DataExchangeResources.EventLog_DumpField_PatientRecordNumber, fieldSeperator, patientType.PatientRecordNumber);
            else
                patientSummary.AppendFormatIfNonEmpty(DataExchangeResources.EventLog_DumpField_HospitalId, fieldSeperator, patientType.HospitalId );

            // Each contact role is found with FirstOrDefault, so when several contacts share a
            // role only the first one appears.
            if (patientType.Contacts != null)
            {
                // The patient contact also contributes a birth date, which mother and caregiver
                // entries do not.
                var contactPatient = patientType.Contacts.FirstOrDefault(c => c.Type == ContactTypeType.Patient);
                if (contactPatient != null)
                {
                    patientSummary.AppendSeparator(fieldSeperator).AppendFormat(DataExchangeResources.EventLog_DumpField_PatientContact, contactPatient.Surname, contactPatient.Forename, contactPatient.DateOfBirth);
                }

                var contactMother = patientType.Contacts.FirstOrDefault(c => c.Type == ContactTypeType.Mother);
                if (contactMother != null)
                {
                    patientSummary.AppendSeparator(fieldSeperator).AppendFormat(DataExchangeResources.EventLog_DumpField_MotherContact, contactMother.Surname, contactMother.Forename);
                }

                var contactCaregiver = patientType.Contacts.FirstOrDefault(c => c.Type == ContactTypeType.Caregiver);
                if (contactCaregiver != null)
                {
                    patientSummary.AppendSeparator(fieldSeperator).AppendFormat(DataExchangeResources.EventLog_DumpField_CaregiverContact, contactCaregiver.Surname, contactCaregiver.Forename);
                }
            }

            // Risk counts are added only when at least one risk factor exists.
            if (patientType.PatientRiskFactors != null && patientType.PatientRiskFactors.Any())
            {
                // Each factor is counted in at most one bucket. For example, values Yes, Yes,
                // Unknown give yes 2, no 0, unknown 1.
                var unkwnown = patientType.PatientRiskFactors.Count(r => r.Value == RiskFactorValueType.Unknown);
                var yes = patientType.PatientRiskFactors.Count(r => r.Value == RiskFactorValueType.Yes);
                var no = patientType.PatientRiskFactors.Count(r => r.Value == RiskFactorValueType.No);

                // The format receives yes, no, unknown in that order, which differs from the order
                // of the counts above.
                patientSummary.AppendSeparator(fieldSeperator).AppendFormat(DataExchangeResources.EventLog_DumpField_RiskSummary, yes, no, unkwnown);
            }

            // Each of the three test arrays adds its own summary segment only when it has entries.
            if (patientType.Tests != null)
            {
                if (patientType.Tests.TeTests != null && patientType.Tests.TeTests.Any())
                {
                    // The typed arrays are cast to the common base type so GetTestSummary can
                    // count them without knowing the concrete type.
                    BaseTestType[] teTestTypes = patientType.Tests.TeTests.Cast<BaseTestType>().ToArray();
                    if (teTestTypes.Any())
                    {
                        patientSummary.AppendWithSeparator(fieldSeperator, GetTestSummary(DataExchangeResources.EventLog_DumpField_TeoaeTestType, teTestTypes));
                    }
                }

                if (patientType.Tests.DpTests != null && patientType.Tests.DpTests.Any())
                {
                    BaseTestType[] dpTestTypes = patientType.Tests.DpTests.Cast<BaseTestType>().ToArray();
                    if (dpTestTypes.Any())
                    {
                        patientSummary.AppendWithSeparator(fieldSeperator, GetTestSummary(DataExchangeResources.EventLog_DumpField_DpoaeTestType, dpTestTypes));
                    }
                }

                if (patientType.Tests.AbrTests != null && patientType.Tests.AbrTests.Any())
                {
                    BaseTestType[] abrTestTypes = patientType.Tests.AbrTests.Cast<BaseTestType>().ToArray();
                    if (abrTestTypes.Any())
                    {
                        patientSummary.AppendWithSeparator(fieldSeperator, GetTestSummary(DataExchangeResources.EventLog_DumpField_AbrTestType, abrTestTypes));
                    }
                }
            }

            // The brackets are added last, so an empty builder still yields "[]".
            patientSummary.Insert(0, '[').Append(']');

            return patientSummary.ToString();
        }

        /// <summary>
        /// Counts tests by ear and result for one test type and formats them through a resource
        /// string.
        /// </summary>
        private String GetTestSummary(String testType, BaseTestType[] tests)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(testType), "!String.IsNullOrEmpty(testType)");
            Contract.Requires<ArgumentNullException>(tests != null, "tests != null");

            StringBuilder testSummary = new StringBuilder();

            // Three counts per ear are taken by matching ear and result together. For example,
            // tests of both ears Pass, both ears Refer and right ear Pass give 1, 1, 0 for both
            // ears and 1, 0, 0 for the right ear.
            var passedBoth = tests.Count(t => t.TestObject == TestObjectType.BothEars && t.TestResult == TestResultType.Pass);
            var failedBoth = tests.Count(t => t.TestObject == TestObjectType.BothEars && t.TestResult == TestResultType.Refer);
            var incompleteBoth = tests.Count(t => t.TestObject == TestObjectType.BothEars && t.TestResult == TestResultType.Incomplete);

            // Only both-ears and right-ear combinations are counted here; tests with any other ear
            // value do not appear in the totals.
            var passedRight = tests.Count(t => t.TestObject == TestObjectType.RightEar && t.TestResult == TestResultType.Pass);
            var failedRight = tests.Count(t => t.TestObject == TestObjectType.RightEar && t.TestResult == TestResultType.Refer);
            var incompleteRight = tests.Count(t => t.TestObject == TestObjectType.RightEar && t.TestResult == TestResultType.Incomplete);

            // The format gets the label and then the six counts: both ears Pass, Refer,
            // Incomplete, then the same three for the right ear.
            testSummary.AppendFormat(DataExchangeResources.EventLog_DumpField_TestSummary, testType, passedBoth, failedBoth, incompleteBoth, passedRight, failedRight, incompleteRight);

            return testSummary.ToString();
        }

        /// <summary>
        /// Generic builder that maps test records onto any BaseTestType subclass. It sets the
        /// common fields and attaches each test's comments, matched by the test Id with the same
        /// helpers used for patients.
        /// </summary>
        private T[] CreatePatientRelatedTests<T>(IEnumerable<ITestInformation> patientTests, List<FreeTextComment> freeTextComments, List<PredefinedCommentAssociation> predefinedCommentAssociations) where T : BaseTestType
        {
            Contract.Requires<ArgumentNullException>(patientTests != null, "patientTests != null");

            var testResults = new List<T>();

            // An empty sequence returns an empty array. Null entries inside the sequence are
            // skipped.
            if (patientTests.Any())
            {
                foreach (ITestInformation patientTest in patientTests)
                {
                    if (patientTest != null)
                    {
                        // Activator.CreateInstance needs T to have a public parameterless
                        // constructor, and throws if it has none.
                        T testType = (T)Activator.CreateInstance(type: typeof(T));

                        if (testType != null)
                        {
                            testType.Id = GetTargetValue(patientTest.Id);

                            // Always set: a missing or unrecognized result becomes Incomplete in
                            // GetTestResult.
                            testType.TestResult = GetTestResult(patientTest.TestResult);

                            // Unlike the result, the ear is optional. An unknown code leaves
                            // TestObject at its default.
                            TestObjectType? testObject = GetTestObject(patientTest.Ear);
                            if (testObject.HasValue)
                            {
                                testType.TestObject = testObject.Value;
                            }

                            // Without a timestamp, TestDate keeps its default value.
                            if (patientTest.TestTimeStamp != null && patientTest.TestTimeStamp.HasValue)
                            {
                                testType.TestDate = patientTest.TestTimeStamp.Value;
                            }


                            if (patientTest.Duration != null && patientTest.Duration.HasValue)
                            {
                                // Duration is stored in whole seconds; multiplying by
                                // TicksPerSecond builds the TimeSpan exactly.
                                long duration = patientTest.Duration.Value * TimeSpan.TicksPerSecond;
                                // XmlConvert writes the span as an ISO 8601 duration. For example,
                                // 90 seconds becomes 900,000,000 ticks, which is written as
                                // "PT1M30S".
                                testType.Duration = XmlConvert.ToString(new TimeSpan(duration));
                            }

                            if (patientTest.InstrumentSerialNumber != null && patientTest.InstrumentSerialNumber.HasValue)
                            {
                                // The serial number is exported as its string form with a fixed
                                // instrument type, and TypeSpecified makes the serializer emit
                                // that type.
                                testType.Instrument = new InstrumentReferenceType()
                                {
                                    Value = Convert.ToString(patientTest.InstrumentSerialNumber),
                                    Type = InstrumentReferenceTypeType.AccuScreen,
                                    TypeSpecified = true
                                };
                            }

                            // Facility, location and user are exported as ID strings only; no
                            // repository lookup happens here.
                            if (patientTest.FacilityId != null && patientTest.FacilityId.HasValue)
                            {
                                testType.FacilityId = GetTargetValue(patientTest.FacilityId);
                            }

                            if (patientTest.LocationId != null && patientTest.LocationId.HasValue)
                            {
                                testType.LocationTypeId = GetTargetValue(patientTest.LocationId);
                            }

                            if (patientTest.UserAccountId != null && patientTest.UserAccountId.HasValue)
                            {
                                testType.UserId = GetTargetValue(patientTest.UserAccountId);
                            }


                            // Comments after child elements
                            var comments = new List<CommentInformationType>();

                            // Test comments are looked up by the test's Id, free text first, then
                            // predefined, as for patients.
                            var freeTextComment = GetFreeTextComments(freeTextComments, patientTest.Id);
                            if (freeTextComment != null && freeTextComment.Any())
                            {
                                comments.AddRange(freeTextComment);
                            }

                            var predefinedComments = GetPredefinedComments(predefinedCommentAssociations, patientTest.Id);
                            if (predefinedComments != null && predefinedComments.Any())
                            {
                                comments.AddRange(predefinedComments);
                            }

                            // Comments is left unset when the test has none.
                            if (comments != null && comments.Any())
                            {
                                testType.Comments = comments.ToArray();
                            }

                            testResults.Add(testType);
                        }
                        else
                        {
                            // Throws when the created instance is null.
                            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>();
                        }
                    }
                }
            }

            return testResults.ToArray();
        }

        /// <summary>
        /// Maps the device ear code to an export ear. Loudspeaker and ear codes for the same side
        /// fall together, and both-ears has three source codes.
        /// </summary>
        private TestObjectType? GetTestObject(int? ear)
        {
            if (ear != null)
            {
                // The switch runs on the raw int, so every enum case is cast to int before it is
                // compared.
                switch (ear.Value)
                {
                    case (int)DeviceEarCode.LeftLoudspeaker:
                    case (int)DeviceEarCode.LeftEar:
                        return TestObjectType.LeftEar;
                    case (int)DeviceEarCode.RightLoudspeaker:
                    case (int)DeviceEarCode.RightEar:
                        return TestObjectType.RightEar;
                    case (int)DeviceEarCode.BothLoudspeakers:
                    case (int)DeviceEarCode.BothEars:
                    case (int)DeviceEarCode.BothEarsObsolete:
                        return TestObjectType.BothEars;
                    // Unknown codes and null both return null, which callers treat as "leave the
                    // ear unset".
                    default:
                        return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps a nullable numeric test result to the three-value export result. Anything that is
        /// neither Pass nor Referred counts as Incomplete.
        /// </summary>
        private TestResultType GetTestResult(int? testResult)
        {
            if (testResult != null)
            {
                // The int is narrowed to Int16 before the cast to the enum, so the enum is
                // compared on its short values.
                switch ((T1077AudiologyTestResult)(Int16)testResult)
                {
                    case T1077AudiologyTestResult.Pass:
                        return TestResultType.Pass;
                    case T1077AudiologyTestResult.Referred:
                        return TestResultType.Refer;
                    case T1077AudiologyTestResult.Abort:
                    // Abort shares the default branch, so aborted tests and unrecognized codes
                    // look the same in the export.
                    default:
                        return TestResultType.Incomplete;
                }
            }

            // A missing result is also exported as Incomplete rather than left out.
            return TestResultType.Incomplete;
        }

        /// <summary>
        /// Converts IDs and similar values to strings for the XML model; a null input gives null,
        /// so the attribute can be omitted instead of holding an empty string.
        /// </summary>
        private String GetTargetValue(Object value)
        {
            // Boxed Guid values, including a Guid? with a value, come out in the standard
            // hyphenated 36-character form.
            return value != null ? Convert.ToString(value) : null;
        }

        /// <summary>
        /// Loads one predefined comment by Id and attaches its "CommentList" translations to the
        /// entity. It returns null when no comment matches.
        /// </summary>
        private PredefinedComment GetComment(Guid predefinedCommentId)
        {
            try
            {
                PredefinedComment predefinedComment = null;
                // The null initialization is overwritten at once; FirstOrDefault decides between
                // the entity and null.
                predefinedComment =
                    (from predefComment in
                         _predefinedCommentRepository.Query(p => p.Id == predefinedCommentId)
                     select predefComment).FirstOrDefault();

                if (predefinedComment != null)
                {
                    // Unlike the risk indicator path, this does not check the language key for
                    // emptiness before querying translations.
                    predefinedComment.CommentTranslationList = GetResourceTranslations("CommentList", predefinedComment.CommentLanguageId);
                }

                return predefinedComment;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while accessing predefined comment information for ID {0}", predefinedCommentId);
                // Logs the failing Id and rethrows, so ExchangeResultSet's outer handler turns the
                // failure into Failure.
                throw;
            }
        }

        /// <summary>
        /// Optional lookup: a null Id returns null without querying; otherwise the first matching
        /// facility or null is returned, and errors are logged and rethrown.
        /// </summary>
        private Facility GetFacility(Guid? facilityId)
        {
            try
            {
                Facility facility = null;

                // HasValue already implies non-null, so both tests reduce to a single check.
                if (facilityId != null && facilityId.HasValue)
                {
                    facility =
                    (from fac in
                         _facilityRepository.Query(f => f.Id == facilityId)
                     select fac).FirstOrDefault();
                }

                return facility;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while accessing facility information for ID {0}", facilityId);
                throw;
            }
        }

        /// <summary>
        /// Same pattern as GetFacility for location types: no query for a null Id, first match or
        /// null otherwise.
        /// </summary>
        private LocationType GetLocationType(Guid? locationTypeId)
        {
            try
            {
                LocationType locType = null;

                if (locationTypeId != null && locationTypeId.HasValue)
                {
                    locType =
                        (from locationType in
                             _locationTypeRepository.Query(l => l.Id == locationTypeId)
                         select locationType).FirstOrDefault();
                }

                return locType;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while accessing location type information for ID {0}", locationTypeId);
                throw;
            }
        }

        /// <summary>
        /// Same pattern again for user accounts, keyed on the nullable user Id.
        /// </summary>
        private User GetUser(Guid? userId)
        {
            try
            {
                User user = null;

                if (userId != null && userId.HasValue)
                {
                    user =
                        (from usr in
                             _userRepository.Query(u => u.Id == userId)
                         select usr).FirstOrDefault();
                }

                return user;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while accessing user information for ID {0}", userId);
                throw;
            }
        }

        /// <summary>
        /// Returns every translation whose resource name and set name match the arguments, ignoring
        /// case with invariant culture. When nothing matches, the list is empty.
        /// </summary>
        private List<ResourceTranslation> GetResourceTranslations([Localizable(false)] String resourceSetName, [Localizable(false)] String resourceName)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(resourceSetName), "!String.IsNullOrEmpty(resourceSetName)");
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(resourceSetName), "!String.IsNullOrEmpty(resourceSetName)");

            try
            {
                // The name filter is passed into the repository query and the set-name filter is
                // applied to its results; both must match for a row to be returned.
                var result = (from res in
                                  _resourceTranslationRepository.Query(r => String.Compare(r.ResourceName, resourceName, StringComparison.InvariantCultureIgnoreCase) == 0)
                              where String.Compare(res.ResourceSetName, resourceSetName, StringComparison.InvariantCultureIgnoreCase) == 0
                              select res).ToList();

                return result;
            }
            catch (System.Exception ex)
            {
                // Both names are logged so a failing lookup can be traced to its set and key
                // before the exception is rethrown.
                Logger.Error(ex, "Failure while getting translations for resource {0} / {1}", resourceSetName, resourceName);

                throw;
            }
        }
    }
}
