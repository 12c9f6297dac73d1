/*
 * Database adapter for SunTestInformation rows. SunTestManager's selection helper fetches Sun
 * details through it, and the scope goes straight to the base.
 */
namespace QuareVel.Sun
{
    #region Using Directives

    using QuareVel.DatabaseManagement;
    using QuareVel.DatabaseManagement.Adapter;

    #endregion Using Directives

    public class TestInformationAdapter : AdapterBase<SunTestInformation>
    {
        #region Constructors

        public TestInformationAdapter(DBScope scope)
            : base(scope)
        {
        }

        #endregion Constructors
    }
}
