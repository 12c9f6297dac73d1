using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.Exception;
using QuareVel.Properties;

namespace QuareVel.DatabaseManagement.Adapter
{
    /// <summary>
    /// Describes how an entity class maps to its table: the table (<see cref="DbTableAttribute"/>),
    /// the columns, the primary key, the timestamps, the relations and the load information.
    /// </summary>
    public class EntityHelper
    {
        #region Fields

        private static readonly ConcurrentDictionary<Type, EntityHelper> Cache = new ConcurrentDictionary<Type, EntityHelper>();

        #endregion

        #region Constructor

        private EntityHelper(Type entityType)
        {
            EntityType = entityType;
            var table = entityType.GetCustomAttributes(typeof(DbTableAttribute), true).Cast<DbTableAttribute>().FirstOrDefault();
            TableName = string.IsNullOrEmpty(table?.Name) ? entityType.Name : table.Name;

            var properties = entityType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(p => new PropertyHelper(p)).ToList();
            Columns = properties.Where(p => p.Column != null).ToList();
            RelationProperties = properties.Where(p => p.Relation != null).ToList();
            PrimaryKey = Columns.FirstOrDefault(p => p.Column is DbPrimaryKeyColumnAttribute);

            var loadInformation = entityType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.PropertyType == typeof(EntityLoadInformation)).ToList();
            if (loadInformation.Count > 1)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Resources.ExactlyOneLoadInformationPropertyNeeded);
            }
            LoadInformation = loadInformation.Select(p => new PropertyHelper(p)).FirstOrDefault();

            var updateTimestamps = Columns.Where(p => p.Column is DbTimestampColumnAttribute attribute && attribute.TimestampSetOption != TimestampSetOption.OnInsert).ToList();
            if (updateTimestamps.Count > 1 || updateTimestamps.Any(p => p.PropertyInfo.PropertyType != typeof(DateTime)))
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Resources.TimestampColumnInvalid);
            }
            UpdateTimestamp = updateTimestamps.FirstOrDefault();
        }

        #endregion

        #region Properties

        public Type EntityType { get; private set; }

        public string TableName { get; private set; }

        /// <summary>
        /// Gets the column properties, primary key included.
        /// </summary>
        public IList<PropertyHelper> Columns { get; private set; }

        /// <summary>
        /// Gets the primary key; <c>null</c> if the class has none.
        /// </summary>
        public PropertyHelper PrimaryKey { get; private set; }

        /// <summary>
        /// Gets the timestamp column set on update, which tells whether a row changed since it was
        /// loaded; <c>null</c> if the table has none.
        /// </summary>
        public PropertyHelper UpdateTimestamp { get; private set; }

        /// <summary>
        /// Gets the property holding the <see cref="EntityLoadInformation"/>; <c>null</c> if the class has none.
        /// </summary>
        public PropertyHelper LoadInformation { get; private set; }

        public IList<PropertyHelper> RelationProperties { get; private set; }

        #endregion

        #region Methods

        public static EntityHelper For<T>()
        {
            return For(typeof(T));
        }

        public static EntityHelper For(Type entityType)
        {
            return Cache.GetOrAdd(entityType, t => new EntityHelper(t));
        }

        /// <summary>
        /// Gets the value of the entity's primary key.
        /// </summary>
        public static object GetPrimaryKey(object entity)
        {
            return For(entity.GetType()).GetRequiredPrimaryKey().GetValue(entity);
        }

        /// <summary>
        /// Gets the primary key, which the adapters need to store, delete and relate entities.
        /// </summary>
        public PropertyHelper GetRequiredPrimaryKey()
        {
            if (PrimaryKey == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format(CultureInfo.CurrentCulture, Resources.PrimaryKeyForClassMissing, EntityType));
            }

            return PrimaryKey;
        }

        /// <summary>
        /// Gets the relation property of the name.
        /// </summary>
        public PropertyHelper GetRelation(string name)
        {
            var relation = RelationProperties.FirstOrDefault(p => p.Name == name);
            if (relation == null)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentException>(string.Format(CultureInfo.CurrentCulture, "{0} ({1})", Resources.PropertyIsNotInARelationOrDoesNotExist, name));
            }

            return relation;
        }

        /// <summary>
        /// Gets the column property of the column name.
        /// </summary>
        public PropertyHelper GetColumn(string columnName)
        {
            return Columns.FirstOrDefault(p => string.Equals(p.ColumnName, columnName, StringComparison.OrdinalIgnoreCase));
        }

        #endregion
    }

    /// <summary>
    /// Entity extension methods of the adapters.
    /// </summary>
    public static class EntityExtensions
    {
        /// <summary>
        /// Gets the value of the entity's primary key.
        /// </summary>
        public static object GetPrimaryKey(this object entity)
        {
            return EntityHelper.GetPrimaryKey(entity);
        }
    }
}
