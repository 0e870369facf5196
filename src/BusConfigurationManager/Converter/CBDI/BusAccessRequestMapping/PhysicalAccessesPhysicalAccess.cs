using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.BusAccessRequestMapping
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.tornetec.com/xml/BAR_IO_Mapping_Description/1.x", TypeName="PhysicalAccessesPhysicalAccess")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class PhysicalAccessesPhysicalAccess
    {
        private List<PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest> busAccessRequests;

        private string name;

        public PhysicalAccessesPhysicalAccess()
        {
        }

        public PhysicalAccessesPhysicalAccess(List<PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest> busAccessRequests, string name)
        {
            this.busAccessRequests = busAccessRequests;
            this.name = name;
        }

        /// <remarks/>
        [XmlArrayAttribute(Order=0, ElementName="BusAccessRequests")]
        [XmlArrayItemAttribute("BusAccessRequest", typeof(PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest), IsNullable=false)]
        public List<PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest> BusAccessRequests
        {
            get { return busAccessRequests; }
            set
            {
                if ((busAccessRequests != value))
                {
                    busAccessRequests = value;
                }
            }
        }

        /// <remarks/>
        
        [XmlAttributeAttribute(AttributeName="name")]
        public string Name
        {
            get { return name; }
            set
            {
                if ((name != value))
                {
                    name = value;
                }
            }
        }
    }
}
