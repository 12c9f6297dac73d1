using System.Collections.Generic;

using QuareVel.DatabaseManagement.Adapter;
using QuareVel.Extensions;

namespace QuareVel.DatabaseManagement.Extensions
{
    public static class EnumerableExtensions
    {
        // this method cannot be an extension for IEnumerable<object>, so you need to pass the specific type for
        // enumerable and use the method this way:
        // enumerable.GetCopyWithoutRelations()

        /// <summary>
        /// Creates a list of empty copies of elements in enumerable, without the relation properties of their types
        /// set. This is useful if you want to store a deep copy of entities into memory, but do not want to store
        /// additional entities and their relations.
        /// 
        /// For instance if you have a collection with the entities Project, Uint, Device and Firmware and if Project
        /// has relation links to all the other entities then calling GetCopyWithoutRelations on the project collection
        /// you will get a shallow copy of the entity collection without any relations set (all the other entities in 
        /// the copy space will be set to null). This way you only have the project property in the copy saved.
        /// 
        /// </summary>
        /// <typeparam name="T">Type of the enumerables elements</typeparam>
        /// <param name="enumerable"></param>
        /// <returns>List with new shallow copies of objects of type T without the relations set.</returns>
        [System.Obsolete]
        public static IEnumerable<T> GetCopyWithoutRelations<T>(this IEnumerable<T> enumerable) where T : class, new()
        {
            // The copies are made lazily, one per entry, each time the result is enumerated. A
            // null source throws only on enumeration, not at the call.
            foreach (T entry in enumerable)
            {
                T entryCopy = entry.CreateShallowPropertyCopy();

                // The relation properties come from T, the declared element type, not from each
                // entry's runtime type.
                foreach (PropertyHelper relationProperty in EntityHelper.For<T>().RelationProperties)
                {
                    // Only the copy loses its relations; the source entry is left unchanged.
                    relationProperty.SetValue(entryCopy, null);
                }

                yield return entryCopy;
            }
        }
    }
}
