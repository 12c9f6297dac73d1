using System.Linq;

namespace QuareVel.Reflection
{
    /// <summary>
    /// Provides information required to construct an entity from database properties via reflection.
    /// </summary>
    public class EntityConstructionInfo
    {
        /// <summary>
        /// Set only in the constructor, so an instance never changes once created.
        /// </summary>
        public bool InitializeComplexDataTypes { get; private set; }

        public EntityConstructionInfo(bool initializeComplexDataTypes)
        {
            InitializeComplexDataTypes = initializeComplexDataTypes;
        }
    }
}
