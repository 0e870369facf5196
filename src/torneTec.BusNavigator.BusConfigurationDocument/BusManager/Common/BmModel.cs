using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.Ethernet;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.J1939;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager;

namespace torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common
{
    /// <summary>
    /// Base of the objects a Bus Manager configuration creates.
    /// </summary>
    public abstract class BmNamedObject(object parent, string name) : BnNamedObject(parent, name), IBmObject, IBmFeatureSupport
    {
        public string BmIdentifier { get; set; }

        public bool IsConfigured { get; set; }

        public IList<IBmFeature> Features { get; } = [];
    }

    /// <summary>
    /// The hardware of one bus type that the Bus Manager configurations of a processor use.
    /// </summary>
    public class BmHardware : BnNamedObject, IHardware
    {
        public BmHardware(string name, object parent)
            : base(parent, name)
        {
            Controllers = new Controllers(this);
            Gateways = new Gateways(this);
        }

        public IVersion BlocksetVersion => null;

        public BusType BusType { get; set; }

        public IControllers Controllers { get; set; }

        public IBaseGateways Gateways { get; set; }

        public int MonitoringHostServiceId { get; set; }

        public IHardwareVariableInfo VariableInfo { get; set; }

        public string GUID => Guid.Empty.ToString();

        public ProtocolType HardwareType => ConfigurationHelper.ToProtocolType(BusType);
    }

    /// <summary>
    /// A physical bus access of the Bus Manager configuration, named by the mapping file.
    /// </summary>
    public class BmController : BmNamedObject, IController
    {
        public BmController(object parent, bool wasUpdatedFromMappingFile)
            : base(parent, null)
        {
            WasUpdatedFromMappingFile = wasUpdatedFromMappingFile;
            CommunicationMatrices = new CommunicationMatrices(this);
        }

        public string Identifier { get; set; }

        public ICommunicationMatrices CommunicationMatrices { get; set; }

        public bool WasUpdatedFromMappingFile { get; }
    }

    /// <summary>
    /// A cluster of the bus description with the network nodes of the configuration.
    /// </summary>
    public class BmCommunicationMatrix : CommunicationMatrix, IBmCommunicationMatrix, IBmFeatureSupport
    {
        public BmCommunicationMatrix(string name, object parent)
            : base(parent, name)
        {
            NetworkNodes = new NetworkNodes(this);
            BusMessages = new Messages(this);
        }

        public string BmIdentifier { get; set; }

        public bool IsConfigured { get; set; }

        public IList<IBmFeature> Features { get; } = [];

        public bool Active { get; set; }

        public ContainerIPduHeaderByteOrder ContainerIPduHeaderByteOrder { get; set; }
    }

    /// <summary>
    /// An ECU of the cluster with its communication controllers and channels.
    /// </summary>
    public class BmNetworkNode : BmNamedObject, IBmNetworkNode
    {
        public BmNetworkNode(string name, object parent)
            : base(parent, name)
        {
            Channels = new Channels(this);
            CommunicationControllers = new BnCollection<IBmCommunicationController>(this);
        }

        public IChannels Channels { get; set; }

        public IBnCollection<IJ1939NodeInfo> J1939NodeInfos { get; set; }

        public IBnCollection<IBmCommunicationController> CommunicationControllers { get; }
    }

    public class BmCommunicationController(string name, object parent) : BmNamedObject(parent, name), IBmCommunicationController;

    /// <summary>
    /// A physical channel of a network node with its frames, PDUs that no frame carries, Ethernet services and time domains.
    /// </summary>
    public class BmChannel : BmNamedObject, IBmChannel
    {
        public BmChannel(string name, object parent)
            : base(parent, name)
        {
            Frames = new Frames(this);
            BusMessages = new Messages(this);
            EthernetServices = new BnCollection<IBmEthernetService>(this);
            EthernetGlobalTimeDomains = new BnCollection<IBmEthernetGlobalTimeDomain>(this);
        }

        public string ID { get; set; }

        public IFrames Frames { get; }

        public IMessages BusMessages { get; }

        public IBnCollection<IBmEthernetService> EthernetServices { get; }

        public IBnCollection<IBmEthernetGlobalTimeDomain> EthernetGlobalTimeDomains { get; }
    }

    /// <summary>
    /// A frame as a network node sends (Tx) or receives (Rx) it, with its PDUs.
    /// </summary>
    public class BmFrame : Frame, IBmFrame, IBmFeatureSupport
    {
        public BmFrame(string name, object parent)
            : base(name, parent)
        {
            PDUs = new Messages(this);
        }

        public string BmIdentifier { get; set; }

        public bool IsConfigured { get; set; }

        public IList<IBmFeature> Features { get; } = [];

