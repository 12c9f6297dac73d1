using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Collections.Generic;

using QuareVel.Extensions;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077.DataExchange
{
  /// <summary>
  /// Raw data of data exchange Type 1077 which contains an identifier and a set of fields
  /// </summary>
  [DebuggerDisplay("{ToString()}")]
  public class Type1077RawDataRecord
  {
    public ushort RecordIdentifier { get; set; }
    public bool IsValid { get; set; }
    public byte[] RawData { get; set; }
    public List<Type1077RawDataField> Fields { get; set; }

    /// <summary>
    /// Records start valid until a caller clears IsValid.
    /// </summary>
    public Type1077RawDataRecord()
    {
      Fields = new List<Type1077RawDataField>();
      IsValid = true;
    }

    /// <summary>
    /// Returns an empty array, not null, when there are no fields or none match; with duplicate
    /// field numbers the first field wins.
    /// </summary>
    public byte[] GetRawData(UniqueFieldNumbers ufn)
    {
      byte[] rawData = new byte[0];
      if ((Fields != null) && (Fields.Any()))
      {
        var field = Fields.FirstOrDefault(f => f.UniqueFieldNumber == (uint)ufn);
        if(field != null)
        {
          rawData =  field.RawData;
        }
      }
      return rawData;
    }

    /// <summary>
    /// Compares against the FieldData payload of the first 0x6005 field, not its RawData; a missing
    /// or empty field gives false.
    /// </summary>
    public bool ContainsPrimaryId(Guid primaryIdValue)
    {
      // Starting empty lets a missing field fall through to the false result without another
      // branch.
      byte[] data = new byte[0];
      if ((Fields != null) && (Fields.Any()))
      {
        // Extract only field with a matching UFN, we assume there will be single default UIN
        var field = Fields.FirstOrDefault(f => f.UniqueFieldNumber == (ushort)UniqueFieldNumbers.PrimaryRecordId);
        if(field != null)
        {
          data =  field.FieldData; 
        }
      }
      if ((data != null) && (data.Any()))
      {
        // Get value of primary identifier and test against current setting        
        var testValue = DataConverter.ToGuid(data, 0);
        if (primaryIdValue == testValue)
        {
          // Match
          return true;
        }
      }
      // No match
      return false;
    }

    public bool ContainsUniqueFieldNumber(UniqueFieldNumbers ufn)
    {
      return (Fields != null) && (Fields.Any(f => f.UniqueFieldNumber == (uint)ufn));
    }

    public override string ToString()
    {
      Contract.Ensures(Contract.Result<string>() != null);
      return String.Format("Record 0x{0:X4} Fields {1}", RecordIdentifier, Fields.Count);
    }
  }
}
