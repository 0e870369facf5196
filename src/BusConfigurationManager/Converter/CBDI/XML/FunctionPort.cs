namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "FunctionPort")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class FunctionPort : object, System.ComponentModel.INotifyPropertyChanged, System.ICloneable
    {

        private string nameField;

        private string typeOfFunctionPortField;

        private Direction directionField;

        private bool isMappableField;

        private bool isTestAutomationEnabledField;

        private string trcPathField;

        private System.Collections.Generic.List<TrcElement> trcElementsField;

        /// <remarks/>
        public FunctionPort()
        {
        }

        /// <remarks/>
        public FunctionPort(string name, string typeOfFunctionPort, Direction direction, bool isMappable, bool isTestAutomationEnabled, string trcPath, System.Collections.Generic.List<TrcElement> trcElements)
        {
            this.nameField = name;
            this.typeOfFunctionPortField = typeOfFunctionPort;
            this.directionField = direction;
            this.isMappableField = isMappable;
            this.isTestAutomationEnabledField = isTestAutomationEnabled;
            this.trcPathField = trcPath;
            this.trcElementsField = trcElements;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, ElementName = "Name")]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if ((this.nameField != value))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "TypeOfFunctionPort")]
        public string TypeOfFunctionPort
        {
            get
            {
                return this.typeOfFunctionPortField;
            }
            set
            {
                if ((this.typeOfFunctionPortField != value))
                {
                    this.typeOfFunctionPortField = value;
                    this.RaisePropertyChanged("TypeOfFunctionPort");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Direction")]
        public Direction Direction
        {
            get
            {
                return this.directionField;
            }
            set
            {
                if ((this.directionField != value))
                {
                    this.directionField = value;
                    this.RaisePropertyChanged("Direction");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IsMappable")]
        public bool IsMappable
        {
            get
            {
                return this.isMappableField;
            }
            set
            {
                if ((this.isMappableField != value))
                {
                    this.isMappableField = value;
                    this.RaisePropertyChanged("IsMappable");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IsTestAutomationEnabled")]
        public bool IsTestAutomationEnabled
        {
            get
            {
                return this.isTestAutomationEnabledField;
            }
            set
            {
                if ((this.isTestAutomationEnabledField != value))
                {
                    this.isTestAutomationEnabledField = value;
                    this.RaisePropertyChanged("IsTestAutomationEnabled");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "TrcPath")]
        public string TrcPath
        {
            get
            {
                return this.trcPathField;
            }
            set
            {
                if ((this.trcPathField != value))
                {
                    this.trcPathField = value;
                    this.RaisePropertyChanged("TrcPath");
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("TrcElement", IsNullable = false)]
        [System.Xml.Serialization.XmlArray(ElementName = "TrcElements")]
        public System.Collections.Generic.List<TrcElement> TrcElements
        {
            get
            {
                return this.trcElementsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.trcElementsField, value) != true))
                {
                    this.trcElementsField = value;
                    this.RaisePropertyChanged("TrcElements");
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

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public object Clone()
        {
            return new FunctionPort
            {
                Name = this.nameField,
                TypeOfFunctionPort = this.typeOfFunctionPortField,
                Direction = this.directionField,
                IsMappable = this.isMappableField,
                IsTestAutomationEnabled = this.isTestAutomationEnabledField,
                TrcPath = this.trcPathField,
                TrcElements = this.trcElementsField == null ? null : new System.Collections.Generic.List<TrcElement>(this.trcElementsField),
            };
        }
    }
}
