namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName = "Configuration")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Configuration : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string versionField;
        
        private System.Collections.Generic.List<ConfiguredInstance> instancesField;
        
        private System.Collections.Generic.List<PhysicalBusAccessDeprecated> physicalBusAccessesField;

        private System.Collections.Generic.List<BusAccessRequest> busAccessRequestsField;

        public Configuration() {
            }
        
        /// <remarks/>
        public Configuration(
                    string version, 
                    System.Collections.Generic.List<ConfiguredInstance> instances, 
                    System.Collections.Generic.List<PhysicalBusAccessDeprecated> physicalBusAccesses,
                    System.Collections.Generic.List<BusAccessRequest> busAccessRequests)
                {
            this.versionField = version;
            this.instancesField = instances;
            this.physicalBusAccessesField = physicalBusAccesses;
            this.busAccessRequestsField = busAccessRequests;
                }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, ElementName = "Version")]
        public string Version {
            get {
                return this.versionField;
                    }
            set {
                if ((this.versionField != value)) {
                    this.versionField = value;
                    this.RaisePropertyChanged("Version");
                        }
                    }
                }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ConfiguredInstance", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(ElementName = "Instances")]
        public System.Collections.Generic.List<ConfiguredInstance> Instances {
            get {
                return this.instancesField;
                    }
            set {
                if ((object.ReferenceEquals(this.instancesField, value) != true)) {
                    this.instancesField = value;
                    this.RaisePropertyChanged("Instances");
                        }
                    }
                }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PhysicalBusAccess", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(ElementName = "PhysicalBusAccesses")]
        public System.Collections.Generic.List<PhysicalBusAccessDeprecated> PhysicalBusAccesses {
            get {
                return this.physicalBusAccessesField;
            }
            set {
                if ((object.ReferenceEquals(this.physicalBusAccessesField, value) != true)) {
                    this.physicalBusAccessesField = value;
                    this.RaisePropertyChanged("PhysicalBusAccesses");
                }
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("BusAccessRequest", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(ElementName = "BusAccessRequests")]
        public System.Collections.Generic.List<BusAccessRequest> BusAccessRequests {
            get {
                return this.busAccessRequestsField;
            }
            set {
                if ((object.ReferenceEquals(this.busAccessRequestsField, value) != true)) {
                    this.busAccessRequestsField = value;
                    this.RaisePropertyChanged("BusAccessRequests");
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
