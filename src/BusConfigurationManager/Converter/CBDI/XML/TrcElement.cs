namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML { 
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName = "TrcElement")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TrcElement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string semanticField;
        
        private string valueField;
        
        private string codingReferenceField;

        /// <remarks/>
        public TrcElement()
        {
        }

        /// <remarks/>
        public TrcElement(string semantic, string value, string codingReference)
        {
            this.semanticField = semantic;
            this.valueField = value;
            this.codingReferenceField = codingReference;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Semantic")]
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Value")]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                if ((this.valueField != value))
                {
                    this.valueField = value;
                    this.RaisePropertyChanged("Value");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CodingReference")]
        public string CodingReference
        {
            get
            {
                return this.codingReferenceField;
            }
            set
            {
                if ((this.codingReferenceField != value))
                {
                    this.codingReferenceField = value;
                    this.RaisePropertyChanged("CodingReference");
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
