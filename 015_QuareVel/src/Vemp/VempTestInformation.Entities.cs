/*
 * Holds one VEMP test record as an entity that is persisted and also exported through the
 * data-exchange layer. Most measurements are stored as raw byte arrays. Paired typed properties
 * (int[], float[], sbyte[]) convert to and from those bytes through EntityFrameworkHelper on every
 * get and set, so the bytes are what is stored and the typed view is rebuilt on each read. Derived
 * views are computed on demand from those stores: the trace list, stimulus names and frequencies,
 * impedance in ohm, and the latest peak marker. A few selection properties raise PropertyChanged
 * so that bound views refresh.
 */
using QuareVel.Annotations;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.PatientManagement;
using QuareVel.Type1077.DataExchange.Column;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using QuareVel.AudiologyTest;
using System.Collections.Generic;
using QuareVel.DatabaseManagement.Attributes;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using System;

namespace QuareVel.Vemp
{
    /// <summary>
    /// The debugger shows Id and PatientId. The DataExchangeRecord identifier ties this type to the
    /// VEMP record kind, which TestTypeCode also uses as its fallback.
    /// </summary>
    [DebuggerDisplay("Vemp {Id} Patient {PatientId}")]
    [DataExchangeRecord(Identifier = RecordIdentifiers.VempRecord)]
    public class VempTestInformation : TestInformationBase, INotifyPropertyChanging, INotifyPropertyChanged, INotifyPropertyValueChanged
    {

        /// <summary>
        /// Shared signature for the VEMP test type. The two overrides below return this same value,
        /// so the detail type and the exchange entity carry the same signature.
        /// </summary>
        public static Guid TestTypeSignature => Signatures.TestVemp;

        public override Guid DetailTestTypeSignature => TestTypeSignature;

        public override TestType TestType => TestType.Vemp;

