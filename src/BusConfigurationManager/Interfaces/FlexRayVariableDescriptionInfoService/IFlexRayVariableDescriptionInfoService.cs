using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using System;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    /// <summary>
    /// Provides the FlexRayVariableDescriptionInfoService
    /// </summary>
    public interface IFlexRayVariableDescriptionInfoService
    {
        /// <summary>
        /// Gets the flex ray variable description information.
        /// </summary>
        /// <param name="processor">The processor</param>
        IFlexRayVariableDescriptionInfo GetFlexRayVariableDescriptionInfo(IProcessor processor);
    }

    /// <summary>
    /// Describes the FlexRayVariableDescriptionInfo of a <see cref="IProcessor"/>
    /// </summary>
    public interface IFlexRayVariableDescriptionInfo
    {
        /// <summary>
        /// Gets the system information.
        /// </summary>
        ISystem System { get; }
    }

    /// <summary>
    /// Describes a named object within the description hierarchy.
    /// </summary>
    public interface IFxObject
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        string ID { get; }
        /// <summary>
        /// Gets the parent.
        /// </summary>
        IFxObject Parent { get; }
        /// <summary>
        /// Gets the parent of the given type.
        /// </summary>
        T GetParent<T>();
    }

    /// <summary>
    /// Describes a cluster which consists of network nodes
    /// </summary>
    public interface IFxCluster : IFxObject
    {
        /// <summary>
        /// Gets the network node.
        /// </summary>
        Dictionary<string, IFxNetworkNode> NetworkNodes { get; }
        /// <summary>
        /// Gets the protocol version.
        /// </summary>
        string ProtocolVersion { get; }
        /// <summary>
        /// Gets the maximum length of the frame.
        /// </summary>
        long? MaxFrameLength { get; }
        /// <summary>
        /// Gets the property whether the bit order is HighLow
        /// </summary>
        bool? IsHighLowBitOrder { get; }
        /// <summary>
        /// Gets the protocol.
        /// </summary>
        FxEProtocol? Protocol { get; }
        /// <summary>
        /// Gets the bit counting policy.
        /// </summary>
        FxEBitCountingPolicy? BitCountingPolicy { get; }
        /// <summary>
        /// Gets the can fd baudrate.
        /// </summary>
        public long? CanFdBaudrate { get; }

        /// <summary>
        /// Gets the type of the cluster must be known during ACF generation to determin whether we are dealing with an FX cluster or and Ethernet cluster!
        /// </summary>
        FxBusClusterTypeConstants ClusterType { get; }

        /// <summary>
        /// Gets the speed.
        /// </summary>
        long? Speed { get; }
    }

    /// <summary>
    /// Describes a network node of a <see cref="IFxCluster"/> which consists of controllers
    /// </summary>
    public interface IFxNetworkNode : IFxObject
    {
        /// <summary>
        /// Gets the controllers.
        /// </summary>
        Dictionary<string, IFxController> Controllers { get; }
    }

    /// <summary>
    /// Describes the parameters of a <see cref="IFxCluster"/>
    /// </summary>
    public interface IFxClusterParameters : IFxObject
    {
        /// <summary>
        /// Gets the speed in bit/s.
        /// </summary>
        long Speed { get; set; }

        /// <summary>
        /// If true, the byte order for signals is high-low, otherwise low-high. See attribute BYTE-ORDER in the BSW Module Description Template.
        /// </summary>
        bool IsHighLowBitOrder { get; set; }

        /// <summary>
        /// Defines the newest ASAM version of measure around the FlexRay approach.
        /// </summary>
        torneTec.Common.BusData.Model.Interfaces.EBitCountingPolicy BitCountingPolicy { get; set; }

        /// <summary>
        /// Settable and non-nullable, unlike the read-only nullable counterparts on IFxCluster.
        /// </summary>
        string ProtocolVersion { get; set; }

        string Physical { get; set; }

        string PhysicalVersion { get; set; }

        string Medium { get; set; }

        long MaxFrameLength { get; set; }
    }

    /// <summary>
    /// Describes a controller of a <see cref="IFxNetworkNode"/> which consists of channels
    /// </summary>
    public interface IFxController : IFxObject
    {
        /// <summary>
        /// Gets the channels.
        /// </summary>
        Dictionary<string, IFxChannel> Channels { get; }
    }

    /// <summary>
    /// Describes a channel of a <see cref="IFxController"/> which has Ethernet direction groups
    /// </summary>
    public interface IFxEthernetChannel : IFxChannel
    {
        /// <summary>
        /// The group of sockets that receive. FxEthernetChannel returns null when the file has no
        /// such element.
        /// </summary>
        IFxDirectionGroup Receiving { get; }
        /// <summary>
        /// The group of sockets that send. FxDirectionGroup reports Tx only for the group that is
        /// its channel's Sending, so swapping the two flips the direction of every socket PDU.
        /// </summary>
        IFxDirectionGroup Sending { get; }
        /// <summary>
        /// Null when no VLAN identifier is given.
        /// </summary>
        uint? VlanIdentifier { get; }
    }

    /// <summary>
    /// The sockets of one direction of an Ethernet channel. A PDU held by sockets rather than by a
    /// frame takes its direction from the nearest group above it.
    /// </summary>
    public interface IFxDirectionGroup : IFxObject
    {
        /// <summary>
        /// Not stored. FxDirectionGroup derives it from which group of its channel it is, so it
        /// needs linked parents.
        /// </summary>
        Data.Model.Bus.Enums.Direction Direction { get; }
        /// <summary>
        /// Keyed by socket ID. Holds only the sockets directly in the group; the sockets they reach
        /// sit in IFxSocket.Sockets.
        /// </summary>
        Dictionary<string, IFxSocket> Sockets { get; }
    }

    /// <summary>
    /// Sockets form a tree: each socket lists the sockets it reaches, and each of those has its own
    /// PDUs and settings.
    /// </summary>
    public interface IFxSocket : IFxObject
    {
        Dictionary<string, IFxSocket> Sockets { get; }
        /// <summary>
        /// Only this socket's own PDUs, not those of the sockets below it.
        /// </summary>
        Dictionary<string, IFxIPdu> Pdus { get; }
        FxESocketType SocketType { get; }
        /// <summary>
        /// FxSocket never returns null here. When the file has no settings, the object it returns
        /// has all its nullable values null.
        /// </summary>
        IFxSocketSettings SocketSettings { get; }
    }

    /// <summary>
    /// Describes a channel of a <see cref="IFxController"/> which has frames and pdus.
    /// </summary>
    public interface IFxChannel : IFxObject
    {
        /// <summary>
        /// In FxChannel this is keyed by frame ID and built anew on each read. Duplicate or missing
        /// IDs make the read throw.
        /// </summary>
        Dictionary<string, IFxFrame> Frames { get;  }
        /// <summary>
        /// Subsets of Frames, picked by each frame's own Direction. A frame with any other
        /// direction is in neither.
        /// </summary>
        Dictionary<string, IFxFrame> FramesRx { get; }
        Dictionary<string, IFxFrame> FramesTx { get; }
        /// <summary>
        /// PDUs of all the channel's frames, each ID once. A PDU carried by several frames appears
        /// as the instance from its first frame. Only top-level PDUs are included; switched parts
        /// stay under their multiplexed PDU.
        /// </summary>
        Dictionary<string, IFxIPdu> Pdus { get;  }
    }

    /// <summary>
    /// Describes a channel of a <see cref="IFxController"/> which has FlexRay specific information.
    /// </summary>
    public interface IFxFlexRayChannel : IFxChannel
    {
        /// <summary>
        /// Gets the channel name.
        /// </summary>
        string ChannelName { get; }
    }

    /// <summary>
    /// Describes a controller of a <see cref="IFxNetworkNode"/> which has CAN specific information.
    /// </summary>
    public interface IFxCanController : IFxController
    {
        int TimeSeg1 { get; }
        int TimeSeg2 { get; }
        int SyncJumpWidth { get; }
        int NumberOfSamples { get; }

        int PropagationDelay { get; }
        int MaxNumberOfTimeQuantaPerBit { get; }
        double MaxSamplePoint { get; }
        double MaxSyncJumpWidth { get; }
        int MinNumberOfTimeQuantaPerBit { get; }
        double MinSamplePoint { get; }
        double MinSyncJumpWidth { get; }
    }

    /// <summary>
    /// Describes a controller of a <see cref="IFxNetworkNode"/> which has FlexRay specific information.
    /// </summary>
    public interface IFxFlexRayController : IFxController
    {
        /// <summary>
        /// Gets the p key slot identifier.
        /// </summary>
        int PKeySlotId { get; }
        /// <summary>
        /// Gets a value indicating whether [p key slot used for startup].
        /// </summary>
        bool PKeySlotUsedForStartup { get; }
        /// <summary>
        /// Gets a value indicating whether [p key slot used for synchronize].
        /// </summary>
        bool PKeySlotUsedForSync { get; }
    }

    /// <summary>
    /// Describes a controller of a <see cref="IFxNetworkNode"/> which has LIN specific information.
    /// </summary>
    public interface IFxLinController : IFxController
    {
        string ProtocolVersion { get; }
    }

    /// <summary>
    /// Describes a controller of a <see cref="IFxNetworkNode"/> which has the role master LIN specific information.
    /// </summary>
    public interface IFxLinMasterController : IFxLinController
    {
        Dictionary<string, IFxLinSlaveConfiguration> LinSlaveConfiguration { get; }
        double TimeBase { get; }
        double Jitter { get; }
    }

    /// <summary>
    /// Provides the LIN slave configuration.
    /// </summary>
    public interface IFxLinSlaveConfiguration
    {
        int ConfiguredNAD { get; }
        string ProtocolVersion { get; }
    }

    /// <summary>
    /// Describes a controller of a <see cref="IFxNetworkNode"/> which has the role slave LIN specific information.
    /// </summary>
    public interface IFxLinSlaveController : IFxLinController
    {
        int ConfiguredNAD { get; }
        
        int FunctionID { get; }
        
        int SupplierID { get; }

        int VariantID { get; }
    }

    /// <summary>
    /// Describes a frame.
    /// </summary>
    public interface IFxFrame : IFxObject
    {
        /// <summary>
        /// Gets the schedule.
        /// </summary>
        FrameSchedule FrameSchedule { get; }
        /// <summary>
        /// Gets the length of the payload.
        /// </summary>
        long PayloadLength { get; }
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        long Identifier { get; }
        /// <summary>
        /// Gets the ipdus.
        /// </summary>
        Dictionary<string, IFxIPdu> IPdus { get; }
        /// <summary>
        /// Gets the frame triggering.
        /// </summary>
        IFxFrameTriggering Triggering { get; }
        /// <summary>
        /// Gets the direction.
        /// </summary>
        Data.Model.Bus.Enums.Direction Direction { get; }
        /// <summary>
        /// Gets a value indicating whether [generic raw byte access available].
        /// </summary>
        bool GenericRawByteAccessAvailable { get; }
    }

    /// <summary>
    /// Describes the triggering of a frame.
    /// </summary>
    public interface IFxFrameTriggering : IFxObject
    {
    }

    /// <summary>
    /// Describes the information of a can-frame used to configure the Model2Bus
    /// </summary>
    public interface IFxCanFrameTriggering : IFxFrameTriggering
    {
        /// <summary>
        /// Gets a value indicating whether [extended addressing].
        /// </summary>
        bool ExtendedAddressing { get; }
        /// <summary>
        /// Gets the lower identifier.
        /// </summary>
        int LowerId { get; }
        /// <summary>
        /// Gets the upper identifier.
        /// </summary>
        int UpperId { get; }

        bool TxBitRateSwitch { get; }

        FxECanFrameTxBehavior CanFrameTxBehavior { get; }
    }

    /// <summary>
    /// Describes the triggering of a flexray-frame.
    /// </summary>
    public interface IFxFlexRayFrameTriggering : IFxFrameTriggering
    {
        /// <summary>
        /// Gets the absolutely scheduled timings.
        /// </summary>
        Dictionary<string, IFxTiming> AbsolutelyScheduledTimings { get; }
    }

    /// <summary>
    /// Describes the triggering of a lin-frame.
    /// </summary>
    public interface IFxLinFrameTriggering : IFxFrameTriggering
    {
        FxELINChecksumType ChecksumType { get; }
    }

    /// <summary>
    /// Describes a lin-frame.
    /// </summary>
    public interface IFxLinFrame : IFxObject
    {
        FxELINFrameType FrameType { get; }
    }

    /// <summary>
    /// Describes a ipdu.
    /// </summary>
    public interface IFxIPdu : IFxObject
    {
        /// <summary>
        /// Gets the length of the data.
        /// </summary>
        long PayloadLength { get; }
        /// <summary>
        /// Gets the start bit position.
        /// </summary>
        int StartBitPosition { get; }
        /// <summary>
        /// Gets the endianness.
        /// </summary>
        FxEEndianness Endianness { get; }
        /// <summary>
        /// Gets the type of the multiplex.
        /// </summary>
        FxBusMultiplexTypeConstants MultiplexType { get; }
        /// <summary>
        /// Unsigned. FxPdu reports 0 when the file gives no value.
        /// </summary>
        UInt32 UpdateBitPosition { get; }
        /// <summary>
        /// Gets the signals.
        /// </summary>
        Dictionary<string, IFxSignal> Signals { get; }

        /// <summary>
        /// Gets the direction.
        /// </summary>
        Data.Model.Bus.Enums.Direction Direction { get; }

        /// <summary>
        /// Gets the unique path of an IPDU
        /// </summary>
        string UniquePath { get; }
    }

    /// <summary>
    /// Describes a multiplexed ipdu.
    /// </summary>
    public interface IFxMultiplexedIPdu : IFxIPdu
    {
        /// <summary>
        /// Gets the sub i pdus.
        /// </summary>
        Dictionary<string, IFxSwitchedIPdu> SubIPdus { get; }
    }

    /// <summary>
    /// Describes a signal.
    /// </summary>
    public interface IFxSignal : IFxObject
    {
        /// <summary>
        /// Gets the TRC path.
        /// </summary>
        string TrcPath { get; }
        /// <summary>
        /// Gets the scaling.
        /// </summary>
        IFxScaling Scaling { get; }
        /// <summary>
        /// Gets the start bit position.
        /// </summary>
        int StartBitPosition { get; }
        /// <summary>
        /// Gets the length of the bit.
        /// </summary>
        long BitLength { get; }
        /// <summary>
        /// Gets the byte order.
        /// </summary>
        FxByteOrderConstants ByteOrder { get; }
        /// <summary>
        /// Gets the type of the base data.
        /// </summary>
        FxVariableDataType BaseDataType { get; }
        /// <summary>
        /// Gets the unit.
        /// </summary>
        string Unit { get; }
    }

    /// <summary>
    /// Describes a scaling of a signal.
    /// </summary>
    public interface IFxScaling : IFxObject
    {
        /// <summary>
        /// Gets the unit.
        /// </summary>
        string Unit { get; }
        /// <summary>
        /// Gets the type of the conversion.
        /// </summary>
        ScalingType ConversionType { get; }
    }

    /// <summary>
    /// Describes a linear scaling of a <see cref="IFxSignal"/>
    /// </summary>
    public interface IFxLinearScaling : IFxScaling
    {
        /// <summary>
        /// Gets the factor.
        /// </summary>
        double Factor { get; }
        /// <summary>
        /// Gets the offset.
        /// </summary>
        double Offset { get; }
    }

    /// <summary>
    /// Describes a numeric table entry of a <see cref="IFxNumericTableScaling"/>.
    /// </summary>
    public interface IFxNumericTableEntry
    {
        /// <summary>
        /// Gets the value of the in.
        /// </summary>
        double InValue { get; }
        /// <summary>
        /// Gets the value of the out.
        /// </summary>
        double OutValue { get; }
    }

    /// <summary>
    /// Describes a numeric table scaling of a <see cref="IFxSignal"/>
    /// </summary>
    public interface IFxNumericTableScaling : IFxScaling
    {
        /// <summary>
        /// Gets the table rows.
        /// </summary>
        List<IFxNumericTableEntry> Table { get; }
    }

    /// <summary>
    /// Describes a multi scaling entry of a <see cref="IFxMultiScaling"/>
    /// </summary>
    public interface IFxMultiScalingEntry
    {
        /// <summary>
        /// Gets the lower limit.
        /// </summary>
        double LowerLimit { get; }
        /// <summary>
        /// Gets the scaling.
        /// </summary>
        IFxScaling Scaling { get; }
        /// <summary>
        /// Gets the upper limit.
        /// </summary>
        double UpperLimit { get; }
    }

    /// <summary>
    /// Describes a multi scaling of a <see cref="IFxSignal"/>
    /// </summary>
    public interface IFxMultiScaling : IFxScaling
    {
        /// <summary>
        /// Gets the scalings.
        /// </summary>
        List<IFxMultiScalingEntry> Scalings { get; }
    }
}
