using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;

using QuareVel.Annotations;
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.Login;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.Permission;
using QuareVel.Plugin;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.Tap;

namespace QuareVel.PatientManagement.ViewModel
{
    public class TestViewModel<TEntity, TUnitOfWork> : INotifyPropertyChanged, INotifyPropertyChanging, ITestViewModel where TEntity : class, ITestInformation where TUnitOfWork : class, IUnitOfWork
    {
        #region UnitOfWorks injected via PluginManager

        /// <summary>
        /// <see cref="UnitOfWorkFactory{IUnitOfWork}"/> of a <see cref="UnitOfWork"/>
        /// that manages all entities associated with a sub test of the Elektronic Audiologie Journal (L=eAJ).
        /// </summary>
        private readonly UnitOfWorkFactory<TUnitOfWork> _testPluginContextFactory;

        /// <summary>
        ///     Provides access to the <see cref="UnitOfWorkFactory{TPersistenceContext}" /> for both the
        ///     <see cref="IApplicationModelContext" />
        ///     and <see cref="IResourceContext" />.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationModelContextFactory;

        private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;

        #endregion UnitOfWorks injected via PluginManager

        #region Repositories

        private Repository<TUnitOfWork, TEntity> _entityRepository;

        /// <summary>
        ///     Holds all <see cref="FreeTextComment" />s from the central or decentral patient management database.
        /// </summary>
        private Repository<IApplicationModelContext, FreeTextComment> _freeTextCommentRepository;

        /// <summary>
        ///     Holds all <see cref="PredefinedComment" />s definitions from the central or decentral patient management database.
        /// </summary>
        private Repository<IApplicationModelContext, PredefinedComment> _predefinedCommentRepository;

        /// <summary>
        ///     Holds all <see cref="PredefinedCommentAssociation" />s between <see cref="PredefinedComment" />s and
        ///     <see cref="TestEntity" />s.
        /// </summary>
        private Repository<IApplicationModelContext, PredefinedCommentAssociation>
            _predefinedCommentAssociationRepository;

        /// <summary>
        ///     Holds translations of all <see cref="PredefinedComment" />s in the currently selected language.
        /// </summary>
        private Repository<IResourceContext, ResourceTranslation> _resourceTranslationRepository;

        #endregion Repositories

        #region Common variables used in test plugins

        /// <summary>
        /// <see cref="UnitOfWork"/> managing all entities for the loaded test (obj) and a test (entity) instance if available. 
        /// </summary>
        private UnitOfWork _context;

        /// <summary>
        ///     Current instance of a test result (of type
        ///     <see cref="AudiologyTestInformation" />).
        /// </summary>
        private AudiologyTestInformation _audiologyTest;

        /// <summary>
        /// Current instance of a test detail entity.
        /// </summary>
        private TEntity _testEntity;

        /// <summary>
        ///     Holds a Lists of <see cref="ResourceTranslation" />s for each <see cref="PredefinedComment" />.
        ///     <para>Key = <see cref="PredefinedComment.PredefinedCommentId">PredefinedCommentId</see></para>
        ///     <para>Value = Collection of <see cref="ResourceTranslation" /> for this <see cref="PredefinedComment" />.</para>
        /// </summary>
        private Dictionary<string, System.Collections.Generic.List<ResourceTranslation>>
            _predefinedCommentResourceTranslations;

        #endregion Common variables used in test plugins

        #region Commands

        /// <summary>Command to trigger loading of a test entity.</summary>
        private ICommand _loadTestCommand;

        /// <summary>Command to trigger loading of a predefined comments.</summary>
        private ICommand _loadPredefinedCommentsCommand;

        /// <summary>Command to add a comment to a loaded test result.</summary>
        private ICommand _addCommentCommand;

        /// <summary>Command to delete a specified comment or comment association.</summary>
        private ICommand _deleteCommentCommand;

        /// <summary>Command to save changes to the current instance of <typeparamref name="TEntity"/>.</summary>
        private ICommand _saveTestCommand;

        /// <summary>Command to revert the last change to the loaded test entity.</summary>
        private ICommand _revertLastChangeCommand;

        /// <summary>Command to revert all changes to the loaded test entity including all commentary changes.</summary>
        private ICommand _revertAllChangesCommand;