        public override Guid DataExchangeEntitySignature => TestTypeSignature;
         
        
        /// <summary>
        /// Overridden only to attach the exchange column; the value is stored and handled by the
        /// base class.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TestResult, DataType = DataTypes.Int32)]
        public override int? TestResult {
            get => base.TestResult;
            set => base.TestResult = value;
        }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.RecordIdentifier, DataType = DataTypes.Int32)]
        public override int? TestTypeCode {
            // When the base holds no code, the VEMP record identifier is reported instead, so a
            // new record still exports a type code. An explicitly set value wins, even one for
            // another record kind.
            get => base.TestTypeCode ?? (int)RecordIdentifiers.VempRecord;
            set => base.TestTypeCode = value;
        }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempTestProtocol, DataType = DataTypes.Int32)]
        public virtual int? TestProtocol { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempNumberOfTraces, DataType = DataTypes.Int32)]
        public virtual int? NumberOfTraces { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempInterStimulusInterval, DataType = DataTypes.Int32)]
        public virtual int? InterStimulusInterval { get; set; }
        /// <summary>
        /// Typed view over EmgLimitVoltages. Each get builds a new int[] from the bytes, so
        /// changing an element of the returned array leaves the stored bytes unchanged; assign the
        /// whole array back to store a change.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempEmgLimitVoltages, DataType = DataTypes.Int32Array)]
        public virtual int[] EmgLimitVoltagesList { get => EntityFrameworkHelper.CastInt32Array(EmgLimitVoltages); set => EmgLimitVoltages = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn]
        public virtual byte[] EmgLimitVoltages { get; set; }
        private int? _plotStart;
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempPlotStart, DataType = DataTypes.Float)]
        public virtual int? PlotStart { get => _plotStart; set => _plotStart = value; }
        private int? _plotEnd;
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempPlotEnd, DataType = DataTypes.Float)]
        public virtual int? PlotEnd { get => _plotEnd; set => _plotEnd = value; }
        private byte[] _stimulusLevel;
        /// <summary>
        /// The setter stores a clone, so later edits to the caller's array do not leak in. The
        /// getter returns at most NumberOfTraces bytes: 16 stored bytes with NumberOfTraces 4 yield
        /// the first 4, and fewer stored bytes are returned as they are. If bytes are stored but
        /// NumberOfTraces is null, .Value throws InvalidOperationException. A null store returns
        /// null without reading NumberOfTraces.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempStimulusLevel, DataType = DataTypes.UInt8Array)]
        public virtual byte[] StimulusLevel { get => _stimulusLevel?.Take(NumberOfTraces.Value).ToArray(); set => _stimulusLevel = EntityFrameworkHelper.CloneByteArray(value); }
        /// <summary>
        /// Raw stores behind VempTraceStyleList and VempCriterionList further down; neither byte
        /// property has a column attribute of its own.
        /// </summary>
        public virtual byte[] VempTraceStyles { get; set; }
        public virtual byte[] VempCriterions { get; set; }
        /// <summary>
        /// Raw bytes behind VempTraceScalingFactorList, which reads them as floats.
        /// </summary>
        [DataExchangeColumn]
        public virtual byte[] ScalingFactorsForTraces { get; set; }
        /// <summary>
        /// Raw sample storage for up to sixteen traces; each WaveN is read and written through the
        /// matching VempTraceN property.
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
        /// <summary>
        /// Float view over MyogenicScaler; the getter rebuilds a new array on each read, like the
        /// other list views.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempMyogenicScaler, DataType = DataTypes.FloatArray)]
        public virtual float[] MyogenicScalerList { get => EntityFrameworkHelper.CastFloatArray(MyogenicScaler); set => MyogenicScaler = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn]
        public virtual byte[] MyogenicScaler { get; set; }
        private int? _selectedScalingValue;
        /// <summary>
        /// Unlike most properties here, the two selection values raise PropertyChanged on every
        /// set, even when the value is unchanged. They carry DataMember rather than an exchange
        /// column.
        /// </summary>
        [DataMember]
        public virtual int? SelectedScalingValue
        {
            get => _selectedScalingValue;
            set
            {
                _selectedScalingValue = value;
                OnPropertyChanged(nameof(SelectedScalingValue));
            }
        }
        private int? _selectedVempChartType;
        [DataMember]
        public virtual int? SelectedVempChartType
        {
            get => _selectedVempChartType;
            set
            {
                _selectedVempChartType = value;
                OnPropertyChanged(nameof(SelectedVempChartType));
            }
        }
        /// <summary>
        /// Read-only float view of VempTracesYPositions. It first tries a byte reinterpretation. If
        /// that throws for any reason, it falls back to widening each byte to one float, so bytes
        /// {3, 7} become {3f, 7f} instead of being packed into floats. If the fallback is reached
        /// with a null store, Count() throws ArgumentNullException.
        /// </summary>
        public virtual float[] VempTracesYPositionsList
        {
            get
            {
                try
                {
                    return EntityFrameworkHelper.CastFloatArray(VempTracesYPositions);
                }
                catch
                {
                    var myRes = new float[VempTracesYPositions.Count()];
                    for (int i = 0; i < VempTracesYPositions.Count(); i++)
                    {
                        // Each byte from 0 to 255 becomes the float with the same whole-number
                        // value.
                        myRes[i] = VempTracesYPositions[i];
                    }
                    return myRes;
                }
            }
        }
        private byte[] _vempTracesYPositions;
        public virtual byte[] VempTracesYPositions {
            get => _vempTracesYPositions;
            set
            {
                // object.Equals compares arrays by reference, so this returns early only when the
                // same instance is assigned, or null while the field is null. A new array with
                // identical contents still replaces the field and raises the event.
                if (Equals(value, _vempTracesYPositions))
                {
                    return;
                }
                _vempTracesYPositions = value;
                // Only PropertyChanged is raised here; PropertyChanging and PropertyValueChanged
                // are not.
                OnPropertyChanged("VempTracesYPositions");
            }
        }
        /// <summary>
        /// Not exported: neither this view nor VempTraceStyles has an exchange column.
        /// </summary>
        public virtual int[] VempTraceStyleList { get => EntityFrameworkHelper.CastInt32Array(VempTraceStyles); set => VempTraceStyles = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempEegAmplitudes, DataType = DataTypes.Int32Array)]
        public virtual int[] EegAmplitudesList { get => EntityFrameworkHelper.CastInt32Array(EegAmplitudes); set => EegAmplitudes = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn]
        public virtual byte[] EegAmplitudes { get; set; }
        /// <summary>
        /// Raw stores behind the Int32 and float list views declared further down.
        /// </summary>
        public virtual byte[] ElectrodeImpedance1 { get; set; }
        public virtual byte[] ElectrodeImpedance2 { get; set; }
        public virtual byte[] NumberOfFrames { get; set; }
        public virtual byte[] TrafficLightStatus { get; set; }
        public virtual byte[] ResidualNoise { get; set; }
        public virtual byte[] WeightSumForTraces { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempStimulusType, DataType = DataTypes.Int32)]
        public virtual int? StimulusType { get; set; }
        /// <summary>
        /// The getter converts the stored bytes to Int32 values and keeps at most NumberOfTraces of
        /// them. As with StimulusLevel, a non-null store with NumberOfTraces null throws. When the
        /// cast yields null, ?. returns null, and both stimulus methods at the end of the class
        /// switch to their StimulusType fallback.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempExtraStimulusTypes, DataType = DataTypes.UInt8Array)]
        public virtual int[] ExtraStimulusTypesList { get => EntityFrameworkHelper.CastInt32Array(ExtraStimulusTypes)?.Take(NumberOfTraces.Value).ToArray(); set => ExtraStimulusTypes = EntityFrameworkHelper.CastByteArray(value); }
        public virtual byte[] ExtraStimulusTypes { get; set; }
        /// <summary>
        /// Recomputed by the methods at the end of the class on every read; nothing is cached, so
        /// each read repeats the enum conversion.
        /// </summary>
        public List<string> StimulusNames { get => GetStimulusNames(); }
        public List<int> StimulusFrequencies { get => GetStimulusFrequencies(); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempStimulusPolarity, DataType = DataTypes.Int32)]
        public virtual int? StimulusPolarity { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempMaxFramesPerTrace, DataType = DataTypes.Int32)]
        public virtual int? MaxFramesPerTrace { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempOptions, DataType = DataTypes.Int32)]
        public virtual int? Options { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempNoiseStop, DataType = DataTypes.Float)]
        public virtual int? NoiseStop { get; set; }
        /// <summary>
        /// The setter stores a clone. The getter hands out the stored array itself, so writing into
        /// the returned array changes this entity.
        /// </summary>
        private byte[] _burstConfiguration;
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempBurstConfig, DataType = DataTypes.UInt8Array)]
        public virtual byte[] BurstConfiguration { get => _burstConfiguration; set => _burstConfiguration = EntityFrameworkHelper.CloneByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempEepromSetting, DataType = DataTypes.UInt8Array)]
        public byte[] EepromSetting { get; set; }
        /// <summary>
        /// Same clone-on-set, share-on-get rule as BurstConfiguration.
        /// </summary>
        private byte[] _settings;
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempEepromSetting, DataType = DataTypes.UInt8Array)]
        public virtual byte[] Settings { get => _settings; set => _settings = EntityFrameworkHelper.CloneByteArray(value); }
        /// <summary>
        /// Back-reference relation: markers whose ReferenceId equals this record's Id belong to
        /// this collection.
        /// </summary>
        [DbBackReferenceRelation(nameof(Id), nameof(VempPeakMarker.ReferenceId))]
        [DataExchangeColumn]
        [DataMember]
        public virtual ObservableCollection<VempPeakMarker> VempPeakMarkers { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempCriterions, DataType = DataTypes.Int32Array)]
        public virtual int[] VempCriterionList { get => EntityFrameworkHelper.CastInt32Array(VempCriterions); set => VempCriterions = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempScalingFactorsForTraces, DataType = DataTypes.FloatArray)]
        public virtual float[] VempTraceScalingFactorList { get => EntityFrameworkHelper.CastFloatArray(ScalingFactorsForTraces); set => ScalingFactorsForTraces = EntityFrameworkHelper.CastByteArray(value); }
        /// <summary>
        /// Float view over WeightSumForTraces, converted on each get and set.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWeightSum, DataType = DataTypes.FloatArray)]
        public virtual float[] VempTraceWeightSum { get => EntityFrameworkHelper.CastFloatArray(WeightSumForTraces); set => WeightSumForTraces = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempElectrodeImpedance1, DataType = DataTypes.Int32Array)]
        public virtual int[] ElectrodeImpedance1List { get => EntityFrameworkHelper.CastInt32Array(ElectrodeImpedance1); set => ElectrodeImpedance1 = EntityFrameworkHelper.CastByteArray(value); }
        /// <summary>
        /// Derived and read-only: ElectrodeImpedance1List scaled to ohm by
        /// ConvertImpedanceListToOhm; ElectrodeImpedance2OhmList does the same for the second
        /// electrode.
        /// </summary>
        public virtual int[] ElectrodeImpedance1OhmList { get => ConvertImpedanceListToOhm(ElectrodeImpedance1List); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempElectrodeImpedance2, DataType = DataTypes.Int32Array)]
        public virtual int[] ElectrodeImpedance2List { get => EntityFrameworkHelper.CastInt32Array(ElectrodeImpedance2); set => ElectrodeImpedance2 = EntityFrameworkHelper.CastByteArray(value); }
        public virtual int[] ElectrodeImpedance2OhmList { get => ConvertImpedanceListToOhm(ElectrodeImpedance2List); }

        /// <summary>
        /// Returns a new array with each impedance value multiplied by 100, so {12, 47} becomes
        /// {1200, 4700}. A null list yields null and an empty list yields an empty array. The input
        /// array is left unchanged.
        /// </summary>
        private static int[] ConvertImpedanceListToOhm(int[] electrodeImpedanceList)
        {
            if (electrodeImpedanceList == null)
                return null;
            int[] returnValues = new int[electrodeImpedanceList.Length];
            for (int i = 0; i < electrodeImpedanceList.Length; i++)
            {
                returnValues[i] = electrodeImpedanceList[i] * 100;
            }
            return returnValues;
        }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempNumberOfFrames, DataType = DataTypes.Int32Array)]
        public virtual int[] NumberOfFramesList { get => EntityFrameworkHelper.CastInt32Array(NumberOfFrames); set => NumberOfFrames = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempResidualNoiseInNv, DataType = DataTypes.Int32Array)]
        public virtual int[] ResidualNoiseList { get => EntityFrameworkHelper.CastInt32Array(ResidualNoise); set => ResidualNoise = EntityFrameworkHelper.CastByteArray(value); }
        /// <summary>
        /// Each VempTraceN reads its WaveN bytes through CastSByteArray with an extra argument of 8
        /// and writes back through CastByteArray. The sixteen pairs are identical apart from the
        /// index.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave1, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace1 { get => EntityFrameworkHelper.CastSByteArray(Wave1, 8); set => Wave1 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave2, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace2 { get => EntityFrameworkHelper.CastSByteArray(Wave2, 8); set => Wave2 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave3, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace3 { get => EntityFrameworkHelper.CastSByteArray(Wave3, 8); set => Wave3 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave4, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace4 { get => EntityFrameworkHelper.CastSByteArray(Wave4, 8); set => Wave4 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave5, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace5 { get => EntityFrameworkHelper.CastSByteArray(Wave5, 8); set => Wave5 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave6, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace6 { get => EntityFrameworkHelper.CastSByteArray(Wave6, 8); set => Wave6 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave7, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace7 { get => EntityFrameworkHelper.CastSByteArray(Wave7, 8); set => Wave7 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave8, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace8 { get => EntityFrameworkHelper.CastSByteArray(Wave8, 8); set => Wave8 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave9, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace9 { get => EntityFrameworkHelper.CastSByteArray(Wave9, 8); set => Wave9 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave10, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace10 { get => EntityFrameworkHelper.CastSByteArray(Wave10, 8); set => Wave10 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave11, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace11 { get => EntityFrameworkHelper.CastSByteArray(Wave11, 8); set => Wave11 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave12, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace12 { get => EntityFrameworkHelper.CastSByteArray(Wave12, 8); set => Wave12 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave13, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace13 { get => EntityFrameworkHelper.CastSByteArray(Wave13, 8); set => Wave13 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave14, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace14 { get => EntityFrameworkHelper.CastSByteArray(Wave14, 8); set => Wave14 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave15, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace15 { get => EntityFrameworkHelper.CastSByteArray(Wave15, 8); set => Wave15 = EntityFrameworkHelper.CastByteArray(value); }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempWave16, DataType = DataTypes.Int8Array)]
        public virtual sbyte[] VempTrace16 { get => EntityFrameworkHelper.CastSByteArray(Wave16, 8); set => Wave16 = EntityFrameworkHelper.CastByteArray(value); }

        /// <summary>
        /// Builds a new list on every read with sixteen entries in order, so index 0 is VempTrace1.
        /// The list is not trimmed to NumberOfTraces, and adding to or removing from it does not
        /// change the entity.
        /// </summary>
        public List<sbyte[]> VempTraces
        {
            get => new List<sbyte[]>
            {
                VempTrace1, VempTrace2, VempTrace3, VempTrace4, VempTrace5, VempTrace6, VempTrace7, VempTrace8,
                VempTrace9, VempTrace10, VempTrace11, VempTrace12, VempTrace13, VempTrace14, VempTrace15, VempTrace16
            };
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrMainFrequency, DataType = DataTypes.Double)]
        public double? MainFrequency { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.VempTransducerAttenuator, DataType = DataTypes.Int32)]
        public int? TransducerAttenuator { get; set; }

        public List<int> OrderedTraceNumbers { get; set; }
        public VempPeakMarker ExcelPeakMarker
        {
            get
            {
                // Returns null when the marker collection is unset. Otherwise
                // GetLatestVempPeakMarker in VempTestHelper decides which marker is returned.
                if (VempPeakMarkers == null)
                    return null;
                return VempTestHelper.GetLatestVempPeakMarker(this);
            }
        }


        #region INotifyPropertyChanged and INotifyPropertyChanging implementation
        /// <summary>
        /// Event invoked when a property value has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event for a property.
        /// </summary>
        /// <param name="propertyName">Name of the property whose value has been changed.</param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName, Localizable(false)] string propertyName = null)
        {
            // CallerMemberName supplies the caller's member name when none is given; the setters
            // in this class pass the name explicitly, with nameof or a literal.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        void NotifyPropertyChanged(string property, object oldValue, object newValue)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a NullReferenceException.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null && !string.IsNullOrEmpty(property))
                propertyChanged(this, new PropertyChangedEventArgs(property));

            // Raises the plain change event first, then the value-change event carrying the old
            // and new values. Each one is skipped when it has no subscribers or when the name is
            // null or empty.
            var propertyValueChanged = PropertyValueChanged;
            if (propertyValueChanged != null && !string.IsNullOrEmpty(property))
                propertyValueChanged(this, new PropertyValueChangedEventArgs(property, oldValue, newValue));
        }
        /// <summary>
        /// Event invoked when a property value has been changed.
        /// </summary>
        public event PropertyValueChangedEventHandler PropertyValueChanged;
        /// <summary>
        /// Event invoked when a property value is about to be changed.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Raises the <see cref="PropertyChanging"/> event for a property.
        /// </summary>
        /// <param name="property">Name of the property whose value is being changed.</param>
        void NotifyPropertyChanging(string property)
        {
            // Same local-copy pattern. A null or empty property name suppresses the event instead
            // of signalling that every property is changing.
            var propertyChanging = PropertyChanging;
            if (propertyChanging != null && !string.IsNullOrEmpty(property))
                propertyChanging(this, new PropertyChangingEventArgs(property));
        }

        #endregion

        /// <summary>
        /// Without per-trace types, the method repeats the StimulusType enum name NumberOfTraces
        /// times, so 3 traces give three copies of one name. Digits are not stripped in that
        /// branch, and a null NumberOfTraces or StimulusType throws InvalidOperationException.
        /// </summary>
        public List<string> GetStimulusNames()
        {
            // With per-trace types, each int is cast to VempStimulusType and every digit is
            // removed from its enum name. An int with no matching enum member turns into its
            // numeric text, which the stripping reduces to an empty string.
            if (ExtraStimulusTypesList != null)
                return ExtraStimulusTypesList.Select(d => ((VempStimulusType)d).ToString()).ToList().Select(d => Regex.Replace(d, @"[0-9]", "")).ToList();
            else
                return new string[NumberOfTraces.Value].Select(d => ((VempStimulusType)StimulusType.Value).ToString()).ToList();
        }

        /// <summary>
        /// Derives one frequency per trace from the same enum names that GetStimulusNames uses.
        /// StimulusType is used for every trace when per-trace types are absent.
        /// </summary>
        public List<int> GetStimulusFrequencies()
        {
            List<int> returnValues = new List<int>();
            // The ?? fallback builds NumberOfTraces copies of StimulusType, so both must have
            // values whenever ExtraStimulusTypesList is null.
            var stimTypeNames = (ExtraStimulusTypesList ?? new int[NumberOfTraces.Value].Select(d => StimulusType.Value).ToArray()).Select(d => ((VempStimulusType)d).ToString()).ToList();
            foreach (var stimTypeName in stimTypeNames)
            {
                // Names containing ToneBurst have that text removed and the rest is parsed, so a
                // name ToneBurst500 would give 500; any other name gives 0. int.Parse throws
                // FormatException if what remains is not a plain integer.
                if (stimTypeName.Contains("ToneBurst"))
                    returnValues.Add(int.Parse(stimTypeName.Replace("ToneBurst", "")));
                else
                    returnValues.Add(0);
            }
            // The result has one entry per trace, in the same order as the names from
            // GetStimulusNames.
            return returnValues;
        }
    }
}
