/*
 * Wraps an Entity Framework ObjectContext as the application's unit of work. The constructor
 * builds a connection string from the entity model information and creates one object set per
 * entity type. The generic Get, Query, Add, Delete and Refresh methods route each call to the set
 * that matches the entity type, and throw NotImplementedException for any type they do not list.
 * Save is the write path: it validates, stamps ids and Created/Modified times on pending entities,
 * rebuilds the overall test results of each affected patient, queues blob deletes for deleted
 * firmware and speech images, then calls SaveChanges and refreshes patients and users from the
 * store. Entities stay tracked by the instance between calls, so Save writes the edits made
 * through that same context.
 */
namespace QuareVel.PersistenceLayer
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Entity.Core.Objects;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;

    using QuareVel.Events;

    using AudiologyTest;
    using Extensions;
    using DatabaseManagement;
    using DataPersistence;
    using Logging;
    using PatientManagement;
    using UserProfileManagement;
    using SiteAndFacilityManagement;
    using InstrumentManagement;
    using InstrumentManagement.FirmwareManagement;
    using InstrumentManagement.LicenseManagement;
    using InstrumentManagement.SpeechFileManagement;
    using Tracking;

    /// <summary>
    /// Deriving from ObjectContext supplies change tracking, SaveChanges and Refresh.
    /// IApplicationModelContext is the type callers see. Its IUnitOfWork refresh members are
    /// implemented explicitly further down, which means IUnitOfWork reaches this class through that
    /// interface.
    /// </summary>
    public class ApplicationModelContext : ObjectContext, IApplicationModelContext
    {
        #region Fields

        /// <summary>
        /// Static, so every context instance logs through one persistence-layer logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the ApplicationModelContext class.
        /// </summary>
        public ApplicationModelContext()
            : base(
                DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(
                    new EntityModelInformation(
                        "QuareVel.PersistenceLayer", 
                        "PersistenceLayer.ApplicationModel", 
                        "ApplicationModelEntities", 
                        "BRANODEX.App")))
        {
            // With proxy creation on, the context can return generated subclasses of the entity
            // types. With lazy loading on, a navigation property can be loaded from the store the
            // first time it is read. UpdateOverallTestResult reads a patient's
            // OverallTestInformations collection this way.
            ContextOptions.ProxyCreationEnabled = true;
            ContextOptions.LazyLoadingEnabled = true;

            // Each set is created once here and held in its property. The type switches in
            // PropertyToQuery, Add, Delete and Refresh read these properties, so a type needs both
            // a set here and a branch in each switch before it can be used.
            this.EventLogs = this.CreateObjectSet<EventLog>();
            this.Patients = this.CreateObjectSet<Patient>();
            this.Contacts = this.CreateObjectSet<Contact>();
            this.Addresses = this.CreateObjectSet<ContactAddress>();
            this.ContactTypes = this.CreateObjectSet<ContactType>();
            this.RiskIndicators = this.CreateObjectSet<RiskIndicator>();
            this.PatientRiskIndicators = this.CreateObjectSet<PatientRiskIndicator>();
            this.AudiologyTestInformation = this.CreateObjectSet<AudiologyTestInformation>();
            this.PredefinedComments = this.CreateObjectSet<PredefinedComment>();
            this.PredefinedCommentAssociations = this.CreateObjectSet<PredefinedCommentAssociation>();
            this.FreeTextComments = this.CreateObjectSet<FreeTextComment>();
            this.NurseryTypes = this.CreateObjectSet<NurseryType>();
            this.RaceTypes = this.CreateObjectSet<RaceType>();
            this.TrackingRoles = this.CreateObjectSet<TrackingRole>();
            this.OverallTestInformation = this.CreateObjectSet<OverallTestInformation>();
            this.Users = this.CreateObjectSet<User>();
            this.UserProfiles = this.CreateObjectSet<UserProfile>();
            this.Sites = this.CreateObjectSet<Site>();
            this.Facilities = this.CreateObjectSet<Facility>();
            this.LocationTypes = this.CreateObjectSet<LocationType>();
            this.Instruments = this.CreateObjectSet<Instrument>();
            this.InstrumentUserAssociations = this.CreateObjectSet<InstrumentUserAssociation>();
            this.FirmwareImages = this.CreateObjectSet<FirmwareImage>();
            this.FirmwareImageBlobs = this.CreateObjectSet<FirmwareImageBlob>();
            this.SpeechImages = this.CreateObjectSet<SpeechImage>();
            this.SpeechImageBlobs = this.CreateObjectSet<SpeechImageBlob>();
            this.InstrumentLicenses = this.CreateObjectSet<InstrumentLicense>();
        }
        #endregion

        #region Interface Implementations

        /// <summary>
        /// Refreshes all entities
        /// </summary>
        /// <param name="refreshMode">Client or store wins</param>
        /// <param name="collection">The entity collection to refresh</param>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable collection)
        {
            // Because this member is implemented explicitly, it is reachable only through an
            // IUnitOfWork reference. Calls such as this.Refresh(mode, set) inside this class bind
            // directly to the ObjectContext methods. The precondition rejects a null collection
            // before the base call.
            Contract.Requires<Exception>(collection != null, "entityCollection != null");

            // StoreWins overwrites the tracked values, pending edits included, with the stored
            // values. ClientWins keeps the local values and marks them to be written on the next
            // save.
            base.Refresh(refreshMode, collection);
        }

        /// <summary>
        /// Refreshes an entity
        /// </summary>
        /// <param name="refreshMode">Client or store wins</param>
        /// <param name="entity">The entity</param>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            // Same delegation for a single entity. The base method works on an entity that this
            // context tracks.
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            // The refresh mode has the same meaning here as for the collection overload.
            base.Refresh(refreshMode, entity);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The sets from EventLogs down to TrackingRoles have public setters, so outside code can
        /// replace them. The routing methods read the property on every call, so they use whichever
        /// set is current. The sets with private setters are assigned only in the constructor
        /// within this class.
        /// </summary>
        public IObjectSet<EventLog> EventLogs { get; set; }
        public IObjectSet<Patient> Patients { get; private set; }
        public IObjectSet<Contact> Contacts { get; private set; }
        public IObjectSet<ContactAddress> Addresses { get; private set; }
        public IObjectSet<ContactType> ContactTypes { get; set; }
        public IObjectSet<RiskIndicator> RiskIndicators { get; set; }
        public IObjectSet<PatientRiskIndicator> PatientRiskIndicators { get; set; }
        public IObjectSet<AudiologyTestInformation> AudiologyTestInformation { get; set; }
        public IObjectSet<OverallTestInformation> OverallTestInformation { get; set; }
        public IObjectSet<PredefinedComment> PredefinedComments { get; set; }
        public IObjectSet<PredefinedCommentAssociation> PredefinedCommentAssociations { get; set; }
        public IObjectSet<FreeTextComment> FreeTextComments { get; set; }
        public IObjectSet<NurseryType> NurseryTypes { get; set; }
        public IObjectSet<RaceType> RaceTypes { get; set; }
        public IObjectSet<TrackingRole> TrackingRoles { get; set; }
        public IObjectSet<User> Users { get; private set; }
        public IObjectSet<UserProfile> UserProfiles { get; private set; }
        public IObjectSet<Site> Sites { get; private set; }
        public IObjectSet<Facility> Facilities { get; private set; }
        public IObjectSet<LocationType> LocationTypes { get; private set; }
        public IObjectSet<Instrument> Instruments { get; private set; }
        public IObjectSet<InstrumentUserAssociation> InstrumentUserAssociations { get; private set; }
        public IObjectSet<FirmwareImage> FirmwareImages { get; private set; }
        public IObjectSet<FirmwareImageBlob> FirmwareImageBlobs { get; private set; }
        public IObjectSet<SpeechImage> SpeechImages { get; private set; }
        public IObjectSet<SpeechImageBlob> SpeechImageBlobs { get; private set; }
        public IObjectSet<InstrumentLicense> InstrumentLicenses { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Validates all pending changes before save
        /// </summary>
        /// <returns>If validation was successful</returns>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            // Validation here consists only of DetectChanges. Any exception it throws becomes a
            // false result, with the exception message as the error text. Success leaves the text
            // empty. Running DetectChanges first also brings edits made to entities without
            // change-tracking proxies into the state manager, so the state queries Save runs
            // afterwards see them.
            var validationResult = true;
            validationErrors = string.Empty;
            try
            {
                this.DetectChanges();
            }
            catch (Exception ex)
            {
                // Only the outer exception's message is kept. The message of an inner exception is
                // not copied into the text.
                validationErrors = ex.Message;
                validationResult = false;
            }

            return validationResult;
        }

        /// <summary>
        /// Saves all pending changes to the database
        /// </summary>
        public string Save()
        {
            // Save returns an empty string after a successful write. When validation fails, it
            // returns the localized validation text, a new line and the DetectChanges message. If
            // anything inside the try block throws, it logs the error and rethrows.
            string validationErrors;
            // Start time for the elapsed-time debug line that the validation-failure branch
            // writes.
            var started = DateTime.Now;
            if (this.ValidateBeforeSave(out validationErrors))
            {
                try
                {
                    // Stamping runs before SaveChanges so that ids and times are written in the
                    // same call. For each pending EventLog, an empty Guid gets a new one, an unset
                    // Created gets the current local time, and Modified is always set to now.
                    // Example: a new log with Id Guid.Empty and no Created leaves with a fresh
                    // Guid and Created equal to Modified. An edited log keeps its Id and Created,
                    // and only Modified moves.
                    var newOrChangedLogs = this.AddedAndModifiedEntities<EventLog>();
                    if (newOrChangedLogs != null && newOrChangedLogs.Any())
                    {
                        foreach (var eventLog in newOrChangedLogs)
                        {
                            if (eventLog != null)
                            {
                                if (eventLog.Id == Guid.Empty)
                                {
                                    eventLog.Id = Guid.NewGuid();
                                }

                                // Created is nullable on this type, so both null and
                                // DateTime.MinValue count as unset.
                                if (eventLog.Created == null || eventLog.Created == DateTime.MinValue)
                                {
                                    eventLog.Created = DateTime.Now;
                                }

                                // Modified is reset on every pass, for added and edited logs
                                // alike.
                                eventLog.Modified = DateTime.Now;
                            }
                        }
                    }
                    // EventInformation has no set property and Add does not accept it, yet it is
                    // stamped here. Besides Created and Modified, a TimeStamp left at
                    // DateTime.MinValue is filled with now, while a TimeStamp already given is
                    // kept. No Id is generated for it.
                    var newOrChangedEventInformation = this.AddedAndModifiedEntities<EventInformation>();
                    if (newOrChangedEventInformation != null && newOrChangedEventInformation.Any())
                    {
                        foreach (var info in newOrChangedEventInformation)
                        {
                            if (info != null)
                            {
                                if (info.TimeStamp == DateTime.MinValue)
                                {
                                    info.TimeStamp = DateTime.Now;
                                }

                                if (info.Created == null || info.Created == DateTime.MinValue)
                                {
                                    info.Created = DateTime.Now;
                                }

                                info.Modified = DateTime.Now;
                            }
                        }
                    }

                    // Patients follow the EventLog rules, except that Created is compared only
                    // with DateTime.MinValue.
                    var newOrChangedPatients = this.AddedAndModifiedEntities<Patient>();
                    if (newOrChangedPatients != null && newOrChangedPatients.Any())
                    {
                        foreach (var patient in newOrChangedPatients)
                        {
                            if (patient != null)
                            {
                                if (patient.Id == Guid.Empty)
                                {
                                    patient.Id = Guid.NewGuid();
                                }

                                if (patient.Created == DateTime.MinValue)
                                {
                                    patient.Created = DateTime.Now;
                                }

                                patient.Modified = DateTime.Now;
                            }
                        }
                    }

                    // Patients returned by ModifiedEntities get Modified set again. After
                    // SaveChanges, this list is also one of the triggers for refreshing the
                    // Patients set.
                    var modifiedPatients = this.ModifiedEntities<Patient>();
                    if (modifiedPatients != null && modifiedPatients.Any())
                    {
                        foreach (var patient in modifiedPatients)
                        {
                            if (patient != null)
                            {
                                patient.Modified = DateTime.Now;
                            }
                        }
                    }

                    // PatientContactAssociation has no set or routing branch in this class. Only
                    // Created (when it is still DateTime.MinValue) and Modified are filled in, and
                    // no Id is generated.
                    var newOrChangedPatientContactAssociations = this.AddedAndModifiedEntities<PatientContactAssociation>();
                    foreach (var association in newOrChangedPatientContactAssociations)
                    {
                        if (association != null)
                        {
                            if (association.Created == DateTime.MinValue)
                            {
                                association.Created = DateTime.Now;
                            }

                            association.Modified = DateTime.Now;
                        }
                    }

                    // Contacts get the same Id and Created defaults as patients.
                    var newOrChangedContacts = this.AddedAndModifiedEntities<Contact>();
                    foreach (var contact in newOrChangedContacts)
                    {
                        if (contact != null)
                        {
                            if (contact.Id == Guid.Empty)
                            {
                                contact.Id = Guid.NewGuid();
                            }

                            // A birth date left at DateTime.MinValue becomes null, so an unset
                            // date is stored as no value instead of the minimum date. A real date
                            // is kept as it is.
                            if (contact.DateOfBirth == DateTime.MinValue)
                            {
                                contact.DateOfBirth = null;
                            }

                            if (contact.Created == DateTime.MinValue)
                            {
                                contact.Created = DateTime.Now;
                            }

                            contact.Modified = DateTime.Now;
                        }
                    }

                    // Contact-to-address associations get only times, and no Id.
                    var newOrChangedContactToAddressAssociations = this.AddedAndModifiedEntities<ContactToContactAddressAssociation>();
                    foreach (var association in newOrChangedContactToAddressAssociations)
                    {
                        if (association != null)
                        {
                            if (association.Created == DateTime.MinValue)
                            {
                                association.Created = DateTime.Now;
                            }

                            association.Modified = DateTime.Now;
                        }
                    }

                    // ContactAddress rows keep whatever Id they already have. Only Created and
                    // Modified are filled in.
                    var newOrChangedContactAddresses = this.AddedAndModifiedEntities<ContactAddress>();
                    foreach (var contactAddress in newOrChangedContactAddresses)
                    {
                        if (contactAddress != null)
                        {
                            if (contactAddress.Created == DateTime.MinValue)
                            {
                                contactAddress.Created = DateTime.Now;
                            }

                            contactAddress.Modified = DateTime.Now;
                        }
                    }

                    // Free-text comments get Created only when it is still DateTime.MinValue, and
                    // Modified always.
                    var newOrChangedFreeTextComments = this.AddedAndModifiedEntities<FreeTextComment>();
                    foreach (var freeTextComment in newOrChangedFreeTextComments)
                    {
                        if (freeTextComment != null)
                        {
                            if (freeTextComment.Created == DateTime.MinValue)
                            {
                                freeTextComment.Created = DateTime.Now;
                            }

                            freeTextComment.Modified = DateTime.Now;
                        }
                    }

                    // Predefined comment associations are read through ChangedEntities instead of
                    // AddedAndModifiedEntities. The stamping rule is the same.
                    var newOrChangedPredefinedCommentAssociations = this.ChangedEntities<PredefinedCommentAssociation>();
                    foreach (var predefinedCommentAssociation in newOrChangedPredefinedCommentAssociations)
                    {
                        if (predefinedCommentAssociation != null)
                        {
                            if (predefinedCommentAssociation.Created == DateTime.MinValue)
                            {
                                predefinedCommentAssociation.Created = DateTime.Now;
                            }

                            predefinedCommentAssociation.Modified = DateTime.Now;
                        }
                    }

                    // Patient risk indicators are also read through ChangedEntities and follow the
                    // same Created/Modified rule.
                    var newOrChangedPatientRiskIndicators = this.ChangedEntities<PatientRiskIndicator>();
                    foreach (var patientRiskIndicator in newOrChangedPatientRiskIndicators)
                    {
                        if (patientRiskIndicator != null)
                        {
                            if (patientRiskIndicator.Created == DateTime.MinValue)
                            {
                                patientRiskIndicator.Created = DateTime.Now;
                            }

                            patientRiskIndicator.Modified = DateTime.Now;
                        }
                    }

                    // Each changed audiology test is stamped, and the distinct PatientIds among
                    // the tests are collected, so that each patient's overall results are rebuilt
                    // once. Example: three changed tests for patient A and one for patient B give
                    // the list [A, B], so UpdateOverallTestResult runs twice. A test without a
                    // PatientId is stamped but triggers no rebuild.
                    var newOrChangedAudiologyTestInformation = this.ChangedEntities<AudiologyTestInformation>();
                    var affectedPatientIds = new List<Guid>();
                    foreach (var audiologyTestInformation in newOrChangedAudiologyTestInformation)
                    {
                        if (audiologyTestInformation.Created == DateTime.MinValue)
                        {
                            audiologyTestInformation.Created = DateTime.Now;
                        }

                        audiologyTestInformation.Modified = DateTime.Now;

                        // Contains keeps the id list free of duplicates, so the list never holds
                        // more entries than there are distinct patients.
                        if (audiologyTestInformation != null && (audiologyTestInformation.PatientId != null && !affectedPatientIds.Contains(audiologyTestInformation.PatientId.Value)))
                        {
                            affectedPatientIds.Add(audiologyTestInformation.PatientId.Value);
                        }
                    }

                    // The rebuild runs after every audiology test has been stamped, so it sees
                    // their final values. It runs before SaveChanges, so the overall entries it
                    // adds or edits are saved in the same write.
                    if (affectedPatientIds != null && affectedPatientIds.Any())
                    {
                        var startedOverallUpdate = DateTime.Now;
                        foreach (var patientIdToUpdate in affectedPatientIds)
                        {
                            // The patient has to be tracked by this context already. If it is not
                            // among the managed patients, FirstOrDefault returns null and that
                            // patient's overall results stay as they are.
                            var patient = this.AllManagedEntities<Patient>().FirstOrDefault(p => p.Id == patientIdToUpdate);
                            if (patient != null)
                            {
                                // Where is deferred, so the tests that ManagedEntities returns for
                                // this patient, changed or not, are read only when
                                // UpdateOverallTestResult groups them.
                                var audiologyTests =
                                    this.ManagedEntities<AudiologyTestInformation>().Where(
                                        at => at.PatientId == patientIdToUpdate);
                                this.UpdateOverallTestResult(patient, audiologyTests);
                                // The patient was stamped earlier in Save. Modified is set again
                                // because its overall results have just been rebuilt.
                                patient.Modified = DateTime.Now;
                            }
                        }
                        
                        // Logs the number of rebuilt patients and the time the rebuild took.
                        Logger.Debug("Updated overall test results for {0} patients in {1:0,0000}ms", affectedPatientIds.Count, DateTime.Now.Subtract(startedOverallUpdate).TotalMilliseconds);
                    }

                    // Tracking roles get an Id and Created in the same way as patients. Having any
                    // of them pending also triggers the Patients refresh after the save.
                    var newOrChangedTrackingRoles = this.AddedAndModifiedEntities<TrackingRole>();
                    if (newOrChangedTrackingRoles != null && newOrChangedTrackingRoles.Any())
                    {
                        foreach (var trackingRole in newOrChangedTrackingRoles)
                        {
                            if (trackingRole != null)
                            {
                                if (trackingRole.Id == Guid.Empty)
                                {
                                    trackingRole.Id = Guid.NewGuid();
                                }

                                if (trackingRole.Created == DateTime.MinValue)
                                {
                                    trackingRole.Created = DateTime.Now;
                                }

                                trackingRole.Modified = DateTime.Now;
                            }
                        }
                    }

                    // Users, user profiles, sites, facilities and location types get Created when
                    // it equals default(DateTime), the same value as DateTime.MinValue, and always
                    // get Modified. None of them gets an Id here. The user list is reused after
                    // SaveChanges to decide whether to refresh Users.
                    var newOrChangedUsers = this.AddedAndModifiedEntities<User>();
                    foreach (var user in newOrChangedUsers)
                    {
                        if (user.Created == default(DateTime))
                        {
                            user.Created = DateTime.Now;
                        }

                        user.Modified = DateTime.Now;
                    }

                    var newOrChangedUserProfiles = this.AddedAndModifiedEntities<UserProfile>();
                    foreach (var userProfile in newOrChangedUserProfiles)
                    {
                        if (userProfile.Created == default(DateTime))
                        {
                            userProfile.Created = DateTime.Now;
                        }

                        userProfile.Modified = DateTime.Now;
                    }

                    var newOrChangedSites = this.AddedAndModifiedEntities<Site>();
                    foreach (var site in newOrChangedSites)
                    {
                        if (site.Created == default(DateTime))
                        {
                            site.Created = DateTime.Now;
                        }

                        site.Modified = DateTime.Now;
                    }

                    var newOrChangedFacility = this.AddedAndModifiedEntities<Facility>();
                    foreach (var facility in newOrChangedFacility)
                    {
                        if (facility.Created == default(DateTime))
                        {
                            facility.Created = DateTime.Now;
                        }

                        facility.Modified = DateTime.Now;
                    }

                    var newOrChangedLocationType = this.AddedAndModifiedEntities<LocationType>();
                    foreach (var locationType in newOrChangedLocationType)
                    {
                        if (locationType.Created == default(DateTime))
                        {
                            locationType.Created = DateTime.Now;
                        }

                        locationType.Modified = DateTime.Now;
                    }

                    // Instruments, firmware images, speech images and instrument licenses get a
                    // new Guid when Id is empty, plus the usual Created and Modified stamping.
                    var newOrChangedInstrument = this.AddedAndModifiedEntities<Instrument>();
                    foreach (var instrument in newOrChangedInstrument)
                    {
                        if (instrument != null)
                        {
                            if (instrument.Id == Guid.Empty)
                            {
                                instrument.Id = Guid.NewGuid();
                            }
                            if (instrument.Created == default(DateTime))
                            {
                                instrument.Created = DateTime.Now;
                            }

                            instrument.Modified = DateTime.Now;
                        }
                    }

                    var newOrChangedFirmwareImage = this.AddedAndModifiedEntities<FirmwareImage>();
                    foreach (var firmwareImage in newOrChangedFirmwareImage)
                    {
                        if (firmwareImage != null)
                        {
                            if (firmwareImage.Id == Guid.Empty)
                            {
                                firmwareImage.Id = Guid.NewGuid();
                            }
                            if (firmwareImage.Created == default(DateTime))
                            {
                                firmwareImage.Created = DateTime.Now;
                            }

                            firmwareImage.Modified = DateTime.Now;
                        }
                    }

                    // For each deleted firmware image, a stub FirmwareImageBlob carrying only the
                    // image's Id is attached and then marked deleted. SaveChanges then issues a
                    // delete for the blob row with that key without loading the blob's data.
                    // Attach throws if a blob with that key is already tracked, and Save's catch
                    // block then logs and rethrows.
                    var deletedFirmwareImage = this.DeletedEntities<FirmwareImage>();
                    if (deletedFirmwareImage != null && deletedFirmwareImage.Any())
                    {
                        foreach (var firmwareImage in deletedFirmwareImage)
                        {
                            if (firmwareImage != null)
                            {
                                // The blob row is matched through the image's Id, so the blob and
                                // the image share the same key value.
                                var firmwareImageBlob = new FirmwareImageBlob { Id = firmwareImage.Id };
                                this.FirmwareImageBlobs.Attach(firmwareImageBlob);
                                this.FirmwareImageBlobs.DeleteObject(firmwareImageBlob);
                            }
                        }
                    }

                    var newOrChangedSpeechImage = this.AddedAndModifiedEntities<SpeechImage>();
                    foreach (var speechImage in newOrChangedSpeechImage)
                    {
                        if (speechImage != null)
                        {
                            if (speechImage.Id == Guid.Empty)
                            {
                                speechImage.Id = Guid.NewGuid();
                            }
                            if (speechImage.Created == default(DateTime))
                            {
                                speechImage.Created = DateTime.Now;
                            }

                            speechImage.Modified = DateTime.Now;
                        }
                    }

                    // The same stub delete is applied to the blob of each deleted speech image.
                    var deletedSpeechImages = this.DeletedEntities<SpeechImage>();
                    if (deletedSpeechImages != null && deletedSpeechImages.Any())
                    {
                        foreach (var speechImage in deletedSpeechImages)
                        {
                            // The blob's key is taken from the deleted image, as for firmware
                            // images.
                            var speechImageBlob = new SpeechImageBlob { Id = speechImage.Id };
                            this.SpeechImageBlobs.Attach(speechImageBlob);
                            this.SpeechImageBlobs.DeleteObject(speechImageBlob);
                        }
                    }

                    var newOrChangedInstrumentLicenses = this.AddedAndModifiedEntities<InstrumentLicense>();
                    foreach (var instrumentLicense in newOrChangedInstrumentLicenses)
                    {
                        if (instrumentLicense != null)
                        {
                            if (instrumentLicense.Id == Guid.Empty)
                            {
                                instrumentLicense.Id = Guid.NewGuid();
                            }

                            // Licenses follow the same Id and Created defaults as instruments.
                            if (instrumentLicense.Created == default(DateTime))
                            {
                                instrumentLicense.Created = DateTime.Now;
                            }

                            instrumentLicense.Modified = DateTime.Now;
                        }
                    }

                    // One call writes everything: the stamped values, the overall entries added to
                    // patients' collections and the queued blob deletes.
                    // ObjectContext.SaveChanges() runs DetectChanges first, which is how entries
                    // added to a navigation collection become inserts.
                    this.SaveChanges();

                    // After a write that touched patients or tracking roles, the whole Patients
                    // set is refreshed with StoreWins so the tracked patients match the stored
                    // rows. The set itself is passed, so it is enumerated as a query over every
                    // patient in the store.
                    if ((newOrChangedPatients != null && newOrChangedPatients.Any()) || (newOrChangedTrackingRoles != null && newOrChangedTrackingRoles.Any()) || (modifiedPatients != null && modifiedPatients.Any()))
                    {
                        this.Refresh(RefreshMode.StoreWins, this.Patients);
                    }

                    // Users are refreshed the same way whenever any user was added or changed.
                    if (newOrChangedUsers != null && newOrChangedUsers.Any())
                    {
                        this.Refresh(RefreshMode.StoreWins, this.Users);
                    }

                    // Success is reported as an empty string.
                    validationErrors = string.Empty;
                }
                catch (Exception ex)
                {
                    // The exception is rethrown unchanged, so the caller sees the original error
                    // and gets no return value. Ids and times already stamped on the entities stay
                    // in memory.
                    Logger.Error(ex, "Failure while saving application data.");
                    throw;
                }
            }
            else
            {
                // This branch returns without stamping or saving anything. The start time only
                // feeds this debug line.
                Logger.Debug("Saved application context in {0:0,0000}ms", DateTime.Now.Subtract(started).TotalMilliseconds);
                var sb = new StringBuilder();
                // The returned text is the localized validation message, a new line, and then the
                // DetectChanges message.
                sb.Append(Properties.AppResources.UnitOfWork_SaveValidationError);
                sb.AppendFormat("{0}{1}", Environment.NewLine, validationErrors);
                return sb.ToString();
            }

            // Reached only through the success path, where validationErrors was just set to empty.
            return validationErrors;
        }

        /// <summary>
        /// Returns all managed entities of a certain type
        /// </summary>
        /// <typeparam name="TEntity">The type to return</typeparam>
        /// <returns>All entities of the type TEntity</returns>
        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            // Public name for AllManagedEntities. Save uses it to read the tracked audiology tests
            // of a patient.
            return this.AllManagedEntities<TEntity>();
        }
        
        /// <summary>
        /// Returns an entity query to the property associated with the entity type
        /// </summary>
        /// <typeparam name="TEntity">The entity type</typeparam>
        /// <returns>Always IQueryable{TEntity}</returns>
        /// <exception cref="NotImplementedException">When the implementation was not added yet</exception>
        private IQueryable<TEntity> PropertyToQuery<TEntity>() where TEntity : class
        {
            // Maps the generic type to its object set by exact type comparison. Only the listed
            // entity types work, and any other type argument falls through to the exception. In a
            // matching branch the as cast succeeds because each IObjectSet is also an IQueryable
            // of the same type; it yields null only if a public setter has replaced the set with
            // null.
            IQueryable<TEntity> query;

            //// DO NOT CHANGE (used by the T4 templates)
            //// ACTION INSERT
            if (typeof(TEntity) == typeof(EventLog))
            {
                query = this.EventLogs as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(Patient))
            {
                query = this.Patients as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(Contact))
            {
                query = this.Contacts as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(ContactType))
            {
                query = this.ContactTypes as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(ContactAddress))
            {
                query = this.Addresses as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(AudiologyTestInformation))
            {
                query = this.AudiologyTestInformation as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(OverallTestInformation))
            {
                query = this.OverallTestInformation as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(PredefinedCommentAssociation))
            {
                query = this.PredefinedCommentAssociations as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(PredefinedComment))
            {
                query = this.PredefinedComments as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(FreeTextComment))
            {
                query = this.FreeTextComments as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(RiskIndicator))
            {
                query = this.RiskIndicators as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(PatientRiskIndicator))
            {
                query = this.PatientRiskIndicators as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(TrackingRole))
            {
                query = this.TrackingRoles as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(NurseryType))
            {
                query = this.NurseryTypes as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(RaceType))
            {
                query = this.RaceTypes as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(User))
            {
                query = this.Users as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(InstrumentUserAssociation))
            {
                query = this.InstrumentUserAssociations as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(UserProfile))
            {
                query = this.UserProfiles as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(Site))
            {
                query = this.Sites as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(Facility))
            {
                query = this.Facilities as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(LocationType))
            {
                query = this.LocationTypes as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(Instrument))
            {
                query = this.Instruments as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(FirmwareImage))
            {
                query = this.FirmwareImages as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(SpeechImage))
            {
                query = this.SpeechImages as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(InstrumentLicense))
            {
                query = this.InstrumentLicenses as IQueryable<TEntity>;
            }
            //// END ACTION INSERT
            else
            {
                // Types without a branch, for example FirmwareImageBlob, which has a set but no
                // branch, and EventInformation, are logged and rejected here.
                Logger.Error("Implementation for <{0}> missing in application context", typeof(TEntity));
                throw new NotImplementedException();
            }
            // The query is returned unexecuted, and callers decide when it runs.
            return query;
        }

        /// <summary>
        /// Gets all entities of the specified type
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity</typeparam>
        /// <param name="navigationPropertyIncluder">The navigation properties included</param>
        /// <returns>An observable collection of all entities</returns>
        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // An unlisted type throws here, before anything is read.
            var query = this.PropertyToQuery<TEntity>();

            var managedEntitylist = this.AllManagedEntities<TEntity>();

            // Hands both the store query for the type and the collection of entities this context
            // already tracks to the All extension, which builds the returned collection.
            return managedEntitylist.All(query, navigationPropertyIncluder);
        }

        /// <summary>
        /// Queries all entities of the specified criteria
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity</typeparam>
        /// <param name="filter">The where expression</param>
        /// <param name="navigationPropertyIncluder">The navigation properties included</param>
        /// <returns>An observable collection of all entities</returns>
        /// <exception cref="NotImplementedException">In case the implementation was not completed yet</exception>
        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // A null filter fails this precondition before any set lookup takes place.
            Contract.Requires<ArgumentNullException>(filter != null, "filter != null");
            
            var query = this.PropertyToQuery<TEntity>();

            var managedEntitylist = this.AllManagedEntities<TEntity>();

            // The filter, the set's query and the tracked entities go together to the Query
            // extension, which produces the result.
            var result = managedEntitylist.Query(query, filter, navigationPropertyIncluder);

            return result;
        }

        /// <summary>
        /// Adds an entry object to the unit of work
        /// </summary>
        /// <typeparam name="TEntity">The entity type</typeparam>
        /// <param name="entity">The entity object to add</param>
        /// <exception cref="ArgumentNullException">If entity is null</exception>
        /// <exception cref="NotImplementedException">In case the implementation was not completed yet</exception>
        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            // Each branch tests with as, so an entity whose runtime type derives from a listed
            // type, such as a change-tracking proxy, still matches. The first matching branch
            // wins, which matters only when one listed type derives from another. AddObject marks
            // the entity as Added, and nothing is written until Save.
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            //// DO NOT CHANGE (used by the T4 templates)
            //// ACTION INSERT
            if (entity as EventLog != null)
            {
                this.EventLogs.AddObject(entity as EventLog);
            }
            else if (entity as AudiologyTestInformation != null)
            {
                this.AudiologyTestInformation.AddObject(entity as AudiologyTestInformation);
            }
            else if (entity as Patient != null)
            {
                this.Patients.AddObject(entity as Patient);
            }
            else if (entity as Contact != null)
            {
                this.Contacts.AddObject(entity as Contact);
            }
            else if (entity as ContactAddress != null)
            {
                this.Addresses.AddObject(entity as ContactAddress);
            }
            else if (entity as ContactType != null)
            {
                this.ContactTypes.AddObject(entity as ContactType);
            }
            else if (entity as RiskIndicator != null)
            {
                this.RiskIndicators.AddObject(entity as RiskIndicator);
            }
            else if (entity as PatientRiskIndicator != null)
            {
                this.PatientRiskIndicators.AddObject(entity as PatientRiskIndicator);
            }
            else if (entity as OverallTestInformation != null)
            {
                this.OverallTestInformation.AddObject(entity as OverallTestInformation);
            }
            else if (entity as PredefinedComment != null)
            {
                this.PredefinedComments.AddObject(entity as PredefinedComment);
            }
            else if (entity as PredefinedCommentAssociation != null)
            {
                this.PredefinedCommentAssociations.AddObject(entity as PredefinedCommentAssociation);
            }
            else if (entity as FreeTextComment != null)
            {
                this.FreeTextComments.AddObject(entity as FreeTextComment);
            }
            else if (entity as NurseryType != null)
            {
                this.NurseryTypes.AddObject(entity as NurseryType);
            }
            else if (entity as RaceType != null)
            {
                this.RaceTypes.AddObject(entity as RaceType);
            }
            else if (entity as TrackingRole != null)
            {
                this.TrackingRoles.AddObject(entity as TrackingRole);
            }
            else if (entity as User != null)
            {
                this.Users.AddObject(entity as User);
            }
            else if (entity as UserProfile != null)
            {
                this.UserProfiles.AddObject(entity as UserProfile);
            }
            else if (entity as Site != null)
            {
                this.Sites.AddObject(entity as Site);
            }
            else if (entity as Facility != null)
            {
                this.Facilities.AddObject(entity as Facility);
            }
            else if (entity as LocationType != null)
            {
                this.LocationTypes.AddObject(entity as LocationType);
            }
            else if (entity as Instrument != null)
            {
                this.Instruments.AddObject(entity as Instrument);
            }
            else if (entity as InstrumentUserAssociation != null)
            {
                this.InstrumentUserAssociations.AddObject(entity as InstrumentUserAssociation);
            }
            else if (entity as FirmwareImage != null)
            {
                this.FirmwareImages.AddObject(entity as FirmwareImage);
            }
            else if (entity as SpeechImage != null)
            {
                this.SpeechImages.AddObject(entity as SpeechImage);
            }
            else if (entity as InstrumentLicense != null)
            {
                this.InstrumentLicenses.AddObject(entity as InstrumentLicense);
            }
            //// END ACTION INSERT
            else
            {
                // Unlisted types, such as the association types stamped in Save, cannot be added
                // directly and throw here after the error is logged.
                Logger.Error("Implementation for Add<{0}> missing in application context", typeof(TEntity));
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Deletes an entry object on the unit of work
        /// </summary>
        /// <typeparam name="TEntity">The entity type</typeparam>
        /// <param name="entity">The entity object to delete</param>
        /// <exception cref="ArgumentNullException">If entity is null</exception>
        /// <exception cref="NotImplementedException">In case the implementation was not completed yet</exception>
        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            // DeleteObject marks an entity tracked by this context as Deleted, and the row is
            // removed during Save. Deleting a FirmwareImage or SpeechImage here also makes Save
            // delete the blob row that has the same Id.
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            //// DO NOT CHANGE (used by the T4 templates)
            //// ACTION INSERT
            if (entity as EventLog != null)
            {
                this.EventLogs.DeleteObject(entity as EventLog);
            }
            else if (entity as AudiologyTestInformation != null)
            {
                this.AudiologyTestInformation.DeleteObject(entity as AudiologyTestInformation);
            }
            else if (entity as Patient != null)
            {
                this.Patients.DeleteObject(entity as Patient);
            }
            else if (entity as Contact != null)
            {
                this.Contacts.DeleteObject(entity as Contact);
            }
            else if (entity as ContactAddress != null)
            {
                this.Addresses.DeleteObject(entity as ContactAddress);
            }
            else if (entity as ContactType != null)
            {
                this.ContactTypes.DeleteObject(entity as ContactType);
            }
            else if (entity as RiskIndicator != null)
            {
                this.RiskIndicators.DeleteObject(entity as RiskIndicator);
            }
            else if (entity as PatientRiskIndicator != null)
            {
                this.PatientRiskIndicators.DeleteObject(entity as PatientRiskIndicator);
            }
            else if (entity as OverallTestInformation != null)
            {
                this.OverallTestInformation.DeleteObject(entity as OverallTestInformation);
            }
            else if (entity as PredefinedComment != null)
            {
                this.PredefinedComments.DeleteObject(entity as PredefinedComment);
            }
            else if (entity as PredefinedCommentAssociation != null)
            {
                this.PredefinedCommentAssociations.DeleteObject(entity as PredefinedCommentAssociation);
            }
            else if (entity as FreeTextComment != null)
            {
                this.FreeTextComments.DeleteObject(entity as FreeTextComment);
            }
            else if (entity as NurseryType != null)
            {
                this.NurseryTypes.DeleteObject(entity as NurseryType);
            }
            else if (entity as RaceType != null)
            {
                this.RaceTypes.DeleteObject(entity as RaceType);
            }
            else if (entity as TrackingRole != null)
            {
                this.TrackingRoles.DeleteObject(entity as TrackingRole);
            }
            else if (entity as User != null)
            {
                this.Users.DeleteObject(entity as User);
            }
            else if (entity as UserProfile != null)
            {
                this.UserProfiles.DeleteObject(entity as UserProfile);
            }
            else if (entity as Site != null)
            {
                this.Sites.DeleteObject(entity as Site);
            }
            else if (entity as Facility != null)
            {
                this.Facilities.DeleteObject(entity as Facility);
            }
            else if (entity as LocationType != null)
            {
                this.LocationTypes.DeleteObject(entity as LocationType);
            }
            else if (entity as Instrument != null)
            {
                this.Instruments.DeleteObject(entity as Instrument);
            }
            else if (entity as InstrumentUserAssociation != null)
            {
                this.InstrumentUserAssociations.DeleteObject(entity as InstrumentUserAssociation);
            }
            else if (entity as FirmwareImage != null)
            {
                this.FirmwareImages.DeleteObject(entity as FirmwareImage);
            }
            else if (entity as SpeechImage != null)
            {
                this.SpeechImages.DeleteObject(entity as SpeechImage);
            }
            else if (entity as InstrumentLicense != null)
            {
                this.InstrumentLicenses.DeleteObject(entity as InstrumentLicense);
            }
            //// END ACTION INSERT
            else
            {
                // Unlisted types are logged and rejected in the same way as in Add.
                Logger.Error("Implementation for Delete<{0}> missing in application context", typeof(TEntity));
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Refreshes a single entity object. Pending changes will be overwritten with the current state of the underlying persistence store.
        /// </summary>
        /// <typeparam name="TEntity">The entity type</typeparam>
        /// <param name="entity">The entity object to refresh</param>
        /// <returns>The entity refreshed</returns>
        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            // Returns whatever RefreshData yields for the entity.
            return this.RefreshData(entity);
        }

        /// <summary>
        /// Refreshes the entity objects of a set; the sets that <see cref="Refresh{TEntity}()"/> passes
        /// come here, not to <see cref="Refresh{TEntity}(TEntity)"/>, which takes one entity object.
        /// </summary>
        /// <typeparam name="TEntity">The entity type</typeparam>
        /// <param name="entities">The set to refresh</param>
        public void Refresh<TEntity>(IObjectSet<TEntity> entities) where TEntity : class
        {
            // The type argument is inferred from the set. For example, passing Patients gives
            // TEntity = Patient.
            this.RefreshData<TEntity>(entities);
        }

        /// <summary>
        /// Refreshes an entity object collection. Pending changes will be overwritten with the current state of the underlying persistence store
        /// </summary>
        /// <typeparam name="TEntity">The entity type</typeparam>
        public void Refresh<TEntity>() where TEntity : class
        {
            //// DO NOT CHANGE (used by the T4 templates)
            //// ACTION INSERT
            if (typeof(TEntity) == typeof(EventLog))
            {
                // The types from EventLog to TrackingRole go through the Refresh overload that
                // takes a set. The later types call RefreshData directly. Both routes end in
                // RefreshData with the same set. Every branch returns, so reaching the end means
                // the type is not listed.
                this.Refresh(EventLogs);
                return;
            }
            if (typeof(TEntity) == typeof(AudiologyTestInformation))
            {
                this.Refresh(AudiologyTestInformation);
                return;
            }
            if (typeof(TEntity) == typeof(Patient))
            {
                this.Refresh(Patients);
                return;
            }
            if (typeof(TEntity) == typeof(Contact))
            {
                this.Refresh(Contacts);
                return;
            }
            if (typeof(TEntity) == typeof(ContactAddress))
            {
                this.Refresh(Addresses);
                return;
            }
            if (typeof(TEntity) == typeof(ContactType))
            {
                this.Refresh(ContactTypes);
                return;
            }
            if (typeof(TEntity) == typeof(RiskIndicator))
            {
                this.Refresh(RiskIndicators);
                return;
            }
            if (typeof(TEntity) == typeof(PatientRiskIndicator))
            {
                this.Refresh(PatientRiskIndicators);
                return;
            }
            if (typeof(TEntity) == typeof(OverallTestInformation))
            {
                this.Refresh(OverallTestInformation);
                return;
            }
            if (typeof(TEntity) == typeof(PredefinedComment))
            {
                this.Refresh(PredefinedComments);
                return;
            }
            if (typeof(TEntity) == typeof(PredefinedCommentAssociation))
            {
                this.Refresh(PredefinedCommentAssociations);
                return;
            }
            if (typeof(TEntity) == typeof(FreeTextComment))
            {
                this.Refresh(FreeTextComments);
                return;
            }
            if (typeof(TEntity) == typeof(NurseryType))
            {
                this.Refresh(NurseryTypes);
                return;
            }
            if (typeof(TEntity) == typeof(RaceType))
            {
                this.Refresh(RaceTypes);
                return;
            }
            if (typeof(TEntity) == typeof(TrackingRole))
            {
                this.Refresh(TrackingRoles);
                return;
            }
            if (typeof(TEntity) == typeof(User))
            {
                this.RefreshData(Users);
                return;
            }
            if (typeof(TEntity) == typeof(UserProfile))
            {
                this.RefreshData(UserProfiles);
                return;
            }
            if (typeof(TEntity) == typeof(Site))
            {
                this.RefreshData(Sites);
                return;
            }
            if (typeof(TEntity) == typeof(Facility))
            {
                this.RefreshData(Facilities);
                return;
            }
            if (typeof(TEntity) == typeof(LocationType))
            {
                this.RefreshData(LocationTypes);
                return;
            }
            if (typeof(TEntity) == typeof(Instrument))
            {
                this.RefreshData(Instruments);
                return;
            }
            if (typeof(TEntity) == typeof(InstrumentUserAssociation))
            {
                this.RefreshData(InstrumentUserAssociations);
                return;
            }
            if (typeof(TEntity) == typeof(FirmwareImage))
            {
                this.RefreshData(FirmwareImages);
                return;
            }
            if (typeof(TEntity) == typeof(SpeechImage))
            {
                this.RefreshData(SpeechImages);
                return;
            }
            if (typeof(TEntity) == typeof(InstrumentLicense))
            {
                this.RefreshData(InstrumentLicenses);
                return;
            }
            //// END ACTION INSERT
            Logger.Error("Implementation for Refresh<{0}> missing in application context", typeof(TEntity));
            // Unlisted types end here, after the error has been logged.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Rebuilds a patient's overall entries. The tests are grouped by test type, then by test
        /// object within each type, and AudiologyTestManager is asked for the best test of each
        /// group. At most one overall entry is kept per type-and-object pair. Example: two tests of
        /// one type on the left ear and one on the right ear give two groups, so at most two
        /// overall entries result.
        /// </summary>
        private void UpdateOverallTestResult(Patient patient, IEnumerable<AudiologyTestInformation> patientAudiologyTests)
        {
            foreach (var testType in patientAudiologyTests.GroupBy(t => (TestType)t.TestType))
            {
                // The inner grouping runs inside each type group, so the pairs are formed per test
                // type.
                foreach (var testObject in testType.GroupBy(t => t.ETestObject))
                {
                    // A null best test leaves the overall entry for that pair unchanged.
                    var bestTest = AudiologyTestManager.GetBestTestResult(testObject.Key, testType.Key, testObject.ToArray());
                    
                    if (bestTest != null)
                    {
                        if (patient.OverallTestInformations == null)
                        {
                            // A patient whose collection is null gets an empty one, so the new
                            // entry has somewhere to go.
                            patient.OverallTestInformations = new ObservableCollection<OverallTestInformation>();
                        }

                        // An overall entry is only added when the patient has none for this test
                        // type and test object yet. An entry that already exists is updated from
                        // the best test.
                        var existingOverall = patient.OverallTestInformations.FirstOrDefault(o => o.TestType == bestTest.TestType && o.TestObject == bestTest.TestObject);
                        if (existingOverall == null)
                        {
                            // New entries set their own Id, Created and Modified. By this point
                            // Save's stamping loops have already run, and none of them covers
                            // OverallTestInformation.
                            var overallResult = new OverallTestInformation
                            {
                                Created = DateTime.Now,
                                Id = Guid.NewGuid(),
                                PatientId = patient.Id,
                                ETestType = bestTest.ETestType,
                                ETestObject = bestTest.ETestObject,
                                ReferenceToTestId = bestTest.TestDetailId
                            };

                            // Only LeftEar selects the left-ear result. Every other test object
                            // takes the right-ear result.
                            var testResult = bestTest.ETestObject == TestObject.LeftEar ? bestTest.ELeftEarTestResult : bestTest.ERightEarTestResult;
                            if (testResult != null)
                            {
                                // When the chosen result is null, EOverallTestResult keeps its
                                // default on the new entry.
                                overallResult.EOverallTestResult = testResult.Value;
                            }

                            overallResult.Modified = DateTime.Now;

                            // Adding the entry to the patient's collection is what puts it into
                            // the context. The DetectChanges that runs inside SaveChanges turns it
                            // into an insert.
                            patient.OverallTestInformations.Add(overallResult);
                        }
                        else
                        {
                            // An existing entry is pointed at the best test, and its result is
                            // overwritten.
                            existingOverall.ReferenceToTestId = bestTest.TestDetailId;
                            var existingResult = bestTest.ETestObject == TestObject.LeftEar ? bestTest.ELeftEarTestResult : bestTest.ERightEarTestResult;
                            // The nullable int cast means a null best result clears the stored
                            // result instead of keeping the old one.
                            existingOverall.OverallTestResult = (int?)existingResult;
                            existingOverall.Modified = DateTime.Now;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each call returns a separate context with its own tracked entities and connection
        /// string. Nothing is shared between instances except the static logger.
        /// </summary>
        public static ApplicationModelContext Create()
        {
            return new ApplicationModelContext();
        }
        #endregion
    }
}
