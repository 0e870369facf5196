namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "BusAccessRequest")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class BusAccessRequest : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string sHORTNAMEField;

        private string idField;

        private Ref refField;

        private BusConfigurationPart busConfigurationPartField;

        /// <remarks/>
        public BusAccessRequest()
        {
        }

        /// <remarks/>
        public BusAccessRequest(string sHORTNAME, string iD, Ref @ref, BusConfigurationPart busConfigurationPart)
        {
            this.sHORTNAMEField = sHORTNAME;
            this.idField = iD;
            this.refField = @ref;
            this.busConfigurationPartField = busConfigurationPart;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SHORT-NAME", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SHORTNAME
        {
            get
            {
                return this.sHORTNAMEField;
            }
            set
            {
                if ((this.sHORTNAMEField != value))
                {
                    this.sHORTNAMEField = value;
                    this.RaisePropertyChanged("SHORTNAME");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, ElementName = "ID")]
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                if ((this.idField != value))
                {
                    this.idField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Ref")]
        public Ref Ref
        {
            get
            {
                return this.refField;
            }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("Ref");

                if ((object.ReferenceEquals(this.refField, value) != true))
                {
                    this.refField = value;
                    this.RaisePropertyChanged("Ref");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "BusConfigurationPart")]
        public BusConfigurationPart BusConfigurationPart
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
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler eh = this.PropertyChanged;

            if ((eh != null))
            {
                eh(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
