#pragma warning disable 1591

namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV4 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="NameResolutionMapping")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="NameResolutionMapping")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class NameResolutionMapping {
        
        private string keyField;
        
        private string valueField;
        
        /// <remarks/>
        public NameResolutionMapping() {
            this.Key = string.Empty;
            this.Value = string.Empty;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Key")]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                if ((this.keyField != value)) {
                    this.keyField = value;
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Value")]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                if ((this.valueField != value)) {
                    this.valueField = value;
                }
            }
        }
    }
}
