namespace QuareVel.DataExchange
{
    /// <summary>
    /// Values count implicitly from Empty = 0, so inserting a member anywhere but the end renumbers
    /// every later member.
    /// </summary>
    public enum DataTypes
    {
        Empty,
        Guid,
        Boolean,
        String,
        StringArray,
        StringAscii,
        Int8,
        Int8Array,
        UInt8,
        UInt8Array,
        Int16,
        Int16Array,
        UInt16,
        UInt16Array,
        Int32,
        Int32Array,
        UInt32,
        UInt32Array,
        Float,
        Double,
        FloatArray,
        Fract16,
        DateTime,
        Date,
        DateArray,
        Int64,
        Int64Array,
        UInt64,
        UInt64Array, 
        DateTimeArray,

        // The names the Type1077 records use for the types above.
        Text = String,
        UTF16String = String,
        String8 = StringAscii,
        GUID = Guid,
        Binary = UInt8Array,
        ByteArray = UInt8Array,
        Byte = UInt8,
        uByte = UInt8,
        ShortInt = Int16,
        Word = UInt16,
        uWord = UInt16,
        UNSIGNED_16 = UInt16,
        Sweight = UInt16,
        Int = Int32,
        Integer4 = Int32,
        SDWord = Int32,
        ListIndex = Int32,
        IntArray = Int32Array,
        DWord = UInt32,
        dWord = UInt32,
        DataTypeDWord = UInt32,
        TimeStamp = DateTime,
        DATE_TIME_LOCAL = DateTime,
        DataTypeDateTime = DateTime,
        DateVal = Date
    }
}
