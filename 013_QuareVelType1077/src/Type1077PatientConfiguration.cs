using System;
using System.Collections.Generic;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.MedicalRecordNumber;
using QuareVel.SystemConfiguration.FieldConfiguration;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077
{
    /// <summary>
    /// The patient fields the instrument asks for: each active field with its configuration
    /// (mandatory group or, for the record number, its format), the sort lists of its patient
    /// browser and the tracking roles.
    /// </summary>
    [DataExchangeRecord(Identifier = RecordIdentifiers.PatientFieldSetupRecord)]
    internal class Type1077PatientConfiguration : Type1077RecordBase
    {
        private readonly List<ushort> _patientFields = new List<ushort>();
        private readonly List<byte> _fieldConfigurations = new List<byte>();
        private readonly List<ushort> _sortLists = new List<ushort>();

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NumberOfPatientFields, DataType = DataTypes.UInt16)]
        public ushort NumberOfPatientFields
        {
            get { return (ushort)_patientFields.Count; }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PatientFieldList, DataType = DataTypes.UInt16Array)]
        public ushort[] PatientFieldList
        {
            get { return _patientFields.ToArray(); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PatientConfigurationList, DataType = DataTypes.UInt8Array)]
        public byte[] PatientConfigurationList
        {
            get { return _fieldConfigurations.ToArray(); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NumberOfSortLists, DataType = DataTypes.UInt16)]
        public ushort NumberOfSortLists
        {
            get { return (ushort)(_sortLists.Count / 2); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.SortListConfiguration, DataType = DataTypes.UInt16Array)]
        public ushort[] SortListConfiguration
        {
            get { return _sortLists.ToArray(); }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole1Number, DataType = DataTypes.UInt16)]
        public ushort? TrackingRole1Number { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole2Number, DataType = DataTypes.UInt16)]
        public ushort? TrackingRole2Number { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole3Number, DataType = DataTypes.UInt16)]
        public ushort? TrackingRole3Number { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole4Number, DataType = DataTypes.UInt16)]
        public ushort? TrackingRole4Number { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole1Description, DataType = DataTypes.String)]
        public string TrackingRole1Description { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole2Description, DataType = DataTypes.String)]
        public string TrackingRole2Description { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole3Description, DataType = DataTypes.String)]
        public string TrackingRole3Description { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole4Description, DataType = DataTypes.String)]
        public string TrackingRole4Description { get; set; }

        /// <summary>
        /// Adds a patient field with its configuration (its mandatory groups); an inactive or
        /// missing field is left out.
        /// </summary>
        public void Add(UniqueFieldNumbers field, FieldConfigurationEntity fieldConfiguration)
        {
            if (fieldConfiguration == null || !fieldConfiguration.IsActive)
            {
                return;
            }

            _patientFields.Add((ushort)field);
            _fieldConfigurations.Add((byte)fieldConfiguration.Value);
        }

        /// <summary>
        /// Adds a patient field with the format of its values (the record number's format).
        /// </summary>
        public void Add(UniqueFieldNumbers field, ConfigurationEntity<MedicalRecordTypes> format)
        {
            if (format == null)
            {
                return;
            }

            _patientFields.Add((ushort)field);
            _fieldConfigurations.Add((byte)format.Value);
        }

        /// <summary>
        /// Adds a sort list of the patient browser: the two fields it sorts by, named as
        /// <see cref="UniqueFieldNumbers"/>. A list with an unknown field is left out.
        /// </summary>
        public void ApplySortList(ConfigurationEntity<string> field1, ConfigurationEntity<string> field2)
        {
            UniqueFieldNumbers first, second;
            if (field1 == null || field2 == null
                || !Enum.TryParse(field1.Value, out first) || !Enum.TryParse(field2.Value, out second))
            {
                return;
            }

            _sortLists.Add((ushort)first);
            _sortLists.Add((ushort)second);
        }
    }
}
