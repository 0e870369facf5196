using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.BusAccessRequestMapping
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.tornetec.com/xml/BAR_IO_Mapping_Description/1.x", TypeName="PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest
    {
        private string id;

        private string value;

        public PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest()
        {
        }

        public PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest(string id, string value)
        {
            this.id = id;
            this.value = value;
        }

        /// <remarks/>
        
        [XmlAttributeAttribute(AttributeName="id")]
        public string Id
        {
            get { return id; }
            set
            {
                if ((id != value))
                {
                    id = value;
                }
            }
        }

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get { return value; }
            set
            {
                if ((this.value != value))
                {
                    this.value = value;
                }
            }
        }
    }
}
