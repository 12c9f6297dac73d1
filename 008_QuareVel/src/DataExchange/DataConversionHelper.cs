using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Converts the values read from or written to a data exchange stream.
    /// </summary>
    public static class DataConversionHelper
    {
        #region Methods

        /// <summary>
        /// Tries to convert <paramref name="value"/> to <typeparamref name="TV"/>, or to the type of
        /// the context's target property when one is given (then <typeparamref name="TV"/> must be
        /// able to hold it, as <see cref="object"/> does). Null and empty text convert to the
        /// default value of the target type.
        /// </summary>
        /// <typeparam name="TV">The type of the converted value.</typeparam>
        /// <param name="value">The value to convert.</param>
        /// <param name="convertedValue">The converted value, or the default of <typeparamref name="TV"/>.</param>
        /// <param name="context">The optional conversion context.</param>
        /// <returns><c>true</c> if the value could be converted, otherwise <c>false</c>.</returns>
        public static bool TryConvertValue<TV>(object value, out TV convertedValue, DataConversionContext context = null)
        {
            convertedValue = default(TV);

            var targetType = typeof(TV);
            if (context != null && context.TargetSettings.PropertyInfo != null)
            {
                targetType = context.TargetSettings.PropertyInfo.PropertyType;
            }

            var text = value as string;
            if (text != null && context != null && context.SourceSettings.TrimSpaces)
            {
                value = text = text.Trim();
            }

            object result;
            if (!TryConvertValue(value, targetType, null, out result))
            {
                return false;
            }

            if (result != null && !(result is TV))
            {
                return false;
            }

            convertedValue = (TV)result;
            return true;
        }

        /// <summary>
        /// Tries to convert <paramref name="value"/> to <paramref name="targetType"/>. A text value
        /// becomes a date with <paramref name="format"/> when one is given; the format may be written
        /// as a composite format, "{0:dd}{0:MM}{0:yyyy}" reads as "ddMMyyyy".
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="format">The optional format of a text value.</param>
        /// <param name="convertedValue">The converted value.</param>
        /// <returns><c>true</c> if the value could be converted, otherwise <c>false</c>.</returns>
        public static bool TryConvertValue(object value, Type targetType, string format, out object convertedValue)
        {
            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            var text = value as string;
            convertedValue = null;

            if (value == null || (text != null && text.Length == 0 && type != typeof(string)))
            {
                // Null fits every reference and nullable type; a value type gets its default.
                convertedValue = type == targetType && type.IsValueType ? Activator.CreateInstance(type) : null;
                return true;
            }

            if (targetType.IsInstanceOfType(value))
            {
                convertedValue = value;
                return true;
            }

            try
            {
                if (type == typeof(string))
                {
                    convertedValue = string.IsNullOrEmpty(format) ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Format(CultureInfo.InvariantCulture, format, value);
                }
                else if (text != null && type == typeof(DateTime) && !string.IsNullOrEmpty(format))
                {
                    convertedValue = DateTime.ParseExact(text, Regex.Replace(format, @"\{0:([^}]*)\}", "$1"), CultureInfo.InvariantCulture);
                }
                else if (type.IsEnum)
                {
                    convertedValue = text != null ? Enum.Parse(type, text, true) : Enum.ToObject(type, value);
                }
                else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    convertedValue = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                }
                else
                {
                    var converter = TypeDescriptor.GetConverter(type);
                    if (!converter.CanConvertFrom(value.GetType()))
                    {
                        return false;
                    }

                    convertedValue = converter.ConvertFrom(null, CultureInfo.InvariantCulture, value);
                }

                return true;
            }
            catch (FormatException)
            {
            }
            catch (InvalidCastException)
            {
            }
            catch (OverflowException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (NotSupportedException)
            {
            }

            return false;
        }

        #endregion
    }
}
