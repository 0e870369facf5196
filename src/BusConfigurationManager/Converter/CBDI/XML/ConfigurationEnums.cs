#pragma warning disable
namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="BusConfigurationPart")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="BusConfigurationPart")]
    public enum BusConfigurationPart {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="SIMULATION")]
        SIMULATION,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="INSPECTION")]
        INSPECTION,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="MANIPULATION")]
        MANIPULATION,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="GLOBAL")]
        GLOBAL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="GATEWAYS")]
        GATEWAYS,
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="Direction")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="Direction")]
    public enum Direction {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="In")]
        In,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="Out")]
        Out,
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="Semantic")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="Semantic")]
    public enum Semantic {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="Replacevalue")]
        Replacevalue,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="Switchvalue")]
        Switchvalue,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="ModelSignal")]
        ModelSignal,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="IOSignal")]
        IOSignal,
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="Value")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="Value")]
    public enum Value {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="TA_Replacevalue")]
        TA_Replacevalue,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="TA_Switchvalue")]
        TA_Switchvalue,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="MDL_Signal")]
        MDL_Signal,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(Name="IO_Signal")]
        IO_Signal,
    }
}
