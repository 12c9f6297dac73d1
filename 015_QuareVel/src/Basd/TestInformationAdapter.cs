/*
 * Database adapter for BasdTestInformation, bound to the given DBScope.
 */
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.Basd
{
	public class TestInformationAdapter: AdapterBase<BasdTestInformation>
	{
        public TestInformationAdapter(DBScope scope)
            : base(scope)
        {
        }
	}
}
