using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.TeoaeDiagnostic
{
    /// <summary>
    /// Adapter that fetches TEOAE diagnostic test information from the database
    /// </summary>
    public class TestInformationAdapter : AdapterBase<TeoaeDiagnosticTestInformation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestInformationAdapter"/> class.
        /// </summary>
        /// <param name="scope">The database scope.</param>
        public TestInformationAdapter(DBScope scope)
            : base(scope)
        {
        }
    }
}
