namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Collections.Generic;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "ClusterToBusConfigurationParts")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ClusterToBusConfigurationParts : object, INotifyPropertyChanged
    {

        private Ref refField;

        private List<string> busConfigurationPartsField;

        /// <remarks/>
        public ClusterToBusConfigurationParts()
        {
        }

        /// <remarks/>
        public ClusterToBusConfigurationParts(Ref @ref, List<string> busConfigurationParts)
        {
            this.refField = @ref;
            this.busConfigurationPartsField = busConfigurationParts;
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
        [System.Xml.Serialization.XmlArrayItemAttribute("BusConfigurationPart", IsNullable = false)]
        [System.Xml.Serialization.XmlArray(ElementName = "BusConfigurationParts")]
        public List<string> BusConfigurationParts
        {
            get
            {
                return this.busConfigurationPartsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.busConfigurationPartsField, value) != true))
                {
                    this.busConfigurationPartsField = value;
                    this.RaisePropertyChanged("BusConfigurationParts");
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
