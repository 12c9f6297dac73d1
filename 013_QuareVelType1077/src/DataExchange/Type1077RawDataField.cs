/*
 * Holds one record field: its unique field number, declared size, payload bytes, full raw bytes
 * and an order number, with a hex text form shown in the debugger.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;

using QuareVel.Extensions;

namespace QuareVel.Type1077.DataExchange
{
  [DebuggerDisplay("{ToString()}")]
  public class Type1077RawDataField
  {
    [DebuggerDisplay("{UniqueFieldNumber:X}")]
    public ushort UniqueFieldNumber { get; set; }

    [DebuggerDisplay("{FieldDataSize:X}")]
    public ushort FieldDataSize { get; set; }
    public byte[] FieldData { get; set; }
    public byte[] RawData { get; set; }
    public ulong OrderNumber { get; set; }

    public override string ToString()
    {
      Contract.Ensures(Contract.Result<string>() != null);
      // Number and size print as four hex digits each; for example, a UniqueFieldNumber of 26
      // prints as 0x001A.
      return String.Format("UFN 0x{0:X4} Size 0x{1:X4} RawData: {2}", UniqueFieldNumber, 
        FieldDataSize, RawData.ToHexArray());
    }
  }
}
