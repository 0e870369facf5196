using System;
using torneTec.BusNavigator.Business.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
using torneTec.BusNavigator.Data.Model.UserObjects.Enums;
using torneTec.BusNavigator.BusConfigurationManager.Helper;
using torneTec.BusNavigator.Services.ErrorService;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Accessor;
using torneTec.BusNavigator.BusConfigurationDocument;
using Direction = torneTec.BusNavigator.Data.Model.UserObjects.Enums.Direction;
using MessageFormat = torneTec.BusNavigator.Data.Model.UserObjects.Enums.MessageFormat;


namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV4
{
    /// <summary>
    /// FilterCondition
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="FilterCondition")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="FilterCondition")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class FilterCondition {
		
		private Range range;
		private System.Collections.Generic.List<int> controllerID ;
		private int messageID;
		private string communicationClusterName;
		private string networkNodeName;
		private FilterConditionBehaviorType filterConditionBehavior;
		private FilterConditionType filterConditionType;
		private DirectionType direction;
		private MessageFormatType? messageFormat;

		public FilterCondition()
        {
			this.MessageID = -1;
			this.CommunicationClusterName = string.Empty;
			this.NetworkNodeName = string.Empty;
			this.FilterConditionBehavior = SerializationV4.FilterConditionBehaviorType.Pass;
            this.FilterConditionType = SerializationV4.FilterConditionType.NetworkNode;
			this.Direction = SerializationV4.DirectionType.TXRX;
            this.MessageFormat = SerializationV4.MessageFormatType.NONE;
        }

		[System.Xml.Serialization.XmlElementAttribute(ElementName="Range")]
		public Range Range {
			get {
				return this.range;
			}
			set {

				if (value == null) {

					throw new ArgumentNullException("Range");
				}
				if(!object.ReferenceEquals(this.range, value)) {
					this.range = value;
				}
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("ControllerID")]
		public System.Collections.Generic.List<int> ControllerID {
			get {
				return this.controllerID;
			}
			set {
				if(!object.ReferenceEquals(this.controllerID, value)) {
					this.controllerID = value;
				}
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="MessageID")]
		public int MessageID {
			get {
				return this.messageID;
			}
			set {
				if(messageID != value) {
					this.messageID = value;
				}
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="CommunicationClusterName")]
		public string CommunicationClusterName {
			get {
				return this.communicationClusterName;
			}
			set {
				if(communicationClusterName != value) {
					this.communicationClusterName = value;
				}
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="NetworkNodeName")]
		public string NetworkNodeName {
			get {
				return this.networkNodeName;
			}
			set {
				if(networkNodeName != value) {
					this.networkNodeName = value;
				}
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="FilterConditionBehavior")]
		public FilterConditionBehaviorType FilterConditionBehavior {
			get {
				return this.filterConditionBehavior;
			}
			set {
				if(filterConditionBehavior != value) {
					this.filterConditionBehavior = value;
				}
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="FilterConditionType")]
		public FilterConditionType FilterConditionType {
			get {
				return this.filterConditionType;
			}
			set {
				if(filterConditionType != value) {
					this.filterConditionType = value;
				}
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Direction")]
		public DirectionType Direction {
			get {
				return this.direction;
			}
			set {
				if(direction != value) {
					this.direction = value;
				}
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(ElementName="MessageFormat")]
		public MessageFormatType? MessageFormat {
			get {
				return this.messageFormat;
			}
			set {
				if(this.messageFormat.Equals(value) != true) {
					this.messageFormat = value;
				}
			}
		}
		#region ExtensionMethodsForDeserailizationV2

		public FilterCondition(SerializationV2.FilterCondition filterConditionv2)
		{
			this.range = new Range(filterConditionv2.Range.Min, filterConditionv2.Range.Max);
			this.messageID = filterConditionv2.MessageID;
			this.communicationClusterName = filterConditionv2.CommunicationClusterName;
			this.networkNodeName = filterConditionv2.NetworkNodeName;
			this.filterConditionBehavior = filterConditionv2.FilterConditionBehavior.MapEnum<FilterConditionBehaviorType>();
			this.filterConditionType = filterConditionv2.FilterConditionType.MapEnum<FilterConditionType>();
			this.direction = filterConditionv2.Direction.MapEnum<DirectionType>();
			this.messageFormat = MessageFormatType.NONE;
			this.controllerID = new System.Collections.Generic.List<int>();

			foreach (int id in filterConditionv2.ControllerID)
			{
				this.controllerID.Add(id);
			}

		}

		#endregion


		#region ExtensionMethodsForSerializationV3

		public FilterCondition(IFilterCondition filterCondition)
		{
			this.Range = new Range(filterCondition.FrameMinId, filterCondition.FrameMaxId);
			this.ControllerID = new System.Collections.Generic.List<int>();
            foreach (int id in filterCondition.ControllerIDs)
            {
				this.controllerID.Add(id);
            }
			this.MessageID = filterCondition.FrameId;
			this.CommunicationClusterName = filterCondition.CommunicationClusterName;
			this.NetworkNodeName = filterCondition.NetworkNodeName;
			this.FilterConditionBehavior = filterCondition.Behavior.MapEnum<FilterConditionBehaviorType>();
			this.Direction = filterCondition.Direction.MapEnum<DirectionType>();
			this.FilterConditionType = filterCondition.FilterType.MapEnum<FilterConditionType>();
            this.MessageFormat = filterCondition.MessageFormat.MapEnum<MessageFormatType>();
		}


		public IFilterCondition GetBnInstance(object parent)
		{
			IFilterCondition retVal = new torneTec.BusNavigator.BusConfigurationDocument.FilterCondition(parent);
			retVal.FrameMinId = this.Range.Min;
			retVal.FrameMaxId = this.Range.Max;
            foreach (int id in this.ControllerID)
            {
				retVal.ControllerIDs.Add(id);
            }
			retVal.FrameId = this.MessageID;
			retVal.CommunicationClusterName = this.CommunicationClusterName;
			retVal.NetworkNodeName = this.NetworkNodeName;
			retVal.Behavior = this.FilterConditionBehavior.MapEnum<FilterConditionBehavior>();
			retVal.Direction = this.Direction.MapEnum<Direction>();
			retVal.FilterType = this.FilterConditionType.MapEnum<torneTec.BusNavigator.Data.Model.UserObjects.Enums.FilterConditionType>();
            retVal.MessageFormat = this.MessageFormat.MapEnum<MessageFormat>();
			return retVal;
		}
		#endregion

    }

    /// <summary>
    /// FlexRayFilterCondition
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="FlexRayFilterCondition")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="FlexRayFilterCondition")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class FlexRayFilterCondition {
        
        private Timing timing;
        private FilterConditionType filterConditionType;
        private string networkNodeName;
        private string networkNodeAccessor;
        private string frameName;
        private string frameAccessor;
        private FlexRayChannelType channelType;
        private string channelAccessor;
        private TriState nullFrame;
        private FilterConditionBehaviorType filterConditionBehavior;

        public FlexRayFilterCondition()
        {
            this.FilterConditionType = SerializationV4.FilterConditionType.NetworkNode;
            this.NetworkNodeName = string.Empty;
            this.FrameName = string.Empty;
            this.ChannelType = SerializationV4.FlexRayChannelType.AB;
            this.NullFrame = SerializationV4.TriState.NotSet;
            this.FilterConditionBehavior = SerializationV4.FilterConditionBehaviorType.Pass;
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="Timing")]
        public Timing Timing {
            get {
                return this.timing;
            }
            set {

                if (value == null) {

                    throw new ArgumentNullException("Timing");
                }
                if(!object.ReferenceEquals(this.timing, value)) {
                    this.timing = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="FilterConditionType")]
        public FilterConditionType FilterConditionType {
            get {
                return this.filterConditionType;
            }
            set {
                if(filterConditionType != value) {
                    this.filterConditionType = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="NetworkNodeName")]
        public string NetworkNodeName {
            get {
                return this.networkNodeName;
            }
            set {
                if(networkNodeName != value) {
                    this.networkNodeName = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="NetworkNodeAccessor")]
        public string NetworkNodeAccessor {
            get {
                return this.networkNodeAccessor;
            }
            set {
                if(networkNodeAccessor != value) {
                    this.networkNodeAccessor = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="FrameName")]
        public string FrameName {
            get {
                return this.frameName;
            }
            set {
                if(frameName != value) {
                    this.frameName = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="FrameAccessor")]
        public string FrameAccessor {
            get {
                return this.frameAccessor;
            }
            set {
                if(frameAccessor != value) {
                    this.frameAccessor = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ChannelType")]
        public FlexRayChannelType ChannelType {
            get {
                return this.channelType;
            }
            set {
                if(channelType != value) {
                    this.channelType = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ChannelAccessor")]
        public string ChannelAccessor {
            get {
                return this.channelAccessor;
            }
            set {
                if(channelAccessor != value) {
                    this.channelAccessor = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="NullFrame")]
        public TriState NullFrame {
            get {
                return this.nullFrame;
            }
            set {
                if(nullFrame != value) {
                    this.nullFrame = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="FilterConditionBehavior")]
        public FilterConditionBehaviorType FilterConditionBehavior {
            get {
                return this.filterConditionBehavior;
            }
            set {
                if(filterConditionBehavior != value) {
                    this.filterConditionBehavior = value;
                }
            }
        }
    }

    /// <summary>
    /// Logger
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="Logger")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="Logger")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Logger {
        
        private string name;
        private bool enabled;
        private string logFilePath;
        private double duration;
        private bool overwriteEnabled;
        private bool continousLogging;
        private TimeAxis timeAxis;
        private ProtocolType protocolType;
        private string accessor;
        private string uniqueObjectIdentifier;
        private bool enableBusStatistics;

        public Logger()
        {
            this.Name = string.Empty;
            this.Enabled = false;
            this.LogFilePath = string.Empty;
            this.Duration = 60;
            this.OverwriteEnabled = false;
            this.ContinousLogging = false;
            this.TimeAxis = SerializationV4.TimeAxis.ApplicationTime;
            this.ProtocolType = SerializationV4.ProtocolType.CAN;
            this.Accessor = string.Empty;
            this.EnableBusStatistics = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Name")]
        public string Name {
            get {
                return this.name;
            }
            set {
                if(name != value) {
                    this.name = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Enabled")]
        public bool Enabled {
            get {
                return this.enabled;
            }
            set {
                if(enabled != value) {
                    this.enabled = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="LogFilePath")]
        public string LogFilePath {
            get {
                return this.logFilePath;
            }
            set {
                if(logFilePath != value) {
                    this.logFilePath = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Duration")]
        public double Duration {
            get {
                return this.duration;
            }
            set {
                if(duration != value) {
                    this.duration = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="OverwriteEnabled")]
        public bool OverwriteEnabled {
            get {
                return this.overwriteEnabled;
            }
            set {
                if(overwriteEnabled != value) {
                    this.overwriteEnabled = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ContinousLogging")]
        public bool ContinousLogging {
            get {
                return this.continousLogging;
            }
            set {
                if(continousLogging != value) {
                    this.continousLogging = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="TimeAxis")]
        public TimeAxis TimeAxis {
            get {
                return this.timeAxis;
            }
            set {
                if(timeAxis != value) {
                    this.timeAxis = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ProtocolType")]
        public ProtocolType ProtocolType {
            get {
                return this.protocolType;
            }
            set {
                if(protocolType != value) {
                    this.protocolType = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Accessor")]
        public string Accessor {
            get {
                return this.accessor;
            }
            set {
                if(accessor != value) {
                    this.accessor = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="UniqueObjectIdentifier")]
        public string UniqueObjectIdentifier {
            get {
                return this.uniqueObjectIdentifier;
            }
            set {
                if(uniqueObjectIdentifier != value) {
                    this.uniqueObjectIdentifier = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="EnableBusStatistics")]
        public bool EnableBusStatistics {
            get {
                return this.enableBusStatistics;
            }
            set {
                if(enableBusStatistics != value) {
                    this.enableBusStatistics = value;
                }
            }
        }

        #region Extension Methods
        public Logger(ILogging logging)
        {
           
            this.Name = logging.Name;
            this.Enabled = logging.Enabled;
            this.LogFilePath = logging.HostLoggingOptions.LogFileFullPath;
            this.Duration = logging.HostLoggingOptions.Duration;
            this.OverwriteEnabled = logging.HostLoggingOptions.OverwriteEnabled;
            this.ContinousLogging = logging.HostLoggingOptions.ContinuousLogging;
            this.ProtocolType = logging.ProtocolType.MapEnum<ProtocolType>();
            this.UniqueObjectIdentifier = logging.UniqueObjectIdentifier;
            this.TimeAxis = logging.HostLoggingOptions.TimeAxis.MapEnum<TimeAxis>();
            this.EnableBusStatistics = logging.HostLoggingOptions.EnableBusStatistics;
            try
            {
                Accessor = ServiceProviderHelper.GetService<IBusAccessManager>().GetSerializationInfo(logging.Parent);
            }
            catch (Exception)
            {
                BusNavigatorServiceProvider
                                .GetService<IErrorMessageService>()
                                .AddToLogView((uint)MessageNumber.ConfigurationNotSaved,
                                              Severity.MessageBox,
                                              new string[] { "Logger", this.Name });
            }

        }
		
		 public ILogging GetBnInstance(Object parent)
        {
            return new torneTec.BusNavigator.BusConfigurationDocument.Logging(parent,
                             this.protocolType.MapEnum<torneTec.BusNavigator.Data.Model.Bus.Enums.ProtocolType>(),
                             this.Name,
                             this.Enabled,
                             this.ContinousLogging,
                             this.LogFilePath,
                             this.OverwriteEnabled,
                             this.Duration,
                             this.TimeAxis.MapEnum<torneTec.BusNavigator.Business.Enums.TimeAxis>(),
                             this.EnableBusStatistics,
                             this.uniqueObjectIdentifier);
        }
		#endregion
		
    }

    /// <summary>
    /// Monitor
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="Monitor")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="Monitor")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Monitor {
        
        private MonitoringViewSettings monitoringViewSettings;
        private string name;
        private bool viewVisible;
        private bool syncMonitoringWithParent;
        private double ringBufferSizeValue;
        private ProtocolType protocolType;
		private bool useJ1939PGNResolving;
		private NameResolutionMappings mappings;
		private RingBufferModeType ringBufferMode;
		private int updateRate;
        private string accessor;
        private string uniqueObjectIdentifier;



        public Monitor()
        {
            this.Name = string.Empty;
            this.ViewVisible = false;
            this.SyncMonitoringWithParent = true;
            this.RingBufferSizeValue = 10000;
            this.ProtocolType = SerializationV4.ProtocolType.CAN;
            this.UseJ1939PGNResolving = false;
            this.NameResolutionMappings = new NameResolutionMappings();
            this.RingBufferMode = SerializationV4.RingBufferModeType.Continious;
            this.UpdateRate = 100;
            this.Accessor = string.Empty;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="MonitoringViewSettings")]
        public MonitoringViewSettings MonitoringViewSettings {
            get {
                return this.monitoringViewSettings;
            }
            set {

                if (value == null) {

                    throw new ArgumentNullException("MonitoringViewSettings");
                }
                if(!object.ReferenceEquals(this.monitoringViewSettings, value)) {
                    this.monitoringViewSettings = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Name")]
        public string Name {
            get {
                return this.name;
            }
            set {
                if(name != value) {
                    this.name = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ViewVisible")]
        public bool ViewVisible {
            get {
                return this.viewVisible;
            }
            set {
                if(viewVisible != value) {
                    this.viewVisible = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="SyncMonitoringWithParent")]
        public bool SyncMonitoringWithParent {
            get {
                return this.syncMonitoringWithParent;
            }
            set {
                if(syncMonitoringWithParent != value) {
                    this.syncMonitoringWithParent = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="RingBufferSizeValue")]
        public double RingBufferSizeValue {
            get {
                return this.ringBufferSizeValue;
            }
            set {
                if(ringBufferSizeValue != value) {
                    this.ringBufferSizeValue = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ProtocolType")]
        public ProtocolType ProtocolType {
            get {
                return this.protocolType;
            }
            set {
                if(protocolType != value) {
                    this.protocolType = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="UseJ1939PGNResolving")]
        public bool UseJ1939PGNResolving {
            get {
                return this.useJ1939PGNResolving;
            }
            set {
                if(useJ1939PGNResolving != value) {
                    this.useJ1939PGNResolving = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="NameResolutionMappings")]
        public NameResolutionMappings NameResolutionMappings {
            get {
                return this.mappings;
            }
            set {
                if(object.ReferenceEquals(this.mappings, value) != true) {
                    this.mappings = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="RingBufferMode")]
        public RingBufferModeType RingBufferMode {
            get {
                return this.ringBufferMode;
            }
            set {
                if(ringBufferMode != value) {
                    this.ringBufferMode = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="UpdateRate")]
        public int UpdateRate {
            get {
                return this.updateRate;
            }
            set {
                if(updateRate != value) {
                    this.updateRate = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Accessor")]
        public string Accessor {
            get {
                return this.accessor;
            }
            set {
                if(accessor != value) {
                    this.accessor = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="UniqueObjectIdentifier")]
        public string UniqueObjectIdentifier {
            get {
                return this.uniqueObjectIdentifier;
            }
            set {
                if(uniqueObjectIdentifier != value) {
                    this.uniqueObjectIdentifier = value;
                }
            }
        }

        #region Extension Methods
        public Monitor(IMonitor monitor)
        {
        
            this.Name = monitor.Name;
            this.SyncMonitoringWithParent = monitor.HostMonitoringOptions.SyncMonitoringWithParent;
            this.RingBufferMode = monitor.HostMonitoringOptions.RingBufferMode.MapEnum<RingBufferModeType>();
            this.RingBufferSizeValue = monitor.HostMonitoringOptions.RingBufferSize;
            this.UseJ1939PGNResolving = monitor.HostMonitoringOptions.UseJ1939PGNResolving;
            this.NameResolutionMappings = new NameResolutionMappings(monitor.HostMonitoringOptions.NameResolutionMap);
            this.ProtocolType = monitor.ProtocolType.MapEnum<ProtocolType>();
            try
            {
                Accessor = ServiceProviderHelper.GetService<IBusAccessManager>().GetSerializationInfo(monitor.Parent);
            }
            catch (Exception)
            {
                BusNavigatorServiceProvider
                                .GetService<IErrorMessageService>()
                                .AddToLogView((uint)MessageNumber.ConfigurationNotSaved,
                                              Severity.MessageBox,
                                              new string[] { "Monitor", this.Name });
            }

            this.updateRate = monitor.HostMonitoringOptions.UpdateRate;
            this.UniqueObjectIdentifier = monitor.UniqueObjectIdentifier;
        }
		
		public IMonitor GetBnInstance(Object parent)
		{
			IMonitor retVal = new torneTec.BusNavigator.BusConfigurationDocument.Monitor(parent, 
			                                                                           this.ProtocolType.MapEnum<torneTec.BusNavigator.Data.Model.Bus.Enums.ProtocolType>(),
																					   this.UniqueObjectIdentifier,
																					   this.Name);
																					   
			retVal.HostMonitoringOptions.SyncMonitoringWithParent = this.SyncMonitoringWithParent;
			retVal.HostMonitoringOptions.RingBufferMode = this.RingBufferMode.MapEnum<RingBufferMode>();
			retVal.HostMonitoringOptions.RingBufferSize = this.RingBufferSizeValue;
			retVal.HostMonitoringOptions.UseJ1939PGNResolving = this.UseJ1939PGNResolving;
			retVal.HostMonitoringOptions.NameResolutionMap = this.NameResolutionMappings?.ConvertToDictionary();
			retVal.HostMonitoringOptions.UpdateRate = this.updateRate;
			
			return retVal;
		}
		#endregion
    }
}
