/*
 * Maps the patient status record for data exchange. Unlike the other record classes here, its
 * attribute names the instrument exchange system as well as the record identifier. Each property
 * is tied to one field by its unique field number and declared data type.
 */
using System;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange;
using Column = QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077
{
   [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, Column.RecordIdentifiers.PatientStatus)]
   internal class Type1077PatientStatusInformation : Type1077RecordBase
   {
      /// <summary>
      /// Nullable, so the record can hold no facility at all rather than Guid.Empty.
      /// </summary>
      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.FacilityId, DataType = DataTypes.Guid)]
      public Guid? FacilityId { get; set; }

      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Role, DataType = DataTypes.Int32)]
      public int? Role { get; set; }

      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.RoleText, DataType = DataTypes.String)]
      public string RoleText { get; set; }

      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Attendance, DataType = DataTypes.Int32)]
      public int? Attendance { get; set; }

      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Reassessment, DataType = DataTypes.Int32)]
      public int? Reassessment { get; set; }

      /// <summary>
      /// Declared as an Int32 array, so several result values travel in a single field.
      /// </summary>
      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Result, DataType = DataTypes.Int32Array)]
      public int[] Result { get; set; }

      /// <summary>
      /// The property name leaves out the 10 that appears in its field number name.
      /// </summary>
      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Icd10CodeLeftEar, DataType = DataTypes.String)]
      public string IcdCodeLeftEar { get; set; }

      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Icd10CodeRightEar, DataType = DataTypes.String)]
      public string IcdCodeRightEar { get; set; }

      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.Comment, DataType = DataTypes.String)]
      public string Comment { get; set; }

      /// <summary>
      /// The only field in this record declared as UInt8Array, held as raw bytes.
      /// </summary>
      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.TestReferences, DataType = DataTypes.UInt8Array)]
      public byte[] TestReferences { get; set; }
   }
}
