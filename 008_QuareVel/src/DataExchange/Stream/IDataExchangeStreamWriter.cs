using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Tokens;

namespace QuareVel.DataExchange.Stream
{
    /// <summary>
    /// Writer contract with Open and Close; it writes one or many token sets under a record
    /// description, a whole DataExchangeEntity, or any generic entity, and says whether it contains
    /// a record description.
    /// </summary>
    public interface IDataExchangeStreamWriter
    {
        bool ContainsRecordDescription(RecordDescription recordDescription);

        void Open();

        void Close();

        void Write(RecordDescription recordDescription, DataExchangeTokenSet dataExchangeTokenSet);

        void Write(RecordDescription recordDescription, DataExchangeTokenSet[] dataExchangeTokenSets);

        void Write(DataExchangeEntity dataExchangeEntity);

        void WriteEntity<T>(T entity);
    }
}
