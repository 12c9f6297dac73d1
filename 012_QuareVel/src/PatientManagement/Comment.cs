using System;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using QuareVel.Login;

namespace QuareVel.PatientManagement
{
   /// <summary>
   /// The comment.
   /// </summary>
   [DataContract]
   public class Comment
   {
      /// <summary>
      /// The text.
      /// </summary>
      [DataMember]
      public virtual string Text { get; set; }

      /// <summary>
      /// The examiner.
      /// </summary>
      [DataMember]
      public virtual string Examiner { get; set; }

      /// <summary>
      /// The creation date.
      /// </summary>
      [DataMember]
      public virtual DateTime? CreationDate { get; set; }

      /// <summary>
      /// Gets or sets the reference the comment was created from.
      /// </summary>
      public virtual object Source { get; set; }

      /// <summary>
      /// Creates a comment object from a <see cref="FreeTextComment"/>.
      /// </summary>
      /// <param name="freeTextComment">
      /// The <see cref="FreeTextComment"/> to use for initializing the new <see cref="Comment"/> object.
      /// </param>
      /// <returns>A <see cref="Comment"/> containing the values of <paramref name="freeTextComment"/>.</returns>
      public static Comment Create(FreeTextComment freeTextComment)
      {
         // Code Contracts throws ArgumentNullException here when the argument is null.
         Contract.Requires<ArgumentNullException>(freeTextComment != null, "freeTextComment != null");
         var comment = new Comment
         {
            Text = freeTextComment.Text,
            CreationDate = freeTextComment.CreationDate,
            Source = freeTextComment
         };
         // Examiner stays null when the free-text comment carries no user account ID.
         if (freeTextComment.UserAccountId.HasValue && LoginManager.Instance.LoginVerifier != null)
         {
            comment.Examiner = LoginManager.Instance.LoginVerifier.GetUserName(freeTextComment.UserAccountId.Value);
         }
         return comment;
      }

      /// <summary>
      /// Creates a comment object from a <see cref="PredefinedCommentAssociation"/>.
      /// </summary>
      /// <param name="predefinedCommentAssociation">
      /// The <see cref="PredefinedCommentAssociation"/> to use for initializing the new <see cref="Comment"/> object.
      /// </param>
      /// <returns>
      /// A <see cref="Comment"/> containing the values of <paramref name="predefinedCommentAssociation"/>.
      /// </returns>
      public static Comment Create(PredefinedCommentAssociation predefinedCommentAssociation)
      {
         Contract.Requires<ArgumentNullException>(predefinedCommentAssociation != null, "predefinedCommentAssociation != null");

         var comment = new Comment
         {
            CreationDate = predefinedCommentAssociation.CreationDate,
            Source = predefinedCommentAssociation
         };
         // The examiner name is looked up only when a login verifier exists and the association
         // has a user account ID; otherwise Examiner stays null.
         if (LoginManager.Instance.LoginVerifier != null)
         {
            if (predefinedCommentAssociation.UserAccountId.HasValue)
            {
               comment.Examiner =
                  LoginManager.Instance.LoginVerifier.GetUserName(predefinedCommentAssociation.UserAccountId.Value);
            }
         }
         // Text stays null when the association has no predefined comment set.
         if (predefinedCommentAssociation.PredefinedComment != null)
         {
            comment.Text = predefinedCommentAssociation.PredefinedComment.Text;
         }
         return comment;
      }

      /// <summary>
      /// Determines a specified object indicates whether its value is equals to the current object.
      /// </summary>
      /// <param name="obj">
      /// The object to compare with the current object.
      /// </param>
      /// <returns>
      /// <c>true</c> if the specified object is equal to this object; otherwise, <c>false</c>.
      /// </returns>
      public override bool Equals(object obj)
      {
         var comment = obj as Comment;
         // Text and examiner are compared with current-culture rules, and two nulls count as
         // equal. The dates must match, with two nulls counting as equal. Source goes through
         // object.Equals, so comments built from different source objects differ unless the source
         // type overrides Equals.
         return comment != null
            && string.Compare(this.Text, comment.Text, System.StringComparison.CurrentCulture) == 0
            && string.Compare(this.Examiner, comment.Examiner, System.StringComparison.CurrentCulture) == 0
            && CreationDate.Equals(comment.CreationDate)
            && Equals(Source, comment.Source);
      }

      /// <summary>
      /// Serves as a hash function for a particular type.
      /// </summary>
      /// <returns>
      /// A <see cref="T:System.Int32"/> hash code for the current <see cref="Comment"/>.
      /// </returns>
      public override int GetHashCode()
      {
         // The hash is built from the source's fields rather than from this comment's own
         // properties. With a null source, or a source of neither checked type, every comment gets
         // the same hash: that of its runtime type.
         var hashCode = GetType().GetHashCode();
         if (Source != null)
         {
            var freeTextComment = Source as FreeTextComment;
            if (freeTextComment != null)
            {
               if (freeTextComment.Text != null)
               {
                  hashCode += freeTextComment.Text.GetHashCode();
               }
               if (freeTextComment.UserAccountId.HasValue)
               {
                  hashCode += freeTextComment.UserAccountId.GetHashCode();
               }
               if (freeTextComment.CreationDate.HasValue)
               {
                  hashCode += freeTextComment.CreationDate.GetHashCode();
               }
            }
            // This test is separate from the one above, so a source matching both types would add
            // both sets of fields.
            var predefinedComment = Source as PredefinedComment;
            if (predefinedComment != null)
            {
               if (predefinedComment.Text != null)
               {
                  hashCode += predefinedComment.Text.GetHashCode();
               }
               if (predefinedComment.UserAccountId.HasValue)
               {
                  hashCode += predefinedComment.UserAccountId.GetHashCode();
               }
               if (predefinedComment.CreationDate.HasValue)
               {
                  hashCode += predefinedComment.CreationDate.GetHashCode();
               }
            }
         }
         return hashCode;
      }
   }
}
