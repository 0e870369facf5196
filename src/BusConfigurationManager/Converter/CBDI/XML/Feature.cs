namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Linq;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "Feature")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Feature : object, INotifyPropertyChanged, System.ICloneable
    {

        private string semanticField;

        private string typeOfFeatureField;
        
        private string busConfigurationPartField;
        
        private System.Collections.Generic.List<FunctionPort> functionPortsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "Semantic")]
        public string Semantic
        {
            get
            {
                return this.semanticField;
            }
            set
            {
                if ((this.semanticField != value))
                {
                    this.semanticField = value;
                    this.RaisePropertyChanged("Semantic");
                }
            }
        }
        public Feature()
        {
        }

        /// <remarks/>
        public Feature(string typeOfFeature, string busConfigurationPart, System.Collections.Generic.List<FunctionPort> functionPorts)
        {
            this.typeOfFeatureField = typeOfFeature;
            this.busConfigurationPartField = busConfigurationPart;
            this.functionPortsField = functionPorts;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "TypeOfFeature")]
        public string TypeOfFeature
        {
            get
            {
                return this.typeOfFeatureField;
            }
            set
            {
                if ((this.typeOfFeatureField != value))
                {
                    this.typeOfFeatureField = value;
                    this.RaisePropertyChanged("TypeOfFeature");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "BusConfigurationPart")]
        public string BusConfigurationPart
        {
            get
            {
                return this.busConfigurationPartField;
            }
            set
            {
                if ((this.busConfigurationPartField != value))
                {
                    this.busConfigurationPartField = value;
                    this.RaisePropertyChanged("BusConfigurationPart");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("FunctionPort", IsNullable = false)]
        [System.Xml.Serialization.XmlArray(ElementName = "FunctionPorts")]
        public System.Collections.Generic.List<FunctionPort> FunctionPorts
        {
            get
            {
                return this.functionPortsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.functionPortsField, value) != true))
                {
                    this.functionPortsField = value;
                    this.RaisePropertyChanged("FunctionPorts");
                }
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        [System.Xml.Serialization.XmlElement(ElementName = "FunctionPort")]
        public FunctionPort FunctionPort
        {
            get
            {
                if(this.functionPortsField == null)
                    this.functionPortsField = new System.Collections.Generic.List<FunctionPort>();

                return this.functionPortsField.FirstOrDefault();
            }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("FunctionPort");

                if (this.functionPortsField == null)
                    this.functionPortsField = new System.Collections.Generic.List<FunctionPort>();

                if(!(this.functionPortsField.FirstOrDefault() == value))
                {
                    if (this.functionPortsField.Count > 0)
                        this.functionPortsField[0] = value;
                    else
                        this.functionPortsField.Add(value);
                }
            }
        }

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler eh = this.PropertyChanged;

            if ((eh != null))
            {
                eh(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public object Clone()
        {
            Feature result = new Feature
            {
                Semantic = this.semanticField,
                TypeOfFeature = this.typeOfFeatureField,
                BusConfigurationPart = this.busConfigurationPartField,
                FunctionPorts = new System.Collections.Generic.List<FunctionPort>()
            };

            foreach (FunctionPort functionPort in this.FunctionPorts ?? Enumerable.Empty<FunctionPort>())
            {
                FunctionPort clonedFunctionPort = (FunctionPort)functionPort.Clone();

                result.FunctionPorts.Add(clonedFunctionPort);
            }

            return result;
        }
    }
}
