/*
 * Shows the comments of the current test in a read-only grid and lets the user add a predefined
 * comment picked from a combo box. The view model drives the control: its "TestEntity" and
 * "PredefinedComments" change notifications rebuild the grid binding or the combo items, and that
 * work is marshalled to the UI thread. Once the window handle exists, OnHandleCreated loads the
 * predefined comments, binds the current test's comments and subscribes to their CollectionChanged
 * event so later additions refresh the grid. The add button passes the combo's value to the view
 * model's AddCommentCommand. Built with the parameterless constructor, the control shows an empty
 * list and reacts to no view model events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;

namespace AudiologyTest.Viewer.WindowsForms.TestCommentViewer
{
    [ToolboxItem(false)]
    public partial class  TestCommentViewer
        :
            UserControl,
            IProvideUserInterfaceModule,
            ISupportUserInterfaceManager
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, which makes Start return false.
        /// </summary>
        private readonly ITestViewModel                     _testViewModel;
        private BindingSource                               _commentBindingSource;
        /// <summary>
        /// Holds the comment collection currently subscribed, so SubscribeToComments can detach
        /// from the previous test's collection before it attaches to a new one.
        /// </summary>
        private INotifyCollectionChanged                    _subscribedComments;
        /// <summary>
        /// Shared fallback source, used when no test is loaded or a test's comments are null.
        /// </summary>
        private readonly List<Comment>                      _emptyCommentDataSource = new List<Comment>();

        private delegate void VoidDelegate();

        // Flag which enables/disables comment addition.
        public bool  EnableCommentModification
        {
            // Maps straight onto the button's Enabled state; the combo box stays editable either
            // way.
            get { return addCommentButton.Enabled; }
            set { addCommentButton.Enabled = value; }
        }

        /// <summary>
        /// InitializeComponent must run first, because every later step touches controls it
        /// creates.
        /// </summary>
        public               TestCommentViewer()
        {
            Fingerprint
                = new Guid
                (
                    "{8427D7F3-67D9-48CF-AD9D-87677EC04DDF}"
                );

            InitializeComponent                                                ( );
            EnableCommentModification                               = true;
            InitializeCommentGrid                                               ( );
            InitializeDataBindings                                              ( );
            addCommentButton.Click                            += OnAddCommentClick;
            addCommentButton.Enabled                                      = true;
        }

        public               TestCommentViewer
        (
            ITestViewModel      testViewModel
        )
        :
            this( )
        {
            // States the precondition that a view model is supplied; the handlers below
            // dereference it without further checks except where shown.
            Contract.Requires<ArgumentNullException>(testViewModel != null);

            _testViewModel
                = testViewModel;
            _testViewModel.PropertyChanged                    += OnViewModelPropertyChanged;
            // Initial loading waits for the handle, because Invoke and BeginInvoke need one and
            // the change handlers drop events until it exists.
            HandleCreated                                         += OnHandleCreated;
        }

        private void OnViewModelPropertyChanged
        (
            object                 sender,
            PropertyChangedEventArgs
                                   e
        )
        {
            // Events that arrive before the handle exists are dropped; OnHandleCreated catches up
            // by reading the current state.
            if ( !IsHandleCreated )
                return;

            if ( e == null || _testViewModel == null )
            {
                return;
            }

            switch ( e.PropertyName )
            {
                // When there is no current test, the handler returns early, so the grid keeps the
                // previous test's comments and subscription.
                case "TestEntity":
                    ITestInformation
                                   testEntity        = _testViewModel.GetCurrentTestEntity         ( );

                    if ( testEntity == null )
                    {
                        return;
                    }

                    // The delegate captures the entity read here, so the grid binds to that entity
                    // even if the current test changes before the delegate runs.
                    VoidDelegate
                                   del               = ( )       =>
                    {
                        UpdateCommentDataBindings
                        (
                            testEntity
                                .Comments
                        );
                        SubscribeToComments( testEntity.Comments );
                    };

                    // From a worker thread the update is queued with BeginInvoke and not awaited;
                    // on the UI thread Invoke runs it at once.
                    if ( _testCommentsGrid.InvokeRequired )
                    {
                        _testCommentsGrid
                                .BeginInvoke
                        (
                            del
                        )
                        ;
                        return;
                    }

                    _testCommentsGrid
                            .Invoke
                    (
                        del
                    );

                    break;

                // Each combo item pairs a predefined comment's text with its Id; the combo's Value
                // is what OnAddCommentClick later hands to AddCommentCommand.
                case "PredefinedComments":
                    VoidDelegate
                                   updateComboCommentsDelegate
                                                     = ( )       =>
                    {
                        _comboEditComment.DataSource
                            = _testViewModel
                                .PredefinedComments
                                .Select
                                (
                                    pdc     => new ComboBoxEditItemWrapper(pdc.Text, pdc.Id)
                                )
                                .ToList( );
                    };

                    if ( _comboEditComment.InvokeRequired )
                    {
                        _comboEditComment
                                .BeginInvoke
                        (
                            updateComboCommentsDelegate
                        )
                        ;
                        return;
                    }

                    _comboEditComment
                            .Invoke
                    (
                        updateComboCommentsDelegate
                    );
                    break;
            }
        }

        private void OnHandleCreated
        (
            object                 sender,
            EventArgs              e
        )
        {
            // The load command is optional and runs only when present and executable.
            if ( _testViewModel.LoadPredefinedCommentsCommand != null &&
                 _testViewModel.LoadPredefinedCommentsCommand.CanExecute(null) )
            {
                _testViewModel
                    .LoadPredefinedCommentsCommand
                    .Execute(null);
            }

            // Performs the same binding and subscription as the "TestEntity" case, for the test
            // that was current before the handle existed.
            ITestInformation
                                   testEntity        = _testViewModel.GetCurrentTestEntity         ( );
            if ( testEntity != null )
            {
                UpdateCommentDataBindings
                (
                    testEntity
                        .Comments
                );
                SubscribeToComments( testEntity.Comments );
            }
        }

        private void SubscribeToComments
        (
            INotifyCollectionChanged        comments
        )
        {
            // Detaches first, so that at most one collection is subscribed at any time; passing
            // null just clears the subscription.
            if ( _subscribedComments != null )
            {
                _subscribedComments.CollectionChanged -= OnTestCommentsChanged;
            }

            _subscribedComments = comments;

            if ( comments != null )
            {
                comments.CollectionChanged += OnTestCommentsChanged;
            }
        }

        private void OnTestCommentsChanged
        (
            object                          sender,
            NotifyCollectionChangedEventArgs
                                            e

        )
        {
            // Can fire on any thread, so the refresh is marshalled below.
            if ( !IsHandleCreated )
                return;

            VoidDelegate
                                            method                      = ( )   =>
            {
                // Reads the current test again instead of using the sender, so the grid always
                // reflects whichever test is current when the delegate runs.
                ITestInformation
                                            testEntity              = _testViewModel
                                                                            .GetCurrentTestEntity
                                                                            ( );
                
                if ( testEntity == null )
                {
                    return;
                }

                UpdateCommentDataBindings
                (
                    testEntity.Comments
                );
            };

            // Exceptions are caught and ignored. With Invoke, exceptions thrown by the refresh
            // itself land here; with BeginInvoke, only a failure to queue the call is caught,
            // because the delegate runs later.
            try
            {
                if ( _testCommentsGrid.InvokeRequired )
                {
                    _testCommentsGrid
                            .BeginInvoke
                    (
                        method
                    );
                }
                else
                {
                    _testCommentsGrid
                            .Invoke
                    (
                        method
                    );
                }
            }
            catch ( Exception )
            {
            }
        }

        private void OnAddCommentClick
        (
            object                 sender,
            EventArgs              e
        )
        {
            // Null when nothing is selected, in which case the click does nothing.
            object                 commentId           = _comboEditComment.Value;

            if
            (
                commentId               != null &&
                _testViewModel          != null &&
                _testViewModel
                    .AddCommentCommand  != null &&
                _testViewModel
                    .AddCommentCommand
                    .CanExecute
                     (
                        commentId
                    )
            )
            {
                _testViewModel
                    .AddCommentCommand
                    .Execute
                     (
                        commentId
                     );

                // Clears the selection only after a successful add; the new row reaches the grid
                // through the CollectionChanged subscription, not from this method.
                _comboEditComment
                    .SelectedIndex      = -1;
            }
        }

        /// <summary>
        /// The helper runs first, so the settings after it override whatever it sets on the view,
        /// including options the designer had already set.
        /// </summary>
        private void InitializeCommentGrid
        ( )
        {
            DevExpressGridViewHelper
                                   .InitializeGridView
            (
                _testCommentGridView
            );

            _testCommentGridView
                    .OptionsSelection
                    .MultiSelect                    = false;

            _testCommentGridView
                    .OptionsBehavior
                    .Editable                       = false;

            _testCommentGridView
                    .OptionsBehavior
                    .ReadOnly                       = true;
                    
            _testCommentGridView
                    .OptionsSelection
                    .EnableAppearanceFocusedCell    = false;
                    
            _testCommentGridView
                    .OptionsSelection
                    .EnableAppearanceFocusedRow     = true;
        }

        /// <summary>
        /// Binds the grid to the empty list, so it has a data source before any test is loaded;
        /// Standard edit style lets the user type in the combo as well as pick.
        /// </summary>
        private void InitializeDataBindings
        ( )
        {
            _commentBindingSource               = new BindingSource
                                                       {
                                                           DataSource = _emptyCommentDataSource
                                                       };

            _testCommentsGrid
                    .DataSource                      = _commentBindingSource;

            _comboEditComment
                    .Properties
                    .TextEditStyle                      = TextEditStyles.Standard;
        }

        /// <summary>
        /// Creates a new BindingSource and a new BindingContext on every call, so the grid drops
        /// the current-row state of the previous list instead of reusing it; a null source falls
        /// back to the empty list.
        /// </summary>
        private void UpdateCommentDataBindings
        (
            IEnumerable<Comment>
                                   commentDataSource
        )
        {
            _commentBindingSource               = new BindingSource
                                                       {
                                                           DataSource = commentDataSource ?? _emptyCommentDataSource
                                                       };

            _testCommentsGrid
                    .BindingContext                 = new BindingContext();

            _testCommentsGrid
                    .DataSource                     = _commentBindingSource;
        }

        #region IProvideUserInterfaceModule
        /// <summary>
        /// These four collections are never assigned in this class and stay null.
        /// </summary>
        public ObservableCollection<object> ContextPageCategories
        {
            get;
            private set;
        }

        public ObservableCollection<object> ToolbarElements
        {
            get;
            private set;
        }

        public List<object> ToolBarOptions
        {
            get;
            private set;
        }

        public List<object> StatusBarElements
        {
            get;
            private set;
        }

        /// <summary>
        /// Set once in the parameterless constructor to a fixed GUID, which both constructors
        /// share.
        /// </summary>
        public Guid Fingerprint { get; private set; }

        /// <summary>
        /// Returns true only when a view model was supplied; the argument is ignored.
        /// </summary>
        public bool Start
        (
            object          obj             = null
        )
        {
            if ( _testViewModel == null )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Always returns true, whatever the value of force.
        /// </summary>
        public bool Suspend
        (
            bool            force           = false
        )
        {
            return true;
        }
        #endregion
    }
}
