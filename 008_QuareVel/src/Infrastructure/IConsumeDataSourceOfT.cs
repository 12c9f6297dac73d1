/*
 * Receives a data source of type T through SetDataSource.
 */
namespace QuareVel.Infrastructure
{
    public interface IConsumeDataSource<T>
    {
        void SetDataSource(T dataSource);
    }
}
