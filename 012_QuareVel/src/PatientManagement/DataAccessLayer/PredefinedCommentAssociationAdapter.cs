using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.PatientManagement.DataAccessLayer
{
   /// <summary>
   /// Represents the adapter of predefined comment associations.
   /// </summary>
   public class PredefinedCommentAssociationAdapter : AdapterBase< PredefinedCommentAssociation >
   {
      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="PredefinedCommentAssociationAdapter"/> class with the provided scope.
      /// </summary>
      /// <param name="scope">The database scope.</param>
      public PredefinedCommentAssociationAdapter( DBScope scope ) : base( scope )
      {
      }

      #endregion
   }
}
