/*
 * Holds one test record of the four record kinds named in its DataExchangeRecord attributes, and
 * binds its fields to data-exchange columns through attributes. Most array data lives in raw
 * byte-array properties. Paired typed properties (int, float or sbyte arrays) convert to and from
 * those bytes through EntityFrameworkHelper on every access, so the two views share one store.
 * TestTypeCode, read as AbrRecord when null, decides TestType and the IsEAbr, IsECochG and
 * IsQuickAbr flags. A few display settings raise PropertyChanged when set. Derived views such as
 * the signed masking levels, the impedances in ohms and the sixteen-trace list are rebuilt from
 * the stored bytes on each read.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using QuareVel.Annotations;
using QuareVel.AudiologyTest;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange.Description;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.PatientManagement;

namespace QuareVel.AbrQuick
{
  /// <summary>
  /// Four DataExchangeRecord attributes tie the AbrRecord, QuickAbrRecord, EAbrRecord and
  /// ECochGRecord identifiers to this one class, so a single shape carries all four kinds of record
  /// and TestTypeCode tells them apart. The class implements the changing, changed and
  /// value-changed interfaces, yet its property setters raise only PropertyChanged, through
  /// OnPropertyChanged. PropertyChanging and PropertyValueChanged fire only from the private Notify
  /// helpers near the end of the class.
  /// </summary>
  [DebuggerDisplay("AbrQuick {Id} Patient {PatientId}")]
  [DataExchangeRecord(Identifier = 
                          Type1077.DataExchange.Column.RecordIdentifiers.AbrRecord)]
  [DataExchangeRecord(Identifier = 
                          Type1077.DataExchange.Column.RecordIdentifiers.QuickAbrRecord)]
  [DataExchangeRecord(Identifier = 
                          Type1077.DataExchange.Column.RecordIdentifiers.EAbrRecord)]
  [DataExchangeRecord(Identifier = 
                          Type1077.DataExchange.Column.RecordIdentifiers.ECochGRecord)]
  public class AbrQuickTestInformation : TestInformationBase, 
                                         INotifyPropertyChanging,
                                         INotifyPropertyChanged,
                                         INotifyPropertyValueChanged
  {
    /// <summary>
    /// The override only forwards to the base value, so the base storage stays the single place the
    /// result lives. This class adds nothing here except the exchange column attribute.
    /// </summary>
    [DataExchangeColumn(Identifier = 
                        Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickTestResult,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public override int? TestResult
    {
      get { return base.TestResult; }
      set { base.TestResult = value; }
    }

    /// <summary>
    /// The signature is static so it can be read without an instance. DetailTestTypeSignature and
    /// DataExchangeEntitySignature both return it, so every record of this class reports the same
    /// Guid whatever its TestTypeCode says.
    /// </summary>
    public static System.Guid TestTypeSignature
    {
      get { return Signatures.TestAbrQuick; }
    }

    public override System.Guid DetailTestTypeSignature
    {
      get { return TestTypeSignature; }
    }

    public override TestType TestType
    {
      get
      {
        // Only QuickAbrRecord and EAbrRecord get their own TestType. Every other code, ECochGRecord
        // included, reads as AbrDiagnostic. TestTypeCode never returns null, so the cast always has a value to work on.
        switch ((Type1077.DataExchange.Column.RecordIdentifiers) TestTypeCode)
        {
          case Type1077.DataExchange.Column.RecordIdentifiers.QuickAbrRecord:
            return TestType.AbrQuick;
          case Type1077.DataExchange.Column.RecordIdentifiers.EAbrRecord:
            return TestType.EABR;
          // A record whose stored code is null reads as AbrRecord through TestTypeCode, so it
          // falls through to this branch and reports AbrDiagnostic.
          default:
            return TestType.AbrDiagnostic;
        }
      }
    }

    public override System.Guid DataExchangeEntitySignature
    {
      get { return TestTypeSignature; }
    }

    /// <summary>
    /// Declared here so the exchange column can be attached and the AbrRecord default applied on
    /// read.
    /// </summary>
    [DataExchangeColumn(Identifier = 
                           Type1077.DataExchange.Column.UniqueFieldNumbers.RecordIdentifier,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public override int? TestTypeCode
    {
      // A stored null reads back as the AbrRecord code, so this getter never returns null and the
      // Is* checks compare against a real number. Setting null still stores null in the base
      // property.
      get { return base.TestTypeCode ?? (int) Type1077.DataExchange.Column.RecordIdentifiers.AbrRecord; }
      set { base.TestTypeCode = value; }
    }

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickNumberOfTraces,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public virtual int? NumberOfTraces { get; set; }

    /// <summary>
    /// This property carries two column attributes, one ABR identifier and one ECochG identifier,
    /// so both exchange fields are backed by this one stored value. The same pairing recurs on
    /// PlotStart, PlotEnd, StimulusType, StimulusPolarity, MaxFramesPerTrace, NumberOfFramesList
    /// and ResidualNoiseList.
    /// </summary>
    [DataExchangeColumn(Identifier = 
                         Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickInterStimulusInterval,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    [DataExchangeColumn(Identifier = 
                         Type1077.DataExchange.Column.UniqueFieldNumbers.ECochGIsi,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public virtual int? InterStimulusInterval { get; set; }

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrRateModeLevel,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public virtual int? RateModeLevel { get; set; }

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrRejectVoltage,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public virtual int? RejectThreshold { get; set; }
    /// <summary>
    /// RejectedFrames is the raw store behind AbrRejectedFramesList. It carries no exchange column
    /// attribute itself; the typed list below carries one and reads and writes this array.
    /// </summary>
    public virtual byte[] RejectedFrames { get; set; }

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrRejectedFrames,
                        DataType = QuareVel.DataExchange.DataTypes.Int32Array)]
    public virtual int[] AbrRejectedFramesList
    {
      // Each read converts the stored bytes through the helper again, so repeated reads repeat the
      // work; keep a local when reading it in a loop.
      get { return EntityFrameworkHelper.CastInt32Array(RejectedFrames); }
      // Writing stores the helper's byte form of the list in RejectedFrames, so the list and the
      // raw bytes always describe the same data. There is no separate int array field to keep in
      // step.
      set { RejectedFrames = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickPlotStart,
                        DataType = QuareVel.DataExchange.DataTypes.Double)]
    [DataExchangeColumn(Identifier = 
                             Type1077.DataExchange.Column.UniqueFieldNumbers.ECochGPlotStart,
                        DataType = QuareVel.DataExchange.DataTypes.Double)]
    public virtual int? PlotStart { get; set; }

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickPlotEnd,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    [DataExchangeColumn(Identifier = 
                             Type1077.DataExchange.Column.UniqueFieldNumbers.ECochGPlotEnd,
                        DataType = QuareVel.DataExchange.DataTypes.Double)]
    public virtual int? PlotEnd { get; set; }

    /// <summary>
    /// This is the backing field for StimulusLevel. The setter passes every incoming array through
    /// EntityFrameworkHelper.CloneByteArray before storing it, while the getter hands back the
    /// stored array itself. Editing an array obtained from the getter therefore acts on the stored
    /// levels. MaskingLevel, BurstConfiguration and Settings follow the same pattern.
    /// </summary>
    private byte[] _stimulusLevel;

    [DataExchangeColumn(Identifier = 
                         Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickStimulusLevel,
                        DataType = QuareVel.DataExchange.DataTypes.UInt8Array)]
    public virtual byte[] StimulusLevel
    {
      get { return _stimulusLevel; }
      set { _stimulusLevel = EntityFrameworkHelper.CloneByteArray(value); }
    }

    private byte[] _maskingLevel;

    /// <summary>
    /// MaskingLevel holds the raw masking levels as unsigned bytes; MaskingLevelSigned gives the
    /// signed reading of these same bytes.
    /// </summary>
    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickMaskingLevel,
                        DataType = QuareVel.DataExchange.DataTypes.UInt8Array)]
    public virtual byte[] MaskingLevel
    {
      get { return _maskingLevel; }
      set { _maskingLevel = EntityFrameworkHelper.CloneByteArray(value); }
    }

    /// <summary>
    /// This is a read-only signed view of MaskingLevel, rebuilt from the stored bytes on each read.
    /// Nothing is written back, so changing the returned array leaves MaskingLevel untouched.
    /// </summary>
    public sbyte[] MaskingLevelSigned
    {
      get
      {
        // A null MaskingLevel yields null rather than an empty array. An empty MaskingLevel yields
        // an empty sbyte array, because the loop below never runs.
        if (MaskingLevel == null)
          return null;

        // Count() is the LINQ extension over the array and re-reads the property each time it is
        // called, here and in the loop condition. The result has one entry per stored byte.
        var result =
          new sbyte[MaskingLevel.Count()];

        for (var i = 0; i < MaskingLevel.Count(); i++)
        {
          // Each byte is read as two's complement: 0 to 127 keep their value, and 128 to 255 map
          // to -128 to -1. For example, 200 becomes 200 - 256 = -56, and 255 becomes -1. The
          // subtraction happens in int before the cast, so every result fits the sbyte range.
          if (MaskingLevel[i] < 128)
            result[i] = (sbyte) MaskingLevel[i];
          else
            result[i] = (sbyte) (MaskingLevel[i] - 256);
        }

        return result;
      }
    }

    /// <summary>
    /// AbrCriterions is the raw byte storage behind AbrCriterionList. The typed list reads and
    /// writes this array through the helper, so both always describe the same criteria.
    /// </summary>
    public virtual byte[] AbrCriterions { get; set; }
    /// <summary>
    /// Wave1 to Wave16 and WaveCr1 to WaveCr16 hold the raw bytes of the sixteen traces and their
    /// Cr counterparts. AbrTrace1 to AbrTrace16 and AbrTraceCr1 to AbrTraceCr16 are the signed
    /// views over them, number for number: WaveN pairs with AbrTraceN, and WaveCrN with
    /// AbrTraceCrN.
    /// </summary>
    public virtual byte[] Wave1 { get; set; }
    public virtual byte[] Wave2 { get; set; }
    public virtual byte[] Wave3 { get; set; }
    public virtual byte[] Wave4 { get; set; }
    public virtual byte[] Wave5 { get; set; }
    public virtual byte[] Wave6 { get; set; }
    public virtual byte[] Wave7 { get; set; }
    public virtual byte[] Wave8 { get; set; }
    public virtual byte[] Wave9 { get; set; }
    public virtual byte[] Wave10 { get; set; }
    public virtual byte[] Wave11 { get; set; }
    public virtual byte[] Wave12 { get; set; }
    public virtual byte[] Wave13 { get; set; }
    public virtual byte[] Wave14 { get; set; }
    public virtual byte[] Wave15 { get; set; }
    public virtual byte[] Wave16 { get; set; }
    public virtual byte[] WaveCr1 { get; set; }
    public virtual byte[] WaveCr2 { get; set; }
    public virtual byte[] WaveCr3 { get; set; }
    public virtual byte[] WaveCr4 { get; set; }
    public virtual byte[] WaveCr5 { get; set; }
    public virtual byte[] WaveCr6 { get; set; }
    public virtual byte[] WaveCr7 { get; set; }
    public virtual byte[] WaveCr8 { get; set; }
    public virtual byte[] WaveCr9 { get; set; }
    public virtual byte[] WaveCr10 { get; set; }
    public virtual byte[] WaveCr11 { get; set; }
    public virtual byte[] WaveCr12 { get; set; }
    public virtual byte[] WaveCr13 { get; set; }
    public virtual byte[] WaveCr14 { get; set; }
    public virtual byte[] WaveCr15 { get; set; }
    public virtual byte[] WaveCr16 { get; set; }

    private int? _selectedScalingValue;
    [DataMember]
    public virtual int? SelectedScalingValue
    {
      get { return _selectedScalingValue; }
      // The setter raises PropertyChanged on every assignment, even when the new value equals the
      // old one, because it makes no equality check. SelectedAbrChartType and NormAreasToShow
      // behave the same way.
      set
      {
        _selectedScalingValue = value;
        // CallerMemberName fills in the name of this property as the event's property name.
        // Renaming the property therefore changes the name listeners receive, and bindings must
        // follow.
        OnPropertyChanged();
      }
    }

    private int? _selectedAbrChartType;
    [DataMember]
    public virtual int? SelectedAbrChartType
    {
      get { return _selectedAbrChartType; }
      set
      {
        _selectedAbrChartType = value;
        OnPropertyChanged();
      }
    }

    private byte[] _abrTracesYPositions;
    public virtual byte[] AbrTracesYPositions
    {
      get { return _abrTracesYPositions; }
      set
      {
        // The static object.Equals on two arrays is true only when both are null or both are the
        // same instance. An array with identical contents in a different instance still counts as
        // a change and raises the event, while assigning the same instance back raises nothing.
        if (Equals(value, _abrTracesYPositions))
          return;

        // The setter stores the reference the caller passed, without the helper step that
        // StimulusLevel uses. The caller and this record share one array afterwards, and later
        // edits to its contents raise no event.
        _abrTracesYPositions = value;
        OnPropertyChanged();
      }
    }

    private int? _normAreasToShow;
    [DataMember]
    public virtual int? NormAreasToShow
    {
      get { return _normAreasToShow; }
      set
      {
        _normAreasToShow = value;
        OnPropertyChanged();
      }
    }

    /// <summary>
    /// This is a typed view over AbrTraceStyles. Unlike most such pairs in this class, it carries
    /// no exchange column attribute.
    /// </summary>
    public virtual int[] AbrTraceStyleList
    {
      get { return EntityFrameworkHelper.CastInt32Array(AbrTraceStyles); }
      set { AbrTraceStyles = EntityFrameworkHelper.CastByteArray(value); }
    }

    public virtual byte[] AbrTraceStyles { get; set; }

    /// <summary>
    /// ScalingFactorsForTraces is the raw store behind AbrTraceScalingFactorList. Its own
    /// DataExchangeColumn attribute gives no identifier and no data type.
    /// </summary>
    [DataExchangeColumn]
    public virtual byte[] ScalingFactorsForTraces { get; set; }

    /// <summary>
    /// This property is kept alongside EegAmplitudes, which stores several values in
    /// EegAmplitudesRawData. Nothing in this class copies between the old single value and the
    /// newer array.
    /// </summary>
    [System.Obsolete("Has been replaced with EegAmplitudes")]
    public virtual int? EegAmplitude { get; set; }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickEegAmplitude,
                        DataType = QuareVel.DataExchange.DataTypes.Int32Array)]
    public virtual int[] EegAmplitudes
    {
      // Reads convert EegAmplitudesRawData on every access, and writes replace it with the
      // helper's byte form, so the bytes stay the only store.
      get { return EntityFrameworkHelper.CastInt32Array(EegAmplitudesRawData); }
      set { EegAmplitudesRawData = EntityFrameworkHelper.CastByteArray(value); }
    }

    public virtual byte[] EegAmplitudesRawData { get; set; }

    /// <summary>
    /// These are further raw stores, each read and written through a typed property below.
    /// ElectrodeImpedance1 and 2 go through ElectrodeImpedance1List and 2List, NumberOfFrames
    /// through NumberOfFramesList, TrafficLightStatus through TrafficLightStatusList, ResidualNoise
    /// through ResidualNoiseList, and WeightSumForTraces through AbrTraceWeightSum.
    /// </summary>
    public virtual byte[] ElectrodeImpedance1 { get; set; }
    public virtual byte[] ElectrodeImpedance2 { get; set; }
    public virtual byte[] NumberOfFrames { get; set; }
    public virtual byte[] TrafficLightStatus { get; set; }
    public virtual byte[] ResidualNoise { get; set; }
    public virtual byte[] WeightSumForTraces { get; set; }

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickStimulusType,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.ECochGStimType,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public virtual int? StimulusType { get; set; }

    [DataExchangeColumn(Identifier = 
                         Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickStimulusPolarity,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.ECochGStimPolarity,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public virtual int? StimulusPolarity { get; set; }

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickMaxFramesPerTrace,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.ECochGMaxFrames,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public virtual int? MaxFramesPerTrace { get; set; }

    /// <summary>
    /// Options is the value IsRateModeEnabled hands to TestHelper.IsAbrOptionEnabled together with
    /// AbrOptions.RateMode.
    /// </summary>
    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickOptions, 
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public virtual int? Options { get; set; }

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickNoiseStop,
                        DataType = QuareVel.DataExchange.DataTypes.Double)]
    public virtual int? NoiseStop { get; set; }

    /// <summary>
    /// This is the backing field for BurstConfiguration, set through the same CloneByteArray step
    /// as StimulusLevel.
    /// </summary>
    private byte[] _burstConfiguration;

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickBurstConfig,
                        DataType = QuareVel.DataExchange.DataTypes.UInt8Array)]
    public virtual byte[] BurstConfiguration
    {
      get { return _burstConfiguration; }
      set { _burstConfiguration = EntityFrameworkHelper.CloneByteArray(value); }
    }

    /// <summary>
    /// This is the backing field for Settings, set through the same CloneByteArray step as
    /// StimulusLevel; its getter returns the stored array itself.
    /// </summary>
    private byte[] _settings;

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrEpromData,
                        DataType = QuareVel.DataExchange.DataTypes.UInt8Array)]
    public virtual byte[] Settings
    {
      get { return _settings; }
      set { _settings = EntityFrameworkHelper.CloneByteArray(value); }
    }

    [DataExchangeColumn(Identifier = 
                        Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickAgeGroup,
                        DataType = QuareVel.DataExchange.DataTypes.Int8)]
    public virtual int? AgeGroup { get; set; }
    public virtual System.Guid? NormAreaId { get; set; }

    /// <summary>
    /// ExcelJewettMarker reads through this collection and returns null while the collection is
    /// null. The DbBackReferenceRelation attribute names Id and ReferenceId as the pair of
    /// properties that form the link.
    /// </summary>
    [DbBackReferenceRelation("Id", "ReferenceId")]
    [DataExchangeColumn]
    [DataMember]
    public virtual ObservableCollection<AbrQuickJewettMarker> AbrQuickJewettMarkers 
    { get; set; }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickAbrCriterion,
                        DataType = QuareVel.DataExchange.DataTypes.Int32Array)]
    public virtual int[] AbrCriterionList
    {
      get { return EntityFrameworkHelper.CastInt32Array(AbrCriterions); }
      set { AbrCriterions = EntityFrameworkHelper.CastByteArray(value); }
    }

    /// <summary>
    /// The floats live in ScalingFactorsForTraces as bytes. The getter converts them with
    /// CastFloatArray, and the setter converts them back with CastByteArray, so this list and the
    /// raw property always show the same data.
    /// </summary>
    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickScalingFactorsForTraces,
                        DataType = QuareVel.DataExchange.DataTypes.FloatArray)]
    public virtual float[] AbrTraceScalingFactorList
    {
      get
      {
        return EntityFrameworkHelper.CastFloatArray(ScalingFactorsForTraces);
      }
      set { ScalingFactorsForTraces = EntityFrameworkHelper.CastByteArray(value); }
    }

    /// <summary>
    /// This uses the same float-over-bytes pattern, with WeightSumForTraces as the store.
    /// </summary>
    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWeightSum,
                        DataType = QuareVel.DataExchange.DataTypes.FloatArray)]
    public virtual float[] AbrTraceWeightSum
    {
      get
      {
        return EntityFrameworkHelper.CastFloatArray(WeightSumForTraces);
      }
      set { WeightSumForTraces = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickElectrodeImpedance1,
                        DataType = QuareVel.DataExchange.DataTypes.Int32Array)]
    public virtual int[] ElectrodeImpedance1List
    {
      get { return EntityFrameworkHelper.CastInt32Array(ElectrodeImpedance1); }
      set { ElectrodeImpedance1 = EntityFrameworkHelper.CastByteArray(value); }
    }

    /// <summary>
    /// This view is derived and read-only. Each read converts the stored bytes to ints and then
    /// scales them in ConvertImpedanceListToOhm, so every read builds fresh arrays.
    /// </summary>
    public virtual int[] ElectrodeImpedance1OhmList
    {
      get { return ConvertImpedanceListToOhm(ElectrodeImpedance1List); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickElectrodeImpedance2,
                        DataType = QuareVel.DataExchange.DataTypes.Int32Array)]
    public virtual int[] ElectrodeImpedance2List
    {
      get { return EntityFrameworkHelper.CastInt32Array(ElectrodeImpedance2); }
      set { ElectrodeImpedance2 = EntityFrameworkHelper.CastByteArray(value); }
    }

    public virtual int[] ElectrodeImpedance2OhmList
    {
      get { return ConvertImpedanceListToOhm(ElectrodeImpedance2List); }
    }

    /// <summary>
    /// The method scales each stored impedance by 100 into a new array and leaves the input
    /// unchanged; for example, stored values {12, 47} become {1200, 4700}. Null input gives null,
    /// and empty input gives an empty array. The multiplication is plain int arithmetic, so unless
    /// the build checks arithmetic, any value above 21,474,836 overflows and wraps.
    /// </summary>
    private static int[] ConvertImpedanceListToOhm(int[] electrodeImpedanceList)
    {
      if (electrodeImpedanceList == null)
        return null;
      var impedanceListInOhm = new int[electrodeImpedanceList.Length];

      for (var i = 0; i < electrodeImpedanceList.Length; i++)
      {
        impedanceListInOhm[i] = electrodeImpedanceList[i] * 100;
      }

      return impedanceListInOhm;
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickNumberOfFrames,
                        DataType = QuareVel.DataExchange.DataTypes.Int32Array)]
    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.ECochGFrames,
                        DataType = QuareVel.DataExchange.DataTypes.Int32Array)]
    public virtual int[] NumberOfFramesList
    {
      get { return EntityFrameworkHelper.CastInt32Array(NumberOfFrames); }
      set { NumberOfFrames = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickTrafficLightStatus,
                        DataType = QuareVel.DataExchange.DataTypes.UInt8Array)]
    public virtual int[] TrafficLightStatusList
    {
      get { return EntityFrameworkHelper.CastInt32Array(TrafficLightStatus); }
      set { TrafficLightStatus = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier =
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickResidualNoiseInNv,
                        DataType = QuareVel.DataExchange.DataTypes.Int32Array)]
    [DataExchangeColumn(Identifier =
                          Type1077.DataExchange.Column.UniqueFieldNumbers.ECochGResidualNoiseInNv,
                        DataType = QuareVel.DataExchange.DataTypes.Int32Array)]
    public virtual int[] ResidualNoiseList
    {
      get { return EntityFrameworkHelper.CastInt32Array(ResidualNoise); }
      set { ResidualNoise = EntityFrameworkHelper.CastByteArray(value); }
    }

    /// <summary>
    /// Each AbrTraceN getter converts its WaveN bytes with CastSByteArray, passing 8 as the second
    /// argument. Each setter writes the helper's byte form back into WaveN, so the pair always
    /// reflects the same stored trace. AbrTrace2 to AbrTrace16 repeat this pattern.
    /// </summary>
    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave1,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace1
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave1, 8); }
      set { Wave1 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave2,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace2
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave2, 8); }
      set { Wave2 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave3,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace3
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave3, 8); }
      set { Wave3 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave4,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace4
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave4, 8); }
      set { Wave4 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave5,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace5
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave5, 8); }
      set { Wave5 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave6,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace6
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave6, 8); }
      set { Wave6 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave7,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace7
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave7, 8); }
      set { Wave7 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave8,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace8
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave8, 8); }
      set { Wave8 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave9,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace9
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave9, 8); }
      set { Wave9 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave10,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace10
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave10, 8); }
      set { Wave10 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave11,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace11
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave11, 8); }
      set { Wave11 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave12,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace12
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave12, 8); }
      set { Wave12 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave13,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace13
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave13, 8); }
      set { Wave13 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave14,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace14
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave14, 8); }
      set { Wave14 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave15,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace15
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave15, 8); }
      set { Wave15 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrQuickWave16,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTrace16
    {
      get { return EntityFrameworkHelper.CastSByteArray(Wave16, 8); }
      set { Wave16 = EntityFrameworkHelper.CastByteArray(value); }
    }

    /// <summary>
    /// Every read builds a new list of exactly sixteen entries, with AbrTrace1 at index 0 through
    /// AbrTrace16 at index 15. Each entry runs its getter, so one read converts all sixteen waves.
    /// A trace with no stored wave still occupies its slot, which keeps index i tied to trace i +
    /// 1. Adding, removing or replacing list items changes nothing on the record; write through
    /// AbrTraceN instead.
    /// </summary>
    public List<sbyte[]> AbrTraces
    {
      get
      {
        return new List<sbyte[]>
                 {
                   AbrTrace1, AbrTrace2, AbrTrace3, AbrTrace4,
                   AbrTrace5, AbrTrace6, AbrTrace7, AbrTrace8,
                   AbrTrace9, AbrTrace10, AbrTrace11, AbrTrace12,
                   AbrTrace13, AbrTrace14, AbrTrace15, AbrTrace16
                 };
      }
    }

    /// <summary>
    /// AbrTraceCr1 to AbrTraceCr16 follow the AbrTraceN pattern over the WaveCr fields. This class
    /// builds no list over them, as AbrTraces does for the main traces.
    /// </summary>
    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr1,
                       DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public sbyte[] AbrTraceCr1
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr1, 8); }
      set { WaveCr1 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr2,
                       DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public sbyte[] AbrTraceCr2
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr2, 8); }
      set { WaveCr2 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr3,
                       DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public sbyte[] AbrTraceCr3
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr3, 8); }
      set { WaveCr3 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr4,
                       DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public sbyte[] AbrTraceCr4
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr4, 8); }
      set { WaveCr4 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr5,
                       DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public sbyte[] AbrTraceCr5
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr5, 8); }
      set { WaveCr5 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr6,
                       DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTraceCr6
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr6, 8); }
      set { WaveCr6 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr7,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTraceCr7
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr7, 8); }
      set { WaveCr7 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr8,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTraceCr8
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr8, 8); }
      set { WaveCr8 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr9,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTraceCr9
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr9, 8); }
      set { WaveCr9 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr10,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTraceCr10
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr10, 8); }
      set { WaveCr10 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr11,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTraceCr11
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr11, 8); }
      set { WaveCr11 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr12,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTraceCr12
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr12, 8); }
      set { WaveCr12 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr13,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTraceCr13
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr13, 8); }
      set { WaveCr13 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr14,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTraceCr14
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr14, 8); }
      set { WaveCr14 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr15,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTraceCr15
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr15, 8); }
      set { WaveCr15 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrWaveCr16,
                        DataType = QuareVel.DataExchange.DataTypes.Int8Array)]
    public virtual sbyte[] AbrTraceCr16
    {
      get { return EntityFrameworkHelper.CastSByteArray(WaveCr16, 8); }
      set { WaveCr16 = EntityFrameworkHelper.CastByteArray(value); }
    }

    [DataExchangeColumn(Identifier = Type1077.DataExchange.Column.UniqueFieldNumbers.AbrEpromData,
                        DataType = QuareVel.DataExchange.DataTypes.UInt8Array)]
    public byte[] EpromData { get; set; }

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrMainFrequency,
                        DataType = QuareVel.DataExchange.DataTypes.Float)]
    public double? MainFrequency { get; set; }

    [DataExchangeColumn(Identifier = 
                          Type1077.DataExchange.Column.UniqueFieldNumbers.AbrTransducerAttenuator,
              DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public int? TransducerAttenuator { get; set; }

    [DataExchangeColumn(Identifier = 
                           Type1077.DataExchange.Column.UniqueFieldNumbers.AepEhlOffset,
                        DataType = QuareVel.DataExchange.DataTypes.Int32)]
    public int? EhlOffset { get; set; }
    /// <summary>
    /// OrderedTraceNumbers is a plain list with no exchange column, no DataMember and no
    /// notification. Nothing in this class fills it or reads it.
    /// </summary>
    public List<int> OrderedTraceNumbers { get; set; }

    /// <summary>
    /// Returns null when the marker collection is null. Otherwise it hands the whole record to
    /// AbrQuickTestHelper.GetLatestAbrQuickJewettMarker and returns the helper's result, so an
    /// empty but non-null collection still reaches the helper.
    /// </summary>
    public AbrQuickJewettMarker ExcelJewettMarker
    {
      get
      {
        return AbrQuickJewettMarkers != null
          ? AbrQuickTestHelper.GetLatestAbrQuickJewettMarker(this)
          : null;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Every notifying setter in this class uses this method. The null-conditional invoke reads the
    /// event once, so nothing happens with no subscribers. It raises only PropertyChanged, so
    /// PropertyValueChanged and PropertyChanging subscribers hear nothing from these setters.
    /// </summary>
    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] [Localizable(false)] string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// This method raises PropertyChanged and then PropertyValueChanged, in that order. Each event
    /// fires only when it has subscribers and the name is neither null nor empty, and the value
    /// event also carries oldValue and newValue. Unlike OnPropertyChanged, a null or empty name
    /// raises nothing at all.
    /// </summary>
    private void NotifyPropertyChanged(string property, object oldValue, object newValue)
    {
      if (PropertyChanged != null && !string.IsNullOrEmpty(property))
        PropertyChanged(this, new PropertyChangedEventArgs(property));

      if (PropertyValueChanged != null && !string.IsNullOrEmpty(property))
        PropertyValueChanged(this, new PropertyValueChangedEventArgs(property, oldValue, newValue));
    }

    public event PropertyValueChangedEventHandler PropertyValueChanged;

    public event PropertyChangingEventHandler PropertyChanging;

    /// <summary>
    /// This method raises PropertyChanging under the same guard as NotifyPropertyChanged: a
    /// subscriber must exist and the name must be non-empty.
    /// </summary>
    private void NotifyPropertyChanging(string property)
    {
      if (PropertyChanging != null && !string.IsNullOrEmpty(property))
        PropertyChanging(this, new PropertyChangingEventArgs(property));
    }

    /// <summary>
    /// Because a null code reads as AbrRecord, a record without a code is none of EAbr, ECochG or
    /// QuickAbr.
    /// </summary>
    public bool IsEAbr
    {
      // True exactly when TestType is EABR, since both test the same stored code.
      get { return TestTypeCode == (int) Type1077.DataExchange.Column.RecordIdentifiers.EAbrRecord; }
    }

    public bool IsECochG
    {
      // True only for a stored ECochGRecord code. Such a record still reports TestType as
      // AbrDiagnostic, so check this flag rather than TestType to tell ECochG records apart.
      get { return TestTypeCode == (int) Type1077.DataExchange.Column.RecordIdentifiers.ECochGRecord; }
    }

    public bool IsQuickAbr
    {
      // True exactly when TestType is AbrQuick, since both compare the same code against
      // QuickAbrRecord.
      get { return TestTypeCode == (int) Type1077.DataExchange.Column.RecordIdentifiers.QuickAbrRecord; }
    }

    public bool IsRateModeEnabled
    {
      // The value is recomputed from Options on each read. A null Options is passed to the helper
      // as is, so the helper decides the result in that case.
      get { return TestHelper.IsAbrOptionEnabled(Options, AbrOptions.RateMode); }
    }
  }
}
