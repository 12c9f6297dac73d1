namespace QuareVel.DatabaseManagement
{
    /// <summary>
    /// During a multi level transaction all transactions are shared (the same transaction object) - with TransactionLevel.Shared - or different transaction objects are used for
    /// different transaction levels. With multi level transaction commit or rollback only takes place for every transation level.
    /// 
    /// With TransactionLevel.Shared commit is only possible at the highest transaction level. Rollback can be performed independently from the transaction level.
    /// With TransactionLevel.Independent commit and rollback can be performed independently from the transaction level.
    /// </summary>
    public enum TransactionLevel
    {
        /// <summary>
        /// One transaction is available for multiple levels
        /// </summary>
        Shared,
        /// <summary>
        /// Independet transaction for several transaction level
        /// </summary>
        Independent
    }
}
