/*
 * Turns a parsed FlexRay variable description into a bus-configuration object tree. The tree is
 * one hardware object holding one controller, with one communication matrix per FlexRay cluster,
 * and below that network nodes, channels, Rx and Tx frames, frame triggerings and timings, PDUs,
 * sub-PDUs and physical signals. GetHardware is the only entry point, and each private Get method
 * builds the collection for one level. Every new child is created with the object just built as
 * its parent, and the recursion goes down from there. Nothing is shared between calls: each call
 * creates fresh objects, and an exception at any level aborts the whole conversion.
 */
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.FLEXRAY;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.FlexRay;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces.FlexRay;
using static torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.FxBusClusterTypeConstants;
using static torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.FxBusMultiplexTypeConstants;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex;

/// <summary>
///     Defines the <see cref="FlexRayVarDescConverter" />
/// </summary>
internal static class FlexRayVarDescConverter
{
    /// <summary>
    /// The GetHardware
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="vardescInfo">The vardescInfo</param>
    /// <returns>The <see cref="IHardware"/></returns>
    public static IHardware GetHardware(IBnObject parent, IFlexRayVariableDescriptionInfo vardescInfo)
    {
        // The hardware gets a fixed name, -1 and a fresh GUID string, so two conversions of the
        // same input give hardware objects that differ in that value. MonitoringHostServiceId is
        // set to 0 explicitly.
        var flexRayHardware = new FlexRayHardware(parent, "FlexRay-Interfaces", -1, Guid.NewGuid().ToString())
        {
            MonitoringHostServiceId = 0
        };

        // The controllers are built only after the hardware exists, so the hardware can be passed
        // down as their parent.
        flexRayHardware.Controllers = GetControllers(flexRayHardware, vardescInfo);

        return flexRayHardware;
    }

    /// <summary>
    /// The GetControllers
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="vardescInfo">The vardescInfo<see cref="IFlexRayVariableDescriptionInfo"/></param>
    /// <returns>The <see cref="IControllers"/></returns>
    private static IControllers GetControllers(IBnObject parent,
        IFlexRayVariableDescriptionInfo vardescInfo)
    {
        var controllers = new Controllers(parent);

        // Exactly one controller is created, always with UniqueID 1. Every communication matrix
        // hangs under it, however many clusters the input has.
        var controller = new FlexRayController(parent, "FlexRay-Controller")
        {
            Identifier = "FlexRay-Controller",
            UniqueID = 1
        };
        controller.CommunicationMatrices = GetCommunicationMatrices(controller, vardescInfo);

        controllers.Add(controller);

        return controllers;
    }

