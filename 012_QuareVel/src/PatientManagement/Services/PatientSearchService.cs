/*
 * Searches patients with one term matched as a substring against the patient record number, a
 * contact's surname and an address's first line, then merges the three result sets and keeps one
 * entry per patient Id. GetByCommonFieldsAsync creates a new UnitOfWork and three repositories
 * that share it, stores them in fields, and then runs the three lookups in that order. The private
 * lookups read those fields, so they depend on that setup having run first. The surname and
 * address lookups reach patients by walking association collections from contacts and addresses
 * back to patients.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

using QuareVel.Contracts.Services;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PersistenceLayer;

namespace QuareVel.PatientManagement.Services
{
    public class PatientSearchService: IPatientSearchService
    {
        private IDialogService _dialogService;

        private IApplicationModelContext _applicationModelContext;

        /// <summary>
        /// Set by GetByCommonFieldsAsync and null before its first call; the same holds for the
        /// address repository below.
        /// </summary>
        private Repository<IApplicationModelContext, Patient> _patientRepository;

        /// <summary>
        /// Set by GetByCommonFieldsAsync, or created by GetPatientsBySurnameAsync when it is still
        /// null.
        /// </summary>
        private Repository<IApplicationModelContext, Contact> _contactRepository;

        private Repository<IApplicationModelContext, ContactAddress> _addressRepository;


        /// <summary>
        /// Shared by all three repositories created in the same call; each GetByCommonFieldsAsync
        /// call replaces it with a new instance.
        /// </summary>
        private UnitOfWork _context;

        /// <summary>
        /// Both arguments are required, and each null argument raises ArgumentNullException naming
        /// that parameter.
        /// </summary>
        public PatientSearchService(IDialogService dialogService, IApplicationModelContext applicationModelContext)
        {
            if (dialogService == null)
                throw new ArgumentNullException("dialogService");
            if (applicationModelContext == null)
                throw new ArgumentNullException("applicationModelContext");

            _dialogService = dialogService;
            _applicationModelContext = applicationModelContext;
        }


        /// <summary>
        /// A null or blank term makes the first lookup throw ArgumentNullException before any query
        /// runs.
        /// </summary>
        public async Task<ObservableCollection<Patient>> GetByCommonFieldsAsync(string searchTerm)
        {
            var patients = new ObservableCollection<Patient>();

            // Fresh context per search; all three repositories below are bound to this same
            // instance.
            _context = new UnitOfWork();
            _patientRepository = new Repository<IApplicationModelContext, Patient>(_context);
            _contactRepository = new Repository<IApplicationModelContext, Contact>(_context);
            _addressRepository = new Repository<IApplicationModelContext, ContactAddress>(_context);

            // Results are appended in the order record number, surname, address, and the merge
            // happens only at the end.
            var patientsByPatientRecordNumber = await GetByPatientRecordNumberAsync(searchTerm);
            if (patientsByPatientRecordNumber != null && patientsByPatientRecordNumber.Any())
                patients.AddRange(patientsByPatientRecordNumber);

            var patientsBySurname = await GetPatientsBySurnameAsync(searchTerm);
            if (patientsBySurname != null && patientsBySurname.Any()) 
                patients.AddRange(patientsBySurname);

            var patientsByAddress = await GetPatientsByAddressAsync(searchTerm);
            if (patientsByAddress != null && patientsByAddress.Any()) 
                patients.AddRange(patientsByAddress);

            // For example, a patient found by both record number and surname is added twice above
            // but comes out once here, because entries are collapsed by Id.
            return patients.DistinctBy(p => p.Id).ToObservableCollection();
        }

        /// <summary>
        /// Reads _patientRepository, which GetByCommonFieldsAsync must have set before this runs.
        /// </summary>
        private async Task<ObservableCollection<Patient>> GetByPatientRecordNumberAsync(string patientRecordNumber)
        {
            if (String.IsNullOrWhiteSpace(patientRecordNumber))
                throw new ArgumentNullException("patientRecordNumber");

            var results = new ObservableCollection<Patient>();

            if (!String.IsNullOrWhiteSpace(patientRecordNumber))
            {
                Expression<Func<Patient, bool>> query = null;

                // The null test inside the expression keeps records without a number out of the
                // match, since calling Contains on a null number would fail.
                query = patient => patient.PatientRecordNumber != null
                                   &&
                                   patient.PatientRecordNumber.Contains(
                                       patientRecordNumber);

                results = _patientRepository.Query(query);
            }

            return results;
        }

        /// <summary>
        /// Public, and relies on _contactRepository; called first, it creates its own unit of work
        /// and contact repository.
        /// </summary>
        public async Task<ObservableCollection<Patient>> GetPatientsBySurnameAsync(string surname)
        {
            if (String.IsNullOrWhiteSpace(surname))
                throw new ArgumentNullException("surname");

            var foundPatients = new ObservableCollection<Patient>();

            if (!String.IsNullOrWhiteSpace(surname))
            {
                Expression<Func<Contact, bool>> query = null;

                // Contacts with a null surname are excluded in the same way as null record
                // numbers.
                query = contact => contact.Surname != null && contact.Surname.Contains(surname);


                if (_contactRepository == null)
                {
                    _context = new UnitOfWork();
                    _contactRepository = new Repository<IApplicationModelContext, Contact>(_context);
                }

                var foundContacts = _contactRepository.Query(query);

                if (foundContacts != null && foundContacts.Any())
                {
                    // Flattens each matching contact's patient links and takes the patient from
                    // each link, so a patient linked to two matching contacts appears twice until
                    // the caller merges by Id.
                    var foundPatientContactAssociationsList =
                        foundContacts.SelectMany(c => c.PatientContactAssociations);

                    var foundPatientsList =
                        foundPatientContactAssociationsList.Select(ca => ca.Patient);

                    if (foundPatientsList != null && foundPatientsList.Any())
                        foundPatients = foundPatientsList.ToObservableCollection();
                }
            }

            return foundPatients;
        }

        /// <summary>
        /// Reads _addressRepository, which only GetByCommonFieldsAsync sets.
        /// </summary>
        private async Task<ObservableCollection<Patient>> GetPatientsByAddressAsync(string address)
        {
            if (String.IsNullOrWhiteSpace(address))
                throw new ArgumentNullException("address");

            var foundPatients = new ObservableCollection<Patient>();

            if (!String.IsNullOrWhiteSpace(address))
            {
                Expression<Func<ContactAddress, bool>> query = null;

                query = contactAddress => contactAddress.Address1 != null
                                          && contactAddress.Address1.Contains(address);

                var foundContactAddresses = _addressRepository.Query(query);

                if (foundContactAddresses != null && foundContactAddresses.Any())
                {
                    // Walks from each address through its contact links to the contact, then
                    // through the contact's patient links to the patient, skipping addresses and
                    // contacts whose link collections are null.
                    var foundPatientsList =
                        foundContactAddresses.Where(ca => ca.ContactToContactAddressAssociations != null)
                                      .SelectMany(ca => ca.ContactToContactAddressAssociations)
                                      .Where(caa => caa.ContactAddress != null)
                                      .Select(caa => caa.Contact)
                                      .Where(c => c.PatientContactAssociations != null)
                                      .SelectMany(pc => pc.PatientContactAssociations)
                                      .Select(p => p.Patient);

                    if (foundPatientsList != null && foundPatientsList.Any())
                        foundPatients = foundPatientsList.ToObservableCollection();
                }
            }

            return foundPatients;
        }
    }
}
