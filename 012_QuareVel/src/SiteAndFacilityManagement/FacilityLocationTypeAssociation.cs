/*
 * A data exchange record that links one facility to one location type. It holds both the two
 * identifiers and the two navigation objects, and every member is marked as an exchanged column.
 */
using QuareVel.DataExchange.Description;
using System;

namespace QuareVel.SiteAndFacilityManagement
{
	[DataExchangeRecord]
	public class FacilityLocationTypeAssociation
	{
		[DataExchangeColumn]
        public virtual System.Guid FacilityId
        {
            get;
            set;
        }	

        [DataExchangeColumn]
        public virtual System.Guid LocationTypeId
        {
            get;
            set;
        }	

        [DataExchangeColumn]
        public virtual Facility Facility
        {
            get;
            set;
        }	

        [DataExchangeColumn]
        public virtual LocationType LocationType
        {
            get;
            set;
        }
    }
}
