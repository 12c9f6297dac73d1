using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.Exception;
using QuareVel.Properties;
using QuareVel.Property;

namespace QuareVel.DatabaseManagement.Adapter
{
    /// <summary>
    /// A property of an entity as the adapters see it: a column (<see cref="DbColumnAttribute"/>)
    /// or a relation (<see cref="DbRelationAttribute"/>), read and written by reflection.
    /// </summary>
    public class PropertyHelper
    {
        public PropertyHelper(PropertyInfo propertyInfo)
        {
            PropertyInfo = propertyInfo;
            Column = propertyInfo.GetCustomAttributes(typeof(DbColumnAttribute), true).Cast<DbColumnAttribute>().FirstOrDefault();
            Relation = propertyInfo.GetCustomAttributes(typeof(DbRelationAttribute), true).Cast<DbRelationAttribute>().FirstOrDefault();
        }

        public PropertyInfo PropertyInfo { get; private set; }

        public string Name
        {
            get { return PropertyInfo.Name; }
        }

        /// <summary>
        /// Gets the column attribute; <c>null</c> if the property isn't a column.
        /// </summary>
        public DbColumnAttribute Column { get; private set; }

        /// <summary>
        /// Gets the relation attribute; <c>null</c> if the property isn't a relation.
        /// </summary>
        public DbRelationAttribute Relation { get; private set; }

        /// <summary>
        /// Gets the name of the column: the one the attribute gives, else the property name.
        /// </summary>
        public string ColumnName
        {
            get { return string.IsNullOrEmpty(Column?.Name) ? PropertyInfo.Name : Column.Name; }
        }

        public object GetValue(object entity)
        {
            return PropertyInfo.GetValue(entity, null);
        }

        /// <summary>
        /// Sets the property, converting a database value (e.g. DBNull, a Guid stored as text) to
        /// the property's type.
        /// </summary>
        public void SetValue(object entity, object value)
        {
            try
            {
                PropertyInfo.SetValue(entity, NativePropertyHelper.ConvertValue(value is DBNull ? null : value, PropertyInfo.PropertyType), null);
            }
            catch (System.Exception ex) when (ex is ArgumentException || ex is InvalidCastException || ex is FormatException || ex is OverflowException)
            {
                throw ExceptionFactory.Instance.CreateException<ExecutionException>(string.Format(CultureInfo.CurrentCulture, Resources.ErrorWhenAssigningValueToField, Name, value), ex);
            }
        }
    }
}
