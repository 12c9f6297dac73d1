using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.PatientManagement.DataAccessLayer
{
   /// <summary>
   /// Represents the adapter of the overall test information.
   /// </summary>
   public class OverallTestInformationAdapter : AdapterBase< OverallTestInformation >
   {
      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="OverallTestInformationAdapter"/> class with the provided scope.
      /// </summary>
      /// <param name="scope">The database scope.</param>
      public OverallTestInformationAdapter( DBScope scope ) : base( scope )
      {
      }

      #endregion
   }
}
