/*
 * Converts a raw value into the CLR form of a DataTypes column type. GetDataExchangeDataType maps
 * the enum to a CLR type, and CreateInstanceWithValue picks a conversion branch from that type.
 * The public CreateInstance overloads differ only in where the date format comes from.
 * GetPrimitiveType maps an array kind to its element kind. A skipped or rejected conversion
 * produces null rather than a default value, while format and overflow errors from the conversion
 * calls reach the caller.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using QuareVel.DataExchange.Description;

namespace QuareVel.DataExchange
{
    public class DataTypeHelper
    {
        public static object CreateInstance(DataTypes dataType, object value)
        {
            // An empty format means a DateTime type always yields null here, since the DateTime
            // branch needs a format to parse with.
            return CreateInstanceWithValue(dataType, string.Empty, value);
        }

        public static object CreateInstance(ColumnDescriptionBase columnDescription, object value)
        {
            // columnDescription is dereferenced directly, so null throws NullReferenceException;
            // its InputFormat drives DateTime parsing.
            return CreateInstanceWithValue(columnDescription.DataType, columnDescription.InputFormat, value);
        }

        /// <summary>
        /// Example: Int16Array gives Int16 and DateArray gives Date; any non-array kind, such as
        /// Int32, is returned unchanged.
        /// </summary>
        public static DataTypes GetPrimitiveType(DataTypes dataType)
        {
            switch (dataType)
            {
                case DataTypes.Int8Array:
                    return DataTypes.Int8;
                case DataTypes.UInt8Array:
                    return DataTypes.UInt8;
                case DataTypes.Int16Array:
                    return DataTypes.Int16;
                case DataTypes.UInt16Array:
                    return DataTypes.UInt16;
                case DataTypes.Int32Array:
                    return DataTypes.Int32;
                case DataTypes.UInt32Array:
                    return DataTypes.UInt32;
                case DataTypes.Int64Array:
                    return DataTypes.Int64;
                case DataTypes.UInt64Array:
                    return DataTypes.UInt64;
                case DataTypes.FloatArray:
                    return DataTypes.Float;
                case DataTypes.DateArray:
                    return DataTypes.Date;
                case DataTypes.DateTimeArray:
                    return DataTypes.DateTime;
                default:
                    return dataType;
            }
        }

        /// <summary>
        /// Kinds not listed, for example Int32Array, Int64 or DateArray, fall through to object, as
        /// do both string kinds; Fract16 is held as float.
        /// </summary>
        private static Type GetDataExchangeDataType(DataTypes dataType)
        {
            switch (dataType)
            {
                case DataTypes.Guid:
                    return typeof (Guid);
                case DataTypes.Boolean:
                    return typeof (bool);
                case DataTypes.String:
                    return typeof (object);
                case DataTypes.StringAscii:
                    return typeof (object);
                case DataTypes.Int8:
                    return typeof (sbyte);
                case DataTypes.Int8Array:
                    return typeof (sbyte[]);
                case DataTypes.UInt8:
                    return typeof (byte);
                case DataTypes.UInt8Array:
                    return typeof (byte[]);
                case DataTypes.Int16:
                    return typeof (short);
                case DataTypes.Int16Array:
                    return typeof (short[]);
                case DataTypes.UInt16:
                    return typeof (ushort);
                case DataTypes.UInt16Array:
                    return typeof (ushort[]);
                case DataTypes.Int32:
                    return typeof (int);
                case DataTypes.UInt32:
                    return typeof (uint);
                case DataTypes.Float:
                    return typeof (float);
                case DataTypes.FloatArray:
                    return typeof (float[]);
                case DataTypes.DateTime:
                    return typeof (DateTime);
                case DataTypes.Fract16:
                    return typeof (float);
                default:
                    return typeof (object);
            }
        }

        private static object CreateInstanceWithValue(DataTypes dataType, string format, object value)
        {
            var type = GetDataExchangeDataType(dataType);
            var length = 0;
            object convertedValue = null;
            object instance;

            // A NotSupportedException from NullableConverter is swallowed and leaves
            // convertedValue null; other exceptions propagate.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof (Nullable<>))
            {
                var nullableConverter = new NullableConverter(type);
                try
                {
                    convertedValue = nullableConverter.ConvertFrom(value);
                }
                // ReSharper disable once EmptyGeneralCatchClause
                catch (NotSupportedException)
                {
                    
                }
            }
            else if (type.IsArray)
            {
                // A value that is not an Array leaves convertedValue null and length at zero.
                var arrayValue = value as Array;
                var elementType = type.GetElementType();

                if (arrayValue != null)
                {
                    var array = Array.CreateInstance(elementType, arrayValue.Length);
                    length = arrayValue.Length;
                    for (int i = 0; i < length; i++)
                    {
                        // Each element goes through Convert.ChangeType; for example, an int array
                        // {1, 2} for Int16Array becomes a short array {1, 2}, while an element
                        // outside the short range throws OverflowException.
                        object elem = Convert.ChangeType(arrayValue.GetValue(i), elementType);
                        array.SetValue(elem, i);
                    }
                    convertedValue = array;
                }
            }
            else if (type == typeof (DateTime))
            {
                DateTime tmp;
                // Only a string in exactly the given format under en-US culture is parsed; a
                // non-matching string, a missing format or a value that is already a DateTime all
                // leave convertedValue null.
                if (!string.IsNullOrEmpty(format) && value is string &&
                    DateTime.TryParseExact(value as string, format, new CultureInfo("en-US"), DateTimeStyles.None, out tmp))
                {
                    convertedValue = tmp;
                }
            }
            else if (type == typeof (Guid) && value is string)
            {
                // The Guid constructor throws FormatException on a malformed string; a non-string
                // value skips this branch and, since a Guid is not IConvertible, is passed through
                // unchanged by the final branch.
                convertedValue = new Guid(value as string);
            }
            else if (value is IConvertible)
            {
                // Example: the string "42" with Int16 becomes (short)42; invalid text or an
                // out-of-range number throws. A null value is not IConvertible and reaches the
                // final branch as null.
                convertedValue = Convert.ChangeType(value, type);
            }
            else
            {
                convertedValue = value;
            }

            // For every type the mapping returns, the created instance is non-null, so the
            // assignment below always replaces it and the method returns convertedValue.
            if (!type.IsArray)
            {
                instance = Activator.CreateInstance(type);
            }
            else
            {
                instance = Array.CreateInstance(type, length);
            }

            if (instance != null)
            {
                instance = convertedValue;
            }

            return instance;
        }
    }
}
