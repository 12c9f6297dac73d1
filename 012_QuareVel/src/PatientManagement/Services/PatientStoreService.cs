/*
 * Loads one patient by Id through a repository bound to a UnitOfWork. The Context setter and the
 * repository are always replaced together, because the setter rebuilds the repository over the new
 * unit of work and its Patients set. Before each load, Load disposes the previous unit of work, so
 * entities returned by an earlier Load belong to a disposed context.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using QuareVel.Contracts.Services;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PersistenceLayer;

namespace QuareVel.PatientManagement.Services
{
    public class PatientStoreService: IPatientStoreService
    {
        private IDialogService _dialogService;

        private IApplicationModelContext _applicationModelContext;

        private Repository<IApplicationModelContext, Patient> _patientRepository;


        private UnitOfWork _context;
        /// <summary>
        /// Assigning a value rebuilds _patientRepository over that unit of work, so the repository
        /// never refers to an older context.
        /// </summary>
        protected UnitOfWork Context
        {
            get { return _context; }
            set{
                try
                {
                    _context = value;

                    _patientRepository = new Repository<IApplicationModelContext, Patient>(_context, ctx => ctx.Patients);
                }
                catch(System.Exception){
                    throw;
                }
            }
        }

        public PatientStoreService(IDialogService dialogService, IApplicationModelContext applicationModelContext)
        {
            if (dialogService == null)
                throw new ArgumentNullException("dialogService");
            if (applicationModelContext == null)
                throw new ArgumentNullException("applicationModelContext");

            _dialogService = dialogService;
            _applicationModelContext = applicationModelContext;
        }

        /// <summary>
        /// Returns null when no stored patient has the given Id.
        /// </summary>
        public Patient Load(Guid patientId)
        {
            if (Context != null) 
                Context.Dispose();

            Context = new UnitOfWork();

            Expression<Func<Patient, bool>> query = null;

            query = patient => patient.Id == patientId;


            return _patientRepository.Query(query).FirstOrDefault();
        }

        public void Store(Patient patient)
        {

        }
    }
}
