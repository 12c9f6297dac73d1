// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// Command parameters; their values are bound to SQLite's parameters when the command runs.
namespace System.Data.SqlServerCe
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;

    /// <summary>
    /// A parameter of a <see cref="SqlCeCommand"/>.
    /// </summary>
    public sealed class SqlCeParameter : DbParameter, ICloneable
    {
        private DbType? dbType;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeParameter"/> class.
        /// </summary>
        public SqlCeParameter()
        {
            this.Direction = ParameterDirection.Input;
            this.SourceVersion = DataRowVersion.Current;
            this.ParameterName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeParameter"/> class.
        /// </summary>
        public SqlCeParameter(string parameterName, object value)
            : this()
        {
            this.ParameterName = parameterName;
            this.Value = value;
        }

        /// <summary>
        /// Gets or sets the type; unless set it follows the value.
        /// </summary>
        public override DbType DbType
        {
            get
            {
                if (this.dbType.HasValue)
                {
                    return this.dbType.Value;
                }

                var value = this.Value;
                if (value == null || value is DBNull)
                {
                    return DbType.String;
                }

                return value is Guid ? DbType.Guid : value is byte[] ? DbType.Binary : value is DateTime ? DbType.DateTime : (DbType)Enum.Parse(typeof(DbType), Type.GetTypeCode(value.GetType()) == TypeCode.Char ? "String" : Type.GetTypeCode(value.GetType()).ToString());
            }

            set
            {
                this.dbType = value;
            }
        }

        /// <inheritdoc />
        public override ParameterDirection Direction { get; set; }

        /// <inheritdoc />
        public override bool IsNullable { get; set; }

        /// <inheritdoc />
        public override string ParameterName { get; set; }

        /// <inheritdoc />
        public override int Size { get; set; }

        /// <inheritdoc />
        public override string SourceColumn { get; set; }

        /// <inheritdoc />
        public override bool SourceColumnNullMapping { get; set; }

        /// <inheritdoc />
        public override DataRowVersion SourceVersion { get; set; }

        /// <inheritdoc />
        public override object Value { get; set; }

        /// <inheritdoc />
        public override void ResetDbType()
        {
            this.dbType = null;
        }

        /// <inheritdoc />
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// The value as SQLite takes it: what SQL CE keeps of it (dates without kind, enums as numbers).
        /// </summary>
        internal object BoundValue()
        {
            var value = this.Value;
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }

            if (value is DateTime)
            {
                return DateTime.SpecifyKind((DateTime)value, DateTimeKind.Unspecified);
            }

            if (value is Enum)
            {
                return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            }

            if (this.dbType == DbType.Guid && value is string)
            {
                return new Guid((string)value);
            }

            return value is char ? value.ToString() : value;
        }
    }

    /// <summary>
    /// The parameters of a <see cref="SqlCeCommand"/>.
    /// </summary>
    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

        /// <inheritdoc />
        public override int Count
        {
            get { return this.items.Count; }
        }

        /// <inheritdoc />
        public override object SyncRoot
        {
            get { return this.items; }
        }

        /// <inheritdoc />
        public override bool IsFixedSize
        {
            get { return false; }
        }

        /// <inheritdoc />
        public override bool IsReadOnly
        {
            get { return false; }
        }

        /// <inheritdoc />
        public override bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Adds a parameter.
        /// </summary>
        public SqlCeParameter Add(SqlCeParameter parameter)
        {
            this.items.Add(parameter);
            return parameter;
        }

        /// <inheritdoc />
        public override int Add(object value)
        {
            this.items.Add((SqlCeParameter)value);
            return this.items.Count - 1;
        }

        /// <inheritdoc />
        public override void AddRange(Array values)
        {
            this.items.AddRange(values.Cast<SqlCeParameter>());
        }

        /// <inheritdoc />
        public override void Clear()
        {
            this.items.Clear();
        }

        /// <inheritdoc />
        public override bool Contains(object value)
        {
            return this.items.Contains(value as SqlCeParameter);
        }

        /// <inheritdoc />
        public override bool Contains(string value)
        {
            return this.IndexOf(value) >= 0;
        }

        /// <inheritdoc />
        public override void CopyTo(Array array, int index)
        {
            ((ICollection)this.items).CopyTo(array, index);
        }

        /// <inheritdoc />
        public override IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <inheritdoc />
        public override int IndexOf(object value)
        {
            return this.items.IndexOf(value as SqlCeParameter);
        }

        /// <summary>
        /// The index of a parameter by name; "@" may be left out, case does not count.
        /// </summary>
        public override int IndexOf(string parameterName)
        {
            var name = (parameterName ?? string.Empty).TrimStart('@');
            return this.items.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <inheritdoc />
        public override void Insert(int index, object value)
        {
            this.items.Insert(index, (SqlCeParameter)value);
        }

        /// <inheritdoc />
        public override void Remove(object value)
        {
            this.items.Remove((SqlCeParameter)value);
        }

        /// <inheritdoc />
        public override void RemoveAt(int index)
        {
            this.items.RemoveAt(index);
        }

        /// <inheritdoc />
        public override void RemoveAt(string parameterName)
        {
            this.items.RemoveAt(this.IndexOf(parameterName));
        }

        /// <inheritdoc />
        protected override DbParameter GetParameter(int index)
        {
            return this.items[index];
        }

        /// <inheritdoc />
        protected override DbParameter GetParameter(string parameterName)
        {
            var index = this.IndexOf(parameterName);
            return index < 0 ? null : this.items[index];
        }

        /// <inheritdoc />
        protected override void SetParameter(int index, DbParameter value)
        {
            this.items[index] = (SqlCeParameter)value;
        }

        /// <inheritdoc />
        protected override void SetParameter(string parameterName, DbParameter value)
        {
            this.items[this.IndexOf(parameterName)] = (SqlCeParameter)value;
        }
    }
}
