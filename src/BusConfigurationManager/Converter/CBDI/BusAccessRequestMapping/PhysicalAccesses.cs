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
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.tornetec.com/xml/BAR_IO_Mapping_Description/1.x", TypeName="PhysicalAccesses")]
    [XmlRootAttribute(Namespace="http://www.tornetec.com/xml/BAR_IO_Mapping_Description/1.x", IsNullable=false, ElementName="PhysicalAccesses")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class PhysicalAccesses
    {
        private PhysicalAccessesToolInfo toolInfo;

        private List<PhysicalAccessesPhysicalAccess> physicalAccess;

        private string schemaVersion;

        public PhysicalAccesses()
        {
        }

        public PhysicalAccesses(PhysicalAccessesToolInfo toolInfo, List<PhysicalAccessesPhysicalAccess> physicalAccess, string schemaVersion)
        {
            this.toolInfo = toolInfo;
            this.physicalAccess = physicalAccess;
            this.schemaVersion = schemaVersion;
        }

        /// <remarks/>
        [XmlElementAttribute(Order=0, ElementName="ToolInfo")]
        public PhysicalAccessesToolInfo ToolInfo
        {
            get { return toolInfo; }
            set
            {
                if ((value == null))
                {
                    throw new System.ArgumentNullException("ToolInfo");
                }
                if ((toolInfo != value))
                {
                    toolInfo = value;
                }
            }
        }

        /// <remarks/>
        [XmlElementAttribute("PhysicalAccess", Order=1)]
        public List<PhysicalAccessesPhysicalAccess> PhysicalAccess
        {
            get { return physicalAccess; }
            set
            {
                if ((physicalAccess != value))
                {
                    physicalAccess = value;
                }
            }
        }

        /// <remarks/>
        
        [XmlAttributeAttribute(AttributeName="SchemaVersion")]
        public string SchemaVersion
        {
            get { return schemaVersion; }
            set
            {
                if ((schemaVersion != value))
                {
                    schemaVersion = value;
                }
            }
        }
    }
}
