namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML
{
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "PhysicalBusAccess")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "PhysicalBusAccess")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PhysicalBusAccessDeprecated : object, INotifyPropertyChanged
    {

        private string sHORTNAMEField;

        private string typeField;

        private string idField;
        
        private List<Ref> referencesField;
        
        private List<ClusterToBusConfigurationParts> clustersToBusConfigurationPartsField;

        /// <remarks/>
        public PhysicalBusAccessDeprecated()
        {
        }

        /// <remarks/>
        public PhysicalBusAccessDeprecated(string sHORTNAME, string type, string iD, List<Ref> references, List<ClusterToBusConfigurationParts> clustersToBusConfigurationParts)
        {
            this.sHORTNAMEField = sHORTNAME;
            this.typeField = type;
            this.idField = iD;
            this.referencesField = references;
            this.clustersToBusConfigurationPartsField = clustersToBusConfigurationParts;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SHORT-NAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, ElementName = "Type")]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                if ((this.typeField != value))
                {
                    this.typeField = value;
                    this.RaisePropertyChanged("Type");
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
        [System.Xml.Serialization.XmlArrayItemAttribute("Ref", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(ElementName = "References")]
        public List<Ref> References
        {
            get
            {
                return this.referencesField;
            }
            set
            {
                if ((object.ReferenceEquals(this.referencesField, value) != true))
                {
                    this.referencesField = value;
                    this.RaisePropertyChanged("References");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ClusterToBusConfigurationParts", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(ElementName = "ClustersToBusConfigurationParts")]
        public List<ClusterToBusConfigurationParts> ClustersToBusConfigurationParts
        {
            get
            {
                return this.clustersToBusConfigurationPartsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.clustersToBusConfigurationPartsField, value) != true))
                {
                    this.clustersToBusConfigurationPartsField = value;
                    this.RaisePropertyChanged("ClustersToBusConfigurationParts");
                }
            }
        }

        /// <remarks/>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler eh = this.PropertyChanged;

            if ((eh != null))
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
