using System.Linq.Expressions;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.PatientManagement.DataAccessLayer
{
   #region Imports

   using System.Linq;

   #endregion

   /// <summary>
   /// Represents the adapter of the test information.
   /// </summary>
   public class TestInformationAdapter : AdapterBase< AudiologyTestInformation >
   {
      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="TestInformationAdapter"/> class with the provided scope.
      /// </summary>
      /// <param name="scope">The database scope.</param>
      public TestInformationAdapter( DBScope scope ) : base( scope )
      {
      }

      #endregion

      #region Public methods

      /// <summary>
      /// Stores the provided audiology test information to the database.
      /// </summary>
      /// <param name="audiologyTestInformation">The audiology test information that should be stored to the database.</param>
      public override void Store( AudiologyTestInformation audiologyTestInformation )
      {
         // A null argument is ignored: nothing is stored and the overall information is not
         // updated.
         if( null == audiologyTestInformation )
         {
            return;
         }

         // store the audiology test information
         base.Store( audiologyTestInformation );

         // afterwards, update the overall test information
         var testInformationManager = new AudiologyTestManager();

         // The fetch runs after the store, so the overall information is rebuilt from every test
         // of this patient and test type, not just the one stored here.
         var audiologyTestList =
            base.FetchEntities(
               t => t.PatientId == audiologyTestInformation.PatientId && t.TestType == audiologyTestInformation.TestType ).ToList();

         testInformationManager.UpdateOverallTestInformation( audiologyTestList );
      }

      #endregion
   }
}
