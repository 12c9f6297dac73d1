/*
 * Database adapter for PtaTestInformation entities; it only passes its DBScope on to AdapterBase.
 */
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.PTA
{
    public class TestInformationAdapter : AdapterBase<PtaTestInformation>
    {
        public TestInformationAdapter(DBScope scope) : base(scope)
        {
        }
    }
}
