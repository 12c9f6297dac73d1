using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.DataExchange;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Provides access to <see cref="FreeTextComment"/> objects from the persistence layer
    /// </summary>
    public class FreeTextCommentManager
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataIntegrationService);
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private readonly UnitOfWorkFactory<IDataExchangeContext> _dataExchangeContextFactory;

        private Repository<IApplicationModelContext, FreeTextComment> _freeTextCommentRepository;

        private DataExchangeTransmissionManager _dataExchangeTransmissionManager;

        private UnitOfWork _context;

        /// <summary>
        /// Context for all database actions performed by the this instance. You must not use more than one context
        /// for each instance.
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    // One instance should serve one context. Both factories are registered on the
                    // same unit of work, and the transmission manager gets that context too, so
                    // comment and export lookups share it. Before this setter runs, the repository
                    // and transmission manager are null and every method below fails.
                    _context = value;

                    _context.Register(_applicationContextFactory);
                    _context.Register(_dataExchangeContextFactory);

                    _freeTextCommentRepository = new Repository<IApplicationModelContext, FreeTextComment>(_context);

                    _dataExchangeTransmissionManager = new DataExchangeTransmissionManager(_dataExchangeContextFactory)
                    {
                        Context = _context
                    };
                }
                catch (System.Exception ex)
                {
                    Logger.Error(
                        ex,
                        "Failure while setting context for plugin {0}.",
                        GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// ctor
        /// </summary>
        public FreeTextCommentManager()
            : this(
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create))
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="applicationContextFactory">the factory to create database contexts for non transactional access
        /// to application data</param>
        /// <param name="dataExchangeContextFactory">the factory to create database contexts for non transactional access
        /// to data exchange data</param>
        public FreeTextCommentManager(
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IDataExchangeContext> dataExchangeContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
            Contract.Requires<ArgumentNullException>(dataExchangeContextFactory != null);

            _applicationContextFactory = applicationContextFactory;
            _dataExchangeContextFactory = dataExchangeContextFactory;
        }

        /// <summary>
        /// Gets all modified freetext comments which have not been exported to a specific data exchange plugin
        /// </summary>
        /// <param name="dataExchangePluginId">the unique identifier of the data exchange plugin</param>
        /// <param name="referenceIds">list of reference ids with to query comments for</param>
        /// <returns>list of freetext comments</returns>
        public IEnumerable<FreeTextComment> GetChangedFreeTextComments(Guid dataExchangePluginId, IEnumerable<Guid> referenceIds = null)
        {
            // An empty plugin id yields an empty list without any database access.
            IEnumerable<FreeTextComment> result = new List<FreeTextComment>();
            if (dataExchangePluginId == Guid.Empty)
            {
                return result;
            }

            Logger.Debug("Collecting changed freetext comments.");

            IEnumerable<Guid> referenceIdsFilter = null;
            if (referenceIds != null && referenceIds.Any())
            {
                // This filter holds comment ids, not reference ids, so exported entries are
                // matched by comment id. Null or empty referenceIds leaves it null.
                referenceIdsFilter = _freeTextCommentRepository.Query(ft => ft.ReferenceId != null && referenceIds.Contains(ft.ReferenceId)).Select(ft => ft.Id);
            }

            var exportedEntityIdList = _dataExchangeTransmissionManager.GetExportedEntityIdList(
                dataExchangePluginId,
                FreeTextComment.EntitySignature,
                DataExchangeType.Export,
                referenceIdsFilter);

            // Null referenceIds considers all comments. An empty but non-null list takes the
            // subset branch and matches no comment.
            IEnumerable<Guid> freeTextIdList;
            // Select the freetext comments to consider
            if (referenceIds != null)
            {
                // only a special subset of freetext comments
                freeTextIdList = _freeTextCommentRepository.Query(ft => referenceIds.Contains(ft.ReferenceId)).Select(ft => ft.Id);
            }
            else
            {
                freeTextIdList = _freeTextCommentRepository.All().Select(ft => ft.Id);
            }

            // Find new entries which have never been exported
            var newEntityIdList = freeTextIdList.Except(exportedEntityIdList).ToList();

            // Select modified entities relative to the last data exchange.
            // Check to see if the modification date has been changed since last export.
            Logger.Debug("Collecting modified free texts for export.");
            // Modified means already exported with a Modified stamp at or after the last export
            // time. The >= also takes a comment saved in the same instant as the export.
            var lastDataExchangeTimeStamp = _dataExchangeTransmissionManager.GetLastDataExchangeTimeStamp(
                dataExchangePluginId, FreeTextComment.EntitySignature, DataExchangeType.Export);

            // Example: comments A, B, C. A and B were exported at 10:00, and B was changed at
            // 10:05. The new list is [C], this selection is [B], and the result holds C and B.
            var modifiedEntitySelection = _freeTextCommentRepository.Query(p => exportedEntityIdList.Contains(p.Id))
                                                       .Where(p => p.Modified >= lastDataExchangeTimeStamp)
                                                       .Select(p => p.Id);

            // Count and the AddRange below each enumerate this selection.
            var modifiedCommentCount = modifiedEntitySelection.Count();
            // Placeholders are out of argument order: {3} is the modified count and {2} the new
            // count.
            Logger.Info(
                "Found {0} total records, {1} already exported records, {3} modifed records " +
                "which will be exported again and {2} new records to export",
                freeTextIdList.Count(),
                exportedEntityIdList.Count(),
                newEntityIdList.Count,
                modifiedCommentCount);

            if (modifiedCommentCount > 0)
            {
                // Modified ids come from exported ids and new ids exclude them, so this adds no
                // duplicates.
                newEntityIdList.AddRange(modifiedEntitySelection);
            }

            // Query entities
            if (newEntityIdList.Any())
            {
                // The result is a repository query, read when the caller enumerates it. With no
                // ids, the empty list created at the start is returned.
                result = _freeTextCommentRepository.Query(ft => newEntityIdList.Contains(ft.Id));
            }

            return result;
        }

        /// <summary>
        /// Merges a list of free text comments into the database
        /// </summary>
        /// <param name="comments">list of free text comments</param>
        public void MergeFreeTextComments(IEnumerable<FreeTextComment> comments)
        {
            Contract.Requires<ArgumentNullException>(comments != null);

            if (!comments.Any())
                return;

            // Null entries are skipped. This method only ever adds, so a stored comment is never
            // updated here.
            foreach (var freeTextComment in comments)
            {
                if (freeTextComment == null)
                    continue;

                // The id is copied to a local so the query expression captures a plain Guid rather
                // than the loop item.
                var tmpId = freeTextComment.Id;
                var comment = _freeTextCommentRepository.Query(ft => ft.Id == tmpId);
                if (comment == null || !comment.Any())
                {
                    _freeTextCommentRepository.Add(freeTextComment);
                }
            }
        }

        /// <summary>
        /// Deletes freetext comment
        /// </summary>
        /// <param name="freeTextComments">comments to be deleted</param>
        public void Delete(IEnumerable<FreeTextComment> freeTextComments)
        {
            Contract.Requires<ArgumentNullException>(freeTextComments != null);

            if (!freeTextComments.Any())
                return;

            // Null entries are skipped. A non-null lookup without matches deletes nothing.
            foreach (var freeTextComment in freeTextComments)
            {
                if (freeTextComment == null)
                    continue;

                var tmpId = freeTextComment.Id;
                var comment = _freeTextCommentRepository.Query(ft => ft.Id == tmpId);
                if (comment == null)
                {
                    _freeTextCommentRepository.Delete(freeTextComment);
                }
                else if (comment.Any())
                {
                    // The loaded entity is deleted, not the passed instance, so a copy carrying
                    // the same Id is enough.
                    var dbComment = comment.First();
                    _freeTextCommentRepository.Delete(dbComment);
                }
            }
        }
    }
}
