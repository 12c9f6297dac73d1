using System.Collections.Generic;

namespace QuareVel.SystemConfiguration.Model
{
    /// <summary>
    /// Defines the keywords that can be used to define the final file name of printet PDF files.
    /// A pattern can be defined in the system configuration implement the file name pattern
    /// using these keywords. A valid pattern could for example be
    /// <code>PatientGuid_CurrentDate_TestName</code>
    /// </summary>
    public static class PrintFileNameKeyword
    {
        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string PatientIdKeyword = "{PatientId}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string PatientHospitalIdKeyword = "{PatientHospitalId}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string PatientGuidKeyword = "{PatientGuid}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string PatientLastNameKeyword = "{PatientLastName}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string PatientFirstNameKeyword = "{PatientFirstName}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string PatientDoBKeyword = "{PatientDob}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string PatientGenderKeyword = "{PatientGender}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string CurrentDateKeyword = "{CurrentDate}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string TestNameKeyword = "{TestName}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string TestedEarKeyword = "{TestedEar}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string SocialSecurityNumberKeyword = "{MyNumber}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string ExaminerKeyword = "{Examiner}";

        /// <summary>
        /// Defines the valid keywords that can be used in a pattern to define
        /// the print file output.
        /// </summary>
        public static string ExaminationDateKeyword = "{ExaminationDate}";

        /// <summary>
        /// The collection of all supported keywords that can be used in a pattern to define the print file output.
        /// </summary>
        public static IEnumerable<string> AllKeywords = new List<string> {
            PatientIdKeyword,
            PatientHospitalIdKeyword,
            PatientGuidKeyword,
            PatientLastNameKeyword,
            PatientFirstNameKeyword,
            PatientDoBKeyword,
            PatientGenderKeyword,
            CurrentDateKeyword,
            TestNameKeyword,
            TestedEarKeyword,
            SocialSecurityNumberKeyword,
            ExaminerKeyword,
            ExaminationDateKeyword
        };
    }
}
