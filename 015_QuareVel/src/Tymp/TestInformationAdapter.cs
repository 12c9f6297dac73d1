using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.Tymp
{
    /// <summary>
    /// Database adapter for Tympanometry test information
    /// </summary>
    public class TestInformationAdapter : AdapterBase<TympTestInformation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestInformationAdapter"/> class.
        /// </summary>
        /// <param name="scope">The database scope to use.</param>
        public TestInformationAdapter (DBScope scope)
            : base (scope)
        {
        }
    }
}
