using QuareVel.DataExchange;
using QuareVel.Events;

namespace QuareVel.Migration
{
    public interface ISupportDataMigration
    {
        /// <summary>
        /// existingEntity is untyped while newEntity is TEntity. overwriteExistingEntity and
        /// sessionConfiguration govern which values survive.
        /// </summary>
        void Migrate<TEntity> (object existingEntity, TEntity newEntity, bool overwriteExistingEntity, DataExchangeSessionConfiguration sessionConfiguration, EventLog eventLog) where TEntity : class;

        /// <summary>
        /// Gets the best object value.
        /// </summary>
        /// <param name="existingValue">The existing value.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="overwriteExistingValue">if set to <c>true</c> [overwrite existing value].</param>
        object GetBestObjectValue(object existingValue, object newValue, bool overwriteExistingValue);
    }
}
