namespace QuareVel.SiteAndFacilityManagement
{
    /// <summary>
    /// Settings object holding the on/off switch for site and facility management.
    /// </summary>
    public class SiteFacilityConfiguration
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is location management enabled.
        /// </summary>
        /// <value><c>true</c> if location management enabled; otherwise, <c>false</c>.</value>
        public bool IsSiteFacilityManagementEnabled { get; set; }
    }
}
