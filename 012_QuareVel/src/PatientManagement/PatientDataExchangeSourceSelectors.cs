/*
 * Declares a fixed set of data exchange source selectors, each pairing a Guid with a lazily
 * resolved localized label. The first group selects patients and audiology tests by scope: new,
 * all, selected, current patient or selected patients. The second group is flagged with
 * isTestDetailsSelector and selects test details instead. The fields are public static and not
 * readonly, so any code can replace an instance.
 */
using System;
using QuareVel.DataExchange;
using QuareVel.Properties;

namespace QuareVel.PatientManagement
{
    public static class PatientDataExchangeSourceSelectors
    {
        #region Properties

        #region All Patient-related Types

        /// <summary>
        /// The label is a lambda and not a string. This lets AppResources resolve it each time it
        /// is read, so it follows the current UI culture and not the one in effect at startup.
        /// </summary>
        public static DataExchangeSourceSelector NewAudiologyTestInformationOnly = new DataExchangeSourceSelector(new Guid("AA6744CE-5BD4-4B87-AF49-56BCDD4B8408"), () => AppResources.PatientDataExchangeSourceSelectors_New_tests_only);

        public static DataExchangeSourceSelector AllAudiologyTestInformation = new DataExchangeSourceSelector(new Guid("09BB5B10-8320-43F7-A7B9-648A7CB9E89E"), () => AppResources.PatientDataExchangeSourceSelectors_All_tests);

        public static DataExchangeSourceSelector SelectedAudiologyTestInformationCurrentPatient = new DataExchangeSourceSelector(new Guid("28CD1DCE-0B68-4696-AC1E-39508FDECBCA"), () => AppResources.PatientDataExchangeSourceSelectors_Selected_tests_of_current_patient);

        public static DataExchangeSourceSelector AllAudiologyTestInformationSelectedPatient = new DataExchangeSourceSelector(new Guid("7DC42BBB-73AB-40A3-8882-26F5ADCDC91B"), () => AppResources.PatientDataExchangeSourceSelectors_All_tests_of_selected_patients);

        public static DataExchangeSourceSelector NewAudiologyTestInformationSelectedPatient = new DataExchangeSourceSelector(new Guid("6DE94F45-3C52-4265-A128-FD2598440D97"), () => AppResources.PatientDataExchangeSourceSelectorst_New_tests_of_selected_patients);

        /// <summary>
        /// The "patients and tests" selectors cover whole patients together with their tests. The
        /// earlier ones address test information alone.
        /// </summary>
        public static DataExchangeSourceSelector AllPatientsAndTests = new DataExchangeSourceSelector(new Guid("68E416F2-AECE-4E5E-BCB5-1FB065A9905C"), () => AppResources.PatientDataExchangeSourceSelectors_All_patients_with_tests);

        public static DataExchangeSourceSelector ChangedPatientsAndTests = new DataExchangeSourceSelector(new Guid("83CEDBD8-B9AA-49AE-A720-7AF71F90F5DA"), () => AppResources.PatientDataExchangeSourceSelectors_Changed_patients_and_tests);

        public static DataExchangeSourceSelector SelectedPatientsAndTests = new DataExchangeSourceSelector(new Guid("9D37F11F-E2CD-403E-8DA8-DC6526141169"), () => AppResources.PatientDataExchangeSourceSelectors_Selected_patients_with_all_tests);

        #endregion

        #region All Test Details

        /// <summary>
        /// Has the same Guid and the same label lambda as AllAudiologyTestInformation. The only
        /// difference between the two is isTestDetailsSelector: true.
        /// </summary>
        public static DataExchangeSourceSelector AllTestDetails = new DataExchangeSourceSelector(new Guid("09BB5B10-8320-43F7-A7B9-648A7CB9E89E"), () => AppResources.PatientDataExchangeSourceSelectors_All_tests, isTestDetailsSelector:true);

        public static DataExchangeSourceSelector SelectedTestDetailsCurrentPatient = new DataExchangeSourceSelector(new Guid("FCF66C3F-8B55-43F3-827F-40925AC8ED8B"), () => AppResources.PatientDataExchangeSourceSelectors_Selected_test_details_of_current_patient, isTestDetailsSelector: true);

        public static DataExchangeSourceSelector AllTestDetailsSelectedPatient = new DataExchangeSourceSelector(new Guid("DBDC8296-DB08-42B1-98CE-340827BD014D"), () => AppResources.PatientDataExchangeSourceSelectors_All_test_details_of_selected_patients, isTestDetailsSelector: true);

        #endregion

        #endregion
    }
}
