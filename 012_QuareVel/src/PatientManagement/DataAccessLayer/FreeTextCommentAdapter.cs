using System.Linq.Expressions;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.PatientManagement.DataAccessLayer
{
   /// <summary>
   /// Represents the adapter of the free text comment.
   /// </summary>
   public class FreeTextCommentAdapter : AdapterBase< FreeTextComment >
   {
      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="FreeTextCommentAdapter"/> class with the provided scope.
      /// </summary>
      /// <param name="scope">The database scope.</param>
      public FreeTextCommentAdapter( DBScope scope ) : base( scope )
      {
      }

      #endregion
   }
}
