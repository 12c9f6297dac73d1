/*
 * Gives DpoaeThresholdTestInformation records database access within a DBScope by passing the
 * scope to the generic adapter base.
 */
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;


namespace QuareVel.DpoaeThreshold
{
    public class DpoaeThresholdTestInformationAdapter : AdapterBase<DpoaeThresholdTestInformation>
    {

        #region Konstruktoren

        public DpoaeThresholdTestInformationAdapter(DBScope scope)
            : base(scope)
        {
        }
        #endregion

    }
}
