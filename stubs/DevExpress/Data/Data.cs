// Stand-in for DevExpress.Data (DevExpress 13.2, not served): the sort order of a column, the selection change of a
// view, and reading data: a field path of a row, and simple criteria ("[Field] op value" terms joined by And) that
// grid filters and report formatting rules use.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.Data
{
    /// <summary>The sort order of a column.</summary>
    public enum ColumnSortOrder { None, Ascending, Descending }

    /// <summary>The selection changed.</summary>
    public class SelectionChangedEventArgs : System.EventArgs
    {
    }

    /// <summary>Handles a selection change.</summary>
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>Reads and writes a field of a row (a property path, or a column of a data row).</summary>
    internal static class FieldAccess
    {
        /// <summary>The value of <paramref name="field"/> in <paramref name="row"/>.</summary>
        public static object GetValue(object row, string field)
        {
            if (row == null || string.IsNullOrEmpty(field))
            {
                return null;
            }

            object current = row;
            foreach (var part in field.Split('.'))
            {
                if (current == null)
                {
                    return null;
                }

                var property = TypeDescriptor.GetProperties(current).Find(part, true);
                if (property == null)
                {
                    return null;
                }

                current = property.GetValue(current);
            }

            return current;
        }

        /// <summary>Sets <paramref name="field"/> of <paramref name="row"/> when it can be written.</summary>
        public static void SetValue(object row, string field, object value)
        {
            if (row == null || string.IsNullOrEmpty(field))
            {
                return;
            }

            int dot = field.LastIndexOf('.');
            var owner = dot < 0 ? row : GetValue(row, field.Substring(0, dot));
            var property = owner == null ? null : TypeDescriptor.GetProperties(owner).Find(field.Substring(dot + 1), true);
            if (property == null || property.IsReadOnly)
            {
                return;
            }

            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (value != null && !type.IsInstanceOfType(value))
            {
                value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
            }

            property.SetValue(owner, value);
        }
    }

    /// <summary>Evaluates simple criteria against a row.</summary>
    internal static class Criteria
    {
        /// <summary>
        /// Whether <paramref name="condition"/> holds for <paramref name="row"/>: true or false, or null when the
        /// condition is empty or not of the form "[Field] op value [And ...]" (op: = &lt;&gt; &lt; &lt;= &gt; &gt;=).
        /// </summary>
        public static bool? Evaluate(string condition, object row)
        {
            if (string.IsNullOrWhiteSpace(condition))
            {
                return null;
            }

            foreach (var term in Regex.Split(condition, @"\s+[Aa][Nn][Dd]\s+"))
            {
                var match = Regex.Match(term.Trim(), @"^\[(?<field>[^\]]+)\]\s*(?<op><>|<=|>=|==|=|<|>)\s*(?<value>.+)$");
                if (!match.Success)
                {
                    return null;
                }

                var value = FieldAccess.GetValue(row, match.Groups["field"].Value);
                var literal = match.Groups["value"].Value.Trim().Trim('\'', '#');
                int order;
                if (value is IConvertible && !(value is string) && double.TryParse(literal, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                {
                    order = Convert.ToDouble(value, CultureInfo.InvariantCulture).CompareTo(number);
                }
                else
                {
                    order = string.Compare(Convert.ToString(value, CultureInfo.InvariantCulture), literal, StringComparison.OrdinalIgnoreCase);
                }

                bool holds;
                switch (match.Groups["op"].Value)
                {
                    case "=":
                    case "==": holds = order == 0; break;
                    case "<>": holds = order != 0; break;
                    case "<": holds = order < 0; break;
                    case "<=": holds = order <= 0; break;
                    case ">": holds = order > 0; break;
                    default: holds = order >= 0; break;
                }

                if (!holds)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
