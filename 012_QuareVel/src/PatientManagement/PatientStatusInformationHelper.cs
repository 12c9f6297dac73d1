/*
 * Turns nullable tracking codes from DefaultDataValues into fixed English labels for result,
 * attendance and reassessment. The static methods keep no state, and any unmatched code, null
 * included, yields an empty string.
 */
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.PatientManagement {
    public class PatientStatusInformationHelper {
        /// <summary>
        /// Returns the result/diagnosis 
        /// </summary>
        public static string GetResult(int? diagnosis) {
            // A null diagnosis matches none of the constant cases, so it falls through to the
            // empty-string return below.
            switch (diagnosis) {
                case (int)DefaultDataValues.TrackingResultDiagnosis: return "Diagnosis";
                case (int)DefaultDataValues.TrackingResultInClarification: return "In Clarification";
                case (int)DefaultDataValues.TrackingResultNoHearingLoss: return "No Hearing Loss";
            }

            // Empty rather than null, so callers cannot tell an unknown code from null input by
            // the return value alone.
            return  string.Empty;
        }

        public static string GetAttendance(int? attendance) {
            // The attendance codes must be distinct constants for this switch to compile; any
            // other value falls through.
            switch (attendance) {
                case (int)DefaultDataValues.TrackingAttendanceAttended: return "Attended";
                case (int)DefaultDataValues.TrackingAttendanceCancelled: return "Cancelled";
                case (int)DefaultDataValues.TrackingAttendanceNotAttended: return "Not Attended";
            }

            return string.Empty;
        }

        /// <summary>
        /// Null or unknown codes yield an empty string. The 12 month period is shown as "1 year",
        /// and the referral (TrackingReassessmentReferred) is also mapped here.
        /// </summary>
        public static string GetReassessment(int? reassessment) {
            // The labels are hard-coded, so a new reassessment code in DefaultDataValues shows as
            // blank until a case is added here.
            switch (reassessment) {
                case (int)DefaultDataValues.TrackingReassessmentNone: return "None";
                case (int)DefaultDataValues.TrackingReassessment14Days: return "14 days";
                case (int)DefaultDataValues.TrackingReassessment1Month: return "1 month";
                case (int)DefaultDataValues.TrackingReassessment2Month: return "2 month";
                case (int)DefaultDataValues.TrackingReassessment3Month: return "3 month";
                case (int)DefaultDataValues.TrackingReassessment4Month: return "4 month";
                case (int)DefaultDataValues.TrackingReassessment6Month: return "6 month";
                case (int)DefaultDataValues.TrackingReassessment9Month: return "9 month";
                case (int)DefaultDataValues.TrackingReassessment1Year: return "1 year";
                case (int)DefaultDataValues.TrackingReassessmentReferred: return "Referred";                        
            }

            return string.Empty;
        }
    }
}
