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
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.tornetec.com/xml/BAR_IO_Mapping_Description/1.x", TypeName="PhysicalAccessesToolInfo")]
    public class PhysicalAccessesToolInfo : ToolInfo
    {
    }
}
