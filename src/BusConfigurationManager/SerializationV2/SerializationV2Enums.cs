namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV2
{

[System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="BNVSerializationNavigatorTreeType")]
public enum BNVSerializationNavigatorTreeType {
    
    [System.Xml.Serialization.XmlEnumAttribute("Default")]
    Default,
    
    [System.Xml.Serialization.XmlEnumAttribute("NetworkVariant")]
    NetworkVariant,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="FilterConditionFilterConditionType")]
public enum FilterConditionFilterConditionType {
    
    [System.Xml.Serialization.XmlEnumAttribute("Range")]
    Range,
    
    [System.Xml.Serialization.XmlEnumAttribute("NetworkNode")]
    NetworkNode,
    
    [System.Xml.Serialization.XmlEnumAttribute("Message")]
    Message,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="FilterConditionFilterConditionBehavior")]
public enum FilterConditionFilterConditionBehavior {
    
    [System.Xml.Serialization.XmlEnumAttribute("Pass")]
    Pass,
    
    [System.Xml.Serialization.XmlEnumAttribute("Block")]
    Block,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="Direction")]
[System.Xml.Serialization.XmlRootAttribute("Direction", Namespace="", IsNullable=false)]
public enum Direction {
    
    [System.Xml.Serialization.XmlEnumAttribute("RX")]
    RX,
    
    [System.Xml.Serialization.XmlEnumAttribute("TX")]
    TX,
    
    [System.Xml.Serialization.XmlEnumAttribute("TXRX")]
    TXRX,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="ReplayRepeatType")]
public enum ReplayRepeatType {
    
    [System.Xml.Serialization.XmlEnumAttribute("Infinite")]
    Infinite,
    
    [System.Xml.Serialization.XmlEnumAttribute("Passes")]
    Passes,
    
    [System.Xml.Serialization.XmlEnumAttribute("Duration")]
    Duration,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="VisualisationFilterVisualisationFilterType")]
public enum VisualisationFilterVisualisationFilterType {
    
    [System.Xml.Serialization.XmlEnumAttribute("ShowAll")]
    ShowAll,
    
    [System.Xml.Serialization.XmlEnumAttribute("ShowOnlyTX")]
    ShowOnlyTX,
    
    [System.Xml.Serialization.XmlEnumAttribute("ShowOnlyRX")]
    ShowOnlyRX,
}

}
