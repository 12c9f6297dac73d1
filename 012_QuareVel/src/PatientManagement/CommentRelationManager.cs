/*
 * Deletes and looks up comment records through repositories that are rebuilt whenever a unit of
 * work is assigned to Context. The constructor only stores two context factories. Setting Context
 * registers both factories on that unit of work and creates the free-text, predefined-association
 * and translation repositories on it. DeleteComments and GetTranslations use those repositories,
 * so Context has to be set before either is called. Failures while deleting or while setting the
 * context are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.PatientManagement
{
   using System.Linq.Expressions;

   /// <summary>
   /// Manages comment relations.
   /// </summary>
   public class CommentRelationManager
   {
      #region Fields

      /// <summary>
      /// Registered on each unit of work assigned to Context, and backs the two comment
      /// repositories.
      /// </summary>
      private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

      /// <summary>
      /// Registered alongside the application factory, and backs the translation repository.
      /// </summary>
      private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;
      #endregion

      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="CommentRelationManager"/> class. 
      /// </summary>
      /// <param name="applicationContextFactory">
      /// The context.
      /// </param>
      /// <param name="resourceContextFactory">
      /// The resource Context Factory.
      /// </param>
      public CommentRelationManager(
         UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
         UnitOfWorkFactory<IResourceContext> resourceContextFactory)
      {
         // Both factories are required because the Context setter registers each of them on every
         // unit of work it receives.
         Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
         Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");

         this._applicationContextFactory = applicationContextFactory;
         this._resourceContextFactory = resourceContextFactory;
      }

      /// <summary>
      /// Deletes comments for a certain ID.
      /// </summary>
      /// <param name="referenceId">
      /// The reference Id for identifing the comments to delete.
      /// </param>
      public void DeleteComments(Guid referenceId)
      {
         try
         {
            // Free-text comments are removed first, then predefined comment associations, in each
            // case every row whose ReferenceId matches. When nothing matches, nothing is deleted.
            foreach (
               var freeTextComment in
                  this._freeTextCommentRepository.Query(x => x.ReferenceId == referenceId, null))
            {
               this._freeTextCommentRepository.Delete(freeTextComment);
            }
            foreach (
               var predefinedCommentAssociation in
                  this._predefinedCommentAssociationRepository.Query(x => x.ReferenceId == referenceId, null))
            {
               this._predefinedCommentAssociationRepository.Delete(predefinedCommentAssociation);
            }
         }
         catch (System.Exception ex)
         {
            Logger.Error(ex, "Failure while delelting comments for reference ID {0}", referenceId);
            // A bare throw keeps the original exception and its stack trace after the reference ID
            // has been logged.
            throw;
         }
      }
      #endregion

      #region Properties

      /// <summary>
      /// Gets or sets the Context.
      /// </summary>
      public UnitOfWork Context
      {
         get
         {
            return this._context;
         }
         set
         {
            try
            {
               // The field is assigned before registration, so it already holds the new unit of
               // work even if a later step in this block throws.
               this._context = value;
               // Both factories are registered before the repositories are built, so the
               // application and resource repositories below share this one unit of work.
               this._context.Register(this._applicationContextFactory);
               this._context.Register(this._resourceContextFactory);

               // Each assignment replaces all three repositories, so later calls work only through
               // the latest unit of work.
               this._freeTextCommentRepository = new Repository<IApplicationModelContext, FreeTextComment>(this._context);
               this._predefinedCommentAssociationRepository =
                  new Repository<IApplicationModelContext, PredefinedCommentAssociation>(this._context);
               this.resourceTranslationRepository = new Repository<IResourceContext, ResourceTranslation>(this._context);
            }
            catch (System.Exception ex)
            {
               // The type name is logged for context, then the exception is rethrown unchanged.
               Logger.Error(ex, "Failure while setting context for plugin {0}.", this.GetType().FullName);
               throw;
            }
         }
      }
      #endregion

      /// <summary>
      /// Gets the translations.
      /// </summary>
      /// <param name="predefinedComment">The PredefinedComment.</param>
      /// <returns>ResourceTranslation enumeration</returns>
      public IEnumerable<ResourceTranslation> GetTranslations(PredefinedComment predefinedComment)
      {
         var resourceSetKeyToLookup = predefinedComment.CommentLanguageId;
         // ResourceName is matched against the comment's CommentLanguageId. ToList runs the query
         // at once, so the caller gets a filled list rather than a deferred query.
         return resourceTranslationRepository.Query(rt => rt.ResourceName == resourceSetKeyToLookup, null).ToList<ResourceTranslation>();
      }
      #region Fields

      /// <summary>
      /// Null until Context is first set, and replaced on each later assignment.
      /// </summary>
      private Repository<IApplicationModelContext, PredefinedCommentAssociation>
         _predefinedCommentAssociationRepository;

      /// <summary>
      /// Null until Context is first set, and replaced on each later assignment.
      /// </summary>
      private Repository<IApplicationModelContext, FreeTextComment> _freeTextCommentRepository;

      /// <summary>
      /// Shared by all instances and writes under the PatientManagement log.
      /// </summary>
      private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PatientManagement);

      /// <summary>
      /// The resource translation repository.
      /// </summary>
      public Repository<IResourceContext, ResourceTranslation> resourceTranslationRepository;
      /// <summary>
      /// Holds the last unit of work assigned through Context.
      /// </summary>
      private UnitOfWork _context;

      #endregion
   }
}
