using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuareVel.DataExchange;
using QuareVel.Type1077.Properties;

namespace QuareVel.Type1077.DataExchange
{
    /// <summary>
    /// Converts between .NET values and the byte layout of the Type1077 instruments: integers and
    /// floats in little-endian order, 8-bit text (String8, StringAscii) as Latin-1, other text as
    /// UTF-16LE, GUIDs as their 16 bytes, date and time as year (2 bytes), month, day, hour,
    /// minute, second; a short date of three bytes (as on the probes) is read as year - 1900,
    /// month, day.
    /// </summary>
    public static class DataConverter
    {
        #region Constants

        /// <summary>
        /// Number of bytes of a date and time on the instrument.
        /// </summary>
        private const int DateTimeSize = 7;

        /// <summary>
        /// Number of bytes of a short date (year - 1900, month, day) on the instrument.
        /// </summary>
        private const int ShortDateSize = 3;

        /// <summary>
        /// The encoding of 8-bit text.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        #endregion

        #region Instrument to .NET

        /// <summary>
        /// Reads an unsigned 16-bit value at <paramref name="offset"/>.
        /// </summary>
        /// <exception cref="DataConverterException">The data is too short.</exception>
        public static ushort ToUInt16(byte[] data, int offset)
        {
            return (ushort)ReadInteger(data, offset, 2);
        }

        /// <summary>
        /// Reads a signed 16-bit value at <paramref name="offset"/>.
        /// </summary>
        /// <exception cref="DataConverterException">The data is too short.</exception>
        public static short ToInt16(byte[] data, int offset)
        {
            return (short)ReadInteger(data, offset, 2);
        }

        /// <summary>
        /// Reads an unsigned 32-bit value at <paramref name="offset"/>.
        /// </summary>
        /// <exception cref="DataConverterException">The data is too short.</exception>
        public static uint ToUInt32(byte[] data, int offset)
        {
            return (uint)ReadInteger(data, offset, 4);
        }

