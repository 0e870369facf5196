namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV4
{
    using torneTec.BusNavigator.Accessor;
    using torneTec.BusNavigator.BusConfigurationManager.Helper;
    using torneTec.BusNavigator.BusNavigatorCommonTypes;
    using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
    using torneTec.BusNavigator.Data.Model.UserObjects.Enums;
    using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
    using torneTec.BusNavigator.Services.ErrorService;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "NameResolutionMappings")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "NameResolutionMappings")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class NameResolutionMappings
    {
        /// <remarks/>
        [XmlElement("NameResolutionMapping")]
        public List<NameResolutionMapping> NameResolutionMapping
        {
            get => nameResolutionMapping;
            set
            {
                if (!ReferenceEquals(nameResolutionMapping, value))
                {
                    this.nameResolutionMapping = value;
                }
            }
        }

        public NameResolutionMappings()
        {
        }

        public NameResolutionMappings(List<NameResolutionMapping> nameResolutionMapping)
        {
            this.nameResolutionMapping = nameResolutionMapping;
        }

        public NameResolutionMappings(Dictionary<string, string> nameResolutionMappingDictionary)
        {
            if (nameResolutionMappingDictionary != null)
            {
                foreach (var keyValuePair in nameResolutionMappingDictionary)
                {
                    NameResolutionMapping newMapping = new NameResolutionMapping();
                    newMapping.Key = keyValuePair.Key;
                    newMapping.Value = keyValuePair.Value;

                    this.nameResolutionMapping.Add(newMapping);
                }
            }
        }

        public Dictionary<string, string> ConvertToDictionary()
        {
            Dictionary<string, string> myDict = new Dictionary<string, string>();
            foreach (var entry in this.nameResolutionMapping)
            {
                myDict[entry.Key] = entry.Value;
            }
            return myDict;
        }

        private List<NameResolutionMapping> nameResolutionMapping = new List<NameResolutionMapping>();
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "Range")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "Range")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Range
    {
        /// <remarks/>
        [XmlElement("Min")]
        public int Min
        {
            get => min;
            set
            {
                if (!min.Equals(value))
                {
                    this.min = value;
                }
            }
        }

        /// <remarks/>
        [XmlElement("Max")]
        public int Max
        {
            get => max;
            set
            {
                if (!max.Equals(value))
                {
                    this.max = value;
                }
            }
        }

        public Range()
        {
        }

        public Range(int min, int max)
        {
            this.min = min;
            this.max = max;
        }

        private int min;

        private int max;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "Replay")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "Replay")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Replay
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Name")]
        public string Name
        {
            get => name;
            set
            {
                if (name != value)
                {
                    this.name = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "LogFilePath")]
        public string LogFilePath
        {
            get => logFilePath;
            set
            {
                if (logFilePath != value)
                {
                    this.logFilePath = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Duration")]
        public double Duration
        {
            get => duration;
            set
            {
                if (!duration.Equals(value))
                {
                    this.duration = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "NumberOfPasses")]
        public int NumberOfPasses
        {
            get => numberOfPasses;
            set
            {
                if (!numberOfPasses.Equals(value))
                {
                    this.numberOfPasses = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "StartMonitoringOnReplay")]
        public bool StartMonitoringOnReplay
        {
            get => startMonitoringOnReplay;
            set
            {
                if (!startMonitoringOnReplay.Equals(value))
                {
                    this.startMonitoringOnReplay = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "RepeatType")]
        public RepeatType RepeatType
        {
            get => repeatType;
            set
            {
                if (!repeatType.Equals(value))
                {
                    this.repeatType = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "ProtocolType")]
        public ProtocolType ProtocolType
        {
            get => protocolType;
            set
            {
                if (!protocolType.Equals(value))
                {
                    this.protocolType = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "ActiveSection")]
        public int ActiveSection
        {
            get => activeSection;
            set
            {
                if (!activeSection.Equals(value))
                {
                    this.activeSection = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Accessor")]
        public string Accessor
        {
            get => accessor;
            set
            {
                if (accessor != value)
                {
                    this.accessor = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "UniqueObjectIdentifier")]
        public string UniqueObjectIdentifier
        {
            get => uniqueObjectIdentifier;
            set
            {
                if (uniqueObjectIdentifier != value)
                {
                    this.uniqueObjectIdentifier = value;
                }
            }
        }

        public Replay()
        {
            this.Name = string.Empty;
            this.LogFilePath = string.Empty;
            this.Duration = 10.0;
            this.NumberOfPasses = 1;
            this.StartMonitoringOnReplay = false;
            this.RepeatType = RepeatType.Passes;
            this.ProtocolType = ProtocolType.CAN;
            this.ActiveSection = 0;
            this.Accessor = string.Empty;
        }


        public Replay(IReplay replay)
        {
            this.Name = replay.Name;
            this.LogFilePath = replay.LogFileFullPath;
            this.Duration = replay.Duration;
            this.NumberOfPasses = replay.NumberOfPasses;
            this.StartMonitoringOnReplay = replay.StartMonitoringOnReplay;
            this.UniqueObjectIdentifier = replay.UniqueObjectIdentifier;
            this.RepeatType = replay.RepeatType.MapEnum<RepeatType>();
            this.ProtocolType = replay.ProtocolType.MapEnum<ProtocolType>();

            try
            {
                var service = ServiceProviderHelper.GetService<IBusAccessManager>();
                this.Accessor = service.GetSerializationInfo(replay.Parent);
            }
            catch (Exception)
            {
                BusNavigatorServiceProvider.GetService<IErrorMessageService>().AddToLogView((uint)MessageNumber.ConfigurationNotSaved, Severity.Warning, nameof(Replay), Name);
            }
            this.ActiveSection = replay.ActiveSection;
        }

        public IReplay GetBnInstance(object parent)
        {
            var protocolType = ProtocolType.MapEnum<Data.Model.Bus.Enums.ProtocolType>();
            return new BusConfigurationDocument.Replay(parent, UniqueObjectIdentifier, Name, protocolType)
            {
                LogFileFullPath = LogFilePath,
                Duration = Duration,
                NumberOfPasses = NumberOfPasses,
                StartMonitoringOnReplay = StartMonitoringOnReplay,
                RepeatType = RepeatType.MapEnum<Data.Model.UserObjects.Enums.RepeatType>(),
                ProtocolType = protocolType,
                ActiveSection = this.ActiveSection,
            };
        }

        private string name;

        private string logFilePath;

        private double duration;

        private int numberOfPasses;

        private bool startMonitoringOnReplay;

        private RepeatType repeatType;

        private ProtocolType protocolType;

        private int activeSection;

        private string accessor;

        private string uniqueObjectIdentifier;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "SomeIpSdPort")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class SomeIpSdPort
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Number")]
        public ushort Number
        {
            get => number;
            set
            {
                if (!number.Equals(value))
                {
                    this.number = value;
                }
            }
        }

        public SomeIpSdPort()
        {
        }

        public SomeIpSdPort(ushort number)
        {
            this.number = number;
        }

        private ushort number;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "SomeIpSdPorts")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "SomeIpSdPorts")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class SomeIpSdPorts
    {
        /// <remarks/>
        [XmlElement("SomeIpSdPort")]
        public List<SomeIpSdPort> Ports
        {
            get => ports;
            set
            {
                if (!ReferenceEquals(ports, value))
                {
                    this.ports = value;
                }
            }
        }

        public SomeIpSdPorts()
        {
            this.Ports = new List<SomeIpSdPort>();
        }

        public SomeIpSdPorts(List<SomeIpSdPort> ports)
        {
            this.ports = ports;
        }

        private List<SomeIpSdPort> ports;
    }

    namespace HandCoded
    {
        public class NameResolutionMappings
        {
            public NameResolutionMappings(SerializationV4.NameResolutionMappings nameResolutionMappings)
            {
                foreach (var nameResolutionMapping in nameResolutionMappings.NameResolutionMapping)
                {
                    this.mappings[nameResolutionMapping.Key] = nameResolutionMapping.Value;
                }

            }

            public Dictionary<string, string> Mapping { get => this.mappings; set => this.mappings = value; }

            private Dictionary<string, string> mappings = new Dictionary<string, string>();
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "Timing")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "Timing")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Timing
    {
        /// <remarks/>
        [XmlElement(ElementName = "SlotIdMin")]
        public int SlotIdMin
        {
            get => slotIdMin;
            set
            {
                if (!slotIdMin.Equals(value))
                {
                    this.slotIdMin = value;
                }
            }
        }

        /// <remarks/>
        [XmlElement(ElementName = "SlotIdMax")]
        public int SlotIdMax
        {
            get => slotIdMax;
            set
            {
                if (!slotIdMax.Equals(value))
                {
                    this.slotIdMax = value;
                }
            }
        }

        /// <remarks/>
        [XmlElement(ElementName = "BaseCycle")]
        public int BaseCycle
        {
            get => baseCycle;
            set
            {
                if (!baseCycle.Equals(value))
                {
                    this.baseCycle = value;
                }
            }
        }

        /// <remarks/>
        [XmlElement(ElementName = "CycleRepetition")]
        public int CycleRepetition
        {
            get => cycleRepetition;
            set
            {
                if (!cycleRepetition.Equals(value))
                {
                    this.cycleRepetition = value;
                }
            }
        }

        public Timing()
        {
        }

        public Timing(int slotIdMin, int slotIdMax, int baseCycle, int cycleRepetition)
        {
            this.slotIdMin = slotIdMin;
            this.slotIdMax = slotIdMax;
            this.baseCycle = baseCycle;
            this.cycleRepetition = cycleRepetition;
        }

        public Timing(SerializationV2.Timing timingV2)
        {
            this.SlotIdMin = timingV2.SlotIdMin;
            this.SlotIdMax = timingV2.SlotIdMax;
            this.BaseCycle = timingV2.BaseCycle;
            this.CycleRepetition = timingV2.CycleRepetition;
        }

        private int slotIdMin;

        private int slotIdMax;

        private int baseCycle;

        private int cycleRepetition;
    }
}
