/*
 * Converts typed arrays to and from byte arrays, resolves property paths from lambda expressions,
 * runs filtered queries that fall back to locally held entities, and reshapes arrays between
 * jagged and flat form. Every integer type, sbyte included, is widened to an 8-byte Int64 slot per
 * element, a float to an 8-byte double, and a DateTime to a 9-byte record. Each CastXArray reader
 * therefore expects exactly the layout its matching CastByteArray writer produces. Enum wrappers
 * exposing an int Value, a snapshot of context option flags and a property marker attribute sit
 * alongside.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.Properties;

namespace QuareVel.DataPersistence
{
    public static class EntityFrameworkHelper
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(QuareVel.Logging.Log.Core);

        /// <summary>
        /// Returns an independent copy, so later writes to either array leave the other unchanged;
        /// null stays null.
        /// </summary>
        public static byte[] CloneByteArray(this byte[] value)
        {
            if (value == null)
            {
                return null;
            }
            var newArray = new byte[value.Length];
            Array.Copy(value, newArray, value.Length);
            return newArray;
        }

        /// <summary>
        /// Reads one signed byte per slot of dataTypeSizeInByte bytes. The default 8-byte slot
        /// matches what CastByteArray(sbyte[]) writes, and a size of 1 reads raw bytes. Any other
        /// size throws NotSupportedException inside the try, so the caller gets null.
        /// </summary>
        public static sbyte[] CastSByteArray(this byte[] rawData, int dataTypeSizeInByte = sizeof(Int64))
        {
            if (rawData == null)
            {
                return null;
            }
            // A length that is not a whole number of slots throws before any conversion, for
            // example 12 bytes with the default 8-byte slot.
            if (rawData.Length % dataTypeSizeInByte != 0)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(Resources.EntityFrameworkHelper_InvalidSByteArrayContent);
            }

            try
            {
                List<sbyte> convertedList = new List<sbyte>();
                for (var i = 0; i < rawData.Length; i = i + dataTypeSizeInByte)
                {
                    if (dataTypeSizeInByte == sizeof(Int64))
                    {
                        var intValue = BitConverter.ToInt64(rawData, i);
                        // Convert.ToSByte throws OverflowException for a slot value outside
                        // -128..127, and the catch below turns that into a null result.
                        convertedList.Add(Convert.ToSByte(intValue));
                    }
                    else if (dataTypeSizeInByte == sizeof(sbyte))
                    {
                        // Bytes above 127 are read as their two's complement negative values.
                        var byteValue = rawData[i];
                        convertedList.Add(unchecked((sbyte)byteValue));
                    }
                    else
                    {
                        throw new NotSupportedException();
                    }
                }
                return convertedList.ToArray();                
            }
            catch (System.Exception)
            {
                // Every failure in the loop, overflow and the unsupported slot size included,
                // yields null here instead of an exception, while the other readers rethrow.
                return null;
            }
        }

        /// <summary>
        /// Widens each sbyte to Int64 and appends its 8 bytes in the platform's byte order, so n
        /// values give 8n bytes; for example, -1 becomes eight 0xFF bytes.
        /// </summary>
        public static byte[] CastByteArray(this sbyte[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }

            try
            {
                List<byte> convertedList = new List<byte>();
                foreach (var signedByte in rawData)
                {
                    byte[] bytes = BitConverter.GetBytes(Convert.ToInt64(signedByte));
                    convertedList.AddRange(bytes);
                }
                return convertedList.ToArray();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads consecutive 8-byte doubles as written by CastByteArray(double[]); for example, 16
        /// bytes give 2 values.
        /// </summary>
        public static double[] CastDoubleArray(this byte[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }
            if (rawData.Length % sizeof(double) != 0)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(Resources.EntityFrameworkHelper_InvalidInt16ArrayContent);
            }

            try
            {
                double[] convertedArray = new double[rawData.Length / sizeof(double)];
                int index = 0;
                for (int i = 0; i < rawData.Length; i = i + sizeof(double))
                {
                    var doubleValue = BitConverter.ToDouble(rawData, i);
                    convertedArray[index] = doubleValue;
                    index++;
                }
                return convertedArray;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes each double as its 8 raw bytes, so a round trip through CastDoubleArray keeps
        /// every bit, NaN and infinities included.
        /// </summary>
        public static byte[] CastByteArray(this double[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }

            try
            {
                List<byte> convertedList = new List<byte>();
                foreach (double value in rawData)
                {
                    byte[] bytes = BitConverter.GetBytes(value);
                    convertedList.AddRange(bytes);
                }
                return convertedList.ToArray();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the 8-byte Int64 slot layout written by CastByteArray(short[]), not 2-byte shorts.
        /// </summary>
        public static short[] CastInt16Array(this byte[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }
            if (rawData.Length % sizeof(Int64) != 0)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(Resources.EntityFrameworkHelper_InvalidInt16ArrayContent);
            }

            try
            {
                // One short per Int64 slot, so 24 bytes give 3 shorts.
                short[] convertedArray = new short[rawData.Length / sizeof(Int64)];
                int index = 0;
                for (int i = 0; i < rawData.Length; i = i + sizeof(Int64))
                {
                    var intValue = BitConverter.ToInt64(rawData, i);
                    // Convert.ToInt16 throws OverflowException when a slot holds a value outside
                    // the Int16 range, and the catch only rethrows it.
                    convertedArray[index] = Convert.ToInt16(intValue);
                    index++;
                }
                return convertedArray;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sign-extends each short to Int64, so -2 becomes FE FF FF FF FF FF FF FF on a
        /// little-endian machine.
        /// </summary>
        public static byte[] CastByteArray(this short[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }

            try
            {
                List<byte> convertedList = new List<byte>();
                foreach (short signedShort in rawData)
                {
                    byte[] bytes = BitConverter.GetBytes(Convert.ToInt64(signedShort));
                    convertedList.AddRange(bytes);
                }
                return convertedList.ToArray();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses one 8-byte slot per value, as CastInt16Array does.
        /// </summary>
        public static ushort[] CastUInt16Array(this byte[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }
            if (rawData.Length % sizeof(Int64) != 0)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(Resources.EntityFrameworkHelper_InvalidInt16ArrayContent);
            }

            try
            {
                ushort[] convertedArray = new UInt16[rawData.Length / sizeof(Int64)];
                int index = 0;
                for (int i = 0; i < rawData.Length; i = i + sizeof(Int64))
                {
                    var intValue = BitConverter.ToInt64(rawData, i);
                    // A negative slot, or one above 65535, makes Convert.ToUInt16 throw
                    // OverflowException.
                    convertedArray[index] = Convert.ToUInt16(intValue);
                    index++;
                }
                return convertedArray;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each ushort is widened to Int64 without sign extension, so 65535 stays 65535 and reads
        /// back unchanged through CastUInt16Array.
        /// </summary>
        public static byte[] CastByteArray(this ushort[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }

            try
            {
                List<byte> convertedList = new List<byte>();
                foreach (ushort value in rawData)
                {
                    byte[] bytes = BitConverter.GetBytes(Convert.ToInt64(value));
                    convertedList.AddRange(bytes);
                }
                return convertedList.ToArray();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same 8-byte slot layout; a slot value outside the Int32 range makes Convert.ToInt32
        /// throw OverflowException.
        /// </summary>
        public static int[] CastInt32Array(this byte[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }
            if (rawData.Length % sizeof(Int64) != 0)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(Resources.EntityFrameworkHelper_InvalidInt16ArrayContent);
            }

            try
            {
                var convertedArray = new Int32[rawData.Length / sizeof(Int64)];
                int index = 0;
                for (int i = 0; i < rawData.Length; i = i + sizeof(Int64))
                {
                    var intValue = BitConverter.ToInt64(rawData, i);
                    convertedArray[index] = Convert.ToInt32(intValue);
                    index++;
                }
                return convertedArray;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes 8 bytes per int, so 3 ints become 24 bytes.
        /// </summary>
        public static byte[] CastByteArray(this int[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }

            try
            {
                List<byte> convertedList = new List<byte>();
                foreach (Int32 value in rawData)
                {
                    byte[] bytes = BitConverter.GetBytes(Convert.ToInt64(value));
                    convertedList.AddRange(bytes);
                }
                return convertedList.ToArray();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// UInt32 values up to 4294967295 fit in an Int64 slot, and a negative slot makes
        /// Convert.ToUInt32 throw OverflowException.
        /// </summary>
        public static UInt32[] CastUInt32Array(this byte[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }
            if (rawData.Length % (sizeof(Int64)) != 0)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(Resources.EntityFrameworkHelper_InvalidInt16ArrayContent);
            }

            try
            {
                UInt32[] convertedArray = new UInt32[rawData.Length / (sizeof(Int64))];
                int index = 0;
                for (int i = 0; i < rawData.Length; i = i + (sizeof(Int64)))
                {
                    var intValue = BitConverter.ToInt64(rawData, i);
                    convertedArray[index] = Convert.ToUInt32(intValue);
                    index++;
                }
                return convertedArray;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Widening to Int64 keeps the full UInt32 range, and no value turns negative on the way.
        /// </summary>
        public static byte[] CastByteArray(this UInt32[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }

            try
            {
                List<byte> convertedList = new List<byte>();
                foreach (UInt32 value in rawData)
                {
                    byte[] bytes = BitConverter.GetBytes(Convert.ToInt64(value));
                    convertedList.AddRange(bytes);
                }
                return convertedList.ToArray();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The one integer reader with no narrowing step, so each slot value comes back exactly as
        /// stored.
        /// </summary>
        public static Int64[] CastInt64Array(this byte[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }
            if (rawData.Length % sizeof(Int64) != 0)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(Resources.EntityFrameworkHelper_InvalidIntArrayContent);
            }

            try
            {
                Int64[] convertedArray = new Int64[rawData.Length / sizeof(Int64)];
                int index = 0;
                for (int i = 0; i < rawData.Length; i = i + sizeof(Int64))
                {
                    var intValue = BitConverter.ToInt64(rawData, i);
                    convertedArray[index] = intValue;
                    index++;
                }
                return convertedArray;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        public static byte[] CastByteArray(this Int64[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }

            try
            {
                List<byte> convertedList = new List<byte>();
                foreach (Int64 value in rawData)
                {
                    byte[] bytes = BitConverter.GetBytes(value);
                    convertedList.AddRange(bytes);
                }
                return convertedList.ToArray();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Floats are stored as 8-byte doubles, so the length must be a multiple of 8, and each
        /// value is narrowed back with Convert.ToSingle.
        /// </summary>
        public static float[] CastFloatArray(this byte[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }
            if (rawData.Length % sizeof(Double) != 0)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(Resources.EntityFrameworkHelper_InvalidInt16ArrayContent);
            }

            try
            {
                float[] convertedArray = new float[rawData.Length / sizeof(Double)];
                int index = 0;
                for (int i = 0; i < rawData.Length; i = i + sizeof(Double))
                {
                    var floatValue = BitConverter.ToDouble(rawData, i);
                    convertedArray[index] = Convert.ToSingle(floatValue);
                    index++;
                }
                return convertedArray;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        public static byte[] CastByteArray(this float[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }

            try
            {
                List<byte> convertedList = new List<byte>();
                foreach (float value in rawData)
                {
                    // Widening a float to double is exact, so CastFloatArray reads back the same
                    // float values.
                    byte[] bytes = BitConverter.GetBytes(Convert.ToDouble(value));
                    convertedList.AddRange(bytes);
                }
                return convertedList.ToArray();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each DateTime takes a fixed 9-byte record, matching CastByteArray(DateTime[]): a 2-byte
        /// year, one byte each for month, day, hour, minute and second, then a 2-byte millisecond
        /// count. Kind and sub-millisecond ticks are not stored, so each rebuilt value has
        /// DateTimeKind.Unspecified.
        /// </summary>
        public static DateTime[] CastDateTimeArray(this byte[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }
            // 27 bytes give three dates, while 28 bytes throw here.
            if (rawData.Length % 9 != 0)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(Resources.EntityFrameworkHelper_InvalidDateTimeArrayContent);
            }

            try
            {
                var convertedArray = new List<DateTime>();
                for (int i = 0; i < rawData.Length; i = i + 9)
                {
                    var years = BitConverter.ToInt16(rawData, i);
                    var months = (int)ToUInt8(rawData , i + 2);
                    var days = (int)ToUInt8(rawData , i + 3);
                    var hours = (int)ToUInt8(rawData , i + 4);
                    var minutes = (int)ToUInt8(rawData , i + 5);
                    var seconds = (int)ToUInt8(rawData , i + 6);
                    var millisec = BitConverter.ToInt16(rawData, i + 7);
                    // The DateTime constructor throws ArgumentOutOfRangeException for impossible
                    // fields, such as month 13 or February 30, and the catch rethrows it.
                    convertedArray.Add(new DateTime(years, months, days, hours, minutes, seconds, millisec));
                }
                return convertedArray.ToArray();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the byte at offset after checking for null and against the array length. The
        /// ArgumentException raised for a failed check is wrapped by the catch into a new exception
        /// from ExceptionFactory, with the original as its inner exception.
        /// </summary>
        public static Byte ToUInt8(Byte[] binaryData, int offset)
        {
            try
            {
                if (binaryData != null && binaryData.Length > offset)
                {
                    return binaryData[offset];
                }

                throw new ArgumentException("binaryData");
            }
            catch (ArgumentException aex)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentException>("Failure while converting datatype from binary array to UInt8", aex);
            }
        }

        /// <summary>
        /// Drops Kind and any ticks below one millisecond. Convert.ToInt16 of the year always fits,
        /// because DateTime years run from 1 to 9999.
        /// </summary>
        public static byte[] CastByteArray(this DateTime[] rawData)
        {
            if (rawData == null)
            {
                return null;
            }

            try
            {
                List<byte> convertedList = new List<byte>();
                foreach (DateTime data in rawData)
                {
                    var array = new List<byte>();
                    array.AddRange(BitConverter.GetBytes(Convert.ToInt16(data.Year)));
                    array.Add((byte)data.Month);
                    array.Add((byte)data.Day);

                    array.Add((byte)data.Hour);
                    array.Add((byte)data.Minute);
                    array.Add((byte)data.Second);
                    array.AddRange(BitConverter.GetBytes(Convert.ToInt16(data.Millisecond)));

                    convertedList.AddRange(array);
                }
                return convertedList.ToArray();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Accepts a lambda whose body is a member access, such as x =&gt; x.Name, or a conversion
        /// wrapped around one, such as x =&gt; (object)x.Count where a value type is boxed. Any
        /// other body, or an expression that is not a lambda, throws InvalidOperationException.
        /// </summary>
        public static MemberExpression GetMemberExpression(Expression expression)
        {
            var lambda = expression as LambdaExpression;
            if (lambda != null)
            {
                MemberExpression memberExpression = null;
                if (lambda.Body is MemberExpression)
                {
                    memberExpression = lambda.Body as MemberExpression;
                }
                else if (lambda.Body is UnaryExpression)
                {
                    var unaryExpression = lambda.Body as UnaryExpression;
                    if (unaryExpression != null)
                    {
                        memberExpression = unaryExpression.Operand as MemberExpression;
                    }
                }
                if (memberExpression != null)
                {
                    return memberExpression;
                }
            }
            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Resources.EntityFrameworkHelper_PropertyNotFound);
        }

        /// <summary>
        /// Evaluates a member chain such as x =&gt; x.A.B against source by recursing to the
        /// innermost member first. When an intermediate container is null and its type has a
        /// parameterless constructor, a new instance is created and assigned into its parent
        /// through SetMemberObject. Reading a path can therefore fill in missing objects as a side
        /// effect.
        /// </summary>
        public static object GetMemberObject(object source, MemberExpression me)
        {
            if (me.Expression is MemberExpression)
            {
                var container = GetMemberObject(source, me.Expression as MemberExpression);
                // Without a parameterless constructor the null container stays null, and the
                // method returns null below.
                if (container == null
                    && me.Expression.Type.GetConstructor(Type.EmptyTypes) != null)
                {
                    container = Activator.CreateInstance(me.Expression.Type);

                    SetMemberObject(container, 
                        source,
                        me.Expression as MemberExpression);
                }

                source = container;
            }
            if (source == null)
            {
                return null;
            }
            // For a property the getter is invoked; for any other member, such as a field, the
            // resolved container itself is returned.
            if (me.Member is PropertyInfo)
            {
                var pi = me.Member as PropertyInfo;
                if (pi != null)
                {
                    return pi.GetGetMethod().Invoke(source, null);
                }
            }
            return source;
        }

        /// <summary>
        /// Writes value into the property named by me on target, first resolving target through any
        /// outer members of the chain. A property without a setter is skipped silently.
        /// </summary>
        private static void SetMemberObject(object value, object target, MemberExpression me)
        {
            Contract.Requires(me != null);

            try
            {
                if (me.Expression is MemberExpression)
                {
                    target = GetMemberObject(target, me.Expression as MemberExpression);
                }
                // A field member makes this cast throw InvalidCastException, which the catch
                // rethrows.
                var mi = ((PropertyInfo)me.Member).GetSetMethod();
                if (mi != null)
                {
                    mi.Invoke(target, new[] { value });
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Applies the includes and the filter to the queryable, so the filter runs at the data
        /// source. When that yields nothing, the compiled filter runs over the in-memory collection
        /// instead. Results from the source always win, even when local entities also match, and
        /// the result is empty when neither side matches.
        /// </summary>
        public static ObservableCollection<TEntity> Query<TEntity>(
            this ObservableCollection<TEntity> allManagedEntities,
            IQueryable<TEntity> propertyToQuery,
            Expression<Func<TEntity, bool>> filter,
            NavigationPropertyIncluder navigationPropertyIncluder)
            where TEntity : class
        {
            ObservableCollection<TEntity> result = new ObservableCollection<TEntity>();

            var propertyToQueryIncludes = propertyToQuery;
            if (navigationPropertyIncluder != null)
            {
                propertyToQueryIncludes = navigationPropertyIncluder.ApplyIncludes(propertyToQueryIncludes);
            }

            var contextEntities = propertyToQueryIncludes.Where(filter).ToObservableCollection();

            if (contextEntities != null
                    && contextEntities.Any())
            {
                result = contextEntities;
            }
            // Wenn an der Datenbank der Datensatz nicht gefunden werden konnte,
            // wird hier geprüft, ob der Datensatz im lokalen Repository vorliegt
            else if (
                allManagedEntities != null
                && allManagedEntities.Any())
            {
                // Compile turns the expression into a delegate so the same predicate can run over
                // in-memory objects; this happens again on every fallback call.
                var repositoryEntities = allManagedEntities.Where(filter.Compile());
                if (repositoryEntities != null
                    && repositoryEntities.Any())
                {
                    result = repositoryEntities.ToObservableCollection();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the full set from the queryable when it holds any rows. Otherwise it returns the
        /// passed collection itself, not a copy, and null if null was passed or propertyToQuery is
        /// null with a null collection.
        /// </summary>
        public static ObservableCollection<TEntity> All<TEntity>(
            this ObservableCollection<TEntity> allManagedEntities,
            IQueryable<TEntity> propertyToQuery,
            NavigationPropertyIncluder navigationPropertyIncluder)
            where TEntity : class
        {
            ObservableCollection<TEntity> result = allManagedEntities;
            if (propertyToQuery != null)
            {
                var propertyToQueryIncludes = propertyToQuery;
                if (navigationPropertyIncluder != null)
                {
                    propertyToQueryIncludes = navigationPropertyIncluder.ApplyIncludes(propertyToQueryIncludes);
                }

                var all = propertyToQueryIncludes.ToObservableCollection();
                if (all.Any())
                {
                    result = all;
                }
            }
            return result;
        }

        /// <summary>
        /// Splits a row-major flat array into rowCount rows of colCount items; for example, 6 items
        /// as 2x3 put input[5] at result[1][2].
        /// </summary>
        public static T[][] MakeJaggedArray<T>(this T[] input, int rowCount, int colCount)
        {
            if (input == null)
            {
                return null;
            }

            var result = new T[rowCount][];
            // If input has fewer than rowCount*colCount items, every row is left null rather than
            // partly filled; extra items are ignored.
            if (rowCount * colCount <= input.Length)
            {
                for (int row = 0; row < rowCount; ++row)
                {
                    result[row] = new T[colCount];
                    for (int col = 0; col < colCount; col++)
                    {
                        result[row][col] = input[(row * colCount) + col];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Flattens row by row into a rowCount*colCount array, dropping rows beyond rowCount and
        /// items beyond colCount. For example, {{1,2},{3}} as 2x3 copies into indexes 0, 1 and 3,
        /// and indexes 2, 4 and 5 keep what Populate(filler) left.
        /// </summary>
        public static T[] Make1DArray<T>(this T[][] input, int rowCount, int colCount, T filler = default(T))
        {
            var array = new T[rowCount * colCount].Populate<T>(filler);
            if (input != null)
            {
                int min = Math.Min(input.Length, rowCount);
                for (int rowIndex = 0; rowIndex < min; rowIndex++)
                {
                    var col = input[rowIndex];
                    if (col != null)
                    {
                        // Copying the shorter of the row length and colCount keeps a long row from
                        // writing into the next row's cells.
                        Array.Copy(col, 0, array, rowIndex * colCount, Math.Min(col.Length, colCount));
                    }
                }
            }

            return array;
        }
    }





    /// <summary>
    /// This class represents a generic util to handle nullable enum values and null points through the software. This class will
    /// be used on the database model also there the value is determined as an integer. Under these conditions the EnumType would allow a 
    /// null reference. In this case the code would crash. The NullableEnumType<T> is able to handle this using an implicit cast operator.
    /// 
    /// Example to implement the enum:
    /// 
    /// [Required]
    /// [Column("DisplayOrientation", Order = 6)]
    /// public NullableEnumType<DisplayOrientation> DisplayOrientation
    ///{
    ///    get { return _displayOrientation.EnumValue; }
    ///    set { _displayOrientation.EnumValue = value; }
    ///}
    ///private NullableEnumType<DisplayOrientation> _displayOrientation;
    ///
    /// </summary>
    /// <typeparam name="T">Enum type, such as PanelType or ProbeType, ...</typeparam>
    public class NullableEnumType<T> where T : struct
    {
        /// <summary>
        /// Holds the enum value or null; Value and EnumValue both read and write this one field.
        /// </summary>
        private Nullable<T> enumType;

        /// <summary>
        /// Bridges int? and the enum through boxing, which works only when T is an enum whose
        /// underlying type is int; any other T makes the casts throw InvalidCastException. Setting
        /// Value to 2 stores the enum member with numeric value 2, and null clears it.
        /// </summary>
        public Nullable<int> Value
        {
            get
            {
                return enumType.HasValue ? new Nullable<int>((int)(object)enumType) : default(Nullable<int>);
            }
            set
            {
                if (value.HasValue)
                {
                    enumType = new Nullable<T>((T)(object)value);
                }
                else
                {
                    enumType = default(Nullable<T>);
                }
            }
        }

        public Nullable<T> EnumValue
        {
            get
            {
                return enumType;
            }
            set
            {
                enumType = value;
            }
        }

        /// <summary>
        /// Lets a plain enum value be assigned where the wrapper is expected, producing a new
        /// wrapper that holds it.
        /// </summary>
        public static implicit operator NullableEnumType<T>(T value)
        {
            return (new NullableEnumType<T>() { EnumValue = new Nullable<T>(value) });
        }
        /// <summary>
        /// A null wrapper converts to null rather than throwing.
        /// </summary>
        public static implicit operator Nullable<T>(NullableEnumType<T> wrapper)
        {
            if (wrapper == null)
            {
                return default(Nullable<T>);
            }
            else
            {
                return wrapper.EnumValue;
            }
        }
    }

    /// <summary>
    /// This class represents a generic util to handle enums through the software. This class will
    /// be used on the database model also there the value is determined as an integer. Under these conditions the EnumType would allow a 
    /// null reference.
    /// 
    /// Example to implement the enum:
    /// 
    /// [Required]
    /// [Column("DisplayOrientation", Order = 6)]
    /// public EnumType<DisplayOrientation> DisplayOrientation
    ///{
    ///    get { return _displayOrientation.EnumValue; }
    ///    set { _displayOrientation.EnumValue = value; }
    ///}
    ///private EnumType<DisplayOrientation> _displayOrientation;
    ///
    /// </summary>
    /// <typeparam name="T">Enum type, such as PanelType or ProbeType, ...</typeparam>
    public class EnumType<T>
    {
        private T enumType;

        /// <summary>
        /// The same boxing rule applies here, so T must be an enum whose underlying type is int.
        /// </summary>
        public int Value
        {
            get
            {
                return (int)(object)enumType;
            }
            set
            {
                enumType = (T)(object)value;
            }
        }

        public T EnumValue
        {
            get
            {
                return enumType;
            }
            set
            {
                enumType = value;
            }
        }

        public static implicit operator EnumType<T>(T value)
        {
            return (new EnumType<T>() { EnumValue = value });
        }
        /// <summary>
        /// A null wrapper converts to default(T), which for an enum is the value 0, whether or not
        /// a member is defined for it.
        /// </summary>
        public static implicit operator T(EnumType<T> wrapper)
        {
            if (wrapper == null)
            {
                return default(T);
            }
            else
            {
                return wrapper.EnumValue;
            }
        }
    }


    /// <summary>
    /// Provides a utility of storing the original configuration of 
    /// the context and reapply it during the next SaveChanges operation.
    /// <para>A nullable version is necessary to support the 
    /// <see cref="IUnitOfWork"/> abstraction layer function.
    /// The UoW uses options (available only by implementation) to sometimes disabling 
    /// <em></em>the LazyLoading and ProxyCreation</para>
    /// </summary>
    public class ObjectContextOptionsBackup
    {
        /// <summary>
        /// Only three flags are captured; UseConsistentNullReferenceBehavior is not, so neither
        /// Restore overload changes it.
        /// </summary>
        public bool LazyLoadingEnabled { get; private set; }

        public bool ProxyCreationEnabled { get; private set; }

        public bool UseLegacyPreserveChangesBehavior { get; private set; }

        public ObjectContextOptionsBackup(System.Data.Entity.Core.Objects.ObjectContextOptions contextOptions)
        {
            Contract.Requires<ArgumentNullException>(contextOptions != null);

            LazyLoadingEnabled = contextOptions.LazyLoadingEnabled;
            ProxyCreationEnabled = contextOptions.ProxyCreationEnabled;
            UseLegacyPreserveChangesBehavior = contextOptions.UseLegacyPreserveChangesBehavior;
        }

        public ObjectContextOptionsBackup(UnitOfWorkOptions unitOfWorkOptions)
        {
            Contract.Requires<ArgumentNullException>(unitOfWorkOptions != null);

            LazyLoadingEnabled = unitOfWorkOptions.LazyLoadingEnabled;
            ProxyCreationEnabled = unitOfWorkOptions.ProxyCreationEnabled;
            UseLegacyPreserveChangesBehavior = unitOfWorkOptions.UseLegacyPreserveChangesBehavior;
        }

        /// <summary>
        /// Apply option values to the <paramref name="contextOptions"/>
        /// </summary>
        /// <param name="contextOptions">this parameter will be updated with the determined option values</param>
        public void Restore(System.Data.Entity.Core.Objects.ObjectContextOptions contextOptions)
        {
            Contract.Requires<ArgumentNullException>(contextOptions != null);

            contextOptions.LazyLoadingEnabled = LazyLoadingEnabled;
            contextOptions.ProxyCreationEnabled = ProxyCreationEnabled;
            contextOptions.UseLegacyPreserveChangesBehavior = UseLegacyPreserveChangesBehavior;
        }

        /// <summary>
        /// Apply option values to the <paramref name="contextOptions"/>
        /// </summary>
        /// <param name="contextOptions">this parameter will be updated with the determined option values</param>
        public void Restore(UnitOfWorkOptions contextOptions)
        {
            Contract.Requires<ArgumentNullException>(contextOptions != null);

            contextOptions.LazyLoadingEnabled = LazyLoadingEnabled;
            contextOptions.ProxyCreationEnabled = ProxyCreationEnabled;
            contextOptions.UseLegacyPreserveChangesBehavior = UseLegacyPreserveChangesBehavior;
        }
    }

    /// <summary>
    /// Marker attribute that carries no data, is allowed once per property, and is inherited by
    /// overriding properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class PersistencyMemberAttribute : Attribute
    {
    
    }
}