        /// <summary>
        /// Reads a single precision float from the first four bytes.
        /// </summary>
        /// <exception cref="DataConverterException">The data is too short.</exception>
        public static float ToFloat(byte[] data)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes((uint)ReadInteger(data, 0, 4)), 0);
        }

        /// <summary>
        /// Reads the 16 bytes of a GUID at <paramref name="offset"/>.
        /// </summary>
        /// <exception cref="DataConverterException">The data is too short.</exception>
        public static Guid ToGuid(byte[] data, int offset)
        {
            CheckLength(data, offset, 16);
            var bytes = new byte[16];
            Array.Copy(data, offset, bytes, 0, 16);
            return new Guid(bytes);
        }

        /// <summary>
        /// Reads a text in the given encoding; it ends at the first zero character.
        /// </summary>
        public static string ToString(byte[] data, Encoding encoding)
        {
            if (data == null)
            {
                return null;
            }

            var text = encoding.GetString(data);
            var end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }

        /// <summary>
        /// Reads every byte as a signed 8-bit value.
        /// </summary>
        public static sbyte[] ToInt8Array(byte[] data)
        {
            return data == null ? new sbyte[0] : data.Select(b => unchecked((sbyte)b)).ToArray();
        }

        /// <summary>
        /// Reads a date and time at <paramref name="offset"/>, or a short date when only three to
        /// six bytes are left. An erased or invalid date gives null.
        /// </summary>
        public static DateTime? ToDateTime(byte[] data, int offset)
        {
            try
            {
                if (data != null && data.Length - offset >= DateTimeSize)
                {
                    return new DateTime(ToUInt16(data, offset), data[offset + 2], data[offset + 3], data[offset + 4], data[offset + 5], data[offset + 6]);
                }

                if (data != null && data.Length - offset >= ShortDateSize)
                {
                    return new DateTime(data[offset] + 1900, data[offset + 1], data[offset + 2]);
                }
            }
            catch (ArgumentOutOfRangeException)
            {
            }

            return null;
        }

        /// <summary>
        /// Reads a value of the natural .NET type of <paramref name="dataType"/> (for example a
        /// ushort for UInt16 or Word) from the start of <paramref name="data"/>; bytes after the
        /// value are ignored.
        /// </summary>
        /// <exception cref="DataConverterException">The data is too short or the type unknown.</exception>
        public static object GetValue(DataTypes dataType, byte[] data)
        {
            return GetValue(GetNaturalType(dataType), dataType, data);
        }

        /// <summary>
        /// Reads a field of the instrument in the layout of <paramref name="dataType"/> and converts
        /// it to <paramref name="propertyType"/>. Empty data gives null. For a list type (the
        /// property of a repeatable field, filled one field at a time) the field is converted to
        /// the list's element type.
        /// </summary>
        /// <exception cref="DataConverterException">The data can't be converted.</exception>
        public static object GetValue(Type propertyType, DataTypes dataType, byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }

            var targetType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            if (targetType.IsGenericType && targetType.GetGenericTypeDefinition() == typeof(List<>))
            {
                return GetValue(targetType.GetGenericArguments()[0], dataType, data);
            }

            try
            {
                if (targetType == typeof(string))
                {
                    if (IsText(dataType))
                    {
                        return ToString(data, IsEightBitText(dataType) ? Latin1 : Encoding.Unicode);
                    }

                    var value = GetValue(GetNaturalType(dataType), dataType, data);
                    return value == null ? null : Convert.ToString(value);
                }

                if (targetType == typeof(Guid))
                {
                    return ToGuid(data, 0);
                }

                if (targetType == typeof(DateTime))
                {
                    return ToDateTime(data, 0);
                }

                if (targetType == typeof(byte[]))
                {
                    return data.ToArray();
                }

                if (targetType == typeof(sbyte[]))
                {
                    return ToInt8Array(data);
                }

                if (targetType.IsArray)
                {
                    return ToArray(targetType.GetElementType(), dataType, data);
                }

                if (targetType == typeof(float) || targetType == typeof(double))
                {
                    double number;
                    if (dataType == DataTypes.Fract16)
                    {
                        number = ReadInteger(data, 0, 2, true) / 32768d;
                    }
                    else if (dataType == DataTypes.Double || (GetSize(dataType) == 0 && data.Length >= 8))
                    {
                        number = BitConverter.Int64BitsToDouble(ReadInteger(data, 0, 8));
                    }
                    else if (dataType == DataTypes.Float || dataType == DataTypes.FloatArray || GetSize(dataType) == 0)
                    {
                        number = ToFloat(data);
                    }
                    else
                    {
                        number = ReadInteger(data, 0, GetSize(dataType), IsSigned(dataType));
                    }

                    return Convert.ChangeType(number, targetType);
                }

                // A field shorter than its type (or of a non-numeric type) is read with the bytes
                // it has, as the low bytes of its type (unsigned: the record identifier 0x80CE
                // stays 32974).
                var size = GetSize(dataType);
                var integer = ReadInteger(data, 0, size > 0 && size <= data.Length ? size : Math.Min(data.Length, 8), IsSigned(dataType) && size > 0 && size <= data.Length);
                if (targetType == typeof(bool))
                {
                    return integer != 0;
                }

                if (targetType.IsEnum)
                {
                    return Enum.ToObject(targetType, integer);
                }

                return Convert.ChangeType(unchecked(ToUnsignedIfNeeded(integer, targetType)), targetType);
            }
            catch (DataConverterException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new DataConverterException(string.Format(Resources.DataConversionFailure_Net2Instrument, ex.Message), ex);
            }
        }

        #endregion

        #region .NET to instrument

        /// <summary>
        /// Gets the bytes of a text as UTF-16LE.
        /// </summary>
        public static byte[] GetByteArray(this string value)
        {
            return value == null ? new byte[0] : Encoding.Unicode.GetBytes(value);
        }

        /// <summary>
        /// Gets the seven bytes of a date and time.
        /// </summary>
        public static byte[] GetByteArray(this DateTime value)
        {
            var bytes = new List<byte>(GetByteArray((ushort)value.Year));
            bytes.AddRange(new[] { (byte)value.Month, (byte)value.Day, (byte)value.Hour, (byte)value.Minute, (byte)value.Second });
            return bytes.ToArray();
        }

        /// <summary>
        /// Gets the two bytes of an unsigned 16-bit value.
        /// </summary>
        public static byte[] GetByteArray(this ushort value)
        {
            return WriteInteger(value, 2);
        }

        /// <summary>
        /// Gets the two bytes of a signed 16-bit value.
        /// </summary>
        public static byte[] GetByteArray(this short value)
        {
            return WriteInteger(value, 2);
        }

        /// <summary>
        /// Gets the four bytes of an unsigned 32-bit value.
        /// </summary>
        public static byte[] GetByteArray(this uint value)
        {
            return WriteInteger(value, 4);
        }

        /// <summary>
        /// Gets the four bytes of a signed 32-bit value.
        /// </summary>
        public static byte[] GetByteArray(this int value)
        {
            return WriteInteger(value, 4);
        }

        /// <summary>
        /// Gets the bytes of a value by its runtime type (see the typed overloads); a byte array is
        /// taken as it is, a GUID as its 16 bytes, a float as IEEE 754 single.
        /// </summary>
        /// <exception cref="DataConverterException">The type isn't supported.</exception>
        public static byte[] GetByteArray(object value)
        {
            if (value == null)
            {
                return new byte[0];
            }

            if (value is string) { return GetByteArray((string)value); }
            if (value is DateTime) { return GetByteArray((DateTime)value); }
            if (value is byte[]) { return ((byte[])value).ToArray(); }
            if (value is Guid) { return ((Guid)value).ToByteArray(); }
            if (value is bool) { return new[] { (byte)((bool)value ? 1 : 0) }; }
            if (value is byte || value is sbyte) { return WriteInteger(Convert.ToInt64(value), 1); }
            if (value is short || value is ushort) { return WriteInteger(Convert.ToInt64(value), 2); }
            if (value is int || value is uint || value is Enum) { return WriteInteger(Convert.ToInt64(value), 4); }
            if (value is long) { return WriteInteger((long)value, 8); }
            if (value is ulong) { return WriteInteger(unchecked((long)(ulong)value), 8); }
            if (value is float || value is double) { return BitConverter.GetBytes(Convert.ToSingle(value)); }

            throw new DataConverterException(Resources.DataConverter_DataConversionFailure_Net2Dsp_InvalidDataType);
        }

        /// <summary>
        /// Gets the bytes of <paramref name="value"/> in the layout of <paramref name="dataType"/>.
        /// </summary>
        /// <exception cref="DataConverterException">The value can't be converted.</exception>
        public static byte[] GetByteArray(object value, DataTypes dataType)
        {
            if (value == null)
            {
                return new byte[0];
            }

            try
            {
                if (value is byte[])
                {
                    return ((byte[])value).ToArray();
                }

                // The elements of an array follow one another, each in the layout of the type.
                if (value is Array)
                {
                    return ((Array)value).Cast<object>().SelectMany(v => GetByteArray(v, dataType)).ToArray();
                }

                if (IsText(dataType))
                {
                    var text = Convert.ToString(value);
                    return IsEightBitText(dataType) ? Latin1.GetBytes(text) : GetByteArray(text);
                }

                var size = GetSize(dataType);
                if (size > 0 && !(value is DateTime) && !(value is Guid) && !(value is float) && !(value is double))
                {
                    return WriteInteger(value is ulong ? unchecked((long)(ulong)value) : Convert.ToInt64(value), size);
                }

                return GetByteArray(value);
            }
            catch (DataConverterException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new DataConverterException(string.Format(Resources.DataConversionFailure_Net2Instrument, ex.Message), ex);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Gets the number of bytes of a numeric data type, or 0 for text, dates and arrays.
        /// </summary>
        private static int GetSize(DataTypes dataType)
        {
            switch (dataType)
            {
                case DataTypes.Boolean:
                case DataTypes.Int8:
                case DataTypes.UInt8:
                case DataTypes.Int8Array:
                case DataTypes.UInt8Array:
                    return 1;
                case DataTypes.Int16:
                case DataTypes.UInt16:
                case DataTypes.Int16Array:
                case DataTypes.UInt16Array:
                case DataTypes.Fract16:
                    return 2;
                case DataTypes.Int32:
                case DataTypes.UInt32:
                case DataTypes.Int32Array:
                case DataTypes.UInt32Array:
                case DataTypes.Float:
                case DataTypes.FloatArray:
                    return 4;
                case DataTypes.Int64:
                case DataTypes.UInt64:
                case DataTypes.Int64Array:
                case DataTypes.UInt64Array:
                case DataTypes.Double:
                    return 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gets the .NET type that a data type is read as when no property type is given.
        /// </summary>
        private static Type GetNaturalType(DataTypes dataType)
        {
            switch (dataType)
            {
                case DataTypes.Guid: return typeof(Guid);
                case DataTypes.Boolean: return typeof(bool);
                case DataTypes.String:
                case DataTypes.StringAscii: return typeof(string);
                case DataTypes.StringArray: return typeof(string[]);
                case DataTypes.Int8: return typeof(sbyte);
                case DataTypes.Int8Array: return typeof(sbyte[]);
                case DataTypes.UInt8: return typeof(byte);
                case DataTypes.UInt8Array: return typeof(byte[]);
                case DataTypes.Int16:
                case DataTypes.Fract16: return typeof(short);
                case DataTypes.Int16Array: return typeof(short[]);
                case DataTypes.UInt16: return typeof(ushort);
                case DataTypes.UInt16Array: return typeof(ushort[]);
                case DataTypes.Int32: return typeof(int);
                case DataTypes.Int32Array: return typeof(int[]);
                case DataTypes.UInt32: return typeof(uint);
                case DataTypes.UInt32Array: return typeof(uint[]);
                case DataTypes.Int64: return typeof(long);
                case DataTypes.Int64Array: return typeof(long[]);
                case DataTypes.UInt64: return typeof(ulong);
                case DataTypes.UInt64Array: return typeof(ulong[]);
                case DataTypes.Float: return typeof(float);
                case DataTypes.FloatArray: return typeof(float[]);
                case DataTypes.Double: return typeof(double);
                case DataTypes.DateTime:
                case DataTypes.Date: return typeof(DateTime?);
                case DataTypes.DateArray:
                case DataTypes.DateTimeArray: return typeof(DateTime[]);
                default:
                    throw new DataConverterException(Resources.DataConverter_DataConversionFailure_Net2Dsp_InvalidDataType);
            }
        }

        private static bool IsText(DataTypes dataType)
        {
            return dataType == DataTypes.Empty || dataType == DataTypes.String || dataType == DataTypes.StringAscii || dataType == DataTypes.StringArray;
        }

        private static bool IsEightBitText(DataTypes dataType)
        {
            return dataType == DataTypes.StringAscii;
        }

        private static bool IsSigned(DataTypes dataType)
        {
            switch (dataType)
            {
                case DataTypes.Int8:
                case DataTypes.Int8Array:
                case DataTypes.Int16:
                case DataTypes.Int16Array:
                case DataTypes.Fract16:
                case DataTypes.Int32:
                case DataTypes.Int32Array:
                case DataTypes.Int64:
                case DataTypes.Int64Array:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads the elements of an array field one after the other.
        /// </summary>
        private static Array ToArray(Type elementType, DataTypes dataType, byte[] data)
        {
            if (elementType == typeof(string))
            {
                var text = (IsEightBitText(dataType) ? Latin1 : Encoding.Unicode).GetString(data);
                return text.Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
            }

            var size = elementType == typeof(DateTime) ? DateTimeSize : GetSize(dataType);
            if (size <= 0)
            {
                size = System.Runtime.InteropServices.Marshal.SizeOf(elementType);
            }

            var result = Array.CreateInstance(elementType, data.Length / size);
            for (var i = 0; i < result.Length; i++)
            {
                var element = new byte[size];
                Array.Copy(data, i * size, element, 0, size);
                result.SetValue(GetValue(elementType, dataType, element), i);
            }

            return result;
        }

        private static object ToUnsignedIfNeeded(long value, Type targetType)
        {
            if (targetType == typeof(byte)) { return (byte)value; }
            if (targetType == typeof(sbyte)) { return (sbyte)value; }
            if (targetType == typeof(ushort)) { return (ushort)value; }
            if (targetType == typeof(short)) { return (short)value; }
            if (targetType == typeof(uint)) { return (uint)value; }
            if (targetType == typeof(int)) { return (int)value; }
            if (targetType == typeof(ulong)) { return (ulong)value; }
            return value;
        }

        private static void CheckLength(byte[] data, int offset, int size)
        {
            if (data == null || offset < 0 || data.Length < offset + size)
            {
                throw new DataConverterException(string.Format(Resources.DataConversionFailure_Net2Instrument, string.Format("{0} bytes at offset {1} expected, {2} available.", size, offset, data == null ? 0 : data.Length - offset)));
            }
        }

        /// <summary>
        /// Reads a little-endian integer of <paramref name="size"/> bytes.
        /// </summary>
        private static long ReadInteger(byte[] data, int offset, int size, bool signed = false)
        {
            CheckLength(data, offset, size);
            ulong value = 0;
            for (var i = size - 1; i >= 0; i--)
            {
                value = (value << 8) | data[offset + i];
            }

            if (signed && size < 8 && (value & (1UL << (size * 8 - 1))) != 0)
            {
                value |= ulong.MaxValue << (size * 8);
            }

            return unchecked((long)value);
        }

        /// <summary>
        /// Writes the lowest <paramref name="size"/> bytes of an integer, lowest byte first.
        /// </summary>
        private static byte[] WriteInteger(long value, int size)
        {
            var bytes = new byte[size];
            for (var i = 0; i < size; i++)
            {
                bytes[i] = (byte)(value >> (8 * i));
            }

            return bytes;
        }

        #endregion
    }
}
