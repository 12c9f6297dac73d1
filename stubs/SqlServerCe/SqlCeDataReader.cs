// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// Reads SQLite's rows with SQL CE's types: columns by their declared SQL Server type (uniqueidentifier
// as Guid, datetime as DateTime, image as byte[], bit as bool, int as int), computed columns such as
// COUNT(*) as int, and for EF's commands the CLR types that its command tree expects.
namespace System.Data.SqlServerCe
{
    using System.Collections;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Reads the rows of a <see cref="SqlCeCommand"/>'s result.
    /// </summary>
    public sealed class SqlCeDataReader : DbDataReader
    {
        #region Fields

        private readonly SqlCeConnection connection;

        private readonly SQLiteCommand command;

        private readonly SQLiteDataReader inner;

        private readonly CommandBehavior behavior;

        private Type[] types;

        #endregion

        internal SqlCeDataReader(SqlCeConnection connection, SQLiteCommand command, SQLiteDataReader inner, Type[] expectedTypes, CommandBehavior behavior)
        {
            this.connection = connection;
            this.command = command;
            this.inner = inner;
            this.behavior = behavior;
            this.types = new Type[inner.FieldCount];
            if (expectedTypes != null && expectedTypes.Length == inner.FieldCount)
            {
                Array.Copy(expectedTypes, this.types, expectedTypes.Length);
            }
        }

        #region Properties

        /// <inheritdoc />
        public override int Depth
        {
            get { return 0; }
        }

        /// <inheritdoc />
        public override int FieldCount
        {
            get { return this.inner.FieldCount; }
        }

        /// <inheritdoc />
        public override bool HasRows
        {
            get { return this.inner.HasRows; }
        }

        /// <inheritdoc />
        public override bool IsClosed
        {
            get { return this.inner.IsClosed; }
        }

        /// <inheritdoc />
        public override int RecordsAffected
        {
            get { return this.inner.RecordsAffected; }
        }

        /// <inheritdoc />
        public override object this[int ordinal]
        {
            get { return this.GetValue(ordinal); }
        }

        /// <inheritdoc />
        public override object this[string name]
        {
            get { return this.GetValue(this.GetOrdinal(name)); }
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override bool Read()
        {
            return this.Run(() => this.inner.Read());
        }

        /// <inheritdoc />
        public override bool NextResult()
        {
            var next = this.Run(() => this.inner.NextResult());
            if (next)
            {
                this.types = new Type[this.inner.FieldCount];
            }

            return next;
        }

        /// <inheritdoc />
        public override void Close()
        {
            if (!this.inner.IsClosed)
            {
                this.inner.Close();
                this.command.Dispose();
                if ((this.behavior & CommandBehavior.CloseConnection) != 0)
                {
                    this.connection.Close();
                }
            }
        }

        /// <inheritdoc />
        public override string GetName(int ordinal)
        {
            return this.inner.GetName(ordinal);
        }

        /// <inheritdoc />
        public override int GetOrdinal(string name)
        {
            return this.inner.GetOrdinal(name);
        }

        /// <inheritdoc />
        public override string GetDataTypeName(int ordinal)
        {
            return this.inner.GetDataTypeName(ordinal);
        }

        /// <inheritdoc />
        public override Type GetFieldType(int ordinal)
        {
            return this.FieldType(ordinal) ?? this.inner.GetFieldType(ordinal);
        }

        /// <inheritdoc />
        public override bool IsDBNull(int ordinal)
        {
            return this.inner.IsDBNull(ordinal);
        }

        /// <summary>
        /// The value of a column, as SQL CE types it.
        /// </summary>
        public override object GetValue(int ordinal)
        {
            var value = this.Run(() => this.inner.GetValue(ordinal));
            if (value is DBNull)
            {
                return value;
            }

            var type = this.FieldType(ordinal);
            if (type == null)
            {
                // a computed column: SQL CE's COUNT(*) and integer expressions are int
                return value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue ? (object)(int)(long)value : value;
            }

            return ConvertTo(value, type);
        }

        /// <inheritdoc />
        public override int GetValues(object[] values)
        {
            var count = Math.Min(values.Length, this.FieldCount);
            for (var i = 0; i < count; i++)
            {
                values[i] = this.GetValue(i);
            }

            return count;
        }

        /// <inheritdoc />
        public override bool GetBoolean(int ordinal)
        {
            return this.Get<bool>(ordinal);
        }

        /// <inheritdoc />
        public override byte GetByte(int ordinal)
        {
            return this.Get<byte>(ordinal);
        }

        /// <inheritdoc />
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            var data = this.Get<byte[]>(ordinal);
            if (buffer == null)
            {
                return data.Length;
            }

            var count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, count);
            return count;
        }

