/*
 * Defines the data context as one interface that is also disposable and a unit of work, exposing
 * an Entity Framework IObjectSet for each entity type: patients and their tests and comments,
 * users, sites and facilities, and instruments with their firmware, speech and license data.
 * Callers query, add and remove entities through these sets rather than through a concrete
 * context.
 */
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.InstrumentManagement;
using QuareVel.InstrumentManagement.FirmwareManagement;
using QuareVel.InstrumentManagement.LicenseManagement;
using QuareVel.InstrumentManagement.SpeechFileManagement;
using QuareVel.PatientManagement;
using QuareVel.SiteAndFacilityManagement;
using QuareVel.Tracking;
using QuareVel.UserProfileManagement;

// ReSharper disable once CheckNamespace
namespace QuareVel.PersistenceLayer
{
    /// <summary>
    /// Entity Framework persistence-ignorant object set definitions for macro
    /// wide context.
    /// </summary>
    public interface IApplicationModelContext : IUnitOfWork, IDisposable
    {
        IObjectSet<EventLog> EventLogs { get; }
        IObjectSet<Patient> Patients { get; }
        IObjectSet<Contact> Contacts { get; }
        /// <summary>
        /// The property name differs from its entity type, ContactAddress, so search by the type
        /// when tracing its use.
        /// </summary>
        IObjectSet<ContactAddress> Addresses { get; }
        /// <summary>
        /// This set and the nine after it declare setters, so every implementation must let callers
        /// replace them; the other sets are read-only.
        /// </summary>
        IObjectSet<ContactType> ContactTypes { get; set; }
        IObjectSet<RiskIndicator> RiskIndicators { get; set; }
        IObjectSet<AudiologyTestInformation> AudiologyTestInformation { get; set; }
        IObjectSet<OverallTestInformation> OverallTestInformation { get; set; }
        IObjectSet<PredefinedComment> PredefinedComments { get; set; }
        IObjectSet<PredefinedCommentAssociation> PredefinedCommentAssociations { get; set; }
        IObjectSet<FreeTextComment> FreeTextComments { get; set; }
        IObjectSet<NurseryType> NurseryTypes { get; set; }
        IObjectSet<RaceType> RaceTypes { get; set; }
        IObjectSet<TrackingRole> TrackingRoles { get; set; }

        IObjectSet<User> Users { get; }
        IObjectSet<UserProfile> UserProfiles { get; }

        IObjectSet<Site> Sites { get; }
        IObjectSet<Facility> Facilities { get; }
        IObjectSet<LocationType> LocationTypes { get; }

        IObjectSet<Instrument> Instruments { get; }
        IObjectSet<InstrumentUserAssociation> InstrumentUserAssociations { get; }
        IObjectSet<FirmwareImage> FirmwareImages { get; }
        IObjectSet<SpeechImage> SpeechImages { get; }
        IObjectSet<InstrumentLicense> InstrumentLicenses { get; }
    }
}
