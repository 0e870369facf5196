using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.BusAccessRequestMapping
{
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.tornetec.com/xml/BAR_IO_Mapping_Description/1.x", TypeName="ToolInfo")]
    [XmlRootAttribute(Namespace="http://www.tornetec.com/xml/BAR_IO_Mapping_Description/1.x", IsNullable=true, ElementName="ToolInfo")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class ToolInfo
    {
        private string dSPACERLSVersion;

        private string creator;

        private string creatorVersion;

        private List<XmlAttribute> anyAttr;

        public ToolInfo()
        {
        }

        public ToolInfo(string dSPACERLSVersion, string creator, string creatorVersion, List<XmlAttribute> anyAttr)
        {
            this.dSPACERLSVersion = dSPACERLSVersion;
            this.creator = creator;
            this.creatorVersion = creatorVersion;
            this.anyAttr = anyAttr;
        }

        /// <remarks/>
        
        [XmlAttributeAttribute(AttributeName="dSPACERLSVersion")]
        public string DSPACERLSVersion
        {
            get { return dSPACERLSVersion; }
            set
            {
                if ((dSPACERLSVersion != value))
                {
                    dSPACERLSVersion = value;
                }
            }
        }

        /// <remarks/>
        
        [XmlAttributeAttribute(AttributeName="Creator")]
        public string Creator
        {
            get { return creator; }
            set
            {
                if ((creator != value))
                {
                    creator = value;
                }
            }
        }

        /// <remarks/>
        
        [XmlAttributeAttribute(AttributeName="CreatorVersion")]
        public string CreatorVersion
        {
            get { return creatorVersion; }
            set
            {
                if ((creatorVersion != value))
                {
                    creatorVersion = value;
                }
            }
        }

        /// <remarks/>
        [XmlAnyAttributeAttribute()]
        public List<XmlAttribute> AnyAttr
        {
            get { return anyAttr; }
            set
            {
                if ((anyAttr != value))
                {
                    anyAttr = value;
                }
            }
        }
    }
}
