/*
 * Keeps three sets of reference data up to date and reads them back: predefined comments and risk
 * indicators through the application model context, and resource translations through the resource
 * context. Callers first assign Context, which registers both context factories on the given unit
 * of work and builds the three repositories that every other method uses. The import methods
 * insert delivered entries or update matching ones. For comments and risk indicators, stored rows
 * absent from the delivery are marked inactive rather than removed. The get methods return only
 * active comments and risk indicators, and only translations from the two list resource sets,
 * logging and rethrowing any failure.
 */
#region using

using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;

#endregion

namespace QuareVel.PatientManagement.PathTrack
{
    public class ConfigurationManager
    {
        #region private and protected members

        /// <summary>
        /// Shared by all instances and written under the PatientManagement category; each catch
        /// block below logs here before rethrowing.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("PatientManagement");
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;
        /// <summary>
        /// The three repositories stay null until Context is set, so Context must be assigned
        /// before any import or get method runs, or that method throws NullReferenceException.
        /// </summary>
        private Repository<IApplicationModelContext, PredefinedComment> _predefinedCommentRepository;
        private Repository<IApplicationModelContext, RiskIndicator> _riskIndicatorRepository;
        private Repository<IResourceContext, ResourceTranslation> _resourceTranslationRepository;
        private UnitOfWork _context;

        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                // ReSharper disable EmptyGeneralCatchClause
                try
                {
                    _context = value;
                    // Both factories are registered on the new unit of work before the
                    // repositories are built over it, so the context types the repository
                    // selectors read from are known to it.
                    _context.Register(_applicationContextFactory);
                    _context.Register(_resourceContextFactory);

                    // Setting Context again rebuilds all three repositories, so they always work
                    // against the most recently assigned unit of work.
                    _predefinedCommentRepository = new Repository<IApplicationModelContext, PredefinedComment>(_context,
                                                                                                               ctx => ctx.PredefinedComments);
                    _riskIndicatorRepository = new Repository<IApplicationModelContext, RiskIndicator>(_context,
                                                                                                               ctx => ctx.RiskIndicators);
                    _resourceTranslationRepository = new Repository<IResourceContext, ResourceTranslation>(_context,
                                                                                                           ctx => ctx.ResourceTranslations);
                }
                catch (System.Exception exp)
                {
                    // After logging the concrete runtime type name, throw; rethrows the original
                    // exception with its stack trace intact.
                    Logger.Error(exp, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
                // ReSharper restore EmptyGeneralCatchClause
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// The default setup builds the two factories from the Create methods of the application
        /// model and resource contexts.
        /// </summary>
        public ConfigurationManager()
            : this(
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create))
        {
        }

        public ConfigurationManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
                                    UnitOfWorkFactory<IResourceContext> resourceContextFactory)
        {
            // Both factories are required; a null one is rejected with ArgumentNullException
            // before any field is set.
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");

            _applicationContextFactory = applicationContextFactory;
            _resourceContextFactory = resourceContextFactory;
        }

        #endregion

        public void ImportPredefinedComments(IEnumerable<PredefinedComment> predefinedComments)
        {
            Contract.Requires<ArgumentNullException>(predefinedComments != null, "predefinedComments != null");

            // ReSharper disable EmptyGeneralCatchClause
            try
            {
                // Each delivered comment is matched by Id. A match gets its BaseText and IsActive
                // overwritten while its CommentLanguageId stays as stored. No match adds a new
                // comment with Created and Modified both set to the current local time.
                foreach (var currentPredefinedComment in predefinedComments)
                {
                    var existingPredefinedComment = _predefinedCommentRepository.Query(p => p.Id == currentPredefinedComment.Id).FirstOrDefault();
                    if (existingPredefinedComment != null)
                    {
                        existingPredefinedComment.BaseText = currentPredefinedComment.BaseText;
                        existingPredefinedComment.IsActive = currentPredefinedComment.IsActive;
                    }
                    else
                    {
                        _predefinedCommentRepository.Add(new PredefinedComment
                        {
                            Id = currentPredefinedComment.Id,
                            CommentLanguageId = currentPredefinedComment.CommentLanguageId,
                            BaseText = currentPredefinedComment.BaseText,
                            IsActive = currentPredefinedComment.IsActive,
                            Created = DateTime.Now,
                            Modified = DateTime.Now
                        });
                    }
                }

                // The input is enumerated a second time here, so the sequence must yield the same
                // items again. Example: stored Ids 1, 2, 3 and delivered Ids 2, 4 update 2, add 4
                // and then mark 1 and 3 inactive.
                var activePredefinedCommentIds = predefinedComments.Select(f => f.Id);

                var undeliveredPredefinedComments = _predefinedCommentRepository.Query(f => !activePredefinedCommentIds.Contains(f.Id));
                if (undeliveredPredefinedComments != null)
                {
                    foreach (var predefinedComment in undeliveredPredefinedComments)
                    {
                        // Only the flag changes; deactivated comments stay stored and simply drop
                        // out of GetPredefinedComments.
                        predefinedComment.IsActive = false;
                    }
                }
            }
            catch (System.Exception exp)
            {
                Logger.Error(exp, "Failure while importing predefined comments.");
                throw;
            }
            // ReSharper restore EmptyGeneralCatchClause
        }

        public IEnumerable<PredefinedComment> GetPredefinedComments()
        {
            // ReSharper disable EmptyGeneralCatchClause
            try
            {
                // ToList runs the query inside the try, so a failure while reading is logged here,
                // and callers receive a materialized list of active comments only.
                return _predefinedCommentRepository.Query(r => r.IsActive == true).ToList();
            }
            catch (System.Exception exp)
            {
                Logger.Error(exp, "Failure while delivering predefined comments.");
                throw;
            }
            // ReSharper restore EmptyGeneralCatchClause
        }

