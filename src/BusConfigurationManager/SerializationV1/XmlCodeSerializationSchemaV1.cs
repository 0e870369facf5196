namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV1
{
    using torneTec.BusNavigator.Data.Model.Bus.Enums;
    using Direction = torneTec.BusNavigator.Data.Model.UserObjects.Enums.Direction;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("wscf", "0.7.6319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, TypeName="BNVSerialization")]
    [XmlRoot(Namespace="", IsNullable=false, ElementName="BNVSerialization")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BNVSerialization : INotifyPropertyChanged
    {
        private string xmlVersion;
        private BNVSerializationMonitors monitors;
        private BNVSerializationReplays replays;
        private BNVSerializationLoggers loggers;
        private BNVSerializationFilters filters;
        private BNVSerializationNavigatorTreeType navigatorTreeType;

        public BNVSerialization()
        {
            this.xmlVersion = "1.0.0";
            this.NavigatorTreeType = BNVSerializationNavigatorTreeType.Default;
            this.monitors = new BNVSerializationMonitors();
            this.replays = new BNVSerializationReplays();
            this.loggers = new BNVSerializationLoggers();
            this.filters = new BNVSerializationFilters();
        }

        [XmlElement(ElementName="XMLVersion")]
        public string XMLVersion
        {
            get
            {
                return this.xmlVersion;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("XMLVersion");
                }
                if (this.xmlVersion != value)
                {
                    this.xmlVersion = value;
                    this.RaisePropertyChanged("XMLVersion");
                }
            }
        }

        [XmlElement(ElementName="Monitors")]
        public BNVSerializationMonitors Monitors
        {
            get
            {
                return this.monitors;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Monitors");
                }
                if (!object.ReferenceEquals(this.monitors, value))
                {
                    this.monitors = value;
                    this.RaisePropertyChanged("Monitors");
                }
            }
        }

        [XmlElement(ElementName="Replays")]
        public BNVSerializationReplays Replays
        {
            get
            {
                return this.replays;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Replays");
                }
                if (!object.ReferenceEquals(this.replays, value))
                {
                    this.replays = value;
                    this.RaisePropertyChanged("Replays");
                }
            }
        }

        [XmlElement(ElementName="Loggers")]
        public BNVSerializationLoggers Loggers
        {
            get
            {
                return this.loggers;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Loggers");
                }
                if (!object.ReferenceEquals(this.loggers, value))
                {
                    this.loggers = value;
                    this.RaisePropertyChanged("Loggers");
                }
            }
        }

        [XmlElement(ElementName="Filters")]
        public BNVSerializationFilters Filters
        {
            get
            {
                return this.filters;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Filters");
                }
                if (!object.ReferenceEquals(this.filters, value))
                {
                    this.filters = value;
                    this.RaisePropertyChanged("Filters");
                }
            }
        }

        [XmlAttribute(AttributeName="NavigatorTreeType")]
        [DefaultValue(BNVSerializationNavigatorTreeType.Default)]
        public BNVSerializationNavigatorTreeType NavigatorTreeType
        {
            get
            {
                return this.navigatorTreeType;
            }
            set
            {
                if (this.navigatorTreeType != value)
                {
                    this.navigatorTreeType = value;
                    this.RaisePropertyChanged("NavigatorTreeType");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [GeneratedCode("wscf", "0.7.6319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, TypeName="BNVSerializationFilters")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BNVSerializationFilters : INotifyPropertyChanged
    {
        private FilterCollection filter;
        private string accessor;

        public BNVSerializationFilters()
        {
            this.filter = new FilterCollection();
            this.Accessor = string.Empty;
        }

        [XmlElement("Filter")]
        public FilterCollection Filter
        {
            get
            {
                return this.filter;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Filter");
                }
                if (!object.ReferenceEquals(this.filter, value))
                {
                    this.filter = value;
                    this.RaisePropertyChanged("Filter");
                }
            }
        }

        [XmlAttribute(AttributeName="Accessor")]
        [DefaultValue("")]
        public string Accessor
        {
            get
            {
                return this.accessor;
            }
            set
            {
                if (this.accessor != value)
                {
                    this.accessor = value;
                    this.RaisePropertyChanged("Accessor");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [GeneratedCode("wscf", "0.7.6319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, TypeName="BNVSerializationLoggers")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BNVSerializationLoggers : INotifyPropertyChanged
    {
        private LoggerCollection logger;
        private string accessor;

        public BNVSerializationLoggers()
        {
            this.accessor = string.Empty;
            this.logger = new LoggerCollection();
        }

        [XmlElement("Logger")]
        public LoggerCollection Logger
        {
            get
            {
                return this.logger;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Logger");
                }
                if (!object.ReferenceEquals(this.logger, value))
                {
                    this.logger = value;
                    this.RaisePropertyChanged("Logger");
                }
            }
        }

        [XmlAttribute(AttributeName="Accessor")]
        [DefaultValue("")]
        public string Accessor
        {
            get
            {
                return this.accessor;
            }
            set
            {
                if (this.accessor != value)
                {
                    this.accessor = value;
                    this.RaisePropertyChanged("Accessor");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [GeneratedCode("wscf", "0.7.6319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, TypeName="BNVSerializationMonitors")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BNVSerializationMonitors : INotifyPropertyChanged
    {
        private MonitorCollection monitor;
        private string accessor;

        public BNVSerializationMonitors()
        {
            this.accessor = string.Empty;
            this.monitor = new MonitorCollection();
        }

        [XmlElement("Monitor")]
        public MonitorCollection Monitor
        {
            get
            {
                return this.monitor;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Monitor");
                }
                if (!object.ReferenceEquals(this.monitor, value))
                {
                    this.monitor = value;
                    this.RaisePropertyChanged("Monitor");
                }
            }
        }

        [XmlAttribute(AttributeName="Accessor")]
        [DefaultValue("")]
        public string Accessor
        {
            get
            {
                return this.accessor;
            }
            set
            {
                if (this.accessor != value)
                {
                    this.accessor = value;
                    this.RaisePropertyChanged("Accessor");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [GeneratedCode("wscf", "0.7.6319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, TypeName="BNVSerializationReplays")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BNVSerializationReplays : INotifyPropertyChanged
    {
        private ReplayCollection replay;
        private string accessor;

        public BNVSerializationReplays()
        {
            this.accessor = string.Empty;
            this.replay = new ReplayCollection();
        }

        [XmlElement("Replay")]
        public ReplayCollection Replay
        {
            get
            {
                return this.replay;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Replay");
                }
                if (!object.ReferenceEquals(this.replay, value))
                {
                    this.replay = value;
                    this.RaisePropertyChanged("Replay");
                }
            }
        }

        [XmlAttribute(AttributeName="Accessor")]
        [DefaultValue("")]
        public string Accessor
        {
            get
            {
                return this.accessor;
            }
            set
            {
                if (this.accessor != value)
                {
                    this.accessor = value;
                    this.RaisePropertyChanged("Accessor");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [GeneratedCode("wscf", "0.7.6319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, TypeName = "Filter")] 
    [XmlRoot(Namespace = "", IsNullable = false, ElementName = "Filter")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Filter : INotifyPropertyChanged
    {
        private FilterFilterConditions filterConditions;
        private FilterMonitors monitors;
        private FilterLoggers loggers;
        private string accessor;
        private string name;
        private bool isActive;
        private ProtocolType protocolType;

        public Filter()
        {
            this.filterConditions = new FilterFilterConditions();
            this.monitors = new FilterMonitors();
            this.loggers = new FilterLoggers();
            this.accessor = string.Empty;
            this.name = string.Empty;
            this.isActive = false;
            this.protocolType = ProtocolType.UNKNOWN;
        }

        [XmlElement(ElementName="FilterConditions")]
        public FilterFilterConditions FilterConditions
        {
            get
            {
                return this.filterConditions;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("FilterConditions");
                }
                if (!object.ReferenceEquals(this.filterConditions, value))
                {
                    this.filterConditions = value;
                    this.RaisePropertyChanged("FilterConditions");
                }
            }
        }

        [XmlElement(ElementName="Monitors")]
        public FilterMonitors Monitors
        {
            get
            {
                return this.monitors;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Monitors");
                }
                if (!object.ReferenceEquals(this.monitors, value))
                {
                    this.monitors = value;
                    this.RaisePropertyChanged("Monitors");
                }
            }
        }

        [XmlElement(ElementName="Loggers")]
        public FilterLoggers Loggers
        {
            get
            {
                return this.loggers;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Loggers");
                }
                if (!object.ReferenceEquals(this.loggers, value))
                {
                    this.loggers = value;
                    this.RaisePropertyChanged("Loggers");
                }
            }
        }

        [XmlAttribute(AttributeName="Accessor")]
        public string Accessor
        {
            get
            {
                return this.accessor;
            }
            set
            {
                if (this.accessor != value)
                {
                    this.accessor = value;
                    this.RaisePropertyChanged("Accessor");
                }
            }
        }

        [XmlAttribute(AttributeName="Name")]
        [DefaultValue("")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        [DefaultValue(false)]
        [XmlAttribute(AttributeName="IsActive")]
        public bool IsActive
        {
            get
            {
                return this.isActive;
            }
            set
            {
                if (this.isActive != value)
                {
                    this.isActive = value;
                    this.RaisePropertyChanged("IsActive");
                }
            }
        }

        [XmlAttribute(AttributeName="ProtocolType")]
        [DefaultValue(ProtocolType.UNKNOWN)]
        public ProtocolType ProtocolType
        {
            get
            {
                return this.protocolType;
            }
            set
            {
                if (this.protocolType != value)
                {
                    this.protocolType = value;
                    this.RaisePropertyChanged("ProtocolType");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class FilterCollection : CollectionBase
    {
        public Filter this[int idx]
        {
            get
            {
                return (Filter) base.InnerList[idx];
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                base.InnerList[idx] = value;
            }
        }

        public int Add(Filter value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            return base.InnerList.Add(value);
        }

        public int IndexOf(Filter value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            return base.InnerList.IndexOf(value);
        }

        public void Insert(int index, Filter value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            base.InnerList.Insert(index, value);
        }

        public void Remove(Filter value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            base.InnerList.Remove(value);
        }

        public bool Contains(Filter value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            return base.InnerList.Contains(value);
        }
    }

    [GeneratedCode("wscf", "0.7.6319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, TypeName="FilterCondition")]
    [XmlRoot(Namespace="", IsNullable=false, ElementName="FilterCondition")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FilterCondition : INotifyPropertyChanged
    {
        private FilterConditionRange range;
        private Int32Collection controllerID;
        private int messageID;
        private string communicationClusterName;
        private string networkNodeName;
        private torneTec.BusNavigator.Data.Model.UserObjects.Enums.FilterConditionBehavior filterConditionBehavior;
        private Direction direction;
        private FilterConditionFilterConditionType filterConditionType;

        public FilterCondition()
        {
            this.range = new FilterConditionRange();
            this.controllerID = new Int32Collection();
            this.messageID = 0;
            this.communicationClusterName = string.Empty;
            this.networkNodeName = string.Empty;
            this.filterConditionBehavior = torneTec.BusNavigator.Data.Model.UserObjects.Enums.FilterConditionBehavior.ONLY_ENABLE;
            this.direction = Direction.NONE;
            this.filterConditionType = FilterConditionFilterConditionType.NetworkNode;
        }

        [XmlElement(ElementName="Range")]
        public FilterConditionRange Range
        {
            get
            {
                return this.range;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Range");
                }
                if (!object.ReferenceEquals(this.range, value))
                {
                    this.range = value;
                    this.RaisePropertyChanged("Range");
                }
            }
        }

        [XmlElement("ControllerID")]
        public Int32Collection ControllerID
        {
            get
            {
                return this.controllerID;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("ControllerID");
                }
                if (!object.ReferenceEquals(this.controllerID, value))
                {
                    this.controllerID = value;
                    this.RaisePropertyChanged("ControllerID");
                }
            }
        }

        [XmlAttribute(AttributeName="MessageID")]
        public int MessageID
        {
            get
            {
                return this.messageID;
            }
            set
            {
                if (this.messageID != value)
                {
                    this.messageID = value;
                    this.RaisePropertyChanged("MessageID");
                }
            }
        }

        [XmlAttribute(AttributeName="CommunicationClusterName")]
        public string CommunicationClusterName
        {
            get
            {
                return this.communicationClusterName;
            }
            set
            {
                if (this.communicationClusterName != value)
                {
                    this.communicationClusterName = value;
                    this.RaisePropertyChanged("CommunicationClusterName");
                }
            }
        }

        [XmlAttribute(AttributeName="NetworkNodeName")]
        public string NetworkNodeName
        {
            get
            {
                return this.networkNodeName;
            }
            set
            {
                if (this.networkNodeName != value)
                {
                    this.networkNodeName = value;
                    this.RaisePropertyChanged("NetworkNodeName");
                }
            }
        }

        [XmlAttribute(AttributeName="FilterConditionBehavior")]
        public torneTec.BusNavigator.Data.Model.UserObjects.Enums.FilterConditionBehavior FilterConditionBehavior
        {
            get
            {
                return this.filterConditionBehavior;
            }
            set
            {
                if (this.filterConditionBehavior != value)
                {
                    this.filterConditionBehavior = value;
                    this.RaisePropertyChanged("FilterConditionBehavior");
                }
            }
        }

        [XmlAttribute(AttributeName="Direction")]
        public Direction Direction
        {
            get
            {
                return this.direction;
            }
            set
            {
                if (this.direction != value)
                {
                    this.direction = value;
                    this.RaisePropertyChanged("Direction");
                }
            }
        }

        [XmlAttribute(AttributeName="FilterConditionType")]
        public FilterConditionFilterConditionType FilterConditionType
        {
            get
            {
                return this.filterConditionType;
            }
            set
            {
                if (this.filterConditionType != value)
                {
                    this.filterConditionType = value;
                    this.RaisePropertyChanged("FilterConditionType");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class FilterConditionCollection : CollectionBase
    {
        public FilterCondition this[int idx]
        {
            get
            {
                return (FilterCondition) base.InnerList[idx];
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                base.InnerList[idx] = value;
            }
        }

        public int Add(FilterCondition value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            return base.InnerList.Add(value);
        }

        public int IndexOf(FilterCondition value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            return base.InnerList.IndexOf(value);
        }

        public void Insert(int index, FilterCondition value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            base.InnerList.Insert(index, value);
        }

        public void Remove(FilterCondition value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            base.InnerList.Remove(value);
        }

        public bool Contains(FilterCondition value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            return base.InnerList.Contains(value);
        }
    }

    [GeneratedCode("wscf", "0.7.6319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, TypeName="FilterConditionRange")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FilterConditionRange : INotifyPropertyChanged
    {
        private int start;
        private int end;

        public FilterConditionRange()
        {
        }

        public FilterConditionRange(int start, int end)
        {
            this.start = start;
            this.end = end;
        }

        [XmlElement(ElementName="Start")]
        public int Start
        {
            get
            {
                return this.start;
            }
            set
            {
                if (this.start != value)
                {
                    this.start = value;
                    this.RaisePropertyChanged("Start");
                }
            }
        }

        [XmlElement(ElementName="End")]
        public int End
        {
            get
            {
                return this.end;
            }
            set
            {
                if (this.end != value)
                {
                    this.end = value;
                    this.RaisePropertyChanged("End");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
