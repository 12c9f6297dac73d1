using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.ResourceManager
{
    /// <summary>
    /// Represents an adapter for database operations that act on the database defined by <see cref="TypeKeys.ResourceContext"/>.
    /// </summary>
    public class ResourceAdapter : AdapterBase<ResourceTranslation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceAdapter"/> class.
        /// </summary>
        /// <param name="scope">The scope.</param>
        public ResourceAdapter(DBScope scope) :
            base(scope)
        {
        }
    }
}