        public void ImportRiskIndicators(IEnumerable<RiskIndicator> riskIndicators)
        {
            Contract.Requires<ArgumentNullException>(riskIndicators != null, "riskIndicators != null");

            // ReSharper disable EmptyGeneralCatchClause
            try
            {
                // For a known Id only IsActive is taken over; OrderNumber and PreventScreening are
                // copied only when the indicator is new.
                foreach (var currentRiskIndicator in riskIndicators)
                {
                    var existingRiskIndicator = _riskIndicatorRepository.Query(p => p.Id == currentRiskIndicator.Id).FirstOrDefault();
                    if (existingRiskIndicator != null)
                    {
                        existingRiskIndicator.IsActive = currentRiskIndicator.IsActive;
                    }
                    else
                    {
                        _riskIndicatorRepository.Add(new RiskIndicator
                        {
                            Id = currentRiskIndicator.Id,
                            OrderNumber = currentRiskIndicator.OrderNumber,
                            PreventScreening = currentRiskIndicator.PreventScreening,
                            IsActive = currentRiskIndicator.IsActive
                        });
                    }
                }

                // This is the same second pass over the input as for comments. Any stored
                // indicator whose Id is not delivered is deactivated, never deleted, so an empty
                // delivery deactivates all of them.
                var activeRiskIndicatorIds = riskIndicators.Select(f => f.Id);

                var undeliveredRiskIndicators = _riskIndicatorRepository.Query(f => !activeRiskIndicatorIds.Contains(f.Id));
                if (undeliveredRiskIndicators != null)
                {
                    foreach (var riskIndicator in undeliveredRiskIndicators)
                    {
                        riskIndicator.IsActive = false;
                    }
                }
            }
            catch (System.Exception exp)
            {
                Logger.Error(exp, "Failure while importing risk indicators.");
                throw;
            }
            // ReSharper restore EmptyGeneralCatchClause
        }

        public IEnumerable<RiskIndicator> GetRiskIndicators()
        {
            // ReSharper disable EmptyGeneralCatchClause
            try
            {
                // As with comments, the list is materialized inside the try and holds active
                // entries only.
                return _riskIndicatorRepository.Query(r => r.IsActive == true).ToList();
            }
            catch (System.Exception exp)
            {
                Logger.Error(exp, "Failure while delivering risk indicators.");
                throw;
            }
            // ReSharper restore EmptyGeneralCatchClause
        }

        public void ImportResourceTranslations(IEnumerable<ResourceTranslation> resourceTranslations)
        {
            Contract.Requires<ArgumentNullException>(resourceTranslations != null, "resourceTranslations != null");

            // ReSharper disable EmptyGeneralCatchClause
            try
            {
                foreach (var currentResourceTranslation in resourceTranslations)
                {
                    // A translation is identified by resource set name, resource name and culture
                    // together, not by ResourceId; for a known key only ResourceText is replaced.
                    var existingResourceTranslation =
                        _resourceTranslationRepository.Query(rtr => rtr.ResourceSetName == currentResourceTranslation.ResourceSetName && rtr.ResourceName == currentResourceTranslation.ResourceName && rtr.Culture == currentResourceTranslation.Culture).
                            FirstOrDefault();
                    // Unlike the other imports, stored translations missing from the delivery are
                    // left untouched.
                    if (existingResourceTranslation == null)
                    {
                        _resourceTranslationRepository.Add(new ResourceTranslation
                        {
                            ResourceId = currentResourceTranslation.ResourceId,
                            ResourceSetName = currentResourceTranslation.ResourceSetName,
                            ResourceName = currentResourceTranslation.ResourceName,
                            ResourceImage = currentResourceTranslation.ResourceImage,
                            ResourceType = currentResourceTranslation.ResourceType,
                            Culture = currentResourceTranslation.Culture,
                            ResourceText = currentResourceTranslation.ResourceText
                        });
                    }
                    else
                    {
                        existingResourceTranslation.ResourceText = currentResourceTranslation.ResourceText;
                    }
                }
            }
            catch (System.Exception exp)
            {
                Logger.Error(exp, "Failure while importing resource translations.");
                throw;
            }
            // ReSharper restore EmptyGeneralCatchClause
        }

        public IEnumerable<ResourceTranslation> GetResourceTranslations()
        {
            // ReSharper disable EmptyGeneralCatchClause
            try
            {
                // The result holds the RiskIndicatorList set first, then the CommentList set. Set
                // names match ignoring case, and an empty list is returned when neither set has
                // entries.
                var allResourceTranslations = new List<ResourceTranslation>();

                var allRiskIndicatorResourceTranslations = _resourceTranslationRepository.Query(rt => String.Compare(rt.ResourceSetName, "RiskIndicatorList", StringComparison.OrdinalIgnoreCase) == 0).ToList();
                if (allRiskIndicatorResourceTranslations != null && allRiskIndicatorResourceTranslations.Any())
                {
                    allResourceTranslations.AddRange(allRiskIndicatorResourceTranslations);
                }

                var allCommentResourceTranslations = _resourceTranslationRepository.Query(rt => String.Compare(rt.ResourceSetName, "CommentList", StringComparison.OrdinalIgnoreCase) == 0).ToList();
                if (allCommentResourceTranslations != null && allCommentResourceTranslations.Any())
                {
                    allResourceTranslations.AddRange(allCommentResourceTranslations);
                }

                return allResourceTranslations;
            }
            catch (System.Exception exp)
            {
                Logger.Error(exp, "Failure while delivering resource translations.");
                throw;
            }
            // ReSharper restore EmptyGeneralCatchClause
        }
    }
}
