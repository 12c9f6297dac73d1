/*
 * Entity Framework unit of work that exposes license and speech image object sets. Dispose it when
 * you are done with it.
 */
using QuareVel.DataPersistence;
using System;
using System.Data.Entity.Core.Objects;

namespace QuareVel.Type1077.PersistenceLayer
{
    public interface IType1077Context : IUnitOfWork, IDisposable
    {
        IObjectSet<Type1077License> Type1077Licenses{get;}
        IObjectSet<Type1077SpeechImage> Type1077SpeechImages{get;}
    }
}
