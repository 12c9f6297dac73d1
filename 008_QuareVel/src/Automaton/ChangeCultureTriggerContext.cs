/*
 * Carries a CultureInfo for a culture-change trigger; the constructor rejects a null culture
 * through Contract.Requires, which throws ArgumentNullException.
 */
using System;
using System.Diagnostics.Contracts;
using System.Globalization;

namespace QuareVel.Automaton
{
    public class ChangeCultureTriggerContext : TriggerContext
    {
        #region propertys
        /// <summary>
        /// Gets or sets the CultureInfo.
        /// </summary>
        public CultureInfo CultureInfo { get; set; }

        #endregion
        #region construction and finalization
        public ChangeCultureTriggerContext(CultureInfo culture)
        {
            Contract.Requires<ArgumentNullException>(culture != null);
            // The setter is public, so handlers can swap the culture after construction.
            this.CultureInfo = culture;
        }
        #endregion
    }
}
