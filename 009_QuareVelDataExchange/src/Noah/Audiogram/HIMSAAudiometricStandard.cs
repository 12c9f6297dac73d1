// The audiogram document of the Noah measurement format (namespace of the Noah audiogram, beside
// the impedance types of Noah/Impedance): the classes and members that NoahXmlExporter fills, for
// the XmlSerializer that XmlNamedPipeCommunicationService sends them with.
namespace QuareVel.DataExchange.Noah.Audiogram
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// An audiometric measurement: tone threshold audiograms, uncomfortable levels and notes.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = Namespace)]
    [XmlRoot(Namespace = Namespace, IsNullable = false)]
    public class HIMSAAudiometricStandard
    {
        /// <summary>
        /// The XML namespace of the audiogram document.
        /// </summary>
        public const string Namespace = "http://www.himsa.com/Measurement/Audiogram";

        [XmlElement("ToneThresholdAudiogram")]
        public HIMSAAudiometricStandardToneThresholdAudiogram[] ToneThresholdAudiogram { get; set; }

        [XmlElement("UncomfortableLevel")]
        public HIMSAAudiometricStandardUncomfortableLevel[] UncomfortableLevel { get; set; }

        public MeasurementNotes_Type ToneNotes { get; set; }
    }

    /// <summary>
    /// The thresholds of one conduction and ear.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.Namespace)]
    public class HIMSAAudiometricStandardToneThresholdAudiogram
    {
        public AudioMetricMeasurementConditions_Type AudMeasurementConditions { get; set; }

        [XmlElement("TonePoints")]
        public TonePoints_Type[] TonePoints { get; set; }
    }

    /// <summary>
    /// The uncomfortable levels of one ear.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.Namespace)]
    public class HIMSAAudiometricStandardUncomfortableLevel
    {
        public AudioMetricMeasurementConditions_Type AudMeasurementConditions { get; set; }

        [XmlElement("TonePoints")]
        public TonePoints_Type[] TonePoints { get; set; }
    }

    /// <summary>
    /// Stimulus and masking of a measurement; the masking values stay empty (nil) without masking.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.Namespace)]
    public class AudioMetricMeasurementConditions_Type
    {
        public AudioMetricMeasurementConditions_TypeStimulusSignalType StimulusSignalType { get; set; }

        public SignalOutput_Type StimulusSignalOutput { get; set; }

        public dBweighting_Type StimulusdBWeighting { get; set; }

        public AudioMetricMeasurementConditions_TypeStimulusSignalType? MaskingSignalType { get; set; }

        public SignalOutput_Type? MaskingSignalOutput { get; set; }

        public dBweighting_Type? MaskingdBWeighting { get; set; }
    }

    /// <summary>
    /// One point of an audiogram: stimulus frequency (Hz) and level (dB), status, masking.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.Namespace)]
    public class TonePoints_Type
    {
        [XmlElement(DataType = "integer")]
        public string StimulusFrequency { get; set; }

        public int StimulusLevel { get; set; }

        public PointStatus_Type TonePointStatus { get; set; }

        [XmlElement(DataType = "integer")]
        public string MaskingFrequency { get; set; }

        public int MaskingLevel { get; set; }

        [XmlIgnore]
        public bool MaskingLevelSpecified { get; set; }
    }

    /// <summary>
    /// The audiometer of a measurement.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.Namespace)]
    public class MeasurementNotes_Type
    {
        public string AudiometerSerialNumber { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime AudiometerLastCalibration { get; set; }

        [XmlIgnore]
        public bool AudiometerLastCalibrationSpecified { get; set; }
    }

    /// <summary>
    /// Stimulus (and masking) signals.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.Namespace)]
    public enum AudioMetricMeasurementConditions_TypeStimulusSignalType
    {
        Unknown,
        PureTone,
        Warble,
        NarrowBandNoise
    }

    /// <summary>
    /// Transducers and sides of stimulus and masking.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.Namespace)]
    public enum SignalOutput_Type
    {
        Unknown,
        AirConductorLeft,
        AirConductorRight,
        AirConductorBinaural,
        BoneConductorLeft,
        BoneConductorRight,
        BoneConductorBinaural,
        FreeFieldLeft,
        FreeFieldRight,
        FreeFieldBinaural,
        MaskingAirConductorLeft,
        MaskingBoneConductorRight
    }

    /// <summary>
    /// The weighting of levels.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.Namespace)]
    public enum dBweighting_Type
    {
        HL
    }

    /// <summary>
    /// Whether a point is a threshold or no response.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.Namespace)]
    public enum PointStatus_Type
    {
        Normal,
        NoResponse
    }
}
