/*
 * Declares a data exchange column filter rule that black-lists the Id columns of Patient, Contact
 * and ContactAddress, so that data migration does not use these primary keys.
 */
#region using

using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;

#endregion

namespace QuareVel.PatientManagement.PathTrack
{
    internal static class PathTrackDataMigrationFilters
    {
        #region static variables

        /// <summary>
        /// Add returns the rule, so the three entries chain onto one shared instance.
        /// </summary>
        public static DataExchangeColumnFilterRule PrimaryKeyBlackListFilter = new DataExchangeColumnFilterRule("pathTrack filter rule containing a black list of primary ID's that shall not be used.", typeof(DataExchangeColumnAttribute), DataExchangeColumnFilterType.BlackList)
            .Add("QuareVel.PatientManagement.Patient.Id", true)
            .Add("QuareVel.PatientManagement.Contact.Id", true)
            .Add("QuareVel.PatientManagement.ContactAddress.Id", true);

        #endregion
    }
}
