using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DpoaeThreshold;

namespace QuareVel.DpoaeDiagnostic
{
    /// <summary>
    /// Class DpoaeDiagnosticTestInformationAdapter.
    /// </summary>
    public class DpoaeDiagnosticTestInformationAdapter : AdapterBase<DpoaeDiagnosticTestInformation>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeDiagnosticTestInformationAdapter" /> class.
        /// </summary>
        /// <param name="scope">The database unit of work.</param>
        public DpoaeDiagnosticTestInformationAdapter(DBScope scope)
            : base(scope)
        {
            // empty on purpose, only for initialisation
        }
        #endregion
    }
}
