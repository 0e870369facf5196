namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV4 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="XMLVersion")]
    [System.Xml.Serialization.XmlType(AnonymousType = true, TypeName = "XMLVersion")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public enum XMLVersion {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1.0.0")]
        Item100,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2.0.0")]
        Item200,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3.0.0")]
        Item300,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("4.0.0")]
        Item400,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ProtocolType")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="ProtocolType")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public enum ProtocolType {
        
        /// <remarks/>
        LIN,
        
        /// <remarks/>
        CAN,
        
        /// <remarks/>
        ETHERNET,
        
        /// <remarks/>
        FLEXRAY,
        
        /// <remarks/>
        J1939,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ResolutionType")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="ResolutionType")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.FlagsAttribute()]
    public enum ResolutionType {
        
        /// <remarks/>
        None = 0,
        
        /// <remarks/>
        EthernetMacResolution = 1,
        
        /// <remarks/>
        EthernetIpv4Resolution = 2,
        
        /// <remarks/>
        EthernetIpv6Resolution = 4,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TimeAxis")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="TimeAxis")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public enum TimeAxis {
        
        /// <remarks/>
        SyncTime,
        
        /// <remarks/>
        ApplicationTime,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RepeatType")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="RepeatType")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public enum RepeatType {
        
        /// <remarks/>
        Infinite,
        
        /// <remarks/>
        Passes,
        
        /// <remarks/>
        Duration,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SortOrderType")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="SortOrderType")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public enum SortOrderType {
        
        /// <remarks/>
        Ascending,
        
        /// <remarks/>
        Descending,
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TriState")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="TriState")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public enum TriState {
        
        /// <remarks/>
        NotSet,
        
        /// <remarks/>
        False,
        
        /// <remarks/>
        True,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="VisualType")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="VisualType")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public enum VisualType {
        
        /// <remarks/>
        Hexadecimal,
        
        /// <remarks/>
        Decimal,
    }

    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RingBufferModeType")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="RingBufferModeType")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public enum RingBufferModeType {
        
        /// <remarks/>
        Fix,
        
        /// <remarks/>
        Continious,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ScrollModeType")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="ScrollModeType")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public enum ScrollModeType {
        
        /// <remarks/>
        Head,
        
        /// <remarks/>
        Tail,
    }
}
