namespace QuareVel
{
    /// <summary>
    ///     External modules generated for user interfaces
    /// </summary>
    public static class UserInterfaceModules
    {
        /// <summary>
        ///     The mira patient browser. Location of the patient browser if the mira mode is active.
        /// </summary>
        public static string MiraPatientBrowser =
            "QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.KidsTestBrowser";

        /// <summary>
        ///     The patient editor. location. Editor for changing the patien data.
        /// </summary>
        public static string MiraPatientEditor =
            "QuareVel.PatientManagement.Mira.WindowsForms.PatientEditor.PatientEditor";

        /// <summary>
        ///     The default name of mira patient manageemnt windows form assembly
        /// </summary>
        public static string MiraPatientEditorAssemblyName = "QuareVel.dll";


        /// <summary>
        ///     The mira gdt configuration editor.
        ///     Control for modifying the GDT configuration.
        /// </summary>
        public static string MiraGdtConfigurationEditor =
            "QuareVel.DataExchange.GDT.WindowsForms.Configuration";
    }
}
