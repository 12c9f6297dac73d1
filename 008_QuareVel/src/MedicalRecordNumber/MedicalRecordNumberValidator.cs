using QuareVel.UserInterface.Fields;

namespace QuareVel.MedicalRecordNumber
{
    /// <summary>
    /// Validate a medical record number
    /// </summary>
    public class MedicalRecordNumberValidator : ICustomValidator
    {
        public MedicalRecordTypes Type { get; set; }
        public bool Severity { get; set; }

        public MedicalRecordNumberValidator()
        {
            // Validation runs with Severity false unless a caller sets it.
            Severity = false;
        }

        #region ICustomValidator Members

        public bool Validate(object value)
        {
            // Only strings are checked; null and any other type fail without ever reaching the
            // helper.
            if (value is string)
            {
                // check if medical record number matches the validation
                if (MedicalRecordNumberHelper.Instance.IsMedicalRecordNumberValid((value as string), Type, Severity))
                {
                    return true;
                }
                return false;
            }
            else
            {
                // unknown object type, but should be checked
                return false;
            }
        }

        public string ErrorText { get; set; }

        #endregion
    }
}