        #endregion Commands

        private UnitOfWork _commentUnitOfWork;

        protected ICommandManager CommandManager;

        private TestViewerConfiguration _testViewerConfiguration;

        /// <summary>The configuration of the test viewer. (e.g. defines which subtests are available)</summary>
        public TestViewerConfiguration TestViewerConfiguration
        {
            get { return _testViewerConfiguration; }
            set
            {
                NotifyPropertyChanging("TestViewerConfiguration");
                _testViewerConfiguration = value;
                NotifyPropertyChanged("TestViewerConfiguration");
            }
        }

        private ObservableCollection<PredefinedComment> _predefinedComments;

        /// <summary>
        ///     Wrapper for property of type <see cref="TEntity"/>. Raises change notification to observers when invoked and value is changed. 
        /// </summary>
        public virtual TEntity TestEntity
        {
            get { return _testEntity; }
            set
            {
                // TestEntity raises notifications even when the same instance is assigned again,
                // so views rebind after a reload.
                NotifyPropertyChanging("TestEntity");
                _testEntity = value;
                NotifyPropertyChanged("TestEntity");
            }
        }

        /// <summary>
        ///     Wrapper for property of type <see cref="ObservableCollection{PredefinedComment}"/>.
        ///     Raises change notification to observers when invoked and value is changed.
        /// </summary>
        public ObservableCollection<PredefinedComment> PredefinedComments
        {
            get { return _predefinedComments; }
            set
            {
                // The same reference is ignored. A new collection with equal content still raises
                // both notifications.
                if (_predefinedComments == value) return;

                NotifyPropertyChanging("PredefinedComments");
                _predefinedComments = value;
                NotifyPropertyChanged("PredefinedComments");
            }
        }

        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    _context = value;
                    // The test factory is registered on whichever UnitOfWork is passed in, so the
                    // test entity and the rest of the caller's work share that context, and saving
                    // it commits them together.
                    _context.Register(_testPluginContextFactory);

                    _entityRepository = new Repository<TUnitOfWork, TEntity>(_context);
                    
                    // Dispose previous comment UoW in case
                    if (_commentUnitOfWork != null)
                    {
                        _commentUnitOfWork.Dispose();
                        _commentUnitOfWork = null;
                    }

                    // Comments and translations go through their own UnitOfWork, apart from the
                    // test context. Comment adds are therefore committed on their own and are not
                    // part of Save.
                    _commentUnitOfWork = new UnitOfWork();
                    _commentUnitOfWork.Register(_applicationModelContextFactory);
                    _commentUnitOfWork.Register(_resourceContextFactory);

