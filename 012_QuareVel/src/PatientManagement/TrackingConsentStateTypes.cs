using System;
using System.Collections.Generic;

namespace QuareVel.PatientManagement
{

    /// <summary>
    /// This class defines rules for each consent type.
    /// </summary>
    public static class TrackingConsentTypeRules
    {
        /// <summary>Defines the tracking consent type rule for the transmission of the patient's identifier.</summary>
        public static TrackingConsentTypeRule TransmitPatientIdRule = new TrackingConsentTypeRule { Id = new Guid("963584CE-5288-49BD-8448-BB81875386E6"), Name = "Transmit patient ID" };

        /// <summary>Defines the tracking consent type rule for the transmission of the patient's demographic data.</summary>
        public static TrackingConsentTypeRule TransmitPatientDemographicDataRule = new TrackingConsentTypeRule { Id = new Guid("5676A636-A6F2-41AC-ADE1-FAB5B79061FB"), Name = "Transmit patient demographic data" };

        /// <summary>Defines the tracking consent type rule for the transmission of patient's test results.</summary>
        public static TrackingConsentTypeRule TransmitPatientTestResultRule = new TrackingConsentTypeRule { Id = new Guid("73CB9567-AC72-4FB2-8D68-41DDEB628437"), Name = "Transmit patient test results" };

        /// <summary>Defines the tracking consent type rule for the transmission of patient's test details.</summary>
        public static TrackingConsentTypeRule TransmitPatientTestDetailDataRule = new TrackingConsentTypeRule { Id = new Guid("5BA77238-D0ED-4809-A8C4-4D035465AD9E"), Name = "Transmit patient test details" };    
    }

    /// <summary>
    /// This class defines all available tracking consent types.
    /// </summary>
    public static class TrackingConsentStateTypes
    {
        /// <summary>
        /// This tracking consent type implements all <see cref="TrackingConsentTypeRules"/>.
        /// </summary>
        public static TrackingConsentTypes FullTracking;

        /// <summary>
        /// This tracking consent type implements only the <see cref="TrackingConsentTypeRule"/> object <see cref="TrackingConsentTypeRules.TransmitPatientIdRule"/> and <see cref="TrackingConsentTypeRules.TransmitPatientTestResultRule"/>.
        /// </summary>
        public static TrackingConsentTypes SimpleTracking;

        /// <summary>
        /// This tracking consent type implements no <see cref="TrackingConsentTypeRule"/>.
        /// </summary>
        public static TrackingConsentTypes ScreeningNoTracking;

        /// <summary>
        /// Contains all <see cref="TrackingConsentTypes"/> objects that shall be available.
        /// </summary>
        public static List<TrackingConsentTypes> TrackingConsentStates { get; private set; }

        /// <summary>
        /// The static class <see cref="TrackingConsentStateTypes"/> defines all available <see cref="TrackingConsentTypes"/> that can be implemented.
        /// </summary>
        static TrackingConsentStateTypes()
        {
            // Full tracking holds all four rules. The rule objects are the shared static
            // instances, so Full and Simple reference the same objects, and a change to a rule's
            // Id or Name affects every level.
            FullTracking = new TrackingConsentTypes(3, "Full Tracking").Add(TrackingConsentTypeRules.TransmitPatientIdRule).Add(TrackingConsentTypeRules.TransmitPatientDemographicDataRule).Add(TrackingConsentTypeRules.TransmitPatientTestResultRule).Add(TrackingConsentTypeRules.TransmitPatientTestDetailDataRule);
            // Simple tracking allows only the patient ID and test results. Demographic data and
            // test details are not included.
            SimpleTracking = new TrackingConsentTypes(2, "Simple Tracking").Add(TrackingConsentTypeRules.TransmitPatientIdRule).Add(TrackingConsentTypeRules.TransmitPatientTestResultRule);
            // No tracking has an empty rule list, so a check for any rule finds nothing at this
            // level.
            ScreeningNoTracking = new TrackingConsentTypes(1, "No Tracking");

            // The list is ordered Full (3), Simple (2), None (1). Because the fields are public
            // and writable, assigning a new instance to one later leaves this list holding the old
            // one.
            TrackingConsentStates = new List<TrackingConsentTypes> { FullTracking, SimpleTracking, ScreeningNoTracking };
        }
    }
}
