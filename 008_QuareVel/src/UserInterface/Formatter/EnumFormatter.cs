/*
 * Turns enum values into display text, preferring a resource from the global resource enquirer,
 * then the member name, and optionally wrapping the result with a composite format string.
 */
using System;
using QuareVel.ResourceManager;

namespace QuareVel.UserInterface.Formatter
{
    public class EnumFormatter : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Returns itself only for ICustomFormatter, so string.Format sends each argument through
        /// Format below.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            if (formatType == typeof (ICustomFormatter))
                return this;

            return null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            return Format(arg as Enum, format);
        }

        public static string Format(Enum enumElement, string format = null)
        {
            string result = GlobalResourceEnquirer.Instance.GetResourceByName(enumElement) as string;

            if (string.IsNullOrEmpty(result) && enumElement != null)
            {
                // Fallback
                result = Enum.GetName(enumElement.GetType(), enumElement);
                // Combined flags or values without a named member have no name, so ToString
                // supplies the text.
                if (string.IsNullOrEmpty(result))
                    result = enumElement.ToString();
            }

            // The format is composite, e.g. "({0})" turns "Open" into "(Open)".
            if (!string.IsNullOrEmpty(format))
                result = string.Format(format, result);

            return result;
        }

        public static string Format<TEnum>(int? arg, string format = null) where TEnum : struct
        {
            if (arg.HasValue)
                try
                {
                    Type baseTyp = Enum.GetUnderlyingType(typeof (TEnum));
                    object o;
                    // Short-backed enums unbox from a boxed short. Other enums get the boxed int.
                    // A mismatch throws InvalidCastException, which yields an empty string, as a
                    // null argument does.
                    if (baseTyp == typeof (short) || baseTyp == typeof (ushort))
                        o = (short) arg.Value;
                    else
                        o = arg;

                    return Format((TEnum) o as Enum, format);
                }
                catch (InvalidCastException)
                {
                }

            return string.Empty;
        }
    }
}
