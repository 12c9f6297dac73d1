/*
 * Factory delegates that create units of work, either untyped or as a covariant typed variant.
 */
namespace QuareVel.DataPersistence
{
    public delegate IUnitOfWork UnitOfWorkFactory();

    public delegate TUnitOfWork UnitOfWorkFactory<out TUnitOfWork>() where TUnitOfWork : IUnitOfWork;
}