        public IJ1939ConnectionInfo J1939ConnectionInfo { get; set; }
    }

    /// <summary>
    /// The header of a contained PDU in its container: the header type of a container, or the offset or header IDs
    /// of a contained PDU.
    /// </summary>
    public class ContainerPduInfo
    {
        public ContainerPduInfo(ContainerIpduHeaderType headerType)
        {
            HeaderType = headerType;
        }

        public ContainerPduInfo(int offset)
        {
            Offset = offset;
        }

        public ContainerPduInfo(uint? headerIdLongHeader, uint? headerIdShortHeader)
        {
            HeaderIdLongHeader = headerIdLongHeader;
            HeaderIdShortHeader = headerIdShortHeader;
        }

        public ContainerIpduHeaderType? HeaderType { get; }

        public int? Offset { get; }

        public uint? HeaderIdLongHeader { get; }

        public uint? HeaderIdShortHeader { get; }
    }

    public class SecuredIPduInfo : ISecuredIPduInfo
    {
        public bool? UseAsCryptographicIPdu { get; set; }

        public SecuredPduHeader? UseSecuredPduHeader { get; set; }
    }

    /// <summary>
    /// A PDU of a frame, a sub-PDU of a PDU or a PDU that no frame carries, with its signals and signal groups.
    /// </summary>
    public class BmMessage : Message, IBmMessage, IBmFeatureSupport
    {
        public BmMessage(string name, object parent)
            : base(name, parent)
        {
            PhysicalSignals = new PhysicalSignals(this);
            SubPDUs = new Messages(this);
            SignalGroups = new BnCollection<IBmSignalGroup>(this);
        }

        public string BmIdentifier { get; set; }

        public bool IsConfigured { get; set; }

        public IList<IBmFeature> Features { get; } = [];

        /// <summary>
        /// Whether the message comes from a Bus Manager configuration.
        /// </summary>
        public bool Configured { get; set; }

        public ProtocolType ProtocolType { get; set; }

        public IBnCollection<IBmSignalGroup> SignalGroups { get; }

        public ISecuredIPduInfo SecuredIPduInfo { get; set; }

        public ContainerPduInfo ContainerPduInfo { get; set; }

        /// <summary>
        /// The selector value of a multiplexed sub-PDU, or -1.
        /// </summary>
        public int SwitchCode { get; set; } = -1;
    }

    public class BmGeneralPurposeMessage : BmMessage, IBmGeneralPurposeMessage
    {
        public BmGeneralPurposeMessage(string name, object parent)
            : base(name, parent)
        {
            GlobalTimeDomains = new BnCollection<IBmGlobalTimeDomain>(this);
        }

        public IBnCollection<IBmGlobalTimeDomain> GlobalTimeDomains { get; }
    }

    public class BmGlobalTimeDomain(string name, object parent) : BmNamedObject(parent, name), IBmGlobalTimeDomain
    {
        public int DomainId { get; set; }
    }

    public class BmSignalGroup : BmNamedObject, IBmSignalGroup
    {
        public BmSignalGroup(string name, object parent)
            : base(parent, name)
        {
            PhysicalSignals = new PhysicalSignals(this);
        }

        public IPhysicalSignals PhysicalSignals { get; }
    }

    public class BmPhysicalSignal(string name, object parent) : BmNamedObject(parent, name), IBmPhysicalSignal
    {
        public ISignalDecodingInfo DecodingInfo { get; } = new SignalDecodingInfo();

        public ScalingInfo InstrumentationScalingInfo { get; set; }
    }

    /// <summary>
    /// A signal of an array type (e.g. a string or byte field).
    /// </summary>
    public class BmPhysicalArraySignal(string name, object parent) : BmPhysicalSignal(name, parent)
    {
        public long NumberOfBytes { get; set; }
    }

    /// <summary>
    /// A frame gateway of the bus description with the filters the configuration maps to controllers.
    /// </summary>
    public class BmFrameGateway : BmNamedObject, IBmFrameGateway
    {
        public BmFrameGateway(string name, object parent)
            : base(parent, name)
        {
            FrameGatewayFilters = new BnCollection<IBmFrameGatewayFilter>(this);
        }

        public IBnCollection<IBmFrameGatewayFilter> FrameGatewayFilters { get; }
    }

    public class BmFrameGatewayFilter(string name, object parent) : BmNamedObject(parent, name), IBmFrameGatewayFilter
    {
        public string ControllerName { get; set; }
    }

    /// <summary>
    /// Scaling of a raw value: physical = raw * Factor + Offset.
    /// </summary>
    public class LinearScalingInfo : ScalingInfo
    {
        public LinearScalingInfo(double factor, double offset)
        {
            Factor = factor;
            Offset = offset;
        }
    }
}
