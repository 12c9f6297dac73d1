/*
 * Loads, filters, deletes and saves Patient entities through a repository bound to an externally
 * supplied unit of work. A caller must assign Context first, because the setter registers the
 * application context factory on that unit of work and only then creates the patient repository.
 * Refresh and both Delete overloads dereference that repository. Refresh reloads all patients,
 * narrows them by TextFilter and raises Changed with the resulting sequence. Save commits through
 * the same unit of work, so deletions and edits made through the repository are persisted
 * together.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.SystemConfiguration;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.DataPersistence;

namespace QuareVel.PatientManagement
{
	public class PatientDataManager : IEntityMaintenanceModel<Patient>
	{
        #region Constants and Logging

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PatientManagement);

        #endregion

        #region Fields

        /// <summary>
        /// Set once in the constructor and registered on every unit of work assigned to Context.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        /// <summary>
        /// Stays null until Context is set, and is replaced each time Context changes.
        /// </summary>
        private Repository<IApplicationModelContext, Patient> _patientRepository;
        private IEnumerable<Patient> _currentPatientDataSelection;

        private UnitOfWork _context;

        #endregion

        #region Properties

        public CreationTimeStampFilterType CreationTimeStampFilterType { get; set; }

        public string TextFilter { get; set; }

        public UnitOfWork Context
        {
            get { return _context; }
            // The context is stored before registration, because both Register and the repository
            // constructor work on _context. Any exception is logged with this type's full name and
            // then rethrown unchanged.
            set
            {
                try
                {
                    _context = value;
                    _context.Register<IApplicationModelContext>(_applicationContextFactory);

                    // The lambda picks the Patients set from the registered
                    // IApplicationModelContext, so the repository reads through this unit of work.
                    _patientRepository = new Repository<IApplicationModelContext, Patient>(_context, ctx => ctx.Patients);
                }
                catch (System.Exception e)
                {
                    Logger.Error(e, "Failure while setting context for {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        #endregion

        #region Constructor

        public PatientDataManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
		{}
		
		/// <summary>
		/// Requires a non-null factory. The parameterless constructor supplies one built on
		/// ApplicationModelContext.Create.
		/// </summary>
		public PatientDataManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
		{
		    Contract.Requires<ArgumentNullException>(applicationContextFactory != null);

            _applicationContextFactory = applicationContextFactory;
		}

		#endregion

		#region Events

		
		public event EventHandler<ModelChangedEventArgs> Changed;

		#endregion

		#region Methods

        /// <summary>
        /// The order matters. The repository is refreshed before All() so the selection reflects
        /// reloaded data, and the filter runs before Changed fires so subscribers receive the
        /// filtered list tagged ListLoaded.
        /// </summary>
        public void Refresh()
        {
            _patientRepository.Refresh();
            _currentPatientDataSelection = _patientRepository.All();
            ApplyFilter();
            if (Changed != null)
            {
                Changed(this, ModelChangedEventArgs.Create(_currentPatientDataSelection, ChangeType.ListLoaded));
            }
        }

        public void Save()
        {
            _context.Save();
        }

        public void Delete(Patient entity)
        {
            _patientRepository.Delete(entity);
        }

        public void Delete(IEnumerable<Patient> entities)
        {
            foreach (var entity in entities)
            {
                Delete(entity);
            }
        }

        public void Refresh(Patient entity)
        {
            _patientRepository.Refresh(entity);
        }

        /// <summary>
        /// Reverting is the same repository refresh as Refresh(entity), which reloads the entity
        /// from the context.
        /// </summary>
        public void RevertEntityChanges(Patient entity)
        {
            _patientRepository.Refresh(entity);
        }

        /// <summary>
        /// Only TextFilter is applied here. An empty or null filter leaves the full selection
        /// unchanged.
        /// </summary>
        private void ApplyFilter()
        {
            // Filter by Text
            if (!string.IsNullOrEmpty(TextFilter))
            {
                // Splits on single spaces. For example, "12345 Smith" gives the terms "12345" and
                // "Smith", which are matched against the record number, both forenames, the
                // surname and the date-of-birth text.
                var searchTerms = TextFilter.Split(' ');

                // With base language "fa", the date of birth is matched through
                // CombinedDateOfBirthWithPersian. Otherwise DateOfBirth.ToString() is used.
                var filterWithPersianDateOfBirth = SystemConfigurationManager.Instance.BaseLanguageIdentifier.Equals("fa");

                // Patients without a ContactOfPatient are dropped whenever a text filter is set.
                // Where is deferred, so the predicate runs each time the selection is enumerated.
                _currentPatientDataSelection = _currentPatientDataSelection.Where(p => p.ContactOfPatient != null && searchTerms.Match(p.PatientRecordNumber, p.ContactOfPatient.Forename1, p.ContactOfPatient.Forename2, p.ContactOfPatient.Surname, filterWithPersianDateOfBirth ? p.ContactOfPatient.CombinedDateOfBirthWithPersian : p.ContactOfPatient.DateOfBirth.ToString()));
            }
        }

        #endregion
    }
}
