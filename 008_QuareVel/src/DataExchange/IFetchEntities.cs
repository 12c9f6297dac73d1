/*
 * Fetches every entity of a class type T that has a parameterless constructor.
 */
using System.Collections.Generic;

using QuareVel.DataPersistence;

namespace QuareVel.DataExchange
{
    public interface IFetchEntities
    {
        IEnumerable<T> FetchAll<T>() where T : class, new();
    }
}
