namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV2
{
    using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "BNVSerialization")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "BNVSerialization")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class BNVSerialization
    {
        /// <remarks/>
        [XmlElement(ElementName = "XMLVersion")]
        public XMLVersion XMLVersion
        {
            get => xMLVersion;
            set
            {
                if (!xMLVersion.Equals(value))
                {
                    this.xMLVersion = value;
                }
            }
        }

        /// <remarks/>
        [XmlElement("VisualisationFilter")]
        public List<VisualisationFilter> VisualisationFilter
        {
            get => visualisationFilter;
            set
            {
                if (!ReferenceEquals(visualisationFilter, value))
                {
                    this.visualisationFilter = value;
                }
            }
        }

        /// <remarks/>
        [XmlElement("Filter")]
        public List<Filter> Filter
        {
            get => filter;
            set
            {
                if (!ReferenceEquals(filter, value))
                {
                    this.filter = value;
                }
            }
        }

        /// <remarks/>
        [XmlElement("Monitor")]
        public List<Monitor> Monitor
        {
            get => monitor;
            set
            {
                if (!ReferenceEquals(monitor, value))
                {
                    this.monitor = value;
                }
            }
        }

        /// <remarks/>
        [XmlElement("Logger")]
        public List<Logger> Logger
        {
            get => logger;
            set
            {
                if (!ReferenceEquals(logger, value))
                {
                    this.logger = value;
                }
            }
        }

        /// <remarks/>
        [XmlElement("Replay")]
        public List<Replay> Replay
        {
            get => replay;
            set
            {
                if (!ReferenceEquals(replay, value))
                {
                    this.replay = value;
                }
            }
        }

        /// <remarks/>
        [XmlElement("UDDB")]
        public List<UDDB> UDDB
        {
            get => uDDB;
            set
            {
                if (!ReferenceEquals(uDDB, value))
                {
                    this.uDDB = value;
                }
            }
        }

        /// <remarks/>
        [XmlElement("LoadedConfigurations", IsNullable = true)]
        public LoadedConfiguration[] LoadedConfigurations
        {
            get => this.loadedConfigurations?.ToArray();
            set
            {
                this.loadedConfigurations = value != null ? value.ToList() : null;
            }
        }

        /// <remarks/>
        [XmlElement("NotLoadedConfigurations", IsNullable = true)]
        public LoadedConfiguration[] NotLoadedConfigurations
        {
            get => this.notLoadedConfigurations?.ToArray();
            set
            {
                this.notLoadedConfigurations = value != null ? value.ToList() : null;
            }
        }

        [XmlIgnore]
        public List<LoadedConfiguration> LoadedConfigurationsInternal
        {
            get => this.loadedConfigurations;
            set
            {
                if (this.loadedConfigurations != value)
                {
                    this.loadedConfigurations = value;
                }
            }
        }

        [XmlIgnore]
        public List<LoadedConfiguration> NotLoadedConfigurationsInternal
        {
            get => notLoadedConfigurations;
            set
            {
                if (notLoadedConfigurations != value)
                {
                    this.notLoadedConfigurations = value;
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute(AttributeName = "NavigatorTreeType")]
        public NavigatorTreeType NavigatorTreeType
        {
            get => navigatorTreeType;
            set
            {
                if (!navigatorTreeType.Equals(value))
                {
                    this.navigatorTreeType = value;
                }
            }
        }

        public BNVSerialization()
        {
            this.XMLVersion = XMLVersion.Item300;
            this.NavigatorTreeType = NavigatorTreeType.Default;
        }

        public BNVSerialization(torneTec.BusNavigator.BusConfigurationManager.SerializationV1.BNVSerialization serialization)
        {
            this.xMLVersion = XMLVersion.Item300;
            this.visualisationFilter = new List<VisualisationFilter>();
            this.filter = new List<Filter>();
            this.monitor = new List<Monitor>();
            this.logger = new List<Logger>();
            this.replay = new List<Replay>();
            this.navigatorTreeType = NavigatorTreeType.Default;

            foreach (torneTec.BusNavigator.BusConfigurationManager.SerializationV1.Monitor mon in serialization.Monitors.Monitor)
            {
                Monitor newMonitor = new Monitor()
                {
                    Name = mon.Name,
                    ViewVisible = mon.ViewVisible,
                    SyncMonitoringWithParent = mon.SyncMonitoringWithParent,
                    RingBufferMode = MapEnum<RingBufferModeType>(mon.RingBufferMode),
                    RingBufferSizeValue = mon.RingBufferSizeValue,
                    ProtocolType = MapEnum<ProtocolType>(mon.ProtocolType),
                    UseJ1939PGNResolving = false,
                    Accessor = mon.Accessor,
                }; // we don't use old settings here

                newMonitor.UniqueObjectIdentifier = Guid.NewGuid().ToString();
                newMonitor.UpdateRate = 100;
                monitor.Add(newMonitor);
            }

            foreach (torneTec.BusNavigator.BusConfigurationManager.SerializationV1.Replay rep in serialization.Replays.Replay)
            {
                Replay newReplay = new Replay()
                {
                    Name = rep.Name,
                    LogFilePath = rep.LogFilePath,
                    Duration = rep.Duration,
                    NumberOfPasses = rep.NumberOfPasses,
                    StartMonitoringOnReplay = rep.StartMonitoringOnReplay,
                    RepeatType = MapEnum<RepeatType>(rep.RepeatMode),
                    ProtocolType = MapEnum<ProtocolType>(rep.ProtocolType),
                    Accessor = rep.Accessor,
                    ActiveSection = 0
                };

                newReplay.UniqueObjectIdentifier = Guid.NewGuid().ToString();
                replay.Add(newReplay);
            }

            foreach (torneTec.BusNavigator.BusConfigurationManager.SerializationV1.Logger log in serialization.Loggers.Logger)
            {
                Logger newLogger = new Logger()
                {
                    Name = log.Name,
                    ProtocolType = MapEnum<ProtocolType>(log.ProtocolType),
                    LogFilePath = log.LogFilePath,
                    Enabled = log.Enabled,
                    Duration = log.Duration,
                    Accessor = log.Accessor,
                    ContinousLogging = log.ContinousLogging,
                    EnableBusStatistics = false,
                    OverwriteEnabled = log.OverwriteEnabled,
                    TimeAxis = TimeAxis.ApplicationTime
                };

                newLogger.UniqueObjectIdentifier = Guid.NewGuid().ToString();
                logger.Add(newLogger);
            }

            foreach (torneTec.BusNavigator.BusConfigurationManager.SerializationV1.Filter fil in serialization.Filters.Filter)
            {
                Filter nf = new Filter()
                {
                    Name = fil.Name,
                    ProtocolType = MapEnum<ProtocolType>(fil.ProtocolType),
                    Accessor = fil.Accessor
                };
                nf.UniqueObjectIdentifier = Guid.NewGuid().ToString();
                nf.Items = new List<object>();

                foreach (torneTec.BusNavigator.BusConfigurationManager.SerializationV1.Monitor mon in fil.Monitors.Monitor)
                {
                    Monitor newMonitor = new Monitor()
                    {
                        Name = mon.Name,
                        ViewVisible = mon.ViewVisible,
                        SyncMonitoringWithParent = mon.SyncMonitoringWithParent,
                        RingBufferMode = MapEnum<RingBufferModeType>(mon.RingBufferMode),
                        RingBufferSizeValue = mon.RingBufferSizeValue,
                        ProtocolType = MapEnum<ProtocolType>(mon.ProtocolType),
                        UseJ1939PGNResolving = false,
                        Accessor = mon.Accessor,
                    };
                    newMonitor.UniqueObjectIdentifier = Guid.NewGuid().ToString();
                    newMonitor.UpdateRate = 100;
                    monitor.Add(newMonitor);
                }

                foreach (torneTec.BusNavigator.BusConfigurationManager.SerializationV1.Logger log in fil.Loggers.Logger)
                {
                    Logger newLogger = new Logger()
                    {
                        Name = log.Name,
                        ProtocolType = MapEnum<ProtocolType>(log.ProtocolType),
                        LogFilePath = log.LogFilePath,
                        Enabled = log.Enabled,
                        Duration = log.Duration,
                        Accessor = log.Accessor,
                        ContinousLogging = log.ContinousLogging,
                        EnableBusStatistics = false,
                        OverwriteEnabled = log.OverwriteEnabled,
                        TimeAxis = TimeAxis.ApplicationTime
                    };

                    newLogger.UniqueObjectIdentifier = Guid.NewGuid().ToString();
                    logger.Add(newLogger);
                }

                foreach (torneTec.BusNavigator.BusConfigurationManager.SerializationV1.FilterCondition fc in fil.FilterConditions.FilterCondition)
                {
                    FilterCondition newFilterCondition = new FilterCondition()
                    {
                        MessageID = fc.MessageID,
                        CommunicationClusterName = fc.CommunicationClusterName,
                        NetworkNodeName = fc.NetworkNodeName,
                        FilterConditionBehavior = MapEnum<FilterConditionBehaviorType>(fc.FilterConditionBehavior),
                        FilterConditionType = MapEnum<FilterConditionType>(fc.FilterConditionType),
                        Direction = MapEnum<DirectionType>(fc.Direction),
                        ControllerID = new List<int>(),
                        Range =  new Range(fc.Range.Start, fc.Range.End)
                    };

                    foreach (int i in fc.ControllerID)
                    {
                        newFilterCondition.ControllerID.Add(i);
                    }

                    nf.Items.Add(newFilterCondition);
                }

                filter.Add(nf);
            }
        }

        public static T MapEnum<T>(object o)
        {
            if (o is null)
            {
                return default;
            }

            return (T)Enum.Parse(typeof(T), o.ToString());
        }

        public static T MapEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }

        private XMLVersion xMLVersion;

        private List<VisualisationFilter> visualisationFilter;

        private List<Filter> filter;

        private List<Monitor> monitor;

        private List<Logger> logger;

        private List<Replay> replay;

        private List<UDDB> uDDB;

        private List<LoadedConfiguration> loadedConfigurations;

        private List<LoadedConfiguration> notLoadedConfigurations;

        private NavigatorTreeType navigatorTreeType;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "ConfiguredColumns")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "ConfiguredColumns")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class ConfiguredColumns
    {
        /// <remarks/>
        [XmlElement("ColumnSetting")]
        public List<ConfiguredColumnsColumnSetting> ColumnSetting
        {
            get => columnSetting;
            set
            {
                if (!ReferenceEquals(columnSetting, value))
                {
                    this.columnSetting = value;
                }
            }
        }

        public ConfiguredColumns()
        {
        }

        public ConfiguredColumns(List<ConfiguredColumnsColumnSetting> columnSetting)
        {
            this.columnSetting = columnSetting;
        }

        private List<ConfiguredColumnsColumnSetting> columnSetting;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "ConfiguredColumnsColumnSetting")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class ConfiguredColumnsColumnSetting
    {
        /// <remarks/>
        [XmlAttributeAttribute(AttributeName = "ID")]
        public string ID
        {
            get => iD;
            set
            {
                if (iD != value)
                {
                    this.iD = value;
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute(AttributeName = "Width")]
        public int Width
        {
            get => width;
            set
            {
                if (!width.Equals(value))
                {
                    this.width = value;
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute(AttributeName = "SortOrder")]
        public SortOrderType SortOrder
        {
            get => sortOrder;
            set
            {
                if (!sortOrder.Equals(value))
                {
                    this.sortOrder = value;
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute(AttributeName = "IsConfigured")]
        public bool IsConfigured
        {
            get => isConfigured;
            set
            {
                if (!isConfigured.Equals(value))
                {
                    this.isConfigured = value;
                }
            }
        }

        public ConfiguredColumnsColumnSetting()
        {
            this.ID = string.Empty;
            this.Width = 20;
            this.SortOrder = SortOrderType.Descending;
            IsConfigured = false;
        }

        private string iD;

        private int width;

        private SortOrderType sortOrder;

        private bool isConfigured;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "Filter")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "Filter")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Filter
    {
        /// <remarks/>
        [XmlElement("FilterCondition", typeof(FilterCondition))]
        [XmlElement("FlexRayFilterCondition", typeof(FlexRayFilterCondition))]
        public List<object> Items
        {
            get => items;
            set
            {
                if (!ReferenceEquals(items, value))
                {
                    this.items = value;
                }
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute(AttributeName = "Name")]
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
        [XmlAttributeAttribute(AttributeName = "ProtocolType")]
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
        [XmlAttributeAttribute(AttributeName = "Accessor")]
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
        [XmlAttributeAttribute(AttributeName = "UniqueObjectIdentifier")]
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

        public Filter()
        {
            this.Name = string.Empty;
            this.ProtocolType = ProtocolType.CAN;
            this.Accessor = string.Empty;
        }

        private List<object> items;

        private string name;

        private ProtocolType protocolType;

        private string accessor;

        private string uniqueObjectIdentifier;
    }
}
