/*
 * Fixed Guid identifiers for the site and facility management permissions: view, add-and-edit, and
 * delete for sites and for facilities, plus one for configuring the feature. Because the values
 * are static readonly, they are the same across every run and instance.
 */
using System;

namespace QuareVel.SiteAndFacilityManagement
{
    public static class SiteFacilityManagementPermissions
    {
        public static readonly Guid ViewSites = new Guid("322E47A8-B502-4535-966F-E08D6914C536");
        public static readonly Guid AddAndEditSites = new Guid("9C2874CB-2529-4fc9-8144-AF69BD526161");
        public static readonly Guid DeleteSites = new Guid("482C1981-94DC-4c5c-B425-D13DF14EF7CA");

        public static readonly Guid ViewFacilities = new Guid("DD30B85E-4877-4293-8D1D-59F00EF03256");
        public static readonly Guid AddAndEditFacilities = new Guid("16DD1F67-0117-4e88-BAF6-5E15009A134F");
        public static readonly Guid DeleteFacilities = new Guid("BABBAB6E-2E3A-4f6f-A48F-9AD2E44D9795");

        public static readonly Guid ConfigureSiteFacilityManagement = new Guid("991D165C-A702-4729-8B30-5898E3CEAB2B");
    }
}
