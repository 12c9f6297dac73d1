namespace QuareVel.DataExchange.GDT.WindowsForms.Synchronization {
    using QuareVel.UserInterface.ModelViewController;
    using QuareVel.UserInterface.WindowsForms.ModelViewController;
    using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.Contracts;
    using System.Windows.Forms;

    /// <summary>
    /// Defines an MVC view for GDT synchronization.
    /// </summary>
    [ToolboxItem(false)]
    public partial class GdtSynchronizationMvcView : MvcView {
        /// <summary>
        /// Placeholder bound whenever the model reports no configuration, so the binding source
        /// never gets a null DataSource.
        /// </summary>
        private readonly
            GdtConfiguration emptyDataSource = new GdtConfiguration();

        private BindingSource configurationBindingSource;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="GdtSynchronizationMvcView"/> class.
        /// </summary>
        public GdtSynchronizationMvcView()
            : base() {
            InitializeComponent();

            Dock = DockStyle.Fill;
            CreateToolbarElements();

            // Discarding re-reads the current item from its data source and drops values that were
            // edited but not committed.
            DiscardChanges = () => OnDiscardChanges();
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="GdtSynchronizationMvcView"/> class.
        /// </summary>
        /// <param name="model">
        /// An observable <see cref="IModel"/>.
        /// </param>
        public GdtSynchronizationMvcView(IModel model) :
            this() {
            // A non-null model is required; the view subscribes to its Changed event.
            Contract.Requires<ArgumentNullException>(model != null, "model != null");
            model.Changed += OnModelChanged;
        }

        /// <summary>
        /// Called when model's data changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">
        /// Detailed information about the event.
        /// </param>
        private void OnModelChanged(object sender, ModelChangedEventArgs e) {
            // Changes raised before the window handle exists are dropped and not replayed later.
            if (!IsHandleCreated) {
                return;
            }

            // Only single GdtConfiguration changes are bound. List notifications and other types
            // are ignored.
            if (!e.IsList && e.Type == typeof(GdtConfiguration)) {
                // If ChangedObject is not a GdtConfiguration, the as-cast yields null, which falls
                // back to emptyDataSource.
                UpdateDataBindings(e.ChangedObject as GdtConfiguration);
            }
        }

        /// <summary>
        /// Called when model's data should be discarded.
        /// </summary>
        private void OnDiscardChanges() {
            configurationBindingSource.ResetCurrentItem();
        }

        /// <summary>
        /// Called when the selected entity should be fetched from the UI.
        /// </summary>
        /// <returns>
        /// The selected entity from the UI.
        /// </returns>
        private GdtConfiguration OnGetSelectedEntity() {
            // Returns null when the current item is not a GdtConfiguration.
            return configurationBindingSource.Current as GdtConfiguration;
        }

        /// <summary>
        /// Creates toolbar (ribbon) elements.
        /// </summary>
        private void CreateToolbarElements() {
            RibbonHelper ribbonHelper =
                new RibbonHelper(this);

            ToolbarElements.Add(ribbonHelper.CreateNavigationGroup("System"));
            ToolbarElements.Add(ribbonHelper.CreateHelpGroup("GDT Synchronization", this));
        }

        /// <summary>
        /// Initializes the view.
        /// </summary>
        private void InitializeControls() {
            configurationBindingSource = new BindingSource() {
                DataSource = emptyDataSource
            };
        }

        /// <summary>
        /// Updates the data data bindings.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        private void UpdateDataBindings(GdtConfiguration dataSource) {
            // While no binding source exists, the update is ignored.
            if (configurationBindingSource != null) {
                configurationBindingSource.DataSource =
                    (dataSource == null) ? emptyDataSource : dataSource;
            }
        }
    }
}
