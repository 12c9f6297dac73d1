/*
 * Reads a type's record and column attributes through reflection and turns them into a description
 * of that type. The result holds the list of record identifiers, the data exchange system, and one
 * EntityFieldTypeInformation per property column that has a convertible identifier. The
 * constructor and the static Create both run BuildFieldInformation once, so every list is filled
 * when construction returns, and the lists are exposed only through private setters. Only
 * attribute values are read; no instance of the type is ever created or inspected.
 */
using QuareVel.DataExchange.Description;
using QuareVel.Exception;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Provides process relevant information about the entity.
    /// </summary>
    public class EntityInformation
    {
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public Type Type { get; private set; }

        /// <summary>
        /// Gets or sets the data exchange system.
        /// </summary>
        /// <value>
        /// The data exchange system.
        /// </value>
        public DataExchangeSystem DataExchangeSystem { get; set; }

        /// <summary>
        /// Gets the identifiers.
        /// </summary>
        /// <value>
        /// The identifiers.
        /// </value>
        public List<UInt16> RecordIdentifiers { get; private set; }

        /// <summary>
        /// Gets the field type information.
        /// </summary>
        /// <value>
        /// The field type information.
        /// </value>
        public List<EntityFieldTypeInformation> EntityFieldTypeInformation { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityInformation" /> class.
        /// </summary>
        /// <param name="type">The type.</param>
        public EntityInformation(Type type)
        {
            Contract.Requires<ArgumentNullException>(type != null);

            // Type is stored before the build runs, but BuildFieldInformation reads only the type
            // passed to it, not this property.
            Type = type;
            this.BuildFieldInformation(type);
        }

        /// <summary>
        /// Builds the field information.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="type"/> ist null.</exception>
        /// <param name="type">The type.</param>
        private void BuildFieldInformation(Type type)
        {
            Contract.Requires<ArgumentNullException>(type != null);

            // Record attributes are read with inherit set to false, so only those declared on this
            // exact type count. A base class's record attribute is not picked up, unlike the
            // column attributes read further down.
            var recordAttributeList = type.GetCustomAttributes(typeof(DataExchangeRecordAttribute), false) as IEnumerable<DataExchangeRecordAttribute>;

            // The list is created even when the type has no record attribute, so RecordIdentifiers
            // is then empty rather than null.
            RecordIdentifiers = new List<UInt16>();
            if (recordAttributeList != null && recordAttributeList.Any())
            {
                foreach (var recordAttribute in recordAttributeList)
                {
                    try
                    {
                        if (recordAttribute.Identifier == null)
                        {
                            // A record attribute without an identifier stops the whole build. The
                            // catch below rethrows it unchanged, so the constructor fails.
                            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format("The type {0} hasn't defined a record identifier.", type));
                        }

                        // This conversion has no guard. An identifier that can't be converted, or
                        // one outside 0..65535 such as 70000, throws out of the constructor,
                        // unlike the column identifiers below.
                        RecordIdentifiers.Add(Convert.ToUInt16(recordAttribute.Identifier));
                        // With several record attributes, each one adds its identifier.
                        // DataExchangeSystem keeps only the value of the last one enumerated.
                        this.DataExchangeSystem = recordAttribute.DataExchangeSystem;
                    }
                    catch (System.Exception)
                    {
                        throw;
                    }
                }
            }

            // Parse value types
            EntityFieldTypeInformation = new List<EntityFieldTypeInformation>();

            var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Instance;
            // Only public instance properties are inspected, so fields and non-public properties
            // never become columns.
            var propertyInfoArray = type.GetProperties(flags);
            if (propertyInfoArray != null && propertyInfoArray.Any())
            {
                foreach (var propInfo in propertyInfoArray)
                {
                    // Column attributes are read with inherit set to true. A property that carries
                    // several column attributes yields one entry per attribute.
                    foreach (var attribute in propInfo.GetCustomAttributes(typeof(DataExchangeColumnAttribute), true).ToList())
                    {
                        var dataItem = attribute as DataExchangeColumnAttribute;
                        if (dataItem == null) continue;

                        // The entry copies every setting of the attribute; ImportFormat becomes
                        // InputFormat and ExportFormat becomes OutputFormat. The entry is built
                        // before it is known whether its identifier is usable.
                        var prop = new EntityFieldTypeInformation { PropertyName = propInfo.Name, PropertyInfo = propInfo, DataType = dataItem.DataType, IsRepeatable = dataItem.IsRepeatable, IsFlag = dataItem.IsFlag, DoNotWrite = dataItem.DoNotWrite, MinLength = dataItem.MinLength, MaxLength = dataItem.MaxLength, IsMandatory = dataItem.IsMandatory, InputFormat = dataItem.ImportFormat, OutputFormat = dataItem.ExportFormat};
                        if (prop.IsRepeatable && propInfo.PropertyType == typeof(IEnumerable<>))
                        {
                            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format("Class {0} defined property {1} as repeatable but isn't an IEnumerable.", type, propInfo.Name));
                        }

                        try
                        {
                            // A column attribute without an identifier is dropped without any
                            // error.
                            if (dataItem.Identifier != null)
                            {
                                // If the identifier can't be converted or lies outside 0..65535,
                                // the empty catches below skip the Add. For example, a column with
                                // identifier 70000 simply never appears in
                                // EntityFieldTypeInformation.
                                prop.UniqueFieldNumber = Convert.ToUInt16(dataItem.Identifier);
                                EntityFieldTypeInformation.Add(prop);
                            }
                        }
                        catch (InvalidCastException)
                        {
                        }
                        catch (OverflowException)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the entity information for the given type.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="type"/> ist null.</exception>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static EntityInformation Create(Type type)
        {
            // Create adds nothing beyond the constructor: it always returns a new instance and
            // never returns null.
            Contract.Requires<ArgumentNullException>(type != null);

            return new EntityInformation(type);
        }
    }
}