                    // All repositories are rebuilt on every assignment and stay null until Context
                    // is first set. Context must be set before LoadTest, AddComment or
                    // LoadPredefinedComments run.
                    _freeTextCommentRepository = new Repository<IApplicationModelContext, FreeTextComment>(_commentUnitOfWork, ctx => ctx.FreeTextComments);
                    _predefinedCommentRepository = new Repository<IApplicationModelContext, PredefinedComment>(_commentUnitOfWork, ctx => ctx.PredefinedComments);
                    _predefinedCommentAssociationRepository = new Repository<IApplicationModelContext, PredefinedCommentAssociation>(_commentUnitOfWork, ctx => ctx.PredefinedCommentAssociations);
                    _resourceTranslationRepository = new Repository<IResourceContext, ResourceTranslation>(_commentUnitOfWork, ctx => ctx.ResourceTranslations);
                }
                catch (System.Exception e)
                {
                    // The exception is logged and rethrown. If it is thrown part way through, the
                    // fields assigned before that point keep their new values.
                    Logger.Error(e, "Failure while setting context for plugin {0}.", GetType().FullName);

                    throw;
                }
            }
        }

        #region Commands

        public ICommand LoadTestCommand
        {
            get
            {
                // Each command is created once, on first access, and the same instance is returned
                // afterwards.
                return _loadTestCommand ??
                       (_loadTestCommand = new RelayCommand(te => LoadTest(te)));
            }
        }

        public ICommand LoadPredefinedCommentsCommand
        {
            get
            {
                return _loadPredefinedCommentsCommand ??
                       (_loadPredefinedCommentsCommand = new RelayCommand(LoadPredefinedComments));
            }
        }

        public ICommand SaveCommentCommand { get; private set; }

        public ICommand AddCommentCommand
        {
            get
            {
                return _addCommentCommand ??
                       (_addCommentCommand = new RelayCommand(AddComment, IsAddCommentCommandAvailable));
            }
        }

        public virtual ICommand SaveCommand
        {
            get
            {
                return _saveTestCommand ??
                       (_saveTestCommand = new RelayCommand(Save, IsSaveCommandAvailable));
            }
        }

        public ICommand RevertLastChangeCommand
        {
            get
            {
                return _revertLastChangeCommand ??
                       (_revertLastChangeCommand = new RelayCommand(RevertLastChange, IsRevertLastChangeAvailable));
            }
        }

        public ICommand RevertAllChangesCommand
        {
            get
            {
                return _revertAllChangesCommand ??
                       (_revertAllChangesCommand = new RelayCommand(RevertAllChanges, IsRevertAllChangesAvailable));
            }
        }

        #endregion Commands

        public TestViewModel(UnitOfWorkFactory<TUnitOfWork> testUnitOfWorkFactory, UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory, UnitOfWorkFactory<IResourceContext> resourceContextFactory, ICommandManager commandManager)
        {
            // All four dependencies are required, so the fields built from them are never null
            // after construction.
            Contract.Requires<ArgumentNullException>(testUnitOfWorkFactory != null);
            Contract.Requires<ArgumentNullException>(applicationModelContextFactory != null);
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null);
            Contract.Requires<ArgumentNullException>(commandManager != null);

            _testPluginContextFactory = testUnitOfWorkFactory;
            _applicationModelContextFactory = applicationModelContextFactory;
            _resourceContextFactory = resourceContextFactory;
            CommandManager = commandManager;

            // Starts empty. It is not filled anywhere in the code shown.
            _predefinedCommentResourceTranslations = new Dictionary<string, System.Collections.Generic.List<ResourceTranslation>>();
        }

        protected virtual void LoadTest(object obj, Action<TEntity> relationLoader = null)
        {
            // The timing is logged even when obj is not an AudiologyTestInformation. In that case
            // TestEntity and _audiologyTest are left unchanged.
            var start = DateTime.Now;

            var audiologyTest = obj as AudiologyTestInformation;
            if (audiologyTest != null)
            {
                _audiologyTest = audiologyTest;
                // The login verifier is pointed at this test's context before any query runs.
                LoginManager.Instance.LoginVerifier.Context = _context;

                    var start2 = DateTime.Now;

                    // Finds the detail row whose AudiologyTestId equals the header's TestDetailId.
                    // Only the first match is used.
                    var testDetailResult = _entityRepository.Query(e => e.AudiologyTestId == _audiologyTest.TestDetailId);

                    Logger.Debug("Fetching test detail ID {0} by AudiologyTestId took {1} ms", audiologyTest.TestDetailId, DateTime.Now.Subtract(start2).TotalMilliseconds);

                        if (testDetailResult != null && testDetailResult.Any())
                        {
                            var testDetailEntity = testDetailResult.FirstOrDefault();

                            // Synchronize loaded test detail entity with local context entites.
                            _entityRepository.Refresh(testDetailEntity);

                            if (testDetailEntity != null)
                            {
                                // Sets the back-reference to the header before relationLoader and
                                // comment loading run, so both can rely on it.
                                testDetailEntity.AudiologyTestInformation = audiologyTest;
                                if (relationLoader != null)
                                {
                                    relationLoader(testDetailEntity);
                                }
                                LoadTestComments(testDetailEntity);

                                // TestEntity is assigned last. Observers are notified only after
                                // the relations and comments have been filled in.
                                TestEntity = testDetailEntity;
                            }
                        }
                        else
                        {
                            // When no detail row exists, TestEntity becomes null. This disables
                            // Save and AddComment, and RevertAllChanges then does nothing.
                            TestEntity = null;
                        }
            }
            Logger.Debug("Loaded test detail in {0} ms.", DateTime.Now.Subtract(start).TotalMilliseconds);
        }

        /// <summary>
        ///     Loads all <see cref="FreeTextComment">FreeText comments</see> and
        ///     <see cref="PredefinedCommentAssociation"> PredefinedComments</see> for the supplied <see cref="ITestInformation" />.
        /// </summary>
        /// <param name="testEntity"><paramref name="testEntity" /> comments should be loaded for.</param>
        private void LoadTestComments(ITestInformation testEntity)
        {
            Contract.Requires<ArgumentNullException>(testEntity != null);

                // FreeTest comment
                if (testEntity.FreeTextComments != null && !testEntity.FreeTextComments.Any())
                {
                    var freeTextComments =
                        _freeTextCommentRepository.Query(
                            ftc => ftc.ReferenceId == testEntity.Id);

                        if (freeTextComments != null && freeTextComments.Any())
                        {
                            foreach (var freeTextComment in freeTextComments)
                            {
                                if (freeTextComment != null && testEntity.FreeTextComments != null)
                                {
                                    // We need to do this because the UnitOfWork cannot be accessed.
                                    testEntity.FreeTextComments.Add(freeTextComment);
                                }
                            }
                        }
                }

                // Predefined comments
                if ((testEntity.PredefinedCommentAssociations == null || !testEntity.PredefinedCommentAssociations.Any()))
                {
                    var pdCommentAssociations =
                        _predefinedCommentAssociationRepository.Query(
                            pdca => pdca.ReferenceId == testEntity.Id, NavigationPropertyIncluder.Create().Include("PredefinedComment"));
                    
                        if (pdCommentAssociations != null && pdCommentAssociations.Any())
                        {
                            foreach (var predefinedCommentAssociation in pdCommentAssociations)
                            {
                                if (predefinedCommentAssociation != null)
                                {
                                    if (predefinedCommentAssociation.PredefinedComment != null)
                                    {
                                        // We need to do this because the UnitOfWork cannot be accessed.
                                        if (
                                            predefinedCommentAssociation.PredefinedComment.CommentTranslationList == null ||
                                            !predefinedCommentAssociation.PredefinedComment.CommentTranslationList.Any())
                                        {
                                            InjectResourceTranslations(predefinedCommentAssociation.PredefinedComment);
                                        }
                                    }
                                    // A copy of the queried association is added to the test
                                    // entity, not the queried instance. It shares the same
                                    // PredefinedComment object.
                                    var pdca = new PredefinedCommentAssociation
                                    {
                                        AssociationId = predefinedCommentAssociation.AssociationId,
                                        PredefinedCommentId = predefinedCommentAssociation.PredefinedCommentId,
                                        PredefinedComment = predefinedCommentAssociation.PredefinedComment,
                                        ReferenceId = predefinedCommentAssociation.ReferenceId,
                                        UserAccountId = predefinedCommentAssociation.UserAccountId,
                                        CreationDate =  predefinedCommentAssociation.CreationDate,
                                        Created = predefinedCommentAssociation.Created,
                                        Modified = predefinedCommentAssociation.Modified
                                    };

                                    if (testEntity != null && testEntity.PredefinedCommentAssociations != null)
                                    {
                                        // We need to do this because the UnitOfWork cannot be accessed.
                                        testEntity.PredefinedCommentAssociations.Add(pdca);
                                    }
                                }
                            }
                        }
                }
            }

        /// <summary>
        ///     Gets the test entity currently associated with this <see cref="TestViewModel{TEntity,TUnitOfWork}" />.
        /// </summary>
        /// <returns></returns>
        public ITestInformation GetCurrentTestEntity()
        {
            return TestEntity;
        }

        /// <summary>
        ///     Loads all defined <see cref="PredefinedComment" />s.
        /// </summary>
        /// <param name="obj"></param>
        private void LoadPredefinedComments(object obj)
        {
            // Get all active predefined comments
            var pdCommentResult = _predefinedCommentRepository.Query(pdc => pdc.IsActive == true).ToObservableCollection();

            // Load all ResourceTranslations for each PredefinedComment
            if (pdCommentResult != null && pdCommentResult.Any())
            {
                foreach (var pdComment in pdCommentResult)
                {
                    if (pdComment.CommentTranslationList == null || !pdComment.CommentTranslationList.Any())
                    {
                        // Translations are fetched only for comments that do not have any yet.
                        // Comments already carrying a list keep it unchanged.
                        InjectResourceTranslations(pdComment);
                    }
                }
            }

            // Assigned after the translations are attached, so bound views receive complete
            // comments in a single change notification.
            PredefinedComments = pdCommentResult;
        }

        /// <summary>
        /// Injects all <see cref="ResourceTranslation">ResourceTranslations</see> for the supplied <see cref="PredefinedComment"/>.
        /// </summary>
        /// <param name="predefinedComment">The <see cref="PredefinedComment"/> for which the translations should be injected.</param>
        private void InjectResourceTranslations(PredefinedComment predefinedComment)
        {
            Contract.Requires<ArgumentNullException>(predefinedComment != null);

            // We need also to load translations for these comments in the given language
            if (predefinedComment.CommentTranslationList != null && predefinedComment.CommentTranslationList.Any())
            {
                return;
            }

            // CommentLanguageId is the resource name that groups this comment's translations.
            // Every ResourceTranslation with that ResourceName is attached.
            string resourceSetKeyToLookup = predefinedComment.CommentLanguageId;
            var resourceTranslations =
                _resourceTranslationRepository.Query(rt => rt.ResourceName == resourceSetKeyToLookup).ToList();
            // The list may be empty when no translation matches. It is still assigned, never null.
            predefinedComment.CommentTranslationList = resourceTranslations;
        }

        private bool IsAddCommentCommandAvailable(object obj)
        {
            // Only null is rejected here. AddComment silently ignores any argument that is neither
            // a Guid nor a string.
            return obj != null;
        }

        /// <summary>
        ///     Adds a new comment for the <see cref="IAudiologyTest" /> currently associated with this instance.
        ///     <para>
        ///         Expects <paramref name="obj" /> to be either <see cref="PredefinedComment.PredefinedCommentId" /> or
        ///         <see cref="String" />.
        ///         Creates either a new <see cref="PredefinedCommentAssociation" /> or <see cref="FreeTextComment" /> accordingly.
        ///     </para>
        /// </summary>
        /// <param name="obj">
        ///     Object to be interpreted as
        ///     <list type="bullet">
        ///         <item>
        ///             <see cref="PredefinedComment.PredefinedCommentId">comment id</see> of
        ///             <see cref="PredefinedCommentAssociation" />
        ///         </item>
        ///         <item><see cref="String" /> as text of <see cref="FreeTextComment" />.</item>
        ///     </list>
        /// </param>
        private void AddComment(object obj)
        {
            // A Guid is treated as a PredefinedCommentId and a string as free text. Any other type
            // does nothing.
            if (obj is Guid)
            {
                AddPredefinedComment(obj);
            }
            else if (obj is String)
            {
                AddFreeTextComment(obj);
            }
        }

        /// <summary>
        ///     Adds a new <see cref="FreeTextComment" /> to the <see cref="IAudiologyTest" /> currently associated with this
        ///     instance.
        /// </summary>
        /// <param name="obj"><see cref="String" /> representing a free text.</param>
        private void AddFreeTextComment(object obj)
        {
            Contract.Requires<ArgumentNullException>(obj != null);

            if (TestEntity == null)
            {
                return;
            }

            var text = obj as String;
            // Null or empty text adds nothing. Whitespace-only text is accepted.
            if (!String.IsNullOrEmpty(text))
            {
                var comment = new FreeTextComment
                {
                    Id = Guid.NewGuid(),
                    Text = text,
                    ReferenceId = TestEntity.Id,
                    CreationDate = DateTime.Now
                };

                // Set current user if available
                if (LoginManager.Instance.LoggedInUserData != null)
                {
                    comment.UserAccountId = LoginManager.Instance.LoggedInUserData.Id;
                }

                _freeTextCommentRepository.Add(comment);
                // The comment is committed at once through the comment UnitOfWork. It is not
                // recorded by the CommandManager, so neither undo command nor RevertAllChanges
                // removes it.
                _commentUnitOfWork.Save();

                // The entity is updated only after a successful save. A failing save throws out of
                // this method and leaves the collection unchanged.
                TestEntity.FreeTextComments.Add(comment);
            }
        }

        /// <summary>
        ///     Adds a new <see cref="PredefinedCommentAssociation" /> with supplied comment id to the
        ///     <see cref="IAudiologyTest" /> currently associated with this instance.
        /// </summary>
        /// <param name="commentId"><see cref="Guid" /> as
        ///     <see cref="PredefinedComment.PredefinedCommentId">comment id</see>.</param>
        private void AddPredefinedComment(object commentId)
        {
            Contract.Requires<ArgumentNullException>(commentId != null);

            if (TestEntity == null)
            {
                return;
            }

            if (!(commentId is Guid))
            {
                return;
            }

            // Unlike free-text adds, a failure here is logged and swallowed. The caller gets no
            // exception, and the association is not added to the entity.
            try
            {
                var id = (Guid) commentId;
                var ppdCommentAssociation = new PredefinedCommentAssociation
                {
                    AssociationId = Guid.NewGuid(),
                    ReferenceId = TestEntity.Id,
                    PredefinedCommentId = id,
                    CreationDate = DateTime.Now
                };

                var user = LoginManager.Instance.LoggedInUserData;
                if (user != null)
                {
                    ppdCommentAssociation.UserAccountId = user.Id;
                }

                _predefinedCommentAssociationRepository.Add(ppdCommentAssociation);
                _commentUnitOfWork.Save(); // we know referential integrity of predefined comment id here

                // Added only after Save returns, so the displayed list never holds an association
                // that failed to persist.
                TestEntity.PredefinedCommentAssociations.Add(ppdCommentAssociation);
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while saving a predefined comment association.");
            }
        }

        /// <summary>
        ///     Saving test related entities using <see cref="UnitOfWork"/>.
        /// </summary>
        /// <param name="obj"></param>
        protected virtual void Save(object obj)
        {
            if (_context == null)
            {
                return;
            }
          
            try
            {
                if(_context != null)
                {
                    // Commits only the test context. Comments were already committed when they
                    // were added.
                    _context.Save();
                    // Marks the command history as saved only after the commit succeeds. A failed
                    // save leaves IsUnsaved set and rethrows.
                    CommandManager.SetSaved();
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e, string.Format("Failure while saving entity of type {0}", typeof(TEntity)));

                throw;
            }
        }

        private bool IsSaveCommandAvailable(object obj)
        {
            // Save is offered only when there are unsaved commands, a loaded entity, and the
            // ModifyTests permission.
            if (CommandManager != null && CommandManager.IsUnsaved && TestEntity != null && PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests))
            {
                return true;
            }

            return false;
        }


        private void RevertLastChange(object obj)
        {
            // The CanUndo check keeps Undo from being called on an empty history.
            if (CommandManager != null && CommandManager.CanUndo)
            {
                CommandManager.Undo();
            }
        }

        private bool IsRevertLastChangeAvailable(object obj)
        {
            // Also needs undo to be enabled and a loaded test header, because RevertAllChanges
            // reloads from that header.
            if (CommandManager != null && CommandManager.IsUndoEnabled && CommandManager.CanUndo && PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests) && _audiologyTest != null)
            {
                return true;
            }

            return false;
        }


        private void RevertAllChanges(object obj)
        {
            if (TestEntity != null && _audiologyTest != null)
            {
                // Reloads the entity from the store first and then clears the history, so the undo
                // stack no longer points at the discarded changes. Comments stay as saved because
                // they were committed when they were added.
                LoadTest(_audiologyTest);
                CommandManager.Reset();
            }
        }

        private bool IsRevertAllChangesAvailable(object obj)
        {
            // Checks only for undoable commands and the permission. RevertAllChanges itself still
            // needs a loaded entity and header.
            if (CommandManager != null && CommandManager.CanUndo && PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests))
            {
                return true;
            }

            return false;
        }

        /// <summary>Provides a logger for this and inheriting classes.</summary>
        protected static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// CallerMemberName fills in the calling property's name. The properties here pass their
        /// names explicitly.
        /// </summary>
        protected void NotifyPropertyChanging([CallerMemberName] string propertyName = null)
        {
            // The handler is read once, so a subscriber removed at the same moment cannot cause a
            // null call.
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
