using System.Collections.Generic;
using System.Linq.Expressions;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement;

namespace QuareVel.PatientManagement.DataAccessLayer
{
   /// <summary>
   /// Represents the adapter of patient.
   /// </summary>
   public class PatientAdapter : AdapterBase< Patient >, IPatientAdapter
   {
      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="PatientAdapter"/> class with the provided scope.
      /// </summary>
      /// <param name="scope">The database scope.</param>
      public PatientAdapter( DBScope scope ) : base( scope )
      {
      }

      #endregion

      #region Public methods

      /// <summary>
      /// Loads all patients.
      /// </summary>
      /// <returns>All patients.</returns>
      public IEnumerable< Patient > Load()
      {
         // Only patients whose DischargeTimeStamp is null are loaded; discharged patients are left
         // out.
         return base.FetchEntities( p => p.DischargeTimeStamp == null );
      }

      #endregion
   }
}
