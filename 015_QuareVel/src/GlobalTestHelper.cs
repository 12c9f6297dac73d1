/*
 * Formats numbers together with a unit through the shared unit format resource.
 */
using System;
using QuareVel.Properties;
using System.Diagnostics.Contracts;

namespace QuareVel
{
    public static class GlobalTestHelper
    {
        #region Methods
        /// <summary>
        /// Below 1000 the value stays in hertz, and short text drops the unit. From 1000 upward the
        /// value is divided by 1000 and rounded to one decimal, so 1234 becomes 1.2 with a
        /// kilohertz unit.
        /// </summary>
        public static string GetFrequencyText(int frequency, bool useShortText)
        {
            double valueFrequency;
            string unitFrequency;

            if (frequency < 1000)
            {
                valueFrequency = frequency;
                unitFrequency = useShortText
                    ? String.Empty
                    : PathTestResources.Common_Abrevation_Hertz;
            }
            else
            {
                valueFrequency = Math.Round(frequency / 1000d, 1);
                unitFrequency = useShortText
                    ? PathTestResources.Common_Abrevation_ShortKiloHertz
                    : PathTestResources.Common_Abrevation_KiloHertz;
            }

            return string.Format(PathTestResources.Common_Unit_Format, valueFrequency, unitFrequency);
        }


        /// <summary>
        /// nullDefault applies only when the value is null and a default was given. Without a
        /// default, a null value is formatted as an empty string beside the unit.
        /// </summary>
        public static string FormatUnit(object value, string unit, string nullDefault = null)
        {
            return value == null && nullDefault != null
                ? nullDefault
                : string.Format(PathTestResources.Common_Unit_Format, value, unit);
        }
        #endregion
    }
}
