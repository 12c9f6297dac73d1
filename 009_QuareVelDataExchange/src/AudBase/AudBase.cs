namespace QuareVel.DataExchange.AudBase {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class TestSettingsTypeTypeSettingsEtf2 {
        
        private int startPressureField;
        
        private int durationField;
        
        private bool showInstructionField;
        
        private TestSettingsTypeTypeSettingsEtf2Test testField;
        
        /// <remarks/>
        public int StartPressure {
            get {
                return this.startPressureField;
            }
            set {
                this.startPressureField = value;
            }
        }
        
        /// <remarks/>
        public int Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowInstruction {
            get {
                return this.showInstructionField;
            }
            set {
                this.showInstructionField = value;
            }
        }
        
        /// <remarks/>
        public TestSettingsTypeTypeSettingsEtf2Test Test {
            get {
                return this.testField;
            }
            set {
                this.testField = value;
            }
        }
        
        private TestViewType testViewField;
        
        /// <remarks/>
        public TestViewType TestView {
            get {
                return this.testViewField;
            }
            set {
                this.testViewField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class TestSettingsTypeTypeSettingsEtf3 {
        
        private int durationField;
        
        private bool showInstructionField;
        
        private TestSettingsTypeTypeSettingsEtf3Test testField;

        private TestViewType testViewField;

        /// <remarks/>
        public int Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowInstruction {
            get {
                return this.showInstructionField;
            }
            set {
                this.showInstructionField = value;
            }
        }
        
        /// <remarks/>
        public TestSettingsTypeTypeSettingsEtf3Test Test {
            get {
                return this.testField;
            }
            set {
                this.testField = value;
            }
        }
        
        /// <remarks/>
        public TestViewType TestView {
            get {
                return this.testViewField;
            }
            set {
                this.testViewField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class TestSettingsTypeTypeSettingsReflexDecay {
        
        private int durationField;
        
        private int showWarningLevelField;
        
        private bool manuelIntensitySelectionField;
        
        private bool noPressureCompensationField;
        
        private bool desplayPositiveField;
        
        private bool displayAs015Field;
        
        private bool aGCField;
        
        private SubReflexType[] subReflexField;

        /// <remarks/>
        public int Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        /// <remarks/>
        public int ShowWarningLevel {
            get {
                return this.showWarningLevelField;
            }
            set {
                this.showWarningLevelField = value;
            }
        }
        
        /// <remarks/>
        public bool ManuelIntensitySelection {
            get {
                return this.manuelIntensitySelectionField;
            }
            set {
                this.manuelIntensitySelectionField = value;
            }
        }
        
        /// <remarks/>
        public bool NoPressureCompensation {
            get {
                return this.noPressureCompensationField;
            }
            set {
                this.noPressureCompensationField = value;
            }
        }
        
        /// <remarks/>
        public bool DesplayPositive {
            get {
                return this.desplayPositiveField;
            }
            set {
                this.desplayPositiveField = value;
            }
        }
        
        /// <remarks/>
        public bool DisplayAs015 {
            get {
                return this.displayAs015Field;
            }
            set {
                this.displayAs015Field = value;
            }
        }
        
        /// <remarks/>
        public bool AGC {
            get {
                return this.aGCField;
            }
            set {
                this.aGCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SubReflex")]
        public SubReflexType[] SubReflex {
            get {
                return this.subReflexField;
            }
            set {
                this.subReflexField = value;
            }
        }

        private TestViewType testViewField;  

        /// <remarks/>
        public TestViewType TestView {
            get {
                return this.testViewField;
            }
            set {
                this.testViewField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class TestSettingsTypeTypeSettingsReflexLatency {
        
        private int showWarningLevelField;
        
        private bool manuelIntensitySelectionField;
        
        private bool noPressureCompensationField;
        
        private bool desplayPositiveField;
        
        private bool displayAs015Field;
        
        private bool aGCField;
        
        private SubReflexType[] subReflexField;

        /// <remarks/>
        public int ShowWarningLevel {
            get {
                return this.showWarningLevelField;
            }
            set {
                this.showWarningLevelField = value;
            }
        }
        
        /// <remarks/>
        public bool ManuelIntensitySelection {
            get {
                return this.manuelIntensitySelectionField;
            }
            set {
                this.manuelIntensitySelectionField = value;
            }
        }
        
        /// <remarks/>
        public bool NoPressureCompensation {
            get {
                return this.noPressureCompensationField;
            }
            set {
                this.noPressureCompensationField = value;
            }
        }
        
        /// <remarks/>
        public bool DesplayPositive {
            get {
                return this.desplayPositiveField;
            }
            set {
                this.desplayPositiveField = value;
            }
        }
        
        /// <remarks/>
        public bool DisplayAs015 {
            get {
                return this.displayAs015Field;
            }
            set {
                this.displayAs015Field = value;
            }
        }
        
        /// <remarks/>
        public bool AGC {
            get {
                return this.aGCField;
            }
            set {
                this.aGCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SubReflex")]
        public SubReflexType[] SubReflex {
            get {
                return this.subReflexField;
            }
            set {
                this.subReflexField = value;
            }
        }
        private TestViewType testViewField;

        /// <remarks/>
        public TestViewType TestView {
            get {
                return this.testViewField;
            }
            set {
                this.testViewField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class TestSettingsTypeTypeSettingsSweptProbeTone {
        
        private int preTympFrequencyField;
        
        private int postTympFrequencyField;
        
        private PumpSpeedType pumpSpeedField;
        
        private int startPressureField;
        
        private int stopPressureField;
        
        private int sPTStartFrequencyField;
        
        private int sPTStopFrequencyField;
        
        private int sPTFrequencyIntervalField;
        
        private bool runPostTympField;

        private TestViewType testViewField;

        /// <remarks/>
        public int PreTympFrequency {
            get {
                return this.preTympFrequencyField;
            }
            set {
                this.preTympFrequencyField = value;
            }
        }
        
        /// <remarks/>
        public int PostTympFrequency {
            get {
                return this.postTympFrequencyField;
            }
            set {
                this.postTympFrequencyField = value;
            }
        }
        
        /// <remarks/>
        public PumpSpeedType PumpSpeed {
            get {
                return this.pumpSpeedField;
            }
            set {
                this.pumpSpeedField = value;
            }
        }
        
        /// <remarks/>
        public int StartPressure {
            get {
                return this.startPressureField;
            }
            set {
                this.startPressureField = value;
            }
        }
        
        /// <remarks/>
        public int StopPressure {
            get {
                return this.stopPressureField;
            }
            set {
                this.stopPressureField = value;
            }
        }
        
        /// <remarks/>
        public int SPTStartFrequency {
            get {
                return this.sPTStartFrequencyField;
            }
            set {
                this.sPTStartFrequencyField = value;
            }
        }
        
        /// <remarks/>
        public int SPTStopFrequency {
            get {
                return this.sPTStopFrequencyField;
            }
            set {
                this.sPTStopFrequencyField = value;
            }
        }
        
        /// <remarks/>
        public int SPTFrequencyInterval {
            get {
                return this.sPTFrequencyIntervalField;
            }
            set {
                this.sPTFrequencyIntervalField = value;
            }
        }
        
        /// <remarks/>
        public bool RunPostTymp {
            get {
                return this.runPostTympField;
            }
            set {
                this.runPostTympField = value;
            }
        }
        
        /// <remarks/>
        public TestViewType TestView {
            get {
                return this.testViewField;
            }
            set {
                this.testViewField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class TestSettingsTypeTypeSettingsTympanometry {
        
        private int frequencyField;
        
        private PumpSpeedType pumpSpeedField;
        
        private GradientType gradientField;
        
        private int startPressureField;
        
        private int stopPressureField;
        
        private object reverseSweepField;
        
        private object manualModeMinPressureField;
        
        private object manualModeMaxPressureField;
        
        private object normativeBoxVisableField;
        
        private object normativeBoxMinPressureField;
        
        private object normativeBoxMaxPressureField;
        
        private object normativeBoxMinVolumeField;
        
        private object normativeBoxMaxVolumeField;

        private TestViewType testViewField;

        /// <remarks/>
        public int Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        
        /// <remarks/>
        public PumpSpeedType PumpSpeed {
            get {
                return this.pumpSpeedField;
            }
            set {
                this.pumpSpeedField = value;
            }
        }
        
        /// <remarks/>
        public GradientType Gradient {
            get {
                return this.gradientField;
            }
            set {
                this.gradientField = value;
            }
        }
        
        /// <remarks/>
        public int StartPressure {
            get {
                return this.startPressureField;
            }
            set {
                this.startPressureField = value;
            }
        }
        
        /// <remarks/>
        public int StopPressure {
            get {
                return this.stopPressureField;
            }
            set {
                this.stopPressureField = value;
            }
        }
        
        /// <remarks/>
        public object ReverseSweep {
            get {
                return this.reverseSweepField;
            }
            set {
                this.reverseSweepField = value;
            }
        }
        
        /// <remarks/>
        public object ManualModeMinPressure {
            get {
                return this.manualModeMinPressureField;
            }
            set {
                this.manualModeMinPressureField = value;
            }
        }
        
        /// <remarks/>
        public object ManualModeMaxPressure {
            get {
                return this.manualModeMaxPressureField;
            }
            set {
                this.manualModeMaxPressureField = value;
            }
        }
        
        /// <remarks/>
        public object NormativeBoxVisable {
            get {
                return this.normativeBoxVisableField;
            }
            set {
                this.normativeBoxVisableField = value;
            }
        }
        
        /// <remarks/>
        public object NormativeBoxMinPressure {
            get {
                return this.normativeBoxMinPressureField;
            }
            set {
                this.normativeBoxMinPressureField = value;
            }
        }
        
        /// <remarks/>
        public object NormativeBoxMaxPressure {
            get {
                return this.normativeBoxMaxPressureField;
            }
            set {
                this.normativeBoxMaxPressureField = value;
            }
        }
        
        /// <remarks/>
        public object NormativeBoxMinVolume {
            get {
                return this.normativeBoxMinVolumeField;
            }
            set {
                this.normativeBoxMinVolumeField = value;
            }
        }
        
        /// <remarks/>
        public object NormativeBoxMaxVolume {
            get {
                return this.normativeBoxMaxVolumeField;
            }
            set {
                this.normativeBoxMaxVolumeField = value;
            }
        }
        
        /// <remarks/>
        public TestViewType TestView {
            get {
                return this.testViewField;
            }
            set {
                this.testViewField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class TestSettingsTypeTypeSettingsWideBandAbsorbance {
        
        private bool runTestAtPeakPressureField;
        
        private bool showNormDataFor_10_To_90_Percent_RangeField;
        
        private bool showNormDataFor_5_To_95_Percent_RangeField;
        
        private bool showWBAExamplesField;
        
        private string normDataSetNameField;
        
        private int startFrequencyField;
        
        private int stopFrequencyField;
        
        private bool saveAbsorbanceCurveField;
        
        private string saveDirectoryField;
        
        private AgeCategory defaultAgeCategoryField;

        private TestViewType testViewField;

        private PredictorViewType[] wBAPredictorViewsField;
        
        /// <remarks/>
        public bool RunTestAtPeakPressure {
            get {
                return this.runTestAtPeakPressureField;
            }
            set {
                this.runTestAtPeakPressureField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowNormDataFor_10_To_90_Percent_Range {
            get {
                return this.showNormDataFor_10_To_90_Percent_RangeField;
            }
            set {
                this.showNormDataFor_10_To_90_Percent_RangeField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowNormDataFor_5_To_95_Percent_Range {
            get {
                return this.showNormDataFor_5_To_95_Percent_RangeField;
            }
            set {
                this.showNormDataFor_5_To_95_Percent_RangeField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowWBAExamples {
            get {
                return this.showWBAExamplesField;
            }
            set {
                this.showWBAExamplesField = value;
            }
        }
        
        /// <remarks/>
        public string NormDataSetName {
            get {
                return this.normDataSetNameField;
            }
            set {
                this.normDataSetNameField = value;
            }
        }
        
        /// <remarks/>
        public int StartFrequency {
            get {
                return this.startFrequencyField;
            }
            set {
                this.startFrequencyField = value;
            }
        }
        
        /// <remarks/>
        public int StopFrequency {
            get {
                return this.stopFrequencyField;
            }
            set {
                this.stopFrequencyField = value;
            }
        }
        
        /// <remarks/>
        public bool SaveAbsorbanceCurve {
            get {
                return this.saveAbsorbanceCurveField;
            }
            set {
                this.saveAbsorbanceCurveField = value;
            }
        }
        
        /// <remarks/>
        public string SaveDirectory {
            get {
                return this.saveDirectoryField;
            }
            set {
                this.saveDirectoryField = value;
            }
        }
        
        /// <remarks/>
        public AgeCategory DefaultAgeCategory {
            get {
                return this.defaultAgeCategoryField;
            }
            set {
                this.defaultAgeCategoryField = value;
            }
        }
        
        /// <remarks/>
        public TestViewType TestView {
            get {
                return this.testViewField;
            }
            set {
                this.testViewField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PredictorView", IsNullable=false)]
        public PredictorViewType[] WBAPredictorViews {
            get {
                return this.wBAPredictorViewsField;
            }
            set {
                this.wBAPredictorViewsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class TestSettingsTypeTypeSettingsWideBandReflex {
        
        private int levelIncreaseField;
        
        private TestStopCriteriaType testStopCriteriaField;
        
        private StopCriteria stopCriteriaField;
        
        private bool reduceNumberOfGraphsPrintedField;
        
        private bool isReflexGrowthModeField;
        
        private bool showWaveformAcquisitionPanelField;
        
        private bool isReflexTimeDomainField;
        
        private object confirmationField;
        
        private AgeCategory defaultAgeCategoryField;
        
        private WBReflexAdvancedSettings wBReflexAdvancedSettingsField;

        private SubReflexType[] subReflexField;

        private TestViewType testViewField;

        /// <remarks/>
        public int LevelIncrease {
            get {
                return this.levelIncreaseField;
            }
            set {
                this.levelIncreaseField = value;
            }
        }
        
        /// <remarks/>
        public TestStopCriteriaType TestStopCriteria {
            get {
                return this.testStopCriteriaField;
            }
            set {
                this.testStopCriteriaField = value;
            }
        }
        
        /// <remarks/>
        public StopCriteria StopCriteria {
            get {
                return this.stopCriteriaField;
            }
            set {
                this.stopCriteriaField = value;
            }
        }
        
        /// <remarks/>
        public bool ReduceNumberOfGraphsPrinted {
            get {
                return this.reduceNumberOfGraphsPrintedField;
            }
            set {
                this.reduceNumberOfGraphsPrintedField = value;
            }
        }
        
        /// <remarks/>
        public bool IsReflexGrowthMode {
            get {
                return this.isReflexGrowthModeField;
            }
            set {
                this.isReflexGrowthModeField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowWaveformAcquisitionPanel {
            get {
                return this.showWaveformAcquisitionPanelField;
            }
            set {
                this.showWaveformAcquisitionPanelField = value;
            }
        }
        
        /// <remarks/>
        public bool IsReflexTimeDomain {
            get {
                return this.isReflexTimeDomainField;
            }
            set {
                this.isReflexTimeDomainField = value;
            }
        }
        
        /// <remarks/>
        public object Confirmation {
            get {
                return this.confirmationField;
            }
            set {
                this.confirmationField = value;
            }
        }
        
        /// <remarks/>
        public AgeCategory DefaultAgeCategory {
            get {
                return this.defaultAgeCategoryField;
            }
            set {
                this.defaultAgeCategoryField = value;
            }
        }
        
        /// <remarks/>
        public WBReflexAdvancedSettings WBReflexAdvancedSettings {
            get {
                return this.wBReflexAdvancedSettingsField;
            }
            set {
                this.wBReflexAdvancedSettingsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SubReflex")]
        public SubReflexType[] SubReflex {
            get {
                return this.subReflexField;
            }
            set {
                this.subReflexField = value;
            }
        }
        /// <remarks/>
        public TestViewType TestView {
            get {
                return testViewField;
            }
            set {
                testViewField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class TestSettingsTypeTypeSettingsWideBandTympanometry {
        
        private PumpSpeedType pumpSpeedField;
        
        private AgeCategory defaultAgeCategoryField;
        
        private GradientType gradientField;
        
        private int startPressureField;
        
        private int stopPressureField;
        
        private int manualModeMinPressureField;
        
        private int manualModeMaxPressureField;
        
        private bool saveAbsorbanceCurveField;
        
        private string saveDirectoryField;
        
        private WBTDefaultView wBTDefaultViewField;
        
        private bool showWithMultiColorField;
        
        private bool showFirstTympField;
        
        private bool showSecondTympField;
        
        private bool showThirdTympField;
        
        private WBTSingleTympFrequency frequencyFirstTympField;
        
        private WBTSingleTympFrequency frequencySecondTympField;
        
        private WBTSingleTympFrequency frequencyThirdTympField;
        
        private string normativeDatasetForFirstTympField;
        
        private NormativeBoxSettings[] normativeBoxesField;
        
        private WbtSubAbsorbanceSettings[] subAbsorbanceSettingsField;

        private TestViewType testViewField;

        private ViewingMode viewingModeField;

        private double spinAngleField;

        private double flipAngleField;

        private double zoomValueField;

        /// <remarks/>
        public PumpSpeedType PumpSpeed {
            get {
                return this.pumpSpeedField;
            }
            set {
                this.pumpSpeedField = value;
            }
        }
        
        /// <remarks/>
        public AgeCategory DefaultAgeCategory {
            get {
                return this.defaultAgeCategoryField;
            }
            set {
                this.defaultAgeCategoryField = value;
            }
        }
        
        /// <remarks/>
        public GradientType Gradient {
            get {
                return this.gradientField;
            }
            set {
                this.gradientField = value;
            }
        }
        
        /// <remarks/>
        public int StartPressure {
            get {
                return this.startPressureField;
            }
            set {
                this.startPressureField = value;
            }
        }
        
        /// <remarks/>
        public int StopPressure {
            get {
                return this.stopPressureField;
            }
            set {
                this.stopPressureField = value;
            }
        }
        
        /// <remarks/>
        public int ManualModeMinPressure {
            get {
                return this.manualModeMinPressureField;
            }
            set {
                this.manualModeMinPressureField = value;
            }
        }
        
        /// <remarks/>
        public int ManualModeMaxPressure {
            get {
                return this.manualModeMaxPressureField;
            }
            set {
                this.manualModeMaxPressureField = value;
            }
        }
        
        /// <remarks/>
        public bool SaveAbsorbanceCurve {
            get {
                return this.saveAbsorbanceCurveField;
            }
            set {
                this.saveAbsorbanceCurveField = value;
            }
        }
        
        /// <remarks/>
        public string SaveDirectory {
            get {
                return this.saveDirectoryField;
            }
            set {
                this.saveDirectoryField = value;
            }
        }
        
        /// <remarks/>
        public WBTDefaultView WBTDefaultView {
            get {
                return this.wBTDefaultViewField;
            }
            set {
                this.wBTDefaultViewField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowWithMultiColor {
            get {
                return this.showWithMultiColorField;
            }
            set {
                this.showWithMultiColorField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowFirstTymp {
            get {
                return this.showFirstTympField;
            }
            set {
                this.showFirstTympField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowSecondTymp {
            get {
                return this.showSecondTympField;
            }
            set {
                this.showSecondTympField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowThirdTymp {
            get {
                return this.showThirdTympField;
            }
            set {
                this.showThirdTympField = value;
            }
        }
        
        /// <remarks/>
        public WBTSingleTympFrequency FrequencyFirstTymp {
            get {
                return this.frequencyFirstTympField;
            }
            set {
                this.frequencyFirstTympField = value;
            }
        }
        
        /// <remarks/>
        public WBTSingleTympFrequency FrequencySecondTymp {
            get {
                return this.frequencySecondTympField;
            }
            set {
                this.frequencySecondTympField = value;
            }
        }
        
        /// <remarks/>
        public WBTSingleTympFrequency FrequencyThirdTymp {
            get {
                return this.frequencyThirdTympField;
            }
            set {
                this.frequencyThirdTympField = value;
            }
        }
        
        /// <remarks/>
        public string NormativeDatasetForFirstTymp {
            get {
                return this.normativeDatasetForFirstTympField;
            }
            set {
                this.normativeDatasetForFirstTympField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public NormativeBoxSettings[] NormativeBoxes {
            get {
                return this.normativeBoxesField;
            }
            set {
                this.normativeBoxesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public WbtSubAbsorbanceSettings[] SubAbsorbanceSettings {
            get {
                return this.subAbsorbanceSettingsField;
            }
            set {
                this.subAbsorbanceSettingsField = value;
            }
        }

        /// <remarks/>
        public TestViewType TestView {
            get {
                return this.testViewField;
            }
            set {
                this.testViewField = value;
            }
        }

        /// <remarks/>
        public ViewingMode ViewingMode {
            get {
                return this.viewingModeField;
            }
            set {
                this.viewingModeField = value;
            }
        }

        /// <remarks/>
        public double SpinAngle {
            get {
                return this.spinAngleField;
            }
            set {
                this.spinAngleField = value;
            }
        }

        /// <remarks/>
        public double FlipAngle {
            get {
                return this.flipAngleField;
            }
            set {
                this.flipAngleField = value;
            }
        }

        /// <remarks/>
        public double ZoomValue {
            get {
                return this.zoomValueField;
            }
            set {
                this.zoomValueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class ProtocolSettingsType {
        
        private bool readOnlyField;
        
        private string printTemplateIDField;
        
        private TitanSettingState titanSettingStateField;
        
        private bool titanSettingStateFieldSpecified;
        /// <remarks/>
        public bool ReadOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
            }
        }
        
        /// <remarks/>
        public string PrintTemplateID {
            get {
                return this.printTemplateIDField;
            }
            set {
                this.printTemplateIDField = value;
            }
        }
        
        /// <remarks/>
        public TitanSettingState TitanSettingState {
            get {
                return this.titanSettingStateField;
            }
            set {
                this.titanSettingStateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TitanSettingStateSpecified {
            get {
                return this.titanSettingStateFieldSpecified;
            }
            set {
                this.titanSettingStateFieldSpecified = value;
            }
        }

        private TestViewType testViewField;

        /// <remarks/>
        public TestViewType TestView {
            get {
                return testViewField;
            }
            set {
                testViewField = value;
            }
        }
    }
}
