namespace QuareVel.Match
{
    using QuareVel.DatabaseManagement;
    using DatabaseManagement.Adapter;

    /// <summary>
    /// Test Information Adapter, 
    /// gives access to the "Match the Image" test data
    /// </summary>
    public class TestInformationAdapter : AdapterBase<MatchTestInformation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestInformationAdapter"/> class.
        /// </summary>
        /// <param name="scope">the database scope</param>
        public TestInformationAdapter(DBScope scope)
            : base(scope)
        {
        }
    }
}
