namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "Instances")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Instances : object, System.ComponentModel.INotifyPropertyChanged
    {

        private System.Collections.Generic.List<ConfiguredInstance> configuredInstanceField;

        /// <remarks/>
        public Instances() {
                }

        /// <remarks/>
        public Instances(System.Collections.Generic.List<ConfiguredInstance> configuredInstance) {
            this.configuredInstanceField = configuredInstance;
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ConfiguredInstance")]
        public System.Collections.Generic.List<ConfiguredInstance> ConfiguredInstance {
            get {
                return this.configuredInstanceField;
                }
            set {
                if ((object.ReferenceEquals(this.configuredInstanceField, value) != true)) {
                    this.configuredInstanceField = value;
                    this.RaisePropertyChanged("ConfiguredInstance");
                    }
                }
            }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
    }
}
