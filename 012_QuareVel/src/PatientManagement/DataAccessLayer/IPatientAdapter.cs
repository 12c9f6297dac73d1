/*
 * Declares loading all patients as one sequence and storing a single patient per call.
 */
using System.Collections;
using System.Collections.Generic;
using QuareVel.PatientManagement;

namespace QuareVel.PatientManagement.DataAccessLayer
{
    public interface IPatientAdapter
    {
        IEnumerable<Patient> Load();
        void Store(Patient patientToStore);
    }
}
