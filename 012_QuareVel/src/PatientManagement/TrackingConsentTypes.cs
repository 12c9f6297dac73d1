using System;
using System.Collections.Generic;
using QuareVel.Exception;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// This class defines consent types with belonging rules based on the parameter <see cref="Id"/>.
    /// </summary>
    public class TrackingConsentTypes
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identifier to filter for more details.<br/>
        /// 3 = Full Report (the whole global medical history records of patients)<br/>
        /// 2 = Simple tracking (only test results of the patients)<br/>
        /// 1 = Or no tracking (only data relevant for current test).
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Gets or sets the name of be consent type.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the list of all trackin consent type rules.
        /// </summary>
        public List<TrackingConsentTypeRule> DataPrivacyRules { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize a new instance of <see cref="TrackingConsentTypes"/> with a <paramref name="id"/> and a <paramref name="name"/>. 
        /// </summary>
        /// <param name="id">The identifier to filter for more details.</param>
        /// <param name="name">The name of the tracking consent type.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="name"/> can not be null.</exception>
        public TrackingConsentTypes(Int32 id, String name)
        {
            // An empty name is rejected too, although it is still reported as
            // ArgumentNullException.
            if (String.IsNullOrEmpty(name))
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentNullException>("name");
            }
            // The Id is not validated, so any integer is accepted.
            Id = id;
            Name = name;
            // The rule list always starts empty and is never null. The private setter stops
            // replacing the list, but its contents can still be changed.
            DataPrivacyRules = new List<TrackingConsentTypeRule>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// This function adds a new rule to the tracking consent type.
        /// </summary>
        /// <param name="consentTypeRule">The tracking consent type that shall be added.</param>
        /// <returns>Returns a set of tracking consent types.</returns>
        public TrackingConsentTypes Add(TrackingConsentTypeRule consentTypeRule)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(consentTypeRule != null, "consentTypeRule != null");

            // Duplicates are not checked, so adding the same rule twice stores it twice.
            DataPrivacyRules.Add(consentTypeRule);
            // Returning this allows chaining, e.g. new TrackingConsentTypes(2, "x").Add(a).Add(b).
            return this;
        }

        #endregion
    }    
}
