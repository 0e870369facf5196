namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System;
    using System.ComponentModel;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName = "ConfiguredInstance")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ConfiguredInstance : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string typeOfConfiguredInstanceField;
        
        private List<Ref> referencesField;
        
        private System.Collections.Generic.List<Feature> featuresField;
        
        public ConfiguredInstance() {
        }
        
        /// <remarks/>
        public ConfiguredInstance(
                    string typeOfConfiguredInstance, 
                    List<Ref> references, 
                    System.Collections.Generic.List<Feature> features) {
            this.typeOfConfiguredInstanceField = typeOfConfiguredInstance;
            this.referencesField = references;
            this.featuresField = features;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "TypeOfConfiguredInstance")]
        public string TypeOfConfiguredInstance {
            get {
                return this.typeOfConfiguredInstanceField;
            }
            set {
                if ((this.typeOfConfiguredInstanceField != value)) {
                    this.typeOfConfiguredInstanceField = value;
                    this.RaisePropertyChanged("TypeOfConfiguredInstance");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Ref", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(ElementName = "References")]
        public List<Ref> References {
            get {
                return this.referencesField;
            }
            set {
                if ((object.ReferenceEquals(this.referencesField, value) != true)) {
                    this.referencesField = value;
                    this.RaisePropertyChanged("References");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Feature", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(ElementName = "Features")]
        public System.Collections.Generic.List<Feature> Features {
            get {
                return this.featuresField;
            }
            set {
                if ((object.ReferenceEquals(this.featuresField, value) != true)) {
                    this.featuresField = value;
                    this.RaisePropertyChanged("Features");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
