// Types of the Noah impedance format that the impedance classes beside this file refer to; no
// exporter fills them yet, so they hold the plainest values.
namespace QuareVel.DataExchange.Noah.Impedance
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A compliance value (ml).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class Compliance_Type
    {
        [XmlText]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// A compliance curve: the compliance at each pressure of the test.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class ComplianceCurve_Type
    {
        [XmlElement("Compliance")]
        public Compliance_Type[] Compliance { get; set; }
    }

    /// <summary>
    /// A pressure (daPa) of a perforated ear drum test.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class PressurePoint_Type
    {
        [XmlText(DataType = "integer")]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public enum RecordingMode_Type
    {
        Unknown
    }

    [Serializable]
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public enum SignalType_Type
    {
        Unknown
    }

    [Serializable]
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public enum SignalOutput_Type
    {
        Unknown
    }

    [Serializable]
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public enum ReflexTestType_Type
    {
        Unknown
    }
}
