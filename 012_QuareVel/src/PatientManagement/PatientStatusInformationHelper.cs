namespace QuareVel.PatientManagement {
    /// <summary>
    /// Turns status codes stored in PatientStatusInformation into display text.
    /// </summary>
    public class PatientStatusInformationHelper {
        /// <summary>
        /// Returns the result/diagnosis 
        /// </summary>
        public static string GetResult(int? diagnosis) {
            // A null or unrecognised code falls through and yields an empty string.
            switch (diagnosis) {
                case (int)Attribute.Guid.ResultDiagnosis: return "Diagnosis";
                case (int)Attribute.Guid.ResultInClarification: return "In Clarification";
                case (int)Attribute.Guid.ResultNormal: return "No Hearing Loss";
            }

            return  string.Empty;
        }

        /// <summary>
        /// Null or unknown attendance codes yield an empty string.
        /// </summary>
        public static string GetAttendance(int? attendance) {
            switch (attendance) {
                case (int)Attribute.Guid.AttendanceAttended: return "Attended";
                case (int)Attribute.Guid.AttendanceCanceled: return "Cancelled";
                case (int)Attribute.Guid.AttendanceNotAttended: return "Not Attended";
            }

            return string.Empty;
        }

        /// <summary>
        /// Null or unknown codes yield an empty string. The 12 month period is shown as "1 year",
        /// and ResultReferred is also mapped here.
        /// </summary>
        public static string GetReassessment(int? reassessment) {
            switch (reassessment) {
                case (int)Attribute.Guid.ReassessmentNone: return "None";
                case (int)Attribute.Guid.ReassessmentPeriod14Days: return "14 days";
                case (int)Attribute.Guid.ReassessmentPeriod1Month: return "1 month";
                case (int)Attribute.Guid.ReassessmentPeriod2Month: return "2 month";
                case (int)Attribute.Guid.ReassessmentPeriod3Month: return "3 month";
                case (int)Attribute.Guid.ReassessmentPeriod4Month: return "4 month";
                case (int)Attribute.Guid.ReassessmentPeriod6Month: return "6 month";
                case (int)Attribute.Guid.ReassessmentPeriod9Month: return "9 month";
                case (int)Attribute.Guid.ReassessmentPeriod12Month: return "1 year";
                case (int) Attribute.Guid.ResultReferred: return "Referred";                        
            }

            return string.Empty;
        }
    }
}