    /// <summary>
    /// The GetCommunicationMatrices
    /// </summary>
    /// <param name="parent">The parent<see cref="object"/></param>
    /// <param name="vardescInfo">The vardescInfo<see cref="IFlexRayVariableDescriptionInfo"/></param>
    /// <returns>The <see cref="ICommunicationMatrices"/></returns>
    private static ICommunicationMatrices GetCommunicationMatrices(object parent,
        IFlexRayVariableDescriptionInfo vardescInfo)
    {
        var communicationMatrices = new CommunicationMatrices(parent);
        // The query selects each cluster unchanged, so matrices are added in the order
        // FxClusters.Values enumerates.
        foreach (var fxCluster in from fxCluster in vardescInfo.System.FxClusters.Values
                                  select fxCluster)
        {
            switch (fxCluster.ClusterType)
            {
                case FxBusClusterTypeConstants.FlexRay:
                    // Each FlexRay cluster becomes a matrix named after the cluster. The matrix
                    // records the system's file name as its source.
                    FlexRayCommunicationMatrix? flexRayCommunicationMatrix =
                        new FlexRayCommunicationMatrix(parent, fxCluster.Name)
                        {
                            SourceDBCFile = vardescInfo.System.FileName
                        };

                    // A null IsHighLowBitOrder becomes false. The bit counting policy is
                    // translated into the model's BitCountingPolicy enum through MapEnum.
                    flexRayCommunicationMatrix.ClusterParameters = new FlexRayClusterParameters()
                    {
                        IsHighLowBitOrder = fxCluster.IsHighLowBitOrder ?? false,
                        BitCountingPolicy = fxCluster.BitCountingPolicy.MapEnum<BitCountingPolicy>(),
                    };
                    // Network nodes are built after the matrix so they can take it as their
                    // parent.
                    flexRayCommunicationMatrix.NetworkNodes = GetNetworkNodes(flexRayCommunicationMatrix, fxCluster);

                    communicationMatrices.Add(flexRayCommunicationMatrix);
                    break;
                // CAN and LIN clusters are skipped without error and leave no matrix behind.
                case CAN:
                    break;
                case LIN:
                    break;
                // An Undefined or unlisted cluster type throws. Because the exception is not
                // caught, one such cluster makes the whole GetHardware call fail.
                case Undefined:
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        return communicationMatrices;
    }

    /// <summary>
    /// The GetNetworkNodes
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="cluster">The cluster<see cref="IFxCluster"/></param>
    /// <returns>The <see cref="INetworkNodes"/></returns>
    private static INetworkNodes GetNetworkNodes(IBnObject parent,
        IFxCluster cluster)
    {
        var networkNodes = new NetworkNodes(parent);
        foreach (var networkNode in from networkNode in cluster.NetworkNodes.Values
                                    select networkNode)
        {
            // Each source node keeps its name, and its channels are collected from all of its
            // controllers.
            var flexRayNetworkNode = new FlexRayNetworkNode(parent, networkNode.Name);
            flexRayNetworkNode.Channels = GetChannels(flexRayNetworkNode, networkNode);

            networkNodes.Add(flexRayNetworkNode);
        }

        return networkNodes;
    }

    /// <summary>
    /// The GetChannels
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="fxNetworkNode">The fxNetworkNode<see cref="IFxNetworkNode"/></param>
    /// <returns>The <see cref="IChannels"/></returns>
    private static IChannels GetChannels(IBnObject parent,
        IFxNetworkNode fxNetworkNode)
    {
        var channels = new Channels(parent);

        // This flattens the channels of every controller on the node into one sequence, which may
        // contain the same channel ID more than once.
        var allChannels = from fxController in fxNetworkNode.Controllers.Values
                          from fxChannel in fxController.Channels.Values
                          select fxChannel;

        // Channels are deduplicated by ID, and the first occurrence wins. Example: if controllers
        // C1 and C2 both list a channel with ID "ch1", only C1's copy is turned into a
        // BnFlexRayChannel, and C2's frames for that ID are never read.
        var sharedChannels = new Dictionary<string, IFxChannel>();
        foreach (var currentChannel in allChannels)
        {
            if (!sharedChannels.ContainsKey(currentChannel.ID))
                sharedChannels.Add(currentChannel.ID, currentChannel);
        }

        foreach (var fxChannel in sharedChannels.Values)
        {
            // The cast throws InvalidCastException for a channel that is not an IFxFlexRayChannel.
            // IsChannelA is true only when ChannelName is exactly "A", compared case-sensitively.
            var channel = new BnFlexRayChannel(parent, fxChannel.Name)
            {
                IsChannelA = ((IFxFlexRayChannel)fxChannel).ChannelName.Equals("A"),
                ID = fxChannel.ID
            };
            channel.Frames = GetFrames(channel, fxChannel);

            channels.Add(channel);
        }

        return channels;
    }

    /// <summary>
    /// The GetFrames
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="channel">The channel<see cref="IFxChannel"/></param>
    /// <returns>The <see cref="IFrames"/></returns>
    private static IFlexRayFrames GetFrames(IBnObject parent,
        IFxChannel channel)
    {
        // Rx frames are converted first and Tx frames second, with identical mapping except for
        // Direction. A frame listed in both dictionaries therefore yields two separate frame
        // objects.
        var frames = new FlexRayFrames(parent);
        foreach (var fxFrame in from fxFrame in channel.FramesRx.Values
                                select fxFrame)
        {
            // IsDynamic and IsStatic cannot both be true. When the schedule is neither Dynamic nor
            // Static, both stay false, and the frame's PDUs later become MessageType.Unknown.
            var frame = new FlexRayFrame(fxFrame.Name, parent)
            {
                Direction = Direction.Rx,
                IsDynamic = fxFrame.FrameSchedule == FrameSchedule.Dynamic,
                IsStatic = fxFrame.FrameSchedule == FrameSchedule.Static,
                IsSync = fxFrame.IsSync(),
                IsStartUpSync = fxFrame.IsStartUpSync(),
                ByteLength = (uint)fxFrame.PayloadLength,
                ID = fxFrame.ID,
            };
            // Triggerings must exist before Timing is read from them. Timing takes the first
            // timing across all triggerings, and First throws InvalidOperationException when the
            // triggering has no absolutely scheduled timings.
            frame.FrameTriggerings = GetFrameTriggering(frame, fxFrame);
            frame.Timing =
                frame.FrameTriggerings
                    .SelectMany(a => a.FrameTimings, (a,
                        b) => b)
                    .First();
            // PDUs are built last because GetPdus copies Direction, IsStatic, IsDynamic, IsSync
            // and IsStartUpSync from this frame, so those must already be set.
            frame.PDUs = GetPdus(frame, fxFrame);

            frames.Add(frame);
        }

        foreach (var fxFrame in from fxFrame in channel.FramesTx.Values
                                select fxFrame)
        {
            var frame = new FlexRayFrame(fxFrame.Name, parent)
            {
                Direction = Direction.Tx,
                IsDynamic = fxFrame.FrameSchedule == FrameSchedule.Dynamic,
                IsStatic = fxFrame.FrameSchedule == FrameSchedule.Static,
                IsSync = fxFrame.IsSync(),
                IsStartUpSync = fxFrame.IsStartUpSync(),
                ByteLength = (uint)fxFrame.PayloadLength,
                ID = fxFrame.ID,
            };
            // Same ordering as in the Rx loop: triggerings, then timing, then PDUs.
            frame.FrameTriggerings = GetFrameTriggering(frame, fxFrame);
            frame.Timing =
                frame.FrameTriggerings
                    .SelectMany(a => a.FrameTimings, (a,
                        b) => b)
                    .First();
            frame.PDUs = GetPdus(frame, fxFrame);

            frames.Add(frame);
        }

        return frames;
    }

    /// <summary>
    /// The GetFrameTriggering
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="fxFrame">The fxFrame<see cref="IFxFrame"/></param>
    /// <returns>The <see cref="IFlexRayFrameTriggerings"/></returns>
    private static IFlexRayFrameTriggerings GetFrameTriggering(IBnObject parent,
        IFxFrame fxFrame)
    {
        var triggerings = new FlexRayFrameTriggerings(parent);

        // Exactly one triggering is produced per frame, taken from fxFrame.Triggering.
        var triggering = new FlexRayFrameTriggering(parent, fxFrame.Triggering.Name)
        {
            ID = fxFrame.Triggering.ID
        };

        // The cast throws if the frame's triggering is not a FlexRay triggering.
        triggering.FrameTimings =
            GetFrameTimings(triggering, (IFxFlexRayFrameTriggering)fxFrame.Triggering);
        triggerings.Add(triggering);
        return triggerings;
    }

    /// <summary>
    /// The GetPdus
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="inFrame">The inFrame<see cref="IFxFrame"/></param>
    /// <returns>The <see cref="IMessages"/></returns>
    private static IMessages GetPdus(IBnObject parent,
        IFxFrame inFrame)
    {
        var pdus = new Messages(parent);
        // The parent must be an IFlexRayFrame or this cast throws. GetFrames always passes the
        // frame it just built.
        var parentFrame = (IFlexRayFrame)parent;

        foreach (var fxIPdu in from fxIPdu in inFrame.IPdus.Values
                               select fxIPdu)
        {
            // MessageType checks static first, then dynamic, then falls back to Unknown.
            // IsHighLowByteOrder is true only for BIG_ENDIAN. IsMultiplexor is set when the IPdu's
            // MultiplexType is Multiplex.
            var message = new FlexRayMessage(fxIPdu.Name, parentFrame)
            {
                Direction = parentFrame.Direction,
                MessageType = (parentFrame.IsStatic
                    ? MessageType.Static
                    : parentFrame.IsDynamic
                        ? MessageType.Dynamic
                        : MessageType.Unknown),
                IsStartUpSyncPdu = parentFrame.IsStartUpSync,
                IsSyncPdu = parentFrame.IsSync,
                Configured = true,
                IsHighLowByteOrder = fxIPdu.Endianness == FxEEndianness.BIG_ENDIAN,
                BitLength = (uint)fxIPdu.PayloadLength,
                BitPosition = (ushort)fxIPdu.StartBitPosition,
                UpdateBitPosition = fxIPdu.UpdateBitPosition,
                IsMultiplexor = fxIPdu.MultiplexType == Multiplex
            };

            message.PhysicalSignals = GetSignals(message, fxIPdu);
            // Every message gets an Rx variable info object with an empty name, whatever its
            // direction.
            message.FlexRayRxMessageVariableInfo =
                new FlexRayRxMessageVariableInfo(message, string.Empty);
            // The timing is found through the IPdu's own Parent chain, not through the frame
            // passed in here.
            message.FlexRayTiming = GetFlexRayTiming(message, fxIPdu);

            // Sub-PDUs are built only for multiplexed IPdus. For any other IPdu, SubPDUs keeps
            // whatever the FlexRayMessage constructor gave it.
            if (fxIPdu is IFxMultiplexedIPdu)
            {
                message.SubPDUs = GetSubPdus(message, fxIPdu);
            }

            pdus.Add(message);
        }

        return pdus;
    }

    /// <summary>
    /// The GetFrameTimings
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="fxTriggering">The fxTriggering<see cref="IFxFlexRayFrameTriggering"/></param>
    /// <returns>The <see cref="IFlexRayFrameTimings"/></returns>
    private static IFlexRayFrameTimings GetFrameTimings(IBnObject parent,
        IFxFlexRayFrameTriggering fxTriggering)
    {
        var timings = new FlexRayFrameTimings(parent);

        // One timing object is created per absolutely scheduled timing, in the order the
        // dictionary enumerates them.
        foreach (var fxTiming in from fxTiming in fxTriggering.AbsolutelyScheduledTimings.Values
                                 select fxTiming)
        {
            // Convert.ToInt32 throws if SlotID cannot be represented as an Int32.
            var timing = new FlexRayFrameTiming(parent, fxTiming.Name)
            {
                ID = fxTiming.ID,
                BaseCycle = fxTiming.BaseCycle,
                CycleRepetition = fxTiming.CycleRepetition,
                SlotId = Convert.ToInt32(fxTiming.SlotID)
            };
            timings.Add(timing);
        }

        return timings;
    }

    /// <summary>
    /// The GetSignals
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="fxIPdu">The fxIPdu<see cref="IFxIPdu"/></param>
    /// <returns>The <see cref="IPhysicalSignals"/></returns>
    private static IPhysicalSignals GetSignals(IBnObject parent,
        IFxIPdu fxIPdu)
    {
        var signals = new PhysicalSignals(parent);
        foreach (var fxSignal in from fxSignal in fxIPdu.Signals.Values
                                 select fxSignal)
        {
            // Each signal's Rx variable info is derived from the source signal's TRC path.
            var signal = new FlexRayPhysicalSignal(parent, fxSignal.Name);
            signal.RxVariableInfo = GetSignalRxVariableInfo(signal, fxSignal);
            // After construction, DataSources is cleared and the decoding offset and start bit are
            // forced to 0, overriding any values the constructor set.
            signal.DataSources = null;
            signal.DecodingInfo.MonitoringScalingInfo.Offset = 0;
            signal.DecodingInfo.SignalStartBit = 0;

            signals.Add(signal);
        }

        return signals;
    }

    /// <summary>
    /// The GetFlexRayTiming
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="fxIPdu">The fxIPdu<see cref="IFxIPdu"/></param>
    /// <returns>The <see cref="IFlexRayFrameTiming"/></returns>
    private static IFlexRayFrameTiming? GetFlexRayTiming(IBnObject parent,
        IFxIPdu fxIPdu)
    {
        IFxFrame fxFrame = null;

        // A top-level IPdu has its frame as Parent. A sub-PDU has a multiplexed IPdu as Parent, so
        // its frame is one level further up.
        if (fxIPdu.Parent is IFxFrame)
        {
            fxFrame = (IFxFrame)fxIPdu.Parent;
        }
        else if (fxIPdu.Parent is IFxIPdu)
        {
            // This cast assumes the grandparent of a nested IPdu is a frame, and it throws
            // otherwise.
            fxFrame = (IFxFrame)fxIPdu.Parent.Parent;
        }

        if (fxFrame != null)
        {
            var flexRayTiming = new FlexRayFrameTiming(parent, string.Empty);
            // For a non-FlexRay triggering, the returned timing has an empty name and constructor
            // defaults only.
            if (fxFrame.Triggering is IFxFlexRayFrameTriggering fxTriggering)
            {
                // Only the first absolutely scheduled timing is used, and First throws if there
                // are none. Example: for timings (BaseCycle 0, CycleRepetition 4) then (BaseCycle
                // 2, CycleRepetition 4), the result is BaseCycle 0 with CycleRepetition 4.
                flexRayTiming.BaseCycle = fxTriggering.AbsolutelyScheduledTimings.Values.First().BaseCycle;
                flexRayTiming.CycleRepetition = fxTriggering.AbsolutelyScheduledTimings.Values.First().CycleRepetition;
                flexRayTiming.ID = fxTriggering.AbsolutelyScheduledTimings.Values.First().ID;
                flexRayTiming.SlotId = Convert.ToInt32(fxTriggering.AbsolutelyScheduledTimings.Values.First().SlotID);
            }

            return flexRayTiming;
        }

        // Null is returned when the IPdu's parent is neither a frame nor an IPdu.
        return null;
    }

    /// <summary>
    /// The GetSignalRxVariableInfo
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="fxSignal">The fxSignal<see cref="IFxSignal"/></param>
    /// <returns>The <see cref="ISignalTrcEntriesRx"/></returns>
    private static ISignalTrcEntriesRx GetSignalRxVariableInfo(IBnObject parent,
        IFxSignal fxSignal)
    {
        var rxInfo = new FlexRaySignalRxVariableInfo(parent, string.Empty);

        // The variable is always named "Value" and typed "Input". Its TRC path is the signal's
        // path as adjusted by ConfigurationHelper.AdjustTRCPath for this variable.
        rxInfo.Value = new FlexRayVariable(rxInfo, "Value");
        rxInfo.Value.TrcPath = ConfigurationHelper.AdjustTRCPath(fxSignal.TrcPath ,rxInfo.Value);
        rxInfo.Value.Type = "Input";

        return rxInfo;
    }

    /// <summary>
    /// The GetSubPdus
    /// </summary>
    /// <param name="parent">The parent<see cref="IBnObject"/></param>
    /// <param name="fxIPdu">The fxIPdu<see cref="IFxIPdu"/></param>
    /// <returns>The <see cref="IMessages"/></returns>
    private static IMessages? GetSubPdus(IBnObject parent,
        IFxIPdu fxIPdu)
    {
        // Despite the nullable return type, this method never returns null. When the IPdu is not
        // multiplexed, or the parent is not an IFlexRayMessage, it returns an empty collection.
        var subPdus = new Messages(parent);
        var fxMultiplexedIPdu = fxIPdu as IFxMultiplexedIPdu;

        if (fxMultiplexedIPdu != null)
        {
            var fxSwitchedIPdus = from fxSwitchedIPdu in fxMultiplexedIPdu.SubIPdus.Values
                                  select fxSwitchedIPdu;

            if (parent is IFlexRayMessage parentMessage)
            {
                foreach (var fxSwitchedIPdu in fxSwitchedIPdus)
                {
                    // A sub-PDU copies direction, message type, sync flags and timing from its
                    // parent message. Byte order, bit length, bit positions and the Rx variable
                    // info are not set here.
                    var message =
                        new FlexRayMessage(fxSwitchedIPdu.Name, parent)
                        {
                            Direction = parentMessage.Direction,
                            MessageType = parentMessage.MessageType,
                            IsStartUpSyncPdu = parentMessage.IsStartUpSyncPdu,
                            IsSyncPdu = parentMessage.IsSyncPdu,
                            Configured = true,
                            FlexRayTiming = parentMessage.FlexRayTiming
                        };
                    // SubPdu is OR-ed onto the inherited type, so a sub-PDU of a static message
                    // ends up Static | SubPdu.
                    message.MessageType |= MessageType.SubPdu;
                    // Signals of sub-PDUs go through the same GetSignals path as top-level PDUs,
                    // with the sub-PDU message as their parent.
                    message.PhysicalSignals = GetSignals(message, fxSwitchedIPdu);

                    subPdus.Add(message);
                }
            }
        }

        return subPdus;
    }
}
