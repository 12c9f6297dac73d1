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
    public partial class EustachianTubeFunctionPerforatedEarDrumTest {
        
        private PressurePoint_Type[] pressurePointField;
        
        private string[] openPointField;
        
        private string[] closePointField;
        
        private decimal timeBaseField;
        
        private bool timeBaseFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PressurePoint")]
        public PressurePoint_Type[] PressurePoint {
            get {
                return this.pressurePointField;
            }
            set {
                this.pressurePointField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OpenPoint", DataType="integer")]
        public string[] OpenPoint {
            get {
                return this.openPointField;
            }
            set {
                this.openPointField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ClosePoint", DataType="integer")]
        public string[] ClosePoint {
            get {
                return this.closePointField;
            }
            set {
                this.closePointField = value;
            }
        }

        /// <remarks/>
        public decimal TimeBase {
            get {
                return this.timeBaseField;
            }
            set {
                this.timeBaseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeBaseSpecified {
            get {
                return this.timeBaseFieldSpecified;
            }
            set {
                this.timeBaseFieldSpecified = value;
            }
        }
    }
}
