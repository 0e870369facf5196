using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.J1939;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager
{
    /// <summary>
    /// An object that a Bus Manager configuration created: it knows the ID of its bus description element and
    /// whether the configuration configured it (gave it features).
    /// </summary>
    public interface IBmObject : IBnNamedObject
    {
        string BmIdentifier { get; set; }

        bool IsConfigured { get; set; }
    }

    public interface IBmCommunicationMatrix : ICommunicationMatrix, IBmObject
    {
        bool Active { get; set; }
    }

    public interface IBmNetworkNode : INetworkNode, IBmObject
    {
        IBnCollection<IJ1939NodeInfo> J1939NodeInfos { get; set; }

        IBnCollection<IBmCommunicationController> CommunicationControllers { get; }
    }

    public interface IBmCommunicationController : IBmObject
    {
    }

    public interface IBmChannel : IChannel, IBmObject
    {
        IFrames Frames { get; }

        IMessages BusMessages { get; }

        IBnCollection<Ethernet.IBmEthernetService> EthernetServices { get; }

        IBnCollection<Ethernet.IBmEthernetGlobalTimeDomain> EthernetGlobalTimeDomains { get; }
    }

    public interface IBmFrame : IFrame, IBmObject
    {
        /// <summary>
        /// The frame's identifier on the bus.
        /// </summary>
        new uint ID { get; set; }
    }

    public interface IBmMessage : IMessage, IBmObject
    {
        ProtocolType ProtocolType { get; set; }

        IBnCollection<IBmSignalGroup> SignalGroups { get; }
    }

    public interface IBmGeneralPurposeMessage : IBmMessage
    {
        IBnCollection<IBmGlobalTimeDomain> GlobalTimeDomains { get; }
    }

    public interface IBmSignalGroup : IBmObject
    {
        IPhysicalSignals PhysicalSignals { get; }
    }

    public interface IBmPhysicalSignal : IPhysicalSignal, IBmObject
    {
        ISignalDecodingInfo DecodingInfo { get; }

        /// <summary>
        /// The scaling the Bus Manager applies, when it differs from the monitoring scaling; else null.
        /// </summary>
        BusConfigurationDocument.ScalingInfo InstrumentationScalingInfo { get; set; }
    }

    public interface IBmGlobalTimeDomain : IBmObject
    {
    }

    public interface IBmFrameGateway : IBaseGateway, IBmObject
    {
        IBnCollection<IBmFrameGatewayFilter> FrameGatewayFilters { get; }
    }

    public interface IBmFrameGatewayFilter : IBmObject
    {
    }

    /// <summary>
    /// The security settings of a secured I-PDU, where the bus description gives them.
    /// </summary>
    public interface ISecuredIPduInfo
    {
        bool? UseAsCryptographicIPdu { get; set; }

        SecuredPduHeader? UseSecuredPduHeader { get; set; }
    }
}
