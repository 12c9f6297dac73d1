/*
 * Specializes AdapterBase for LocationType entities; the class itself adds nothing beyond the
 * base.
 */
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.SiteAndFacilityManagement.DataAccessLayer
{
    public class LocationTypeAdapter : AdapterBase<LocationType>
    {
        /// <summary>
        /// Forwards the given scope unchanged to the base constructor.
        /// </summary>
        public LocationTypeAdapter(DBScope scope)
            : base(scope)
        {
        }
    }
}
