/*
 * Exposes the single GDT configuration as a model for the maintenance UI. The first read of
 * Configuration triggers Refresh, which loads the settings through a fresh
 * GdtConfigurationViewModel and keeps that view model. Save later writes through the same kept
 * view model. Changed is raised after each load. The per-entity operations throw or do nothing,
 * because there is only one configuration object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using QuareVel.Automaton.Command;
using QuareVel.DataExchange.GDT.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.Exception;
using QuareVel.Infrastructure;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;

namespace QuareVel.DataExchange.GDT
{
    public class GdtConfigurationManager : IModel, IEntityMaintenanceModel<GdtConfiguration>
    {
        #region class interface

        #region constructors

        /// <summary>
        /// Builds its own dependencies: a context, a factory that creates a new
        /// SystemConfigurationContext for each unit of work, and new navigation and dialog
        /// services.
        /// </summary>
        public GdtConfigurationManager() : this(new SystemConfigurationContext(), new UnitOfWorkFactory<ISystemConfigurationContext>(() => (new SystemConfigurationContext())),
            new NavigationService(), new DialogService())
        {
        }

        public GdtConfigurationManager(ISystemConfigurationContext context, UnitOfWorkFactory<ISystemConfigurationContext> factory, INavigationService navigationService, IDialogService dialogService)
        {
            // All four dependencies must be non-null.
            Contract.Requires<ArgumentNullException>(context!=null);
            Contract.Requires<ArgumentNullException>(factory!=null);
            Contract.Requires<ArgumentNullException>(dialogService != null);
            Contract.Requires<ArgumentNullException>(navigationService != null);
            _context = context;
            _systemConfigurationContextFactory = factory;
            _navigationService = navigationService;
            _dialogService = dialogService;
        }

        #endregion

        #region properties

        /// <summary>
        /// Stays null until the first Refresh, and the getter below uses that null to decide
        /// whether to load.
        /// </summary>
        private GdtConfiguration configuration;
        public GdtConfiguration Configuration
        {
            get
            {
                // Loading happens lazily on first access. If the load leaves the field null, every
                // later read calls Refresh again and raises Changed again.
                if (configuration == null)
                {
                    Refresh();
                }

                return configuration;
            }
            private set { configuration = value; }
        }

        #endregion

        #endregion

        #region IModel

        public event EventHandler<ModelChangedEventArgs> Changed;

        private readonly ISystemConfigurationContext _context;
        private readonly SystemConfigurationRepository _systemConfigurationRepository;
        private readonly UnitOfWorkFactory<ISystemConfigurationContext> _systemConfigurationContextFactory;
        private readonly INavigationService _navigationService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Set only by Refresh. Until Refresh has run, Save saves the context alone and skips the
        /// view-model save.
        /// </summary>
        private GdtConfigurationViewModel _viewModel;

        /// <summary>
        /// Every call loads through a new view model and replaces the cached configuration, then
        /// reports ListLoaded to listeners.
        /// </summary>
        public void Refresh()
        {
            // The view model gets the unit-of-work factory, not the injected context, so it loads
            // through a context of its own.
            var m = new GdtConfigurationViewModel(_navigationService, _dialogService, _systemConfigurationContextFactory, CommandManager.Instance);
            m.LoadGdtConfigurationCommand.Execute(null);
            configuration = m.GdtConfiguration;
            _viewModel = m;

            if (Changed != null)
                Changed(this, ModelChangedEventArgs.Create<GdtConfiguration>(Configuration, ChangeType.ListLoaded));
        }

        /// <summary>
        /// The configuration is stored through the view model that loaded it, since the passed-in
        /// context does not track it. The view model then reloads it from the stored entries.
        /// </summary>
        public void Save()
        {
            if (_context != null)
                _context.Save();
            if (_viewModel != null)
            {
                _viewModel.SaveCommand.Execute(null);
                // Picks up whatever configuration the view model holds after saving, so the cached
                // copy matches the stored one.
                configuration = _viewModel.GdtConfiguration;
            }
        }
        #endregion

        #region IEntityMaintenanceModel

        /// <summary>
        /// Both Delete overloads and the per-entity Refresh always throw NotSupportedException,
        /// which is created by ExceptionFactory.
        /// </summary>
        public void Delete(GdtConfiguration entity)
        {
            throw ExceptionFactory.Instance.CreateException<NotSupportedException>();
        }

        public void Delete(IEnumerable<GdtConfiguration> entities)
        {
            throw ExceptionFactory.Instance.CreateException<NotSupportedException>();
        }

        public void Refresh(GdtConfiguration entity)
        {
            throw ExceptionFactory.Instance.CreateException<NotSupportedException>();
        }

        /// <summary>
        /// Does nothing, so edits made to the configuration object stay in place until Refresh
        /// replaces it.
        /// </summary>
        public void RevertEntityChanges(GdtConfiguration entity)
        {
        }

        #endregion

    }
}
