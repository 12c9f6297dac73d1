using System;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// This class defines tracking consent type rules.
    /// </summary>
    public class TrackingConsentTypeRule
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identifier for the rule.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the rule.
        /// </summary>
        public String Name { get; set; }

        #endregion
    }
}
