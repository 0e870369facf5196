namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV2 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="Signal")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="Signal")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Signal {
        private string name;

        private double defaultValue;

        private double minValue;

        private double maxValue;

        private double errorValue;

        public Signal() {
            this.Name = System.String.Empty;
            this.DefaultValue = 0D;
            this.MinValue = 0D;
            this.MaxValue = 0D;
            this.ErrorValue = 0D;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Name")]
        public string Name {
            get {
                return this.name;
            }
            set {
                if ((this.name != value)) {
                    this.name = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DefaultValue")]
        public double DefaultValue {
            get {
                return this.defaultValue;
            }
            set {
                if ((this.defaultValue != value)) {
                    this.defaultValue = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="MinValue")]
        public double MinValue {
            get {
                return this.minValue;
            }
            set {
                if ((this.minValue != value)) {
                    this.minValue = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="MaxValue")]
        public double MaxValue {
            get {
                return this.maxValue;
            }
            set {
                if ((this.maxValue != value)) {
                    this.maxValue = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ErrorValue")]
        public double ErrorValue {
            get {
                return this.errorValue;
            }
            set {
                if ((this.errorValue != value)) {
                    this.errorValue = value;
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="Timing")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="Timing")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Timing {
        
        private int slotIdMin;
        
        private int slotIdMax;
        
        private int baseCycle;
        
        private int cycleRepetition;
        
        public Timing() {
        }
        
        public Timing(int slotIdMin, int slotIdMax, int baseCycle, int cycleRepetition) {
            this.slotIdMin = slotIdMin;
            this.slotIdMax = slotIdMax;
            this.baseCycle = baseCycle;
            this.cycleRepetition = cycleRepetition;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="SlotIdMin")]
        public int SlotIdMin {
            get {
                return this.slotIdMin;
            }
            set {
                if ((this.slotIdMin != value)) {
                    this.slotIdMin = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="SlotIdMax")]
        public int SlotIdMax {
            get {
                return this.slotIdMax;
            }
            set {
                if ((this.slotIdMax != value)) {
                    this.slotIdMax = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="BaseCycle")]
        public int BaseCycle {
            get {
                return this.baseCycle;
            }
            set {
                if ((this.baseCycle != value)) {
                    this.baseCycle = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="CycleRepetition")]
        public int CycleRepetition {
            get {
                return this.cycleRepetition;
            }
            set {
                if ((this.cycleRepetition != value)) {
                    this.cycleRepetition = value;
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="UDDB")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="UDDB")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class UDDB {
        
        private torneTec.BusNavigator.BusConfigurationDocument.ExportDBRoot content;
        
        private string name;
        
        private ProtocolType protocolType;
        
        private string accessor;

        private string uniqueObjectIdentifier;

        public UDDB() {
            this.Name = System.String.Empty;
            this.ProtocolType = ProtocolType.CAN;
            this.Accessor = System.String.Empty;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, ElementName="Content")]
        public torneTec.BusNavigator.BusConfigurationDocument.ExportDBRoot Content {
            get {
                return this.content;
            }
            set {
                if (!object.ReferenceEquals(this.content, value)) {
                    this.content = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Name")]
        public string Name {
            get {
                return this.name;
            }
            set {
                if ((this.name != value)) {
                    this.name = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ProtocolType")]
        public ProtocolType ProtocolType {
            get {
                return this.protocolType;
            }
            set {
                if ((this.protocolType != value)) {
                    this.protocolType = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Accessor")]
        public string Accessor {
            get {
                return this.accessor;
            }
            set {
                if ((this.accessor != value)) {
                    this.accessor = value;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "UniqueObjectIdentifier")]
        public string UniqueObjectIdentifier {
            get {
                return uniqueObjectIdentifier;
            }
            set {
                if(uniqueObjectIdentifier != value) {
                    uniqueObjectIdentifier = value;
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="VisualisationFilter")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="VisualisationFilter")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class VisualisationFilter {
        
        private VisualisationFilterType visualisationFilterType;
        
        private string accessor;

        private string uniqueObjectIdentifier;

        public VisualisationFilter() {
            this.VisualisationFilterType = VisualisationFilterType.ShowAll;
            this.Accessor = System.String.Empty;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="VisualisationFilterType")]
        public VisualisationFilterType VisualisationFilterType {
            get {
                return this.visualisationFilterType;
            }
            set {
                if ((this.visualisationFilterType != value)) {
                    this.visualisationFilterType = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Accessor")]
        public string Accessor {
            get {
                return this.accessor;
            }
            set {
                if ((this.accessor != value)) {
                    this.accessor = value;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "UniqueObjectIdentifier")]
        public string UniqueObjectIdentifier {
            get {
                return uniqueObjectIdentifier;
            }
            set {
                if (uniqueObjectIdentifier != value) {
                    uniqueObjectIdentifier = value;
                }
            }
        }
    }

}
