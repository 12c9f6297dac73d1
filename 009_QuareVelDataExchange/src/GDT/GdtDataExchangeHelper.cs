/*
 * Turns imported GDT token sets into Patient objects. CreateInstrumentPatients asks
 * DataExchangeManager to materialise GdtExaminationRequest6302 records from the tokens.
 * TransformGdtPatients then copies each record's fields onto a new patient created by
 * PatientFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.Contracts;
using QuareVel.DataExchange.Tokens;
using QuareVel.DataExchange.GDT.PersistenceLayer;
using QuareVel.PatientManagement;

namespace QuareVel.DataExchange.GDT
{
    public static class GdtDataExchangeHelper
    {
        /// <summary>
        /// Always returns a list, never null. Empty input returns an empty list without touching
        /// DataExchangeManager.
        /// </summary>
        public static IEnumerable<Patient> CreateInstrumentPatients(IEnumerable<DataExchangeTokenSet> gdtImportTokens)
        {
            Contract.Requires<ArgumentNullException>(gdtImportTokens!=null);

            var patients = new List<Patient>();

            if (!gdtImportTokens.Any())
            {
                return patients;
            }

            var gdtDataExchangeManager = DataExchangeManager.Instance;

            var gdtPatients = gdtDataExchangeManager.FetchFromTokenSets<GdtExaminationRequest6302>(gdtImportTokens);

            TransformGdtPatients(gdtPatients, patients);

            return patients;
        }

        /// <summary>
        /// Appends to the caller's list rather than replacing it, so patients already in the list
        /// are kept and the same record passed twice yields two patients.
        /// </summary>
        public static void TransformGdtPatients(List<GdtExaminationRequest6302> gdtPatients, List<Patient> patients)
        {
            Contract.Requires<ArgumentNullException>(gdtPatients!=null);
            Contract.Requires<ArgumentNullException>(patients != null);

            if(gdtPatients == null || !gdtPatients.Any())
                return;
    
            foreach (var gdtPatient in gdtPatients)
            {
                // PatientId, first name and name go to the factory. The remaining fields are
                // copied afterwards, onto the contact and its primary address.
                var newPatient = PatientFactory.CreatePatient(gdtPatient.PatientId, gdtPatient.Vorname, gdtPatient.Name);

                newPatient.PatientRecordNumber = gdtPatient.Patientennummer;
                newPatient.PatientContact.Title = gdtPatient.Titel;
                newPatient.PatientContact.DateOfBirth = gdtPatient.Geburtsdatum;
                newPatient.PatientContact.Weight = Convert.ToString(gdtPatient.Gewicht);
                newPatient.PatientContact.Height = Convert.ToString(gdtPatient.Groesse);
                newPatient.PatientContact.PrimaryAddress.City = gdtPatient.Wohnort;
                newPatient.PatientContact.PrimaryAddress.Address1 = gdtPatient.Strasse;

                // Gender code 1 maps to Male and 2 to Female. Any other code leaves whatever
                // gender the factory set.
                switch (gdtPatient.Geschlecht)
                {
                    case 1:
                    {
                        newPatient.PatientContact.EGender = Gender.Male;
                        break;
                    }
                    case 2:
                    {
                        newPatient.PatientContact.EGender = Gender.Female;
                        break;
                    }
                }

                patients.Add(newPatient);
            }
        }
    }
}
