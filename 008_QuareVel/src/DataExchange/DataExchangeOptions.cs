using QuareVel.Migration;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Contains configuration parameters for the session.
    /// </summary>
    public class DataExchangeOptions
    {
        #region Properties
        
        /// <summary>
        /// The folder that contains the files for this session.
        /// </summary>
        public string Folder { get; set; }

        /// <summary>
        /// The converter that is used to migrate data from one database to another.
        /// </summary>
        public ISupportDataMigration EntityMigrator { get; set; }

        /// <summary>
        /// The rule for all operations within this session. Configures which columns of a database table needs to be dealt with.
        /// </summary>
        public DataExchangeColumnFilterRule FilterRule { get; set; }

        /// <summary>
        /// The default strategy for how to deal with nulls in the importing database
        /// </summary>
        public DataExchangeOverwriteOptions DefaultOverwriteOptions { get; set; }

        #endregion Properties
    }
}