        /// <inheritdoc />
        public override char GetChar(int ordinal)
        {
            return this.Get<string>(ordinal)[0];
        }

        /// <inheritdoc />
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            var data = this.Get<string>(ordinal);
            if (buffer == null)
            {
                return data.Length;
            }

            var count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            data.CopyTo((int)dataOffset, buffer, bufferOffset, count);
            return count;
        }

        /// <inheritdoc />
        public override DateTime GetDateTime(int ordinal)
        {
            return this.Get<DateTime>(ordinal);
        }

        /// <inheritdoc />
        public override decimal GetDecimal(int ordinal)
        {
            return this.Get<decimal>(ordinal);
        }

        /// <inheritdoc />
        public override double GetDouble(int ordinal)
        {
            return this.Get<double>(ordinal);
        }

        /// <inheritdoc />
        public override float GetFloat(int ordinal)
        {
            return this.Get<float>(ordinal);
        }

        /// <inheritdoc />
        public override Guid GetGuid(int ordinal)
        {
            return this.Get<Guid>(ordinal);
        }

        /// <inheritdoc />
        public override short GetInt16(int ordinal)
        {
            return this.Get<short>(ordinal);
        }

        /// <inheritdoc />
        public override int GetInt32(int ordinal)
        {
            return this.Get<int>(ordinal);
        }

        /// <inheritdoc />
        public override long GetInt64(int ordinal)
        {
            return this.Get<long>(ordinal);
        }

        /// <inheritdoc />
        public override string GetString(int ordinal)
        {
            return this.Get<string>(ordinal);
        }

        /// <inheritdoc />
        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        /// <inheritdoc />
        public override DataTable GetSchemaTable()
        {
            return this.inner.GetSchemaTable();
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Close();
            }

            base.Dispose(disposing);
        }

        private static object ConvertTo(object value, Type type)
        {
            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            if (type == typeof(Guid))
            {
                var bytes = value as byte[];
                return bytes != null ? new Guid(bytes) : new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
            }

            if (type == typeof(DateTime) && value is string)
            {
                return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
            }

            if (type == typeof(byte[]))
            {
                return value is string ? Encoding.UTF8.GetBytes((string)value) : value;
            }

            if (type == typeof(string))
            {
                return value is DateTime ? SqlCeDialect.FormatDate((DateTime)value) : Convert.ToString(value, CultureInfo.InvariantCulture);
            }

            return Convert.ChangeType(value is string && type == typeof(bool) ? (object)long.Parse((string)value, CultureInfo.InvariantCulture) : value, type, CultureInfo.InvariantCulture);
        }

        private T Get<T>(int ordinal)
        {
            var value = this.GetValue(ordinal);
            if (value is DBNull)
            {
                throw new InvalidCastException("The value of column " + this.GetName(ordinal) + " is NULL.");
            }

            // Get<T> converts whatever the column holds into T, so GetInt32 on a bigint column or
            // GetString on a numeric column succeeds in this stub, unlike SQL Server Compact,
            // which does no conversion and throws InvalidCastException when the column's type is
            // not the one asked for.
            return (T)ConvertTo(value, typeof(T));
        }

        /// <summary>
        /// The type of a column: the one EF expects, or that of its declared type (an identity column,
        /// declared INTEGER in SQLite, has the type of its SQL Server declaration); null when computed.
        /// </summary>
        private Type FieldType(int ordinal)
        {
            if (this.types[ordinal] == null)
            {
                var declared = this.inner.GetDataTypeName(ordinal);
                if (string.IsNullOrEmpty(declared))
                {
                    return null;
                }

                this.types[ordinal] = declared.Equals("INTEGER", StringComparison.OrdinalIgnoreCase)
                    ? (SqlCeSchema.IdentityType(this.connection.InnerConnection, this.inner.GetTableName(ordinal), this.inner.GetOriginalName(ordinal)) == "bigint" ? typeof(long) : typeof(int))
                    : this.inner.GetFieldType(ordinal);
            }

            return this.types[ordinal];
        }

        private T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (SQLiteException exception)
            {
                throw new SqlCeException(exception);
            }
        }

        #endregion
    }
}
