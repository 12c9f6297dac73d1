using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using QuareVel.DataExchange;
using QuareVel.Exception;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.Type1077.Properties;

namespace QuareVel.Type1077.DataExchange
{
    /// <summary>
    /// Writes Type1077 records, classes described by <see cref="QuareVel.DataExchange.Description.DataExchangeRecordAttribute"/>
    /// and <see cref="QuareVel.DataExchange.Description.DataExchangeColumnAttribute"/>, as the
    /// instrument stores them: each record an <see cref="InstrumentRecord"/> of its columns.
    /// </summary>
    public class Type1077GenericStreamWriter : Type1077InstrumentColumnStreamWriter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Type1077GenericStreamWriter"/> class.
        /// </summary>
        /// <param name="stream">The stream to write to.</param>
        public Type1077GenericStreamWriter(Stream stream)
            : base(stream)
        {
        }

        /// <summary>
        /// Writes the records. Null values and columns marked DoNotWrite are left out; a
        /// repeatable column gives one field for each of its values.
        /// </summary>
        /// <typeparam name="T">The record type; it must name exactly one record identifier.</typeparam>
        /// <param name="records">The records.</param>
        public void Write<T>(IEnumerable<T> records) where T : class
        {
            Contract.Requires<ArgumentNullException>(records != null);

            var entityInformation = EntityInformation.Create(typeof(T));
            if (entityInformation.RecordIdentifiers.Count != 1)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Resources.Type1077GenericStreamWriter_Write_Multiple_Record_Identifiers_when_writing_data);
            }

            foreach (var record in records.Where(r => r != null))
            {
                // The record identifier comes first, so the one of the record class wins over the
                // property of the record.
                var instrumentRecord = new InstrumentRecord().Add(new InstrumentColumn(UniqueFieldNumbers.RecordIdentifier, DataTypes.UInt16, entityInformation.RecordIdentifiers[0]));
                var repeatedColumns = new List<InstrumentColumn>();
                foreach (var field in entityInformation.EntityFieldTypeInformation.Where(f => !f.DoNotWrite))
                {
                    var value = field.PropertyInfo.GetValue(record);
                    if (value == null)
                    {
                        continue;
                    }

                    if (field.IsRepeatable && value is IEnumerable && !(value is string))
                    {
                        repeatedColumns.AddRange(((IEnumerable)value).Cast<object>().Select(v => new InstrumentColumn(field.UniqueFieldNumber, field.DataType, v)));
                        continue;
                    }

                    instrumentRecord.Add(new InstrumentColumn(field.UniqueFieldNumber, field.DataType, value));
                }

                Writer.Write(instrumentRecord.ToByteArray());
                foreach (var column in repeatedColumns)
                {
                    Writer.Write(column.ToByteArray());
                }
            }

            Writer.Flush();
        }
    }
}
