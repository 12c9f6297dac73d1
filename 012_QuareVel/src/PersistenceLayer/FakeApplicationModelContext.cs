/*
 * Provides an IApplicationModelContext in which each entity type has its own FakeObjectSet, and
 * the constructor creates every one of them empty. Reads (ManagedEntities, Get, Query) and writes
 * (Add, Delete) reach the right set by testing the requested type or the runtime type against a
 * fixed chain of entity types. A type the chain does not list ends in NotImplementedException.
 * Save makes no database call. After a validation step that reports success, it walks the sets,
 * fills missing Ids and Created times, sets a fresh Modified time, and recomputes the overall test
 * entries of each patient referenced by an audiology test. The change-tracking helpers and
 * RefreshData pass the same sets straight through, so every entity held in a set is treated as
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Extensions;
using QuareVel.InstrumentManagement;
using QuareVel.InstrumentManagement.FirmwareManagement;
using QuareVel.InstrumentManagement.LicenseManagement;
using QuareVel.InstrumentManagement.SpeechFileManagement;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.SiteAndFacilityManagement;
using QuareVel.Tracking;
using QuareVel.UnitTest;
using QuareVel.UserProfileManagement;

namespace QuareVel.PersistenceLayer
{
    /// <summary>
    /// Each supported entity type appears in several places that must stay in step: its property,
    /// the constructor, PropertyToQuery, Add, Delete, Refresh&lt;TEntity&gt;() and
    /// AllManagedEntities. A type left out of one of these dispatch chains reaches that chain's
    /// final branch and throws NotImplementedException, so adding an entity type means extending
    /// every chain.
    /// </summary>
    public class FakeApplicationModelContext : IApplicationModelContext
    {
        #region attributes

        /// <summary>
        /// Static, so one logger serves every instance. It is created once from the log factory for
        /// the persistence-layer category. It writes the Save timing messages, the Save failure
        /// entry and the errors logged before NotImplementedException is thrown.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        #endregion

        #region constructors

        /// <summary>
        /// Gives every entity property a new, empty FakeObjectSet. A fresh context therefore holds
        /// no entities until callers Add them or assign a prepared set to one of the properties
        /// with a public setter.
        /// </summary>
        public FakeApplicationModelContext()
        {
            // Each property gets its own set instance, and every constructor call creates new
            // ones, so two contexts never share a set.
            this.EventLogs = new FakeObjectSet<EventLog>();

            this.Patients = new FakeObjectSet<Patient>();
            this.Contacts = new FakeObjectSet<Contact>();
            this.Addresses = new FakeObjectSet<ContactAddress>();
            this.ContactTypes = new FakeObjectSet<ContactType>();
            this.RiskIndicators = new FakeObjectSet<RiskIndicator>();
            this.PatientRiskIndicators = new FakeObjectSet<PatientRiskIndicator>();
            this.AudiologyTestInformation = new FakeObjectSet<AudiologyTestInformation>();
            this.OverallTestInformation = new FakeObjectSet<OverallTestInformation>();
            this.PredefinedComments = new FakeObjectSet<PredefinedComment>();
            this.PredefinedCommentAssociations = new FakeObjectSet<PredefinedCommentAssociation>();
            this.FreeTextComments = new FakeObjectSet<FreeTextComment>();
            this.NurseryTypes = new FakeObjectSet<NurseryType>();
            this.RaceTypes = new FakeObjectSet<RaceType>();
            this.TrackingRoles = new FakeObjectSet<TrackingRole>();
            
            // These sets hold users, profiles, sites, facilities, location types and instruments
            // with their associations, firmware images, speech images and licenses. All of these
            // properties keep private setters.
            this.Users = new FakeObjectSet<User>();
            this.UserProfiles = new FakeObjectSet<UserProfile>();
            this.Sites = new FakeObjectSet<Site>();
            this.Facilities = new FakeObjectSet<Facility>();
            this.LocationTypes = new FakeObjectSet<LocationType>();
            this.Instruments = new FakeObjectSet<Instrument>();
            this.InstrumentUserAssociations = new FakeObjectSet<InstrumentUserAssociation>();
            this.FirmwareImages = new FakeObjectSet<FirmwareImage>();
            this.SpeechImages = new FakeObjectSet<SpeechImage>();
            this.InstrumentLicenses = new FakeObjectSet<InstrumentLicense>();
        }

        #endregion

        #region properties

        /// <summary>
        /// UserLogs aka "User Events", the ObjectSet of UserEvents in the Object Model
        /// </summary>
        public IObjectSet<EventLog> EventLogs { get; private set; }

        public IObjectSet<Patient> Patients { get; private set; }

        public IObjectSet<Contact> Contacts { get; private set; }

        public IObjectSet<ContactAddress> Addresses { get; private set; }

        /// <summary>
        /// From ContactTypes through TrackingRoles the setters are public, so code outside the
        /// class can swap one of these sets after construction. The remaining sets can only be
        /// filled through Add or through their own AddObject.
        /// </summary>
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

        public IObjectSet<SpeechImage> SpeechImages { get; private set; }

        public IObjectSet<InstrumentLicense> InstrumentLicenses { get; private set; }

        #endregion

        #region IDisposable Members

        // Implementation of the full IDispose pattern would go to the base class !!

        public void Dispose()
        {
            // Ensure successful cleanup done by the GC
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IApplicationModelContext Members

        public ObjectContextOptions ContextOptions { get; private set; }

        /// <summary>
        /// Does whatever needs to be done when eg. the Save() operation is called
        /// in order to validate the entities that are being saved
        /// </summary>
        /// <returns>
        /// False in case that the entities that are going to be saved/updated are invalid, true otherwise.
        /// In the case of an error the method yields the description of the faults
        /// </returns>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            // No rules are checked here. The out parameter is set to an empty string and the
            // method reports success unconditionally.
            validationErrors = string.Empty;
            return true;
        }

        /// <summary>
        /// Persists the current state of all managed entities back to the database
        /// </summary>
        /// <returns>
        /// In the case that the entities that are going to be saved are invalid,
        /// the method yields the error information, otherwise it returns an empty string
        /// </returns>
        public string Save()
        {
            // Filled through the out parameter of ValidateBeforeSave. On the success path it is
            // reset to an empty string before being returned.
            string validationErrors;

            // Start time for the elapsed-milliseconds figure written in the validation-failure log
            // message.
            DateTime start = DateTime.Now;
            // On success the data is stamped in a fixed order: event logs, event information,
            // patients, patient-contact associations, contacts, free-text comments, predefined
            // comment associations, patient risk indicators, then audiology tests with the
            // overall-result update. Users, user profiles, sites, facilities, location types and
            // instruments follow. New overall entries get their own Created and Modified times
            // inside UpdateOverallTestResult, so no later pass is needed for them.
            if (ValidateBeforeSave(out validationErrors))
            {
                // An exception thrown by a stamping pass or by the overall-result update is logged
                // once and rethrown. The passes after the failing one do not run, and entities
                // already stamped keep their new values.
                try
                {
                    // EventLog
                    var addedAndModifiedEventLogs = AddedAndModifiedEntities<EventLog>();
                    // The null test covers the as cast inside AllManagedEntities returning null.
                    // Any() skips the loop when the set holds no entities.
                    if (addedAndModifiedEventLogs != null && addedAndModifiedEventLogs.Any())
                    {
                        foreach (var currentEntity in addedAndModifiedEventLogs)
                        {
                            // Null elements in the set are passed over rather than stamped.
                            if (currentEntity != null)
                            {
                                // Generate an ID for entities which do not have one yet
                                if (currentEntity.Id == Guid.Empty)
                                {
                                    // In this method only EventLog, Patient, Contact and
                                    // Instrument get generated Ids. For other types an empty Guid
                                    // stays empty, except for the overall entries that
                                    // UpdateOverallTestResult creates with their own Id.
                                    currentEntity.Id = Guid.NewGuid();
                                }

                                // Initialize the creation time information for entities which have not had one yet
                                if (currentEntity.Created == null ||
                                    currentEntity.Created == DateTime.MinValue)
                                {
                                    // Created counts as unset when it is null or
                                    // DateTime.MinValue, so a value already present survives
                                    // repeated saves. Modified is overwritten with the current
                                    // local time on every Save.
                                    currentEntity.Created = DateTime.Now;
                                }

                                // Update the modification time information for each modified entity
                                currentEntity.Modified = DateTime.Now;
                            }
                        }
                    }

                    // EventInformation
                    var addedAndModifiedEventInformationItems = AddedAndModifiedEntities<EventInformation>();
                    if (addedAndModifiedEventInformationItems != null && addedAndModifiedEventInformationItems.Any())
                    {
                        foreach (var currentEntity in addedAndModifiedEventInformationItems)
                        {
                            if (currentEntity != null)
                            {
                                // Initialize the Timestamp
                                if (currentEntity.TimeStamp == DateTime.MinValue)
                                {
                                    // TimeStamp is filled only while it still holds
                                    // DateTime.MinValue, so a time set by the caller is kept. Like
                                    // the other stamps, it uses local time from DateTime.Now.
                                    currentEntity.TimeStamp = DateTime.Now;
                                }

                                // Initialize the creation time information for entities which have not had one yet
                                if (currentEntity.Created == null ||
                                    currentEntity.Created == DateTime.MinValue)
                                {
                                    currentEntity.Created = DateTime.Now;
                                }

                                // Update the modification time information for each modified entity
                                currentEntity.Modified = DateTime.Now;
                            }
                        }
                    }

                    // Patients
                    var addedAndModifiedPatients = this.AddedAndModifiedEntities<Patient>();
                    // Patients get the same Id, Created and Modified treatment as event logs,
                    // except that Created is compared with DateTime.MinValue only and has no null
                    // test.
                    if (addedAndModifiedPatients != null && addedAndModifiedPatients.Any())
                    {
                        foreach (var currentEntity in addedAndModifiedPatients)
                        {
                            if (currentEntity != null)
                            {
                                // Generate an ID for entities which do not have one yet
                                if (currentEntity.Id == Guid.Empty)
                                {
                                    currentEntity.Id = Guid.NewGuid();
                                }

                                // Initialize the creation time information for entities which have not had one yet
                                if (currentEntity.Created == DateTime.MinValue)
                                {
                                    currentEntity.Created = DateTime.Now;
                                }

                                // Update the modification time information for each modified entity
                                currentEntity.Modified = DateTime.Now;
                            }
                        }
                    }

                    // ModifiedEntities returns the same full Patients set as
                    // AddedAndModifiedEntities. This pass therefore revisits the patients just
                    // stamped and sets Modified to a slightly later DateTime.Now.
                    var modifiedPatients = this.ModifiedEntities<Patient>();
                    if (modifiedPatients != null && modifiedPatients.Any())
                    {
                        foreach (var currentEntity in modifiedPatients)
                        {
                            if (currentEntity != null)
                            {
                                currentEntity.Modified = DateTime.Now;
                            }
                        }
                    }

                    // Patient-contact associations get Created and Modified stamps but no
                    // generated Id.
                    var addedAndModifiedPatientContactAssociations = this.AddedAndModifiedEntities<PatientContactAssociation>();
                    if (addedAndModifiedPatientContactAssociations != null && addedAndModifiedPatientContactAssociations.Any())
                    {
                        foreach (var currentEntity in addedAndModifiedPatientContactAssociations)
                        {
                            if (currentEntity != null)
                            {
                                // Initialize the creation time information for entities which have not had one yet
                                if (currentEntity.Created == DateTime.MinValue)
                                {
                                    currentEntity.Created = DateTime.Now;
                                }

                                // Update the modification time information for each modified entity
                                currentEntity.Modified = DateTime.Now;
                            }
                        }
                    }

                    // Contacts
                    var addedAndModifiedContacts = this.AddedAndModifiedEntities<Contact>();
                    // Contacts mirror patients: an Id is generated when theirs is Guid.Empty,
                    // Created is filled when it is DateTime.MinValue, and Modified is reset.
                    if (addedAndModifiedContacts != null && addedAndModifiedContacts.Any())
                    {
                        foreach (var currentEntity in addedAndModifiedContacts)
                        {
                            if (currentEntity != null)
                            {
                                // Generate an ID for entities which do not have one yet
                                if (currentEntity.Id == Guid.Empty)
                                {
                                    currentEntity.Id = Guid.NewGuid();
                                }

                                // Initialize the creation time information for entities which have not had one yet
                                if (currentEntity.Created == DateTime.MinValue)
                                {
                                    currentEntity.Created = DateTime.Now;
                                }

                                // Update the modification time information for each modified entity
                                currentEntity.Modified = DateTime.Now;
                            }
                        }
                    }

                    // Free-text comments get Created when it is still DateTime.MinValue and a new
                    // Modified on each Save. No Id is generated for them.
                    var addedAndModifiedFreeTextComments = this.AddedAndModifiedEntities<FreeTextComment>();
                    if (addedAndModifiedFreeTextComments != null && addedAndModifiedFreeTextComments.Any())
                    {
                        foreach (var currentEntity in addedAndModifiedFreeTextComments)
                        {
                            if (currentEntity != null)
                            {
                                // Initialize the creation time information for entities which have not had one yet
                                if (currentEntity.Created == DateTime.MinValue)
                                {
                                    currentEntity.Created = DateTime.Now;
                                }

                                currentEntity.Modified = DateTime.Now;
                            }
                        }
                    }

                    // ChangedEntities also returns every entity in the set, so all predefined
                    // comment associations get a new Modified time, whether or not they were
                    // altered.
                    var modifiedPredefinedCommentAssociations = this.ChangedEntities<PredefinedCommentAssociation>();
                    if (modifiedPredefinedCommentAssociations != null && modifiedPredefinedCommentAssociations.Any())
                    {
                        foreach (var currentEntity in modifiedPredefinedCommentAssociations)
                        {
                            if (currentEntity != null)
                            {
                                // Initialize the creation time information for entities which have not had one yet
                                if (currentEntity.Created == DateTime.MinValue)
                                {
                                    currentEntity.Created = DateTime.Now;
                                }

                                // Update the modification time information for each modified entity
                                currentEntity.Modified = DateTime.Now;
                            }
                        }
                    }

                    // Patient risk indicators follow the same rule: each one in the set has
                    // Created filled if it is still DateTime.MinValue, and Modified reset.
                    var addedAndModifiedPatientRiskIndicators = this.ChangedEntities<PatientRiskIndicator>();
                    if (addedAndModifiedPatientRiskIndicators != null && addedAndModifiedPatientRiskIndicators.Any())
                    {
                        foreach (var currentEntity in addedAndModifiedPatientRiskIndicators)
                        {
                            if (currentEntity != null)
                            {
                                // Initialize the creation time information for entities which have not had one yet
                                if (currentEntity.Created == DateTime.MinValue)
                                {
                                    currentEntity.Created = DateTime.Now;
                                }

                                // Update the modification time information for each modified entity
                                currentEntity.Modified = DateTime.Now;
                            }
                        }
                    }

                    // AudiologyTestInformation    
                    var startedOverallUpdate = DateTime.Now;
                    // Collects the distinct patient Ids referenced by audiology tests, in
                    // first-seen order. Example: tests for patients A, A and B produce the list
                    // [A, B], so patient A is recomputed only once.
                    var modifiedPatientIds = new List<Guid>();
                    var modifiedAudiologyTestInfos = this.ChangedEntities<AudiologyTestInformation>();
                    foreach (var currentEntity in modifiedAudiologyTestInfos)
                    {
                        if (currentEntity.Created == DateTime.MinValue)
                        {
                            // Audiology tests get Created and Modified stamps like the earlier
                            // passes, but no generated Id.
                            currentEntity.Created = DateTime.Now;
                        }

                        // Update the modification time information for each modified entity
                        currentEntity.Modified = DateTime.Now;

                        // remember the modified patients
                        if (currentEntity != null && currentEntity.PatientId != null &&
                            !modifiedPatientIds.Contains(currentEntity.PatientId.Value))
                        {
                            // PatientId is nullable, so only tests with a value add an entry.
                            // Contains is a linear scan of the list, so each patient is kept once
                            // however many of its tests the set holds.
                            modifiedPatientIds.Add(currentEntity.PatientId.Value);
                        }
                    }

                    // Update the overall test result
                    if (modifiedPatientIds != null && modifiedPatientIds.Any())
                    {
                        // Overall results are recomputed once per patient, not once per test. A
                        // patient with five tests in the set triggers a single
                        // UpdateOverallTestResult call.
                        foreach (var patientId in modifiedPatientIds)
                        {
                            // The patient is looked up by Id in the Patients set. A collected Id
                            // that matches no patient there is passed over, and no overall entry
                            // is created for it.
                            var patient =
                                AllManagedEntities<Patient>().FirstOrDefault(p => p.Id == patientId);

                            if (patient != null)
                            {
                                // Copies the loop variable into a local so the Where lambda below
                                // plainly captures this patient's Id.
                                var patientIdToUpdate = patientId;
                                // Where is deferred, so the filter runs when
                                // UpdateOverallTestResult enumerates it. The nullable PatientId is
                                // compared with a Guid, so tests without a patient never match.
                                var patientAudiologyTests =
                                    ManagedEntities<AudiologyTestInformation>()
                                        .Where(at => at.PatientId == patientIdToUpdate);
                                UpdateOverallTestResult(patient, patientAudiologyTests);
                            }
                        }
                    }

                    // Logging
                    Logger.Debug("Updated overall test results for {0} patients in {1:0,0000}ms",
                        modifiedPatientIds.Count,
                        (DateTime.Now.Subtract(startedOverallUpdate)).TotalMilliseconds);

                    // User
                    var addedAndModifiedUsers = this.AddedAndModifiedEntities<User>();
                    // The user, user profile, site, facility and location type passes only fill
                    // Created when it is null or DateTime.MinValue and reset Modified. No Ids are
                    // generated for these types.
                    if (addedAndModifiedUsers != null && addedAndModifiedUsers.Any())
                    {
                        // Initialize the creation time information for entities which have not had one yet
                        foreach (var currentEntity in addedAndModifiedUsers)
                        {
                            if (currentEntity.Created == null ||
                                currentEntity.Created == DateTime.MinValue)
                            {
                                currentEntity.Created = DateTime.Now;
                            }

                            // Update the modification time information for each modified entity
                            currentEntity.Modified = DateTime.Now;
                        }
                    }

                    // UserProfile
                    var addedAndModifiedUserProfiles = this.AddedAndModifiedEntities<UserProfile>();
                    if (addedAndModifiedUserProfiles != null && addedAndModifiedUserProfiles.Any())
                    {
                        // Initialize the creation time information for entities which have not had one yet
                        foreach (var currentEntity in addedAndModifiedUserProfiles)
                        {
                            if (currentEntity.Created == null ||
                                currentEntity.Created == DateTime.MinValue)
                            {
                                currentEntity.Created = DateTime.Now;
                            }

                            // Update the modification time information for each modified entity
                            currentEntity.Modified = DateTime.Now;
                        }
                    }

                    // Site
                    var addedAndModifiedSites = this.AddedAndModifiedEntities<Site>();
                    if (addedAndModifiedSites != null && addedAndModifiedSites.Any())
                    {
                        // Initialize the creation time information for entities which have not had one yet
                        foreach (var currentEntity in addedAndModifiedSites)
                        {
                            if (currentEntity.Created == null ||
                                currentEntity.Created == DateTime.MinValue)
                            {
                                currentEntity.Created = DateTime.Now;
                            }

                            // Update the modification time information for each modified entity
                            currentEntity.Modified = DateTime.Now;
                        }
                    }

                    // Facility
                    var addedAndModifiedFacilities = this.AddedAndModifiedEntities<Facility>();
                    if (addedAndModifiedFacilities != null && addedAndModifiedFacilities.Any())
                    {
                        // Initialize the creation time information for entities which have not had one yet
                        foreach (var currentEntity in addedAndModifiedFacilities)
                        {
                            if (currentEntity.Created == null ||
                                currentEntity.Created == DateTime.MinValue)
                            {
                                currentEntity.Created = DateTime.Now;
                            }

                            // Update the modification time information for each modified entity
                            currentEntity.Modified = DateTime.Now;
                        }
                    }

                    // LocationType
                    var addedAndModifiedLocationTypes = this.AddedAndModifiedEntities<LocationType>();
                    if (addedAndModifiedLocationTypes != null && addedAndModifiedLocationTypes.Any())
                    {
                        // Initialize the creation time information for entities which have not had one yet
                        foreach (var currentEntity in addedAndModifiedLocationTypes)
                        {
                            if (currentEntity.Created == null ||
                                currentEntity.Created == DateTime.MinValue)
                            {
                                currentEntity.Created = DateTime.Now;
                            }

                            // Update the modification time information for each modified entity
                            currentEntity.Modified = DateTime.Now;
                        }
                    }

                    // Instruments
                    var addedAndModifiedInstruments = this.AddedAndModifiedEntities<Instrument>();
                    // Instruments come last. Like event logs, they get a generated Id when theirs
                    // is Guid.Empty, along with the Created and Modified stamps.
                    if (addedAndModifiedInstruments != null && addedAndModifiedInstruments.Any())
                    {
                        foreach (var currentEntity in addedAndModifiedInstruments)
                        {
                            if (currentEntity != null)
                            {
                                // Generate an ID for entities which do not have one yet
                                if (currentEntity.Id == Guid.Empty)
                                {
                                    currentEntity.Id = Guid.NewGuid();
                                }

                                // Initialize the creation time information for entities which have not had one yet
                                if (currentEntity.Created == null ||
                                    currentEntity.Created == DateTime.MinValue)
                                {
                                    currentEntity.Created = DateTime.Now;
                                }

                                // Update the modification time information for each modified entity
                                currentEntity.Modified = DateTime.Now;
                            }
                        }
                    }

                    // Reaching this point means every pass finished. The empty string becomes
                    // Save's result, which matches the documented empty-string result for a
                    // successful save.
                    validationErrors = string.Empty;
                }
                catch (System.Exception ex)
                {
                    // Logs the exception with a fixed message, then rethrows it with a bare throw,
                    // which keeps the original stack trace for the caller.
                    Logger.Error(ex, "Failure while saving application data.");
                    throw;
                }
            }
            else
            {
                Logger.Debug("Saved application context in {0:0,0000}ms",
                    (DateTime.Now.Subtract(start).TotalMilliseconds));

                // The returned text is the validation-error heading from AppResources, followed by
                // a newline and then the details produced by ValidateBeforeSave.
                var sb = new System.Text.StringBuilder();
                sb.Append(QuareVel.Properties.AppResources.UnitOfWork_SaveValidationError);
                sb.AppendFormat("{0}{1}", Environment.NewLine, validationErrors);

                return sb.ToString();
            }

            return validationErrors;
        }

        /// <summary>
        ///   Obtains all the currently known entities from the database. This method
        ///   deliberately does not go though the underlying database, but returns the
        ///   cached data only.
        /// </summary>
        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            // Reads go straight to AllManagedEntities, so an unsupported type throws
            // NotImplementedException without the log entry that Get and Query write through
            // PropertyToQuery.
            return AllManagedEntities<TEntity>();
        }

        /// <summary>
        /// Execute the right database query for the current requested entity
        /// </summary>
        /// <typeparam name="TEntity">The type of the requested entity</typeparam>
        /// <returns>The Queryable mapped for the current entity</returns>
        IQueryable<TEntity> PropertyToQuery<TEntity>() where TEntity : class
        {
            IQueryable<TEntity> entityQuery;

            // The type argument is compared exactly with typeof, so a subclass of a listed entity
            // does not match its base type's branch and falls through to the error branch. The as
            // cast succeeds because each IObjectSet<T> is also an IQueryable<T> of the same T.
            if (typeof(TEntity) == typeof(EventLog))
            {
                entityQuery = EventLogs as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(Patient))
            {
                entityQuery = Patients as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(Contact))
            {
                entityQuery = Contacts as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(ContactType))
            {
                entityQuery = ContactTypes as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(ContactAddress))
            {
                entityQuery = Addresses as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(AudiologyTestInformation))
            {
                entityQuery = AudiologyTestInformation as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(OverallTestInformation))
            {
                entityQuery = OverallTestInformation as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(PredefinedCommentAssociation))
            {
                entityQuery = PredefinedCommentAssociations as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(PredefinedComment))
            {
                entityQuery = PredefinedComments as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(FreeTextComment))
            {
                entityQuery = FreeTextComments as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(RiskIndicator))
            {
                entityQuery = RiskIndicators as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(PatientRiskIndicator))
            {
                entityQuery = PatientRiskIndicators as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(TrackingRole))
            {
                entityQuery = TrackingRoles as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(NurseryType))
            {
                entityQuery = NurseryTypes as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(RaceType))
            {
                entityQuery = RaceTypes as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(User))
            {
                entityQuery = Users as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(InstrumentUserAssociation))
            {
                entityQuery = InstrumentUserAssociations as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(UserProfile))
            {
                entityQuery = UserProfiles as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(Site))
            {
                entityQuery = Sites as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(Facility))
            {
                entityQuery = Facilities as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(LocationType))
            {
                entityQuery = LocationTypes as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(Instrument))
            {
                entityQuery = Instruments as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(FirmwareImage))
            {
                entityQuery = FirmwareImages as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(SpeechImage))
            {
                entityQuery = SpeechImages as IQueryable<TEntity>;
            }
            else if (typeof(TEntity) == typeof(InstrumentLicense))
            {
                entityQuery = InstrumentLicenses as IQueryable<TEntity>;
            }
            else
            {
                // Logs the unsupported type name before throwing, so a missing mapping appears in
                // the persistence log as well as in the exception.
                Logger.Error("Implementation for <{0}> missing in application context", typeof(TEntity));
                throw new NotImplementedException();
            }

            return entityQuery;
        }

        /// <summary>
        /// Obtains all entities which match the specified filter from the context ensuring that possibly
        /// navigation properties are also loaded. Additionally this method also includes entities which
        /// are already loaded in the context but not committed to the database since was not *newly
        /// created but rather updated.
        /// </summary>
        public ObservableCollection<TEntity> Get<TEntity>(
            NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TEntity : class
        {
            // PropertyToQuery runs first, so an unsupported type is logged and rejected before
            // AllManagedEntities is touched. Both arguments handed to EntityFrameworkHelper.All
            // come from the same set: once as the managed collection and once as the query.
            var entityQuery = this.PropertyToQuery<TEntity>();
            return EntityFrameworkHelper.All(AllManagedEntities<TEntity>(), entityQuery, navigationPropertyIncluder);
        }

        /// <summary>
        /// Obtains all entities which match the specified filter from the context ensuring that possibly
        /// navigation properties are also loaded. Additionally this method also includes entities which
        /// are already loaded in the context but not committed to the database since was not *newly
        /// created but rather updated.
        /// </summary>
        public ObservableCollection<TEntity> Query<TEntity>(
            Expression<Func<TEntity, bool>> filter,
            NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TEntity : class
        {
            // Code Contracts precondition that the filter is not null, with ArgumentNullException
            // declared as the failure type.
            Contract.Requires<ArgumentNullException>(filter != null);

            var entityQuery = this.PropertyToQuery<TEntity>();
            // EntityFrameworkHelper.Query receives the managed collection, the set query, the
            // filter and the optional includer, and produces the result. As in Get, the managed
            // entities and the query come from the same set.
            return EntityFrameworkHelper.Query(AllManagedEntities<TEntity>(), 
                                               entityQuery, 
                                               filter, 
                                               navigationPropertyIncluder);
        }

        /// <summary>
        /// Adds an entity to the respective object set
        /// </summary>
        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            // Precondition that the entity is not null, declared with ArgumentNullException.
            Contract.Requires<ArgumentNullException>(entity != null);

            // Routing tests the runtime object with is, not the type argument, so
            // Add<object>(somePatient) still lands in Patients. The first matching branch wins.
            if (entity is EventLog)
            {
                EventLogs.AddObject(entity as EventLog);
            }
            else if (entity is AudiologyTestInformation)
            {
                // This chain is ordered differently from PropertyToQuery's. The order only matters
                // if one listed entity type derives from another, because is also matches
                // subclasses.
                AudiologyTestInformation.AddObject(entity as AudiologyTestInformation);
            }
            else if (entity is Patient)
            {
                Patients.AddObject(entity as Patient);
            }
            else if (entity is Contact)
            {
                Contacts.AddObject(entity as Contact);
            }
            else if (entity is ContactAddress)
            {
                Addresses.AddObject(entity as ContactAddress);
            }
            else if (entity is ContactType)
            {
                ContactTypes.AddObject(entity as ContactType);
            }
            else if (entity is RiskIndicator)
            {
                RiskIndicators.AddObject(entity as RiskIndicator);
            }
            else if (entity is PatientRiskIndicator)
            {
                PatientRiskIndicators.AddObject(entity as PatientRiskIndicator);
            }
            else if (entity is OverallTestInformation)
            {
                OverallTestInformation.AddObject(entity as OverallTestInformation);
            }
            else if (entity is PredefinedComment)
            {
                PredefinedComments.AddObject(entity as PredefinedComment);
            }
            else if (entity is PredefinedCommentAssociation)
            {
                PredefinedCommentAssociations.AddObject(entity as PredefinedCommentAssociation);
            }
            else if (entity is FreeTextComment)
            {
                FreeTextComments.AddObject(entity as FreeTextComment);
            }
            else if (entity is NurseryType)
            {
                NurseryTypes.AddObject(entity as NurseryType);
            }
            else if (entity is RaceType)
            {
                RaceTypes.AddObject(entity as RaceType);
            }
            else if (entity is TrackingRole)
            {
                TrackingRoles.AddObject(entity as TrackingRole);
            }
            else if (entity is User)
            {
                Users.AddObject(entity as User);
            }
            else if (entity is UserProfile)
            {
                UserProfiles.AddObject(entity as UserProfile);
            }
            else if (entity is Site)
            {
                Sites.AddObject(entity as Site);
            }
            else if (entity is Facility)
            {
                Facilities.AddObject(entity as Facility);
            }
            else if (entity is LocationType)
            {
                LocationTypes.AddObject(entity as LocationType);
            }
            else if (entity is Instrument)
            {
                Instruments.AddObject(entity as Instrument);
            }
            else if (entity is InstrumentUserAssociation)
            {
                InstrumentUserAssociations.AddObject(entity as InstrumentUserAssociation);
            }
            else if (entity is FirmwareImage)
            {
                FirmwareImages.AddObject(entity as FirmwareImage);
            }
            else if (entity is SpeechImage)
            {
                SpeechImages.AddObject(entity as SpeechImage);
            }
            else if (entity is InstrumentLicense)
            {
                InstrumentLicenses.AddObject(entity as InstrumentLicense);
            }
            else
            {
                // The message names typeof(TEntity), the static type argument, which can differ
                // from the runtime type tested by the is chain. For example, Add<object>(x) with
                // an unsupported x logs Object.
                Logger.Error("Implementation for Add<{0}> missing in application context", typeof(TEntity));
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Deletes an entity from the respective object set
        /// </summary>
        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // Mirrors Add: the runtime type picks the set whose DeleteObject is called, in the
            // same branch order, and unsupported types are logged and rejected.
            if (entity is EventLog)
            {
                EventLogs.DeleteObject(entity as EventLog);
            }
            else if (entity is AudiologyTestInformation)
            {
                AudiologyTestInformation.DeleteObject(entity as AudiologyTestInformation);
            }
            else if (entity is Patient)
            {
                Patients.DeleteObject(entity as Patient);
            }
            else if (entity is Contact)
            {
                Contacts.DeleteObject(entity as Contact);
            }
            else if (entity is ContactAddress)
            {
                Addresses.DeleteObject(entity as ContactAddress);
            }
            else if (entity is ContactType)
            {
                ContactTypes.DeleteObject(entity as ContactType);
            }
            else if (entity is RiskIndicator)
            {
                RiskIndicators.DeleteObject(entity as RiskIndicator);
            }
            else if (entity is PatientRiskIndicator)
            {
                PatientRiskIndicators.DeleteObject(entity as PatientRiskIndicator);
            }
            else if (entity is OverallTestInformation)
            {
                OverallTestInformation.DeleteObject(entity as OverallTestInformation);
            }
            else if (entity is PredefinedComment)
            {
                PredefinedComments.DeleteObject(entity as PredefinedComment);
            }
            else if (entity is PredefinedCommentAssociation)
            {
                PredefinedCommentAssociations.DeleteObject(entity as PredefinedCommentAssociation);
            }
            else if (entity is FreeTextComment)
            {
                FreeTextComments.DeleteObject(entity as FreeTextComment);
            }
            else if (entity is NurseryType)
            {
                NurseryTypes.DeleteObject(entity as NurseryType);
            }
            else if (entity is RaceType)
            {
                RaceTypes.DeleteObject(entity as RaceType);
            }
            else if (entity is TrackingRole)
            {
                TrackingRoles.DeleteObject(entity as TrackingRole);
            }
            else if (entity is User)
            {
                Users.DeleteObject(entity as User);
            }
            else if (entity is UserProfile)
            {
                UserProfiles.DeleteObject(entity as UserProfile);
            }
            else if (entity is Site)
            {
                Sites.DeleteObject(entity as Site);
            }
            else if (entity is Facility)
            {
                Facilities.DeleteObject(entity as Facility);
            }
            else if (entity is LocationType)
            {
                LocationTypes.DeleteObject(entity as LocationType);
            }
            else if (entity is Instrument)
            {
                Instruments.DeleteObject(entity as Instrument);
            }
            else if (entity is InstrumentUserAssociation)
            {
                InstrumentUserAssociations.DeleteObject(entity as InstrumentUserAssociation);
            }
            else if (entity is FirmwareImage)
            {
                FirmwareImages.DeleteObject(entity as FirmwareImage);
            }
            else if (entity is SpeechImage)
            {
                SpeechImages.DeleteObject(entity as SpeechImage);
            }
            else if (entity is InstrumentLicense)
            {
                InstrumentLicenses.DeleteObject(entity as InstrumentLicense);
            }
            else
            {
                Logger.Error("Implementation for Delete<{0}> missing in application context", typeof(TEntity));
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Refreshes the entities in the context with the latest values from the database
        /// </summary>
        /// <typeparam name="TEntity">The entity type to refresh</typeparam>
        /// <param name="entity">The entity to refresh</param>
        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // RefreshData returns its argument unchanged, so the result is the same reference that
            // was passed in and nothing is reloaded.
            var result = RefreshData(entity);
            return result;
        }

        /// <summary>
        /// Refreshes the entities in the context with the latest values from the database
        /// </summary>
        /// <typeparam name="TEntity">The entity type to refresh</typeparam>
        public void Refresh<TEntity>() where TEntity : class
        {
            // Every branch ends in RefreshData returning its argument, so for a listed type no set
            // changes. The type check is the only effect: it throws for types the chain does not
            // list.
            if (typeof(TEntity) == typeof(EventLog))
            {
                // Refresh(EventLogs) binds to the generic single-entity Refresh<TEntity>(TEntity),
                // with TEntity inferred as IObjectSet<EventLog>, because the RefreshMode overloads
                // need two arguments. That overload forwards to RefreshData.
                Refresh(EventLogs);
            }
            else if (typeof(TEntity) == typeof(AudiologyTestInformation))
            {
                Refresh(AudiologyTestInformation);
            }
            else if (typeof(TEntity) == typeof(Patient))
            {
                Refresh(Patients);
            }
            else if (typeof(TEntity) == typeof(Contact))
            {
                Refresh(Contacts);
            }
            else if (typeof(TEntity) == typeof(ContactAddress))
            {
                Refresh(Addresses);
            }
            else if (typeof(TEntity) == typeof(ContactType))
            {
                Refresh(ContactTypes);
            }
            else if (typeof(TEntity) == typeof(RiskIndicator))
            {
                Refresh(RiskIndicators);
            }
            else if (typeof(TEntity) == typeof(PatientRiskIndicator))
            {
                Refresh(PatientRiskIndicators);
            }
            else if (typeof(TEntity) == typeof(OverallTestInformation))
            {
                Refresh(OverallTestInformation);
            }
            else if (typeof(TEntity) == typeof(PredefinedComment))
            {
                Refresh(PredefinedComments);
            }
            else if (typeof(TEntity) == typeof(PredefinedCommentAssociation))
            {
                Refresh(PredefinedCommentAssociations);
            }
            else if (typeof(TEntity) == typeof(FreeTextComment))
            {
                Refresh(FreeTextComments);
            }
            else if (typeof(TEntity) == typeof(NurseryType))
            {
                Refresh(NurseryTypes);
            }
            else if (typeof(TEntity) == typeof(RaceType))
            {
                Refresh(RaceTypes);
            }
            else if (typeof(TEntity) == typeof(TrackingRole))
            {
                Refresh(TrackingRoles);
            }
            else if (typeof(TEntity) == typeof(User))
            {
                // From User onward the sets go straight to RefreshData and skip the null
                // precondition in Refresh<TEntity>(TEntity). The outcome is the same, because
                // RefreshData returns its argument.
                RefreshData(Users);
            }
            else if (typeof(TEntity) == typeof(UserProfile))
            {
                RefreshData(UserProfiles);
            }
            else if (typeof(TEntity) == typeof(Site))
            {
                RefreshData(Sites);
            }
            else if (typeof(TEntity) == typeof(Facility))
            {
                RefreshData(Facilities);
            }
            else if (typeof(TEntity) == typeof(LocationType))
            {
                RefreshData(LocationTypes);
            }
            else if (typeof(TEntity) == typeof(Instrument))
            {
                RefreshData(Instruments);
            }
            else if (typeof(TEntity) == typeof(InstrumentUserAssociation))
            {
                RefreshData(InstrumentUserAssociations);
            }
            else if (typeof(TEntity) == typeof(FirmwareImage))
            {
                RefreshData(FirmwareImages);
            }
            else if (typeof(TEntity) == typeof(SpeechImage))
            {
                RefreshData(SpeechImages);
            }
            else if (typeof(TEntity) == typeof(InstrumentLicense))
            {
                RefreshData(InstrumentLicenses);
            }
            else
            {
                // Unsupported types are logged and rejected here in the same way as in Add, Delete
                // and PropertyToQuery.
                Logger.Error("Implementation for Refresh<{0}> missing in application context", typeof(TEntity));
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Refreshes the entities in the context with the latest values from the database
        /// </summary>
        public void Refresh(RefreshMode refreshMode, System.Collections.IEnumerable entityCollection)
        {
            Contract.Requires<System.Exception>(entityCollection != null);
            throw new NotImplementedException();
        }

        /// <summary>
        /// Refreshes the entities in the context with the latest values from the database
        /// </summary>
        public void Refresh(RefreshMode refreshMode, Object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            throw new NotImplementedException();
        }

        #endregion

        #region other methods

        /// <summary>
        /// Rebuilds a patient's overall test entries from that patient's audiology tests. For each
        /// pair of test type and test object, AudiologyTestManager.GetBestTestResult picks one
        /// test, and the patient's entry for that pair is created or refreshed from it. Only the
        /// patient's own OverallTestInformations collection is written here.
        /// </summary>
        private void UpdateOverallTestResult(Patient patient, IEnumerable<AudiologyTestInformation> patientAudiologyTests)
        {
            // The outer grouping casts TestType to the TestType enum. The inner grouping splits
            // each type's tests by ETestObject, so tests of one type on different test objects are
            // ranked separately. Example: two tests of one type on the left ear and one on the
            // right form two inner groups, of two tests and of one.
            foreach (var tests in patientAudiologyTests.GroupBy(t => (TestType)t.TestType))
            {
                foreach (var testsObject in tests.GroupBy(t => t.ETestObject))
                {
                    // get the best test for patient
                    var bestTest = AudiologyTestManager.GetBestTestResult(testsObject.Key, tests.Key, testsObject.ToArray());
                    // A null best test creates no entry and leaves any existing entry for that
                    // pair untouched.
                    if (bestTest != null)
                    {
                        // The collection is created on first need, so a patient whose collection
                        // is null can still receive entries.
                        if (patient.OverallTestInformations == null)
                        {
                            patient.OverallTestInformations = new ObservableCollection<OverallTestInformation>();
                        }

                        // An entry is matched on TestType and TestObject together. If an entry
                        // already exists for that pair, it is updated from the best test.
                        var currentEntry = patient.OverallTestInformations.FirstOrDefault(
                            o =>
                                o.TestType == bestTest.TestType &&
                                o.TestObject == bestTest.TestObject);
                        // No entry exists for this pair yet. A new one is built with a fresh Id
                        // and Created time, tied to the patient through PatientId and to the
                        // chosen test through ReferenceToTestId.
                        if (currentEntry == null)
                        {
                            var overallResult = new OverallTestInformation()
                            {
                                Created = DateTime.Now,
                                Id = Guid.NewGuid(),
                                PatientId = patient.Id,
                                ETestType = bestTest.ETestType,
                                ETestObject = bestTest.ETestObject,
                                ReferenceToTestId = bestTest.TestDetailId
                            };

                            // The result is picked by test object: LeftEar takes the left-ear
                            // result, and any other TestObject value takes the right-ear result.
                            // Example: a best test on the right ear whose right-ear result is set
                            // stores that result as the overall result.
                            var overallTestResult = bestTest.ETestObject == TestObject.LeftEar
                                ? bestTest.ELeftEarTestResult
                                : bestTest.ERightEarTestResult;
                            // When the chosen ear has no result, EOverallTestResult is not
                            // assigned on the new entry.
                            if (overallTestResult != null)
                            {
                                // Value unwraps the nullable result; the null test above guards
                                // it.
                                overallResult.EOverallTestResult = overallTestResult.Value;
                            }
                            overallResult.Modified = DateTime.Now;
                            // The new entry goes into the patient's collection only. It is not
                            // added to the context's OverallTestInformation set, so reads of that
                            // set through this context do not include it.
                            patient.OverallTestInformations.Add(overallResult);
                        }
                        else
                        {
                            // An existing entry is pointed at the current best test, and its
                            // result is overwritten.
                            currentEntry.ReferenceToTestId = bestTest.TestDetailId;
                            // The nullable enum is cast to int?, so a missing ear result sets
                            // OverallTestResult to null on this path. The new-entry path instead
                            // leaves the result unassigned.
                            currentEntry.OverallTestResult = (int?)(bestTest.ETestObject == TestObject.LeftEar
                                ? bestTest.ELeftEarTestResult
                                : bestTest.ERightEarTestResult);
                            // Only Modified is refreshed on the updated entry; its Id and Created
                            // stay as they were.
                            currentEntry.Modified = DateTime.Now;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every read in this class goes through this lookup. It takes the set for the exact type
        /// argument and converts it with the ToObservableCollection extension. The as cast yields
        /// null if that result is not an ObservableCollection&lt;TEntity&gt;, which is why the Save
        /// passes test for null. Unlike PropertyToQuery, this method has no class constraint and
        /// writes no log entry for an unsupported type.
        /// </summary>
        private ObservableCollection<TEntity> AllManagedEntities<TEntity>()
        {
            if (typeof(TEntity) == typeof(EventLog))
            {
                return EventLogs.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(AudiologyTestInformation))
            {
                return AudiologyTestInformation.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(Patient))
            {
                return Patients.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(Contact))
            {
                return Contacts.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(ContactAddress))
            {
                return Addresses.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(ContactType))
            {
                return ContactTypes.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(RiskIndicator))
            {
                return RiskIndicators.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(PatientRiskIndicator))
            {
                return PatientRiskIndicators.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(OverallTestInformation))
            {
                return OverallTestInformation.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(PredefinedComment))
            {
                return PredefinedComments.ToObservableCollection() as
                    ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(PredefinedCommentAssociation))
            {
                return
                    PredefinedCommentAssociations.ToObservableCollection() as
                        ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(FreeTextComment))
            {
                return FreeTextComments.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(NurseryType))
            {
                return NurseryTypes.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(RaceType))
            {
                return RaceTypes.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(TrackingRole))
            {
                return TrackingRoles.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(User))
            {
                return Users.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(UserProfile))
            {
                return UserProfiles.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(Site))
            {
                return Sites.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(Facility))
            {
                return Facilities.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(LocationType))
            {
                return LocationTypes.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(Instrument))
            {
                return Instruments.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(InstrumentUserAssociation))
            {
                return InstrumentUserAssociations.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(FirmwareImage))
            {
                return FirmwareImages.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(SpeechImage))
            {
                return SpeechImages.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            if (typeof(TEntity) == typeof(InstrumentLicense))
            {
                return InstrumentLicenses.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            // Reached for any type missing from the chain above. It throws without logging, so a
            // call through ManagedEntities leaves no log entry for it.
            throw new NotImplementedException();
        }

        /// <summary>
        /// ChangedEntities, ModifiedEntities and AddedAndModifiedEntities all return the whole set
        /// from AllManagedEntities. No entity state is tracked, so every entity of the type counts
        /// as changed, modified, and added or modified.
        /// </summary>
        private IEnumerable<T> ChangedEntities<T>()
        {
            return AllManagedEntities<T>();
        }

        private IEnumerable<T> ModifiedEntities<T>()
        {
            return AllManagedEntities<T>();
        }

        private IEnumerable<T> AddedAndModifiedEntities<T>()
        {
            return AllManagedEntities<T>();
        }

        /// <summary>
        /// Returns the given object unchanged. Every Refresh path in this class that does not throw
        /// ends here, so refreshing never alters entity values.
        /// </summary>
        private TEntity RefreshData<TEntity>(TEntity entity)
        {
            return entity;
        }

        #endregion
    }
}
