// The AudBase XML document beside the settings classes of AudBase.cs: the root (DataType) and the
// classes and members that AudBaseExporter fills, for the XmlSerializer it writes them with. The
// types that the settings classes name but no exporter fills hold one neutral value.
namespace QuareVel.DataExchange.AudBase
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The document: the client and the sessions of tests.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = Namespace)]
    [XmlRoot("Data", Namespace = Namespace, IsNullable = false)]
    public class DataType
    {
        /// <summary>
        /// The XML namespace of the document, as the settings classes of AudBase.cs name it.
        /// </summary>
        public const string Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab";

        /// <summary>
        /// Null leaves out the ClientInfo element, since the serializer omits null elements that
        /// aren't marked nillable.
        /// </summary>
        public DataTypeClientInfo ClientInfo { get; set; }

        /// <summary>
        /// Each array item becomes a Session element directly under Data, with no wrapper; a null
        /// or empty array writes none.
        /// </summary>
        [XmlElement("Session")]
        public DataTypeSession[] Session { get; set; }
    }

    /// <summary>
    /// AnonymousType only makes the type's schema local to its element; the XML it produces keeps
    /// the same names.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public class DataTypeClientInfo
    {
        /// <summary>
        /// A null first or last name is left out of the document.
        /// </summary>
        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>
        /// The date data type writes only the calendar date as yyyy-MM-dd and drops the time.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime BirthDate { get; set; }

        /// <summary>
        /// Written by member name, Unknown, Male or Female; as a value type it is always written,
        /// Unknown when never set.
        /// </summary>
        public DataTypeClientInfoGender Gender { get; set; }

        /// <summary>
        /// Unlike BirthDate this is a full xs:dateTime; DateTime.MinValue is written when it was
        /// never set.
        /// </summary>
        public DateTime CreateDate { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public enum DataTypeClientInfoGender
    {
        Unknown,
        Male,
        Female
    }

    /// <summary>
    /// A session: the platform that measured and its tests.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public class DataTypeSession
    {
        /// <summary>
        /// Written as a Platform element whose text is Value; its FirmwareVersion attribute is
        /// omitted when null.
        /// </summary>
        public SessionTypePlatform Platform { get; set; }

        /// <summary>
        /// Written only when CreatedSpecified is true, by the serializer's Specified-member
        /// convention.
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the document.
        /// </summary>
        [XmlIgnore]
        public bool CreatedSpecified { get; set; }

        /// <summary>
        /// The same rule applies here: Company appears only with CompanySpecified set, and then
        /// always as its single member.
        /// </summary>
        public SessionTypeCompany Company { get; set; }

        [XmlIgnore]
        public bool CompanySpecified { get; set; }

        [XmlElement("Test")]
        public TestType[] Test { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public class SessionTypePlatform
    {
        [XmlAttribute]
        public string FirmwareVersion { get; set; }

        /// <summary>
        /// XmlText makes Value the element's text content.
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public enum SessionTypeCompany
    {
        QuareVel
    }

    /// <summary>
    /// A test: its name and recorded data.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public class TestType
    {
        public string TestName { get; set; }

        /// <summary>
        /// Written as a Data element wrapping one RecordedData element per item; a null array
        /// leaves out Data.
        /// </summary>
        [XmlArrayItem("RecordedData", IsNullable = false)]
        public TestDataTypeRecordedData[] Data { get; set; }
    }

    /// <summary>
    /// The settings, measured and calculated data of a test.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public class TestDataTypeRecordedData
    {
        public TestSettingsType Settings { get; set; }

        /// <summary>
        /// Measured and Calculated repeat without wrappers, one element per item.
        /// </summary>
        [XmlElement("Measured")]
        public MeasuredDataType[] Measured { get; set; }

        [XmlElement("Calculated")]
        public TestDataTypeRecordedDataCalculated[] Calculated { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public class TestSettingsType
    {
        public TestSettingsTypeTypeSettings TypeSettings { get; set; }
    }

    /// <summary>
    /// The settings of one test kind; <see cref="ItemElementName"/> names the element of <see cref="Item"/>.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public class TestSettingsTypeTypeSettings
    {
        /// <summary>
        /// The element name comes from ItemElementName, and the serializer rejects a name whose
        /// listed type doesn't match Item's type; e.g. a StandardReflexType with
        /// ItemElementName.ReflexGrowth is written as a ReflexGrowth element.
        /// </summary>
        [XmlElement("Etf2", typeof(TestSettingsTypeTypeSettingsEtf2))]
        [XmlElement("Etf3", typeof(TestSettingsTypeTypeSettingsEtf3))]
        [XmlElement("ReflexDecay", typeof(TestSettingsTypeTypeSettingsReflexDecay))]
        [XmlElement("ReflexGrowth", typeof(StandardReflexType))]
        [XmlElement("ReflexLatency", typeof(TestSettingsTypeTypeSettingsReflexLatency))]
        [XmlElement("SweptProbeTone", typeof(TestSettingsTypeTypeSettingsSweptProbeTone))]
        [XmlElement("Tympanometry", typeof(TestSettingsTypeTypeSettingsTympanometry))]
        [XmlElement("WideBandAbsorbance", typeof(TestSettingsTypeTypeSettingsWideBandAbsorbance))]
        [XmlElement("WideBandReflex", typeof(TestSettingsTypeTypeSettingsWideBandReflex))]
        [XmlElement("WideBandTympanometry", typeof(TestSettingsTypeTypeSettingsWideBandTympanometry))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }

        /// <summary>
        /// Must be set together with Item.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
    }

    /// <summary>
    /// Member names equal the element names of the choice; IncludeInSchema false keeps the enum out
    /// of any generated schema.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DataType.Namespace, IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        Etf2,
        Etf3,
        ReflexDecay,
        ReflexGrowth,
        ReflexLatency,
        SweptProbeTone,
        Tympanometry,
        WideBandAbsorbance,
        WideBandReflex,
        WideBandTympanometry
    }

    /// <summary>
    /// The measured values of a test and ear: the named results of <see cref="Items"/> and the
    /// measurement curves.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public class MeasuredDataType
    {
        [XmlElement("Measurement")]
        public MeasuredDataTypeMeasurement[] Measurement { get; set; }

        /// <summary>
        /// Compliance, DecayValue, PeakPressure, Pressure and Volume are all double, so only
        /// ItemsElementName tells them apart. The two arrays must have equal length, with entry i
        /// naming the element of Items[i]. E.g. Items {2.5, true} with names {PeakPressure,
        /// ReflexDetected} writes PeakPressure 2.5, then ReflexDetected true.
        /// </summary>
        [XmlElement("Col", typeof(int))]
        [XmlElement("Compliance", typeof(double))]
        [XmlElement("DecayValue", typeof(double))]
        [XmlElement("Level", typeof(int))]
        [XmlElement("Output", typeof(OutputType))]
        [XmlElement("PeakPressure", typeof(double))]
        [XmlElement("Pressure", typeof(double))]
        [XmlElement("ReflexDetected", typeof(bool))]
        [XmlElement("Row", typeof(int))]
        [XmlElement("Stimulus", typeof(StimulusType))]
        [XmlElement("Volume", typeof(double))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType[] ItemsElementName { get; set; }

        /// <summary>
        /// A value type, so EarSide is always written, Left when never set.
        /// </summary>
        public EarsideType EarSide { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace, IncludeInSchema = false)]
    public enum ItemsChoiceType
    {
        Col,
        Compliance,
        DecayValue,
        Level,
        Output,
        PeakPressure,
        Pressure,
        ReflexDetected,
        Row,
        Stimulus,
        Volume
    }

    /// <summary>
    /// A measurement curve: its points.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public class MeasuredDataTypeMeasurement
    {
        /// <summary>
        /// Same parallel-array rule as the Items of MeasuredDataType, here choosing between the two
        /// point types.
        /// </summary>
        [XmlElement("XYData", typeof(XYData))]
        [XmlElement("XYZData", typeof(MeasuredDataTypeMeasurementXYZData))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType1[] ItemsElementName { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace, IncludeInSchema = false)]
    public enum ItemsChoiceType1
    {
        XYData,
        XYZData
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public class XYData
    {
        /// <summary>
        /// Doubles are written through XmlConvert, so 0.5 appears as 0.5 whatever the current
        /// culture.
        /// </summary>
        [XmlAttribute]
        public double X { get; set; }

        [XmlAttribute]
        public double Y { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public class MeasuredDataTypeMeasurementXYZData
    {
        [XmlAttribute]
        public double X { get; set; }

        [XmlAttribute]
        public double Y { get; set; }

        [XmlAttribute]
        public double Z { get; set; }

        /// <summary>
        /// Z is written only when ZSpecified is true; without it an XYZData point carries just X
        /// and Y like an XYData point.
        /// </summary>
        [XmlIgnore]
        public bool ZSpecified { get; set; }
    }

    /// <summary>
    /// Values calculated for a test: the named results of <see cref="Items"/>.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public class TestDataTypeRecordedDataCalculated
    {
        /// <summary>
        /// Entry i of ItemsElementName names Items[i]; EarSide takes an EarsideType and the two
        /// counts take an int.
        /// </summary>
        [XmlElement("EarSide", typeof(EarsideType))]
        [XmlElement("NumberOfColumns", typeof(int))]
        [XmlElement("NumberOfRows", typeof(int))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType2[] ItemsElementName { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace, IncludeInSchema = false)]
    public enum ItemsChoiceType2
    {
        EarSide,
        NumberOfColumns,
        NumberOfRows
    }

    /// <summary>
    /// The settings of a reflex growth test.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public class StandardReflexType
    {
        public AdvancedReflexType AdvancedReflex { get; set; }

        /// <summary>
        /// One SubReflex element per stimulus, with no wrapper.
        /// </summary>
        [XmlElement("SubReflex")]
        public SubReflexType[] SubReflex { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public class AdvancedReflexType
    {
        /// <summary>
        /// ProbeToneFrequencyType has only _226_Hz, so that value is always written.
        /// </summary>
        public ProbeToneFrequencyType ProbeToneFrequency { get; set; }

        /// <summary>
        /// A bool is written as true or false.
        /// </summary>
        public bool DisplayAsGraph { get; set; }
    }

    /// <summary>
    /// One stimulus of a reflex test: output, stimulus and levels (dB).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public class SubReflexType
    {
        public bool AutoRun { get; set; }

        public OutputType Output { get; set; }

        public StimulusType Stimulus { get; set; }

        /// <summary>
        /// StartLevel and StopLevel are ints and are always written, 0 when never set.
        /// </summary>
        public int StartLevel { get; set; }

        public int StopLevel { get; set; }
    }

    /// <summary>
    /// Enum members are written by name, e.g. Left or Right.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum EarsideType
    {
        Left,
        Right
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum OutputType
    {
        Ipsi,
        Contra
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum StimulusType
    {
        /// <summary>
        /// Without XmlEnum attributes the member names are the text written, underscores included,
        /// e.g. _1_kHz.
        /// </summary>
        WAV,
        _500_Hz,
        _1_kHz,
        _2_kHz,
        _3_kHz,
        _4_kHz,
        WB,
        LP,
        HP
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum ProbeToneFrequencyType
    {
        _226_Hz
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum PumpSpeedType
    {
        Automatic,
        Fast,
        Medium,
        Slow,
        VerySlow
    }

    /// <summary>
    /// Like the other single-member enums below, a property of this type can only ever write
    /// Default.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum TestViewType
    {
        Default
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum GradientType
    {
        Default
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum AgeCategory
    {
        Default
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum PredictorViewType
    {
        Default
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum TestStopCriteriaType
    {
        Default
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum StopCriteria
    {
        Default
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum TitanSettingState
    {
        Default
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum ViewingMode
    {
        Default
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum WBTDefaultView
    {
        Default
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public enum WBTSingleTympFrequency
    {
        Default
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public enum TestSettingsTypeTypeSettingsEtf2Test
    {
        Default
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = DataType.Namespace)]
    public enum TestSettingsTypeTypeSettingsEtf3Test
    {
        Default
    }

    /// <summary>
    /// An empty class serializes as an empty element, as do the two below.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public class NormativeBoxSettings
    {
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public class WbtSubAbsorbanceSettings
    {
    }

    [Serializable]
    [XmlType(Namespace = DataType.Namespace)]
    public class WBReflexAdvancedSettings
    {
    }
}
