/*
 * Binds AdapterBase to Site entities, relying entirely on the base for behavior.
 */
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.SiteAndFacilityManagement.DataAccessLayer
{
    public class SiteAdapter : AdapterBase<Site>
    {
        /// <summary>
        /// Only forwards the scope to AdapterBase.
        /// </summary>
        public SiteAdapter(DBScope scope)
            : base(scope)
        {
        }
    }
}
