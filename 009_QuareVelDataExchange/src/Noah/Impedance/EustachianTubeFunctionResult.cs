using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Diagnostics;
using System.ComponentModel;

namespace QuareVel.DataExchange.Noah.Impedance {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/Measurement/Impedance")]
    public partial class EustachianTubeFunctionIntactEarDrumTest {
        
        private ComplianceCurve_Type[] complianceCurveField;
        
        private string[] pressureField;
        
        private Compliance_Type canalVolumeField;
        
        private TympanogramMeasurementConditions_Type measurementConditionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ComplianceCurve")]
        public ComplianceCurve_Type[] ComplianceCurve {
            get {
                return this.complianceCurveField;
            }
            set {
                this.complianceCurveField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Pressure", DataType="integer")]
        public string[] Pressure {
            get {
                return this.pressureField;
            }
            set {
                this.pressureField = value;
            }
        }
        
        /// <remarks/>
        public Compliance_Type CanalVolume {
            get {
                return this.canalVolumeField;
            }
            set {
                this.canalVolumeField = value;
            }
        }
        
        /// <remarks/>
        public TympanogramMeasurementConditions_Type MeasurementCondition {
            get {
                return this.measurementConditionField;
            }
            set {
                this.measurementConditionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/Measurement/Impedance")]
    public partial class TympanogramMeasurementConditions_Type {
        
        private string sweepSpeedField;
        
        private RecordingMode_Type recordModeField;
        
        private string probeFrequencyField;
        
        public TympanogramMeasurementConditions_Type() {
            this.probeFrequencyField = "226";
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string SweepSpeed {
            get {
                return this.sweepSpeedField;
            }
            set {
                this.sweepSpeedField = value;
            }
        }
        
        /// <remarks/>
        public RecordingMode_Type RecordMode {
            get {
                return this.recordModeField;
            }
            set {
                this.recordModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ProbeFrequency {
            get {
                return this.probeFrequencyField;
            }
            set {
                this.probeFrequencyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/Measurement/Impedance")]
    public partial class ImpedanceMeasurementCondition_Type {
        
        private decimal signalLevelField;
        
        private SignalType_Type signalTypeField;
        
        private SignalOutput_Type signalOutputField;
        
        private string frequencyField;
        
        private string pressureField;
        
        private string probeFrequencyField;
        
        private ReflexTestType_Type testTypeField;

        private Compliance_Type canalVolumeField;
        
        /// <remarks/>
        public decimal SignalLevel {
            get {
                return this.signalLevelField;
            }
            set {
                this.signalLevelField = value;
            }
        }
        
        /// <remarks/>
        public SignalType_Type SignalType {
            get {
                return this.signalTypeField;
            }
            set {
                this.signalTypeField = value;
            }
        }
        
        /// <remarks/>
        public SignalOutput_Type SignalOutput {
            get {
                return this.signalOutputField;
            }
            set {
                this.signalOutputField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Pressure {
            get {
                return this.pressureField;
            }
            set {
                this.pressureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ProbeFrequency {
            get {
                return this.probeFrequencyField;
            }
            set {
                this.probeFrequencyField = value;
            }
        }
        
        /// <remarks/>
        public ReflexTestType_Type TestType {
            get {
                return this.testTypeField;
            }
            set {
                this.testTypeField = value;
            }
        }
        
        /// <remarks/>
        public Compliance_Type CanalVolume {
            get {
                return canalVolumeField;
            }
            set {
                canalVolumeField = value;
            }
        }
    }
}
