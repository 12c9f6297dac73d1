using System;
using System.ComponentModel;


namespace QuareVel.DatabaseManagement.Attributes
{
    /// <summary>
    ///	Attribute to map .NET property to a database column. 
    /// </summary>
    /// <remarks>
    /// If Columnname is not specified the attributed class memebers name is infered to be the column name.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DbColumnAttribute : Attribute
    {
        /// <summary>
        /// An auto-property would default to false, so history tracking is switched on here. The
        /// derived column attributes chain to this constructor and share the default.
        /// </summary>
        public DbColumnAttribute()
        {
            IsHistoryRelevant = true;
        }

        /// <summary>
        /// Gets or sets the name of the DbColumnAttribute.
        /// </summary>
        [Localizable(false)]
        public string Name { get; set; }

        /// <summary>
        /// This property is relevant for history data. If set to true then a change in this property will release a 
        /// history update. If false then changes to this property will not release an update.
        /// 
        /// The default value is <code>true</code>.
        /// </summary>
        public bool IsHistoryRelevant { get; set; }
    }

    /// <summary>
    /// An extension of <see cref="DbColumnAttribute" /> to mark an attriubte as
    /// being the primary key of the table.
    /// </summary>
    public class DbPrimaryKeyColumnAttribute : DbColumnAttribute
    {
        /// <summary>
        /// The implicit base call keeps IsHistoryRelevant true for primary key columns unless it is
        /// set otherwise.
        /// </summary>
        public DbPrimaryKeyColumnAttribute()
        {
        }
    }


    /// <summary>
    /// An extension of <see cref="DbColumnAttribute" /> to mark an attriubte as
    /// being the generated - meaning it is not meant to be inserted into the DB
    /// It will derived by the DB - or it is updated through a trigger.
    /// </summary>
    public class DbGeneratedColumnAttribute : DbColumnAttribute
    {
        /// <summary>
        /// Generated columns also default to history relevant through the base constructor.
        /// </summary>
        public DbGeneratedColumnAttribute()
        {
        }
    }

    /// <summary>
    /// An extension of <see cref="DbColumnAttribute" /> to mark the attribute
    /// as timestamp column which is either set upon insertion or update of the entity.
    /// </summary>
    public class DbTimestampColumnAttribute : DbColumnAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DbTimestampColumnAttribute"/> class.
        /// </summary>
        /// <param name="timestampSetOption">The <see cref="TimestampSetOption"/> specifying
        /// when the timestamp automatically gets set.</param>
        public DbTimestampColumnAttribute(TimestampSetOption timestampSetOption)
        {
            // The option can only be given as the constructor argument. The protected setter rules
            // it out as a named attribute argument.
            TimestampSetOption = timestampSetOption;
        }

        /// <summary>
        /// Gets the <see cref="TimestampSetOption"/> for the timestamp.
        /// </summary>
        public TimestampSetOption TimestampSetOption { get; protected set; }
    }
}
