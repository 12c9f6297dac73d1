namespace QuareVel.Maus
{
    using QuareVel.DatabaseManagement;
    using QuareVel.DatabaseManagement.Adapter;

    /// <summary>
    /// Test information adapter.
    /// </summary>
    public class TestInformationAdapter : AdapterBase<MausTestInformation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestInformationAdapter"/> class.
        /// </summary>
        /// <param name="scope">Provide scope.</param>
        public TestInformationAdapter(DBScope scope)
            : base(scope)
        {
        }
    }
}
