using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.ResourceManager;

namespace QuareVel.PatientManagement.DataAccessLayer
{
   /// <summary>
   /// Represents the adapter of risk indicator.
   /// </summary>
   public class RiskIndicatorAdapter : AdapterBase< RiskIndicator >
   {
      #region Private read-only fields

      /// <summary>
      /// Holds the adapter for resources.
      /// </summary>
      private readonly ResourceAdapter resourceAdapter;

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="RiskIndicatorAdapter"/> class with the provided scope.
      /// </summary>
      /// <param name="scope">The database scope.</param>
      public RiskIndicatorAdapter( DBScope scope )
         : base( scope )
      {
         // The resource adapter uses the same scope, so translation deletes run alongside the
         // indicator's own operations.
         this.resourceAdapter = new ResourceAdapter( scope );
      }

      #endregion

      #region Public methods

      /// <summary>
      /// Stores the provided risk indicator to the database.
      /// </summary>
      /// <param name="riskIndicator">The risk indicator that should be stored to the database.</param>
      public override void Store( RiskIndicator riskIndicator )
      {
         if( riskIndicator != null )
         {
            // A missing language id gets a new GUID string, so the translations always have a
            // resource name to key on. For example, an empty NameLanguageId becomes a fresh GUID
            // text. Existing ids are kept.
            if( string.IsNullOrEmpty( riskIndicator.NameLanguageId ) )
            {
               riskIndicator.NameLanguageId = System.Guid.NewGuid().ToString();
            }

            if( string.IsNullOrEmpty( riskIndicator.DescriptionLanguageId ) )
            {
               riskIndicator.DescriptionLanguageId = System.Guid.NewGuid().ToString();
            }

            // Each translation's ResourceName is set to the owning language id before storing,
            // which ties the translations to this indicator. Both translation lists must not be
            // null.
            foreach( ResourceTranslation translation in riskIndicator.NameTranslationList )
            {
               translation.ResourceName = riskIndicator.NameLanguageId;
            }

            foreach( ResourceTranslation translation in riskIndicator.DescriptionTranslationList )
            {
               translation.ResourceName = riskIndicator.DescriptionLanguageId;
            }

            base.Store( riskIndicator );
         }
      }

      /// <summary>
      /// Stores the provided risk indicators to the database.
      /// </summary>
      /// <param name="riskIndicators">
      /// The collection that contains each risk indicator that should be stored to the database.
      /// </param>
      public override void Store( ICollection< RiskIndicator > riskIndicators )
      {
         // Each item goes through the single-item Store, so id generation applies and null entries
         // are skipped. A null collection throws.
         foreach( RiskIndicator riskIndicator in riskIndicators )
         {
            this.Store( riskIndicator );
         }
      }

      /// <summary>
      /// Deletes the provided risk indicator from the database.
      /// </summary>
      /// <param name="entity">The risk indicator that should be deleted.</param>
      public override void Delete( RiskIndicator entity )
      {
         // The translations are deleted before the indicator itself. The entity and both of its
         // translation lists must not be null.
         foreach( ResourceTranslation translation in entity.NameTranslationList )
         {
            this.resourceAdapter.Delete( translation );
         }

         foreach( ResourceTranslation translation in entity.DescriptionTranslationList )
         {
            this.resourceAdapter.Delete( translation );
         }

         base.Delete( entity );
      }
      #endregion
   }
}
