/*
 * Imports entities one at a time, given a merge registrar, session configuration, transmission and
 * event log, and returns a TEntity; it also imports in bulk through one parameter object.
 */
using QuareVel.DataExchange.ResultSet;
using QuareVel.Events;

namespace QuareVel.DataExchange
{
    public interface IImportNativeEntities<TEntity> where TEntity : class
    {
        TEntity ImportEntity(TEntity entity, IRegisterEntityMerge<TEntity> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog);
        void ImportEntities(DataExchangeResultSetImporterParameter<TEntity> importerParameter);
    }
}
