/*
 * FlexRay classes of the object model that a configuration is turned into, plus the typed
 * collections that hold them. They cover hardware, controllers, communication matrices with
 * cluster parameters, network nodes, channels, frame triggerings and timings, frames, PDU
 * messages, physical signals and variables. Most are property bags whose children and TRC entry
 * objects are assigned from outside; only FlexRayPhysicalSignal creates child objects in its
 * constructor.
 */
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.FlexRay;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces.FlexRay;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    public class FlexRayHardware : BusHardware
    {
        /// <summary>
        /// As with the Ethernet hardware, the monitoring host service ID and GUID follow the base
        /// call. Here the base gets BusType.FlexRay with ProtocolType.FlexRay, which the
        /// ConfigurationHelper conversions map onto each other.
        /// </summary>
        public FlexRayHardware(object parent, string name, int monitoringHostServiceId, string guid)
            : base(parent, name, BusType.FlexRay, ProtocolType.FlexRay)
        {
            MonitoringHostServiceId = monitoringHostServiceId;
            GUID = guid;
        }
    }

    /// <summary>
    /// The TRC variables of a FlexRay hardware: it has none of its own beside those of its signals.
    /// </summary>
    public class FlexRayHardwareVariableInfo(object parent) : IHardwareVariableInfo
    {
        public object Parent { get; set; } = parent;
    }

    public class FlexRayController(object parent, string name) : BnNamedObject(parent, name), IController
    {
        public string Identifier { get; set; }

        public int UniqueID { get; set; }

        public ICommunicationMatrices CommunicationMatrices { get; set; }
    }

    public class FlexRayCommunicationMatrix(object parent, string name) : CommunicationMatrix(parent, name)
    {
        /// <summary>
        /// Null until assigned; the matrix does not create its cluster parameters.
        /// </summary>
        public FlexRayClusterParameters ClusterParameters { get; set; }
    }

    public class FlexRayClusterParameters
    {
        public bool IsHighLowBitOrder { get; set; }

        public BitCountingPolicy BitCountingPolicy { get; set; }
    }

    public class FlexRayNetworkNode(object parent, string name) : BnNamedObject(parent, name), INetworkNode
    {
        public IChannels Channels { get; set; }
    }

    public class BnFlexRayChannel(object parent, string name) : BnNamedObject(parent, name), IChannel
    {
        public string ID { get; set; }

        public bool IsChannelA { get; set; }

        public IFlexRayFrameTriggerings FrameTriggerings { get; set; }

        public IFlexRayFrames Frames { get; set; }
    }

    public class FlexRayFrameTriggering(object parent, string name) : BnNamedObject(parent, name), IFlexRayFrameTriggering
    {
        public string ID { get; set; }

        public IFlexRayFrameTimings FrameTimings { get; set; }
    }

    public class FlexRayFrameTiming(object parent, string name) : BnNamedObject(parent, name), IFlexRayFrameTiming
    {
        public string ID { get; set; }

        public int SlotId { get; set; }

        public int BaseCycle { get; set; }

        public int CycleRepetition { get; set; }

        /// <summary>
        /// Example: SlotId 5, BaseCycle 0 and CycleRepetition 4 give "slot 5 cycle 0/4".
        /// </summary>
        public override string ToString() => $"slot {SlotId} cycle {BaseCycle}/{CycleRepetition}";
    }

    /// <summary>
    /// The name comes first and the parent second, here and in FlexRayMessage; most other classes
    /// in this file take them the other way round.
    /// </summary>
    public class FlexRayFrame(string name, object parent) : BnNamedObject(parent, name), IFlexRayFrame
    {
        public string ID { get; set; }

        public Direction Direction { get; set; }

        public bool IsMonitor { get; set; }

        /// <summary>
        /// IsStatic and IsDynamic are two independent flags, and this class does not keep them
        /// exclusive.
        /// </summary>
        public bool IsStatic { get; set; }

        public bool IsDynamic { get; set; }

        public bool IsSync { get; set; }

        public bool IsStartUpSync { get; set; }

        public uint ByteLength { get; set; }

        public IFlexRayFrameTriggerings FrameTriggerings { get; set; }

        /// <summary>
        /// A single timing object, next to the collection of triggerings that each carry their own
        /// timings.
        /// </summary>
        public IFlexRayFrameTiming Timing { get; set; }

        public IMessages PDUs { get; set; }
    }

    public class FlexRayMessage(string name, object parent) : BnNamedObject(parent, name), IFlexRayMessage
    {
        public Direction Direction { get; set; }

        public MessageType MessageType { get; set; }

        public int Length { get; set; }

        public bool Configured { get; set; }

        public bool IsSyncPdu { get; set; }

        public bool IsStartUpSyncPdu { get; set; }

        public bool IsHighLowByteOrder { get; set; }

        public uint BitLength { get; set; }

        /// <summary>
        /// As a ushort, the bit position is limited to 0–65535, while BitLength and
        /// UpdateBitPosition are uint.
        /// </summary>
        public ushort BitPosition { get; set; }

        public uint UpdateBitPosition { get; set; }

        public bool IsMultiplexor { get; set; }

        public IFlexRayFrameTiming FlexRayTiming { get; set; }

        public IPhysicalSignals PhysicalSignals { get; set; }

        public IMessages SubPDUs { get; set; }

        /// <summary>
        /// FlexRayRxMessageVariableInfo and FlexRayTxMessageVariableInfo in FlexRayTrcGroups.cs
        /// implement these two interfaces. Both slots exist on every message, whatever its
        /// Direction.
        /// </summary>
        public IPduTrcEntriesRx FlexRayRxMessageVariableInfo { get; set; }

        public IPduTrcEntriesTx FlexRayTxMessageVariableInfo { get; set; }
    }

    public class FlexRayPhysicalSignal : BnNamedObject, IPhysicalSignal
    {
        public FlexRayPhysicalSignal(object parent, string name)
            : base(parent, name)
        {
            // SubSignals is created here with this signal as its parent, so it is non-null after
            // construction. DecodingInfo is created by its initializer and cannot be replaced.
            SubSignals = new PhysicalSignals(this);
        }

        public SignalDecodingInfo DecodingInfo { get; } = new();

        /// <summary>
        /// This explicit implementation returns the same instance. Callers of the class see the
        /// concrete SignalDecodingInfo, and callers through IPhysicalSignal see the interface.
        /// </summary>
        ISignalDecodingInfo IPhysicalSignal.DecodingInfo => DecodingInfo;

        public double Min { get; set; }

        public double Max { get; set; }

        public bool IsConstantInputEnabled { get; set; }

        public object DataSources { get; set; }

        public IPhysicalSignals SubSignals { get; set; }

        /// <summary>
        /// FlexRaySignalRxVariableInfo and FlexRaySignalTxVariableInfo in FlexRayTrcGroups.cs
        /// implement these two interfaces.
        /// </summary>
        public ISignalTrcEntriesRx RxVariableInfo { get; set; }

        public ISignalTrcEntriesTx TxVariableInfo { get; set; }
    }

    /// <summary>
    /// Takes the parent, then the name, but hands them to Variable as name, then parent.
    /// </summary>
    public class FlexRayVariable(object parent, string name) : Variable(name, parent);

    public class FlexRayFrameTriggerings(object parent) : BnCollection<IFlexRayFrameTriggering>(parent), IFlexRayFrameTriggerings;

    public class FlexRayFrameTimings(object parent) : BnCollection<IFlexRayFrameTiming>(parent), IFlexRayFrameTimings;

    public class FlexRayFrames(object parent) : BnCollection<IFrame>(parent), IFlexRayFrames;

    /// <summary>
    /// Implements IVariablePaths, the type of the RxBytes and TxBytes slots in FlexRayTrcGroups.cs.
    /// </summary>
    public class VariablePaths(object parent) : BnCollection<IVariable>(parent), IVariablePaths;
}
