using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using QuareVel.Singleton;

namespace QuareVel.MedicalRecordNumber
{
    /// <summary>
    /// Checks medical record numbers against the format of their type: the UK NHS number, the
    /// Danish CPR number, the German health insurance number and the Turkish identity number.
    /// With severity, the check digits are verified as well.
    /// </summary>
    public class MedicalRecordNumberHelper
    {
        private MedicalRecordNumberHelper()
        {
        }

        public static MedicalRecordNumberHelper Instance
        {
            get { return Singleton<MedicalRecordNumberHelper>.Instance; }
        }

        /// <summary>
        /// Tells whether the number is valid for the type; any number is valid for
        /// <see cref="MedicalRecordTypes.None"/>.
        /// </summary>
        /// <param name="number">The medical record number; blanks and dashes are ignored.</param>
        /// <param name="type">The type of the number.</param>
        /// <param name="severity">if set to <c>true</c> the check digits are verified too.</param>
        public bool IsMedicalRecordNumberValid(string number, MedicalRecordTypes type, bool severity)
        {
            string value = (number ?? string.Empty).Replace(" ", string.Empty).Replace("-", string.Empty).ToUpperInvariant();
            int[] digits = value.Where(char.IsDigit).Select(c => c - '0').ToArray();
            switch (type)
            {
                case MedicalRecordTypes.MedicalResearchCouncilUnitedKingdom:
                    // NHS number: 10 digits, the last is 11 - (sum of digit * (10 - position)) mod 11.
                    return Regex.IsMatch(value, @"^\d{10}$") && (!severity || (11 - Enumerable.Range(0, 9).Sum(i => digits[i] * (10 - i)) % 11) % 11 == digits[9]);
                case MedicalRecordTypes.CprDk:
                    // CPR number: DDMMYY and 4 digits; the check of the weights 4,3,2,7,6,5,4,3,2,1 is no longer issued for all numbers.
                    return Regex.IsMatch(value, @"^\d{10}$")
                        && DateTime.TryParseExact(value.Substring(0, 6), "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out _)
                        && (!severity || new[] { 4, 3, 2, 7, 6, 5, 4, 3, 2, 1 }.Select((w, i) => w * digits[i]).Sum() % 11 == 0);
                case MedicalRecordTypes.Germany:
                    // Health insurance number: a letter and 9 digits; the last is the check digit of
                    // the letter's two digit position and the 8 digits, weighted 1,2,1,2,... with digit sums.
                    if (!Regex.IsMatch(value, @"^[A-Z]\d{9}$"))
                    {
                        return false;
                    }
                    int letter = value[0] - 'A' + 1;
                    int[] checkedDigits = new[] { letter / 10, letter % 10 }.Concat(digits.Take(8)).ToArray();
                    return !severity || checkedDigits.Select((d, i) => d * (i % 2 == 0 ? 1 : 2)).Sum(p => p / 10 + p % 10) % 10 == digits[8];
                case MedicalRecordTypes.Turkey:
                    // Identity number: 11 digits not starting with 0, the last two are check digits.
                    return Regex.IsMatch(value, @"^[1-9]\d{10}$")
                        && (!severity || (((digits[0] + digits[2] + digits[4] + digits[6] + digits[8]) * 7 - (digits[1] + digits[3] + digits[5] + digits[7])) % 10 + 10) % 10 == digits[9]
                            && digits.Take(10).Sum() % 10 == digits[10]);
                default:
                    return true;
            }
        }
    }
}
