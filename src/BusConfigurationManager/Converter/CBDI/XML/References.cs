namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "References")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class References : object, System.ComponentModel.INotifyPropertyChanged
    {

        private System.Collections.Generic.List<Ref> refField;

        /// <remarks/>
        public References() {
        }

        /// <remarks/>
        public References(System.Collections.Generic.List<Ref> @ref) {
            this.refField = @ref;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Ref")]
        public System.Collections.Generic.List<Ref> Ref {
            get {
                return this.refField;
            }
            set {
                if ((object.ReferenceEquals(this.refField, value) != true)) {
                    this.refField = value;
                    this.RaisePropertyChanged("Ref");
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
