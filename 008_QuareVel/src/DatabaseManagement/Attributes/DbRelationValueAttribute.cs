/*
 * Marks a property, at most once, with a column name held in ColumnName; because the setter is
 * protected, only this class or subclasses can change it.
 */
using System;
using System.ComponentModel;

using QuareVel.Extensions;

namespace QuareVel.DatabaseManagement.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DbRelationValueAttribute : Attribute
    {
        public DbRelationValueAttribute([Localizable(false)]string columnName)
        {
            ColumnName = columnName;
        }

        public string ColumnName { get; protected set; }
    }
}
