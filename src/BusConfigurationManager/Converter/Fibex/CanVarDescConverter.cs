/*
 * Builds a CAN configuration tree from a variable description model: one hardware object holding
 * one controller, with a communication matrix per cluster, then network nodes, channels, Rx and Tx
 * frames, PDUs, sub-PDUs and signals nested below. GetHardware is the only public entry. Each
 * level's builder creates its container, constructs children with the current node as parent,
 * fills them by calling the next level down, and adds them in source enumeration order. The
 * message format chosen from each frame triggering sets the raw byte count of frame variables.
 * Scaling data from each source signal sets factor, offset, unit and value-name pairs on the
 * decoded signal.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using torneTec.BusNavigator.Data.Model.Base.Interfaces;
    using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
    using torneTec.BusNavigator.Data.Model.Bus.Interfaces.Can;
    using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
    using torneTec.BusNavigator.BusConfigurationDocument;
    using BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService;
    using BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums;
    using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
    using torneTec.BusNavigator.Data.Model.Bus.Enums;
    using torneTec.BusNavigator.Data.Model.Features.Interfaces;


    /// <summary>
    /// Static and field-free, so every call works only on the model passed in and the objects it
    /// creates.
    /// </summary>
    internal static class CanVarDescConverter
    {
        /// <summary>
        /// Entry point: creates the top-level hardware node under the given parent, which may be
        /// null, and attaches the controller subtree. The hardware object is created first because
        /// it is the parent of everything built below it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static IHardware GetHardware(
            IBnObject? parent, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            var canHardware = new CANHardware(parent, "CAN-Interfaces")
            {
                MonitoringHostServiceId = 0
            };

            canHardware.Controllers = GetControllers(canHardware, variableDescriptionInfo);
            return canHardware;
        }

        /// <summary>
        /// Always yields exactly one controller, named and identified "CAN-Controller" with unique
        /// id 1, however many clusters or source controllers the model has. All clusters become
        /// matrices of this single controller.
        /// </summary>
        private static IControllers GetControllers(
            IBnObject? parent, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            var controllers = new Controllers(parent);

            // The controller is parented to the hardware object passed in, not to the Controllers
            // collection it is later added to.
            var controller = new CANController(parent, "CAN-Controller")
            {
                Identifier = "CAN-Controller", UniqueID = 1,
            };

            controller.CommunicationMatrices = GetCommunicationMatrices(controller, variableDescriptionInfo);

            controllers.Add(controller);

            return controllers;
        }

        /// <summary>
        /// Creates one communication matrix per cluster, in the cluster dictionary's enumeration
        /// order. An empty cluster set gives an empty collection.
        /// </summary>
        private static ICommunicationMatrices GetCommunicationMatrices(
            object parent, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            var communicationMatrices = new CommunicationMatrices(parent);

            // The Select is an identity projection, so this enumerates the dictionary values as
            // they are.
            var fxClusters = variableDescriptionInfo.System.FxClusters.Values.Select(q => q);

            foreach (var fxCluster in fxClusters)
            {
                // Every matrix takes the cluster's name, the system file name as its source file,
                // and database id 1. Matrices therefore differ only by name.
                var configurationMatrix = new CommunicationMatrix(fxCluster.Name, parent)
                {
                    SourceDBCFile = variableDescriptionInfo.System.FileName,
                    DatabaseID = 1,
                };

                // Cluster settings are copied field for field. Protocol and BitCountingPolicy go
                // through null-conditional conversions, so a missing value stays null and is not
                // converted.
                configurationMatrix.CommunicationMatrixSettings = new CommunicationMatrixSettings
                {
                    ProtocolVersion = fxCluster.ProtocolVersion,
                    MaxFrameLength = fxCluster.MaxFrameLength,
                    IsHighLowBitOrder = fxCluster.IsHighLowBitOrder,
                    Protocol = fxCluster.Protocol?.ToBusType(),
                    BitCountingPolicy = fxCluster.BitCountingPolicy?.MapEnum<BitCountingPolicy>(),
                    Speed = fxCluster.Speed,
                    CanFdBaudrate = fxCluster.CanFdBaudrate,
                };

                // Variable info is attached, with the matrix as its parent, before the network
                // nodes are built.
                configurationMatrix.VariableInfo = new CANMatrixVariableInfo(configurationMatrix);
                configurationMatrix.NetworkNodes = GetNetworkNodes(
                    configurationMatrix, fxCluster, variableDescriptionInfo);

                communicationMatrices.Add(configurationMatrix);
            }

            return communicationMatrices;
        }

        /// <summary>
        /// Builds one network node per cluster node, named after it and parented to the matrix.
        /// Each node's channels come from all of that node's controllers.
        /// </summary>
        private static INetworkNodes GetNetworkNodes(
            IBnObject parent, IFxCluster cluster, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            var networkNodes = new NetworkNodes(parent);

            var fxNetworkNodesList = cluster.NetworkNodes.Values.Select(q => q);

            foreach (var fxNetworkNode in fxNetworkNodesList)
            {
                var networkNode = new BusConfigurationDocument.CAN.CANArNetworkNode(fxNetworkNode.Name, parent);
                networkNode.Channels = GetChannels(networkNode, fxNetworkNode, variableDescriptionInfo);

                networkNodes.Add(networkNode);
            }

            return networkNodes;
        }

        /// <summary>
        /// Flattens the channels of every controller of one network node into a single channel
        /// list, so source controllers do not appear as a level in the result.
        /// </summary>
        private static IChannels GetChannels(
            IBnObject parent, IFxNetworkNode fxNetworkNode, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            var channels = new Channels(parent);

            var fxControllers = fxNetworkNode.Controllers.Values;
            foreach (var fxController in fxControllers)
            {
                foreach (var channel in fxController.Channels.Values)
                {
                    // A channel ID already present from an earlier channel is prefixed with the
                    // current controller ID. Example: controllers C1 and C2 each have channel A;
                    // C1's becomes "A" and C2's becomes "C2/A". The check looks only at channels
                    // added so far, so the first occurrence keeps its plain ID.
                    var id = channels.Any(ch => ch.ID == channel.ID) ? fxController.ID + "/" + channel.ID : channel.ID;

                    var canChannel = new CANChannel(parent)
                    {
                        Name = channel.Name,
                        ID = id,
                    };

                    // Node and controller names are passed down as strings because they form the
                    // leading segments of the variable paths built further down.
                    canChannel.Frames = GetFrames(canChannel,
                        channel, fxNetworkNode.Name, fxController.Name, variableDescriptionInfo);

                    channels.Add(canChannel);
                }
            }

            return channels;
        }

        /// <summary>
        /// Builds receive frames first, then transmit frames, into one collection. Both passes are
        /// identical apart from Direction, and every frame is marked static.
        /// </summary>
        private static IFrames GetFrames(IBnObject parent, IFxChannel channel,
            string ecuName, string controllerName, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            var frames = new Frames(parent);

            var rxFrames = channel.FramesRx.Values.Select(q => q);

            foreach (var rxFxFrame in rxFrames)
            {
                var rxFrame = new Frame(rxFxFrame.Name, parent)
                {
                    Direction = Direction.Rx,
                    IsStatic = true,
                    ID = (UInt32)rxFxFrame.Identifier,
                };

                // A message format is derived only when the triggering is a CAN frame triggering.
                // Any other triggering, or a null one, gives Unknown.
                rxFrame.CanMessageFormat = rxFxFrame.Triggering is IFxCanFrameTriggering triggering
                    ? GetMessageFormat(triggering) : MessageFormat.Unknown;

                rxFrame.ByteLength = (UInt32)rxFxFrame.PayloadLength;
                rxFrame.PDUs = GetPdus(rxFrame, rxFxFrame, Direction.Rx, ecuName, controllerName, channel.Name, variableDescriptionInfo);

                frames.Add(rxFrame);
            }

            // The transmit pass repeats the receive pass with Direction.Tx. A frame listed on both
            // sides yields two Frame objects.
            var txFrames = channel.FramesTx.Values.Select(q => q);

            foreach (var txFxFrame in txFrames)
            {
                var txFrame = new Frame(txFxFrame.Name, parent)
                {
                    Direction = Direction.Tx,
                    IsStatic = true,
                    ID = (UInt32)txFxFrame.Identifier,
                };

                txFrame.CanMessageFormat = txFxFrame.Triggering is IFxCanFrameTriggering triggering
                    ? GetMessageFormat(triggering) : MessageFormat.Unknown;

                txFrame.ByteLength = (UInt32)txFxFrame.PayloadLength;
                txFrame.PDUs = GetPdus(txFrame, txFxFrame, Direction.Tx, ecuName, controllerName, channel.Name, variableDescriptionInfo);

                frames.Add(txFrame);
            }

            return frames;
        }

        #region Pdu

        /// <summary>
        /// Turns each PDU of a frame into a message that reuses the frame's identifier and message
        /// format, so several PDUs in one frame share one ID. MessageFormat is set in the
        /// initializer before the variable infos are generated, which matters because their raw
        /// byte count is read from it.
        /// </summary>
        private static IMessages GetPdus(IBnObject parent, IFxFrame frame, Direction direction,
            string ecuName, string controllerName, string channelName, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            var messages = new Messages(parent);

            var iPdus = frame.IPdus.Values.Select(c => c);

            foreach (var ipdu in iPdus)
            {
                var message = new CANArMessage(ipdu.Name, parent)
                {
                    Direction = direction,
                    ID = (int)frame.Identifier,
                    Length = (int)ConverterHelper.ConvertBitCountToByteCount(ipdu.PayloadLength),
                    MessageFormat = frame.Triggering is IFxCanFrameTriggering triggering
                                        ? GetMessageFormat(triggering) : MessageFormat.Unknown,
                };

                // An empty signal collection is attached first. The Multiplex branch adds into it,
                // and a multiplex type matched by neither case leaves the message with this empty
                // collection.
                message.PhysicalSignals = new PhysicalSignals(message);
                // Both Rx and Tx variable infos are created for every message, whatever its
                // direction.
                message.RXVariableInfo = GenerateFrameRxVariableInfos(message,
                    frame, direction, ecuName, controllerName, channelName);

                message.TXVariableInfo = GenerateFrameTxVariableInfos(message,
                    frame, direction, ecuName, controllerName, channelName);

                switch (ipdu.MultiplexType)
                {
                    // A single PDU still gets sub-PDUs when its source object is multiplexed;
                    // otherwise GetSubPdus returns an empty collection. Its signals replace the
                    // empty collection set above.
                    case FxBusMultiplexTypeConstants.Single:
                        message.SubPDUs = GetSubPdus(message, ipdu, direction, ecuName, controllerName, channelName, frame.Name);
                        message.PhysicalSignals = GetSignals(
                            message, ipdu, ecuName, controllerName, channelName, frame.Name, message.Name);
                        break;
                    case FxBusMultiplexTypeConstants.Multiplex:
                        // The Container flag is ORed onto whatever MessageType the message already
                        // has.
                        message.MessageType |= Data.Model.Bus.Enums.MessageType.Container;
                        // The PDU's own signals are taken as the selector. SingleOrDefault throws
                        // InvalidOperationException when there is more than one, and an empty set
                        // adds nothing.
                        IPhysicalSignals? signals = GetSignals(
                            message, ipdu, ecuName, controllerName, channelName, frame.Name, message.Name);

                        if (signals is not null)
                        {
                            var signal = signals.SingleOrDefault();
                            if (signal is not null)
                            {
                                // The single signal is flagged as mode manager. Unlike the signals
                                // of switched sub-PDUs, it gets no ModeIndex.
                                signal.DecodingInfo.IsModeManager = true;
                                message.PhysicalSignals.Add(signal);
                            }
                        }

                        // The multiplexed sub-PDUs are built after the selector signal has been
                        // added.
                        message.SubPDUs = GetMultiplexedSubPdus(
                            message, ipdu, direction, ecuName, controllerName, channelName, frame.Name);
                        break;
                    default:
                        break;
                }

                messages.Add(message);
            }

            return messages;
        }

        /// <summary>
        /// Builds the sub-PDUs of a multiplexed PDU. Every sub-PDU starts as Dynamic and gets a
        /// further flag from its own multiplex type. A PDU that is not an IFxMultiplexedIPdu gives
        /// an empty collection.
        /// </summary>
        private static IMessages GetMultiplexedSubPdus(CANArMessage parent, IFxIPdu fxpdu,
            Direction direction, string ecuName, string controllerName, string channelName, string frameName)
        {
            var subPdus = new Messages(parent);

            if (fxpdu is IFxMultiplexedIPdu mplexIPdu)
            {
                var subPduList = mplexIPdu.SubIPdus.Values;

                foreach (var subpdu in subPduList)
                {
                    var subPdu =
                        new CANArMessage(subpdu.Name, parent)
                        {
                            Direction = direction,
                            MessageType = Data.Model.Bus.Enums.MessageType.Dynamic,
                            Length = (int)ConverterHelper.ConvertBitCountToByteCount(subpdu.PayloadLength),
                        };

                    switch (subpdu.MultiplexType)
                    {
                        // Switched sub-PDUs get the ContainedMessage flag and the switch code.
                        // Each of their signals gets the same code as ModeIndex, which ties it to
                        // the selector value flagged in GetPdus.
                        case FxBusMultiplexTypeConstants.MultiplexSwitchedIPDU:
                            subPdu.MessageType |= Data.Model.Bus.Enums.MessageType.ContainedMessage;
                            subPdu.PhysicalSignals = GetSignals(
                                subPdu, subpdu, ecuName, controllerName, channelName, frameName, fxpdu.Name, subpdu.Name);
                            subPdu.SwitchCode = (int)subpdu.SwitchCode;

                            if (subPdu.PhysicalSignals is not null)
                            {
                                // Cast throws InvalidCastException if any element does not
                                // implement ICanPhysicalSignal.
                                foreach (ICanPhysicalSignal signal
                                    in subPdu.PhysicalSignals.Cast<ICanPhysicalSignal>())
                                {
                                    signal.DecodingInfo.ModeIndex = (int)subpdu.SwitchCode;
                                }
                            }

                            break;
                        case FxBusMultiplexTypeConstants.MultiplexStaticIPDU:
                            // Static sub-PDUs end up flagged Dynamic | Static. A sub-PDU of any
                            // other multiplex type adds no flag and gets no signals assigned.
                            subPdu.MessageType |= Data.Model.Bus.Enums.MessageType.Static;
                            subPdu.PhysicalSignals = GetSignals(
                                subPdu, subpdu, ecuName, controllerName, channelName, frameName, fxpdu.Name, subpdu.Name);
                            break;
                    }

                    subPdus.Add(subPdu);
                }
            }

            return subPdus;
        }

        /// <summary>
        /// Builds the sub-PDUs for the Single case. It walks the same list as
        /// GetMultiplexedSubPdus, but every sub-PDU is flagged Dynamic | Static, gets no switch
        /// code, and always has its signals built.
        /// </summary>
        private static IMessages GetSubPdus(IBnObject parent, IFxIPdu fxpdu, Direction direction,
            string ecuName, string controllerName, string channelName, string frameName)
        {
            var subPdus = new Messages(parent);

            if (fxpdu is IFxMultiplexedIPdu mplexIPdu)
            {
                var subPduList = mplexIPdu.SubIPdus.Values.Select(c => c);

                foreach (var subpdu in subPduList)
                {
                    var subPdu =
                        new CANArMessage(subpdu.Name, parent)
                        {
                            Direction = direction,
                            MessageType = Data.Model.Bus.Enums.MessageType.Dynamic | Data.Model.Bus.Enums.MessageType.Static,
                            Length = (int)ConverterHelper.ConvertBitCountToByteCount(subpdu.PayloadLength),
                        };

                    subPdu.PhysicalSignals = GetSignals(
                        subPdu, subpdu, ecuName, controllerName, channelName, frameName, fxpdu.Name, subpdu.Name);

                    subPdus.Add(subPdu);
                }
            }

            return subPdus;
        }

        /// <summary>
        /// Maps CAN-FD versus CAN 2.0 behaviour, extended versus base addressing, and bit-rate
        /// switching onto one of six formats. Example: CanFd with extended addressing and BRS off
        /// gives CanFdExtendedNoBrs. TxBitRateSwitch is read only for CAN-FD, and any behaviour
        /// other than CanFd or Can20 falls back to BaseCAN.
        /// </summary>
        private static MessageFormat GetMessageFormat(IFxCanFrameTriggering frameTriggering)
        {
            if (frameTriggering.CanFrameTxBehavior == FxECanFrameTxBehavior.CanFd)
            {
                if (frameTriggering.ExtendedAddressing)  // 29 Bit Id
                {
                    if (frameTriggering.TxBitRateSwitch)
                    {
                        return MessageFormat.CanFdExtendedBrs;
                    }

                    return MessageFormat.CanFdExtendedNoBrs;
                }
                else // 11 Bit Id
                {
                    if (frameTriggering.TxBitRateSwitch)
                    {
                        return MessageFormat.FdBaseBrs;
                    }

                    return MessageFormat.FdBaseNoBrs;
                }
            }
            else if (frameTriggering.CanFrameTxBehavior == FxECanFrameTxBehavior.Can20)
            {
                if (frameTriggering.ExtendedAddressing)
                {
                    return MessageFormat.CanExtended;
                }

                return MessageFormat.BaseCAN;
            }

            // Default
            return MessageFormat.BaseCAN;
        }

        #endregion

        #region Rx/Tx VariableInfo Frame

        /// <summary>
        /// Builds the Rx raw-frame variable for a message. Path example: ECU1, Ctrl1, ChA and frame
        /// F1 give "ECU1/Ctrl1/ChA/F1/RX/F1".
        /// </summary>
        private static ICanMessageVariableInfo GenerateFrameRxVariableInfos(CANArMessage parent, IFxFrame frame, Direction direction,  
            string ecuName, string controllerName, string channelName)
        {
            string variablePath =
                $"{ecuName}/{controllerName}/{channelName}/{frame.Name}/RX/{frame.Name}";

            int byteCount = GetByteCount(parent);

            // The generic raw access flag is passed to the variable info. Below, it also turns on
            // read-only Rx raw bytes on the message.
            var variableInfo = new CANArMessageVariableInfo(parent, frame.GenericRawByteAccessAvailable, direction, variablePath, byteCount);

            if (frame.GenericRawByteAccessAvailable)
            {
                parent.IsEnableRXReadOnlyRawBytes = true;
            }

            return variableInfo;
        }

        /// <summary>
        /// The raw byte count follows the message format: 8 for the classic CAN formats and for any
        /// unlisted format, including Unknown, and 64 for the four CAN-FD formats. The message's
        /// MessageFormat must be set before this is called.
        /// </summary>
        private static int GetByteCount(CANArMessage message)
        {
            switch (message.MessageFormat)
            {
                case MessageFormat.BaseCAN:
                case MessageFormat.CanExtended:
                    return 8;

                case MessageFormat.FdBaseNoBrs:
                case MessageFormat.FdBaseBrs:
                case MessageFormat.CanFdExtendedNoBrs:
                case MessageFormat.CanFdExtendedBrs:
                    return 64;

                default:
                    return 8;
            }
        }

        /// <summary>
        /// Tx counterpart of GenerateFrameRxVariableInfos: the path has TX in place of RX, and raw
        /// byte access enables both read-write and read-only Tx raw bytes.
        /// </summary>
        private static ICanMessageVariableInfo GenerateFrameTxVariableInfos(CANArMessage parent, IFxFrame frame, Direction direction,  
            string ecuName, string controllerName, string channelName)
        {
            string variablePath =
                $"{ecuName}/{controllerName}/{channelName}/{frame.Name}/TX/{frame.Name}";

            var byteCount = GetByteCount(parent);
            var variableInfo = new CANArMessageVariableInfo(parent, frame.GenericRawByteAccessAvailable, direction, variablePath, byteCount);

            if (frame.GenericRawByteAccessAvailable)
            {
                parent.IsEnableTXReadWriteRawBytes = true;
                parent.IsEnableTXReadOnlyRawBytes = true;
            }

            return variableInfo;
        }

        #endregion

        #region Signals

        /// <summary>
        /// Creates one decoded signal per source signal of the PDU. pduName and the optional
        /// subpduName are used only to build the Rx variable path.
        /// </summary>
        private static IPhysicalSignals GetSignals(IBnObject parent, IFxIPdu fxpdu,
            string ecuName, string controllerName, string channelName, string frameName, string pduName, string? subpduName =null)
        {
            var physicalSignals = new PhysicalSignals(parent);

            var signals = fxpdu.Signals.Values.Select(c => c);

            foreach (var fxsignal in signals)
            {
                var signal = new CANArMessagePhysicalSignal(fxsignal.Name, parent);

                // Assign Encoding and DecodingInfo Values
                signal.DecodingInfo.SignalStartBit = fxsignal.StartBitPosition;
                // Bit length is cast to int and the start bit is copied as is. Data type and byte
                // order go through the ConverterHelper mappings.
                signal.DecodingInfo.Length = (int)fxsignal.BitLength;
                signal.DecodingInfo.DataType = ConverterHelper.ToMmDataType(fxsignal.BaseDataType);
                signal.DecodingInfo.ByteLayout = ConverterHelper.ToMMByteLayout(fxsignal.ByteOrder);
                // Factor 1 and offset 0 are defaults that HandleScaling overrides only for
                // linear-type scalings.
                signal.DecodingInfo.MonitoringScalingInfo.Factor = 1.0;
                signal.DecodingInfo.MonitoringScalingInfo.Offset = 0.0;

                // The unit prefers the signal's own unit and falls back to the scaling's unit when
                // that is null or empty. HandleScaling may overwrite it for a Linear entry inside
                // a multi-scaling.
                signal.DecodingInfo.Unit = !string.IsNullOrEmpty(fxsignal.Unit) ? fxsignal.Unit : fxsignal.Scaling.Unit;
                HandleScaling(fxsignal, signal);

                signal.RxVariableInfo = GetRxSignalVariableInfo(signal, ecuName,
                    controllerName, channelName, frameName, pduName, subpduName);

                // Tx variable info is built for every signal, even in Rx messages.
                signal.TxVariableInfo = GetTxSignalVariableInfo(signal);

                physicalSignals.Add(signal);
            }

            return physicalSignals;
        }

        /// <summary>
        /// Copies the source scaling onto the signal's decoding info. TabIntp, TabNoIntp, RatFunc,
        /// Form and Linear set factor and offset when the scaling object is an IFxLinearScaling,
        /// and verbal tables add value-name pairs. A scaling object that lacks the interface
        /// expected for its type is skipped and leaves earlier values in place.
        /// </summary>
        internal static void HandleScaling(IFxSignal fxSignal, CANArMessagePhysicalSignal signal)
        {
            switch (fxSignal.Scaling.ConversionType)
            {
                case ScalingType.TabIntp:
                    if (fxSignal.Scaling is not IFxLinearScaling intpConversion1)
                    {
                        break;
                    }

                    signal.DecodingInfo.MonitoringScalingInfo.Factor = intpConversion1.Factor;
                    signal.DecodingInfo.MonitoringScalingInfo.Offset = intpConversion1.Offset;
                    break;
                case ScalingType.TabNoIntp:
                    if (fxSignal.Scaling is not IFxLinearScaling intpConversion2)
                    {
                        break;
                    }

                    signal.DecodingInfo.MonitoringScalingInfo.Factor = intpConversion2.Factor;
                    signal.DecodingInfo.MonitoringScalingInfo.Offset = intpConversion2.Offset;

                    break;
                case ScalingType.TabVerb:
                    if (fxSignal.Scaling is not IFxVerbalTableScaling verbalConversion)
                    {
                        break;
                    }

                    // Each verbal entry maps a single input value: the same InValue fills both the
                    // lower and the upper pair of constructor arguments, once cast to Int64 and
                    // once as is.
                    foreach (IFxVerbalTableEntry entry in verbalConversion.Table)
                    {
                        var valueNamePair = new PhysicalSignalValueNamePair(
                                                        entry.OutValue,
                                                        signal,
                                                        (Int64)entry.InValue,
                                                        entry.InValue,
                                                        (Int64)entry.InValue,
                                                        entry.InValue);

                        signal.DecodingInfo.ValueNamePairs.Add(valueNamePair);
                    }
                    break;
                case ScalingType.RatFunc:
                    if (fxSignal.Scaling is not IFxLinearScaling raFuncConversion)
                    {
                        break;
                    }

                    signal.DecodingInfo.MonitoringScalingInfo.Factor = raFuncConversion.Factor;
                    signal.DecodingInfo.MonitoringScalingInfo.Offset = raFuncConversion.Offset;
                    break;
                case ScalingType.Form:
                    if (fxSignal.Scaling is not IFxLinearScaling formConversion)
                    {
                        break;
                    }

                    signal.DecodingInfo.MonitoringScalingInfo.Factor = formConversion.Factor;
                    signal.DecodingInfo.MonitoringScalingInfo.Offset = formConversion.Offset;
                    break;
                case ScalingType.Linear:
                    if (fxSignal.Scaling is not IFxLinearScaling linearConversion)
                    {
                        break;
                    }

                    signal.DecodingInfo.MonitoringScalingInfo.Factor = linearConversion.Factor;
                    signal.DecodingInfo.MonitoringScalingInfo.Offset = linearConversion.Offset;
                    break;
                case ScalingType.TabVerbRange:
                    if (fxSignal.Scaling is not IFxVerbalTableRangeScaling verbRConversion)
                    {
                        break;
                    }

                    // Range entries pass MinValue for the lower pair and MaxValue for the upper
                    // pair. Pairs accumulate in table order.
                    foreach (IFxVerbalTableRangeEntry entry in verbRConversion.Table)
                    {
                        var valueNamePair = new PhysicalSignalValueNamePair(
                                                        entry.OutValue,
                                                        signal,
                                                        (Int64)entry.MinValue,
                                                        entry.MinValue,
                                                        (Int64)entry.MaxValue,
                                                        entry.MaxValue);

                        signal.DecodingInfo.ValueNamePairs.Add(valueNamePair);
                    }
                    break;
                case ScalingType.MultiScaling:
                    if (fxSignal.Scaling is not IFxMultiScaling mScaling)
                    {
                        break;
                    }

                    // Entries are applied in order to the same signal. Each linear-type entry
                    // overwrites factor and offset, so the last one wins, while verbal entries add
                    // pairs. Example: a Linear entry with factor 0.5 followed by a TabVerb entry
                    // leaves factor 0.5 plus that table's pairs.
                    foreach (IFxMultiScalingEntry entry in mScaling.Scalings)
                    {
                        switch (entry.Scaling.ConversionType)
                        {
                            case ScalingType.TabIntp:
                                if (entry.Scaling is not IFxLinearScaling intpConversion)
                                {
                                    break;
                                }

                                signal.DecodingInfo.MonitoringScalingInfo.Factor = intpConversion.Factor;
                                signal.DecodingInfo.MonitoringScalingInfo.Offset = intpConversion.Offset;
                                break;

                            case ScalingType.TabNoIntp:
                                if (entry.Scaling is not IFxLinearScaling noIntpConversion)
                                {
                                    break;
                                }

                                signal.DecodingInfo.MonitoringScalingInfo.Factor = noIntpConversion.Factor;
                                signal.DecodingInfo.MonitoringScalingInfo.Offset = noIntpConversion.Offset;

                                break;
                            case ScalingType.TabVerb:
                                if (entry.Scaling is not IFxVerbalTableScaling entryVerbalConversion)
                                {
                                    break;
                                }

                                foreach (IFxVerbalTableEntry verbalTableEntry in entryVerbalConversion.Table)
                                {
                                    var valueNamePair = new PhysicalSignalValueNamePair(
                                                                                verbalTableEntry.OutValue,
                                                                                signal,
                                                                                (Int64)verbalTableEntry.InValue,
                                                                                verbalTableEntry.InValue,
                                                                                (Int64)verbalTableEntry.InValue,
                                                                                verbalTableEntry.InValue);

                                    signal.DecodingInfo.ValueNamePairs.Add(valueNamePair);
                                }
                                break;
                            case ScalingType.RatFunc:
                                if (entry.Scaling is not IFxLinearScaling entryRaFuncConversion)
                                {
                                    break;
                                }

                                signal.DecodingInfo.MonitoringScalingInfo.Factor = entryRaFuncConversion.Factor;
                                signal.DecodingInfo.MonitoringScalingInfo.Offset = entryRaFuncConversion.Offset;
                                break;
                            case ScalingType.Form:
                                if (entry.Scaling is not IFxLinearScaling entryFormConversion)
                                {
                                    break;
                                }

                                signal.DecodingInfo.MonitoringScalingInfo.Factor = entryFormConversion.Factor;
                                signal.DecodingInfo.MonitoringScalingInfo.Offset = entryFormConversion.Offset;
                                break;
                            case ScalingType.Linear:
                                if (entry.Scaling is not IFxLinearScaling entryLinearConversion)
                                {
                                    break;
                                }

                                signal.DecodingInfo.MonitoringScalingInfo.Factor = entryLinearConversion.Factor;
                                signal.DecodingInfo.MonitoringScalingInfo.Offset = entryLinearConversion.Offset;
                                // Only a Linear entry inside a multi-scaling also replaces the
                                // unit, with whatever value the entry carries.
                                signal.DecodingInfo.Unit = entryLinearConversion.Unit;
                                break;
                            case ScalingType.TabVerbRange:
                                if (entry.Scaling is not IFxVerbalTableRangeScaling entryVerbRConversion)
                                {
                                    break;
                                }

                                foreach (IFxVerbalTableRangeEntry verbalRangeTableEntry in entryVerbRConversion.Table)
                                {
                                    var valueNamePair = new PhysicalSignalValueNamePair(
                                                                                verbalRangeTableEntry.OutValue,
                                                                                signal,
                                                                                (Int64)verbalRangeTableEntry.MinValue,
                                                                                verbalRangeTableEntry.MinValue,
                                                                                (Int64)verbalRangeTableEntry.MaxValue,
                                                                                verbalRangeTableEntry.MaxValue);

                                    signal.DecodingInfo.ValueNamePairs.Add(valueNamePair);
                                }
                                break;
                            // Nested multi-scalings are not descended into.
                            case ScalingType.MultiScaling:
                                break;
                        }
                    }
                    break;
                // Undefined and unlisted types leave the decoding info unchanged.
                case ScalingType.Undefined:  // fall-through
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps a variable data type to a type-name string. All three float kinds become DOUBLE,
        /// signed and unsigned integers keep their width, and any other value maps to INT32.
        /// </summary>
        private static string ToMmSignalDataType(this FxVariableDataType dataType)
        {
            return dataType switch
            {
                FxVariableDataType.dstcFlt => "DOUBLE",
                FxVariableDataType.dstcFltIeee32 => "DOUBLE",
                FxVariableDataType.dstcFltIeee64 => "DOUBLE",
                FxVariableDataType.dstcInt8 => "INT8",
                FxVariableDataType.dstcInt16 => "INT16",
                FxVariableDataType.dstcInt32 => "INT32",
                FxVariableDataType.dstcInt64 => "INT64",
                FxVariableDataType.dstcUInt8 => "UINT8",
                FxVariableDataType.dstcUInt16 => "UINT16",
                FxVariableDataType.dstcUInt32 => "UINT32",
                FxVariableDataType.dstcUInt64 => "UINT64",
                _ => "INT32",
            };
        }

        /// <summary>
        /// The Rx signal path adds the sub-PDU segment only when subpduName.IsNullOrEmpty() is
        /// false. Example: signal S in PDU P of frame F gives "E/C/Ch/F/P/S", and with sub-PDU Q it
        /// gives "E/C/Ch/F/P/Q/S".
        /// </summary>
        private static IPhysicalSignalVariableInfo GetRxSignalVariableInfo(
            CANArMessagePhysicalSignal signal, string ecuName,
            string controllerName, string channelName, string frameName, string pduName, string? subpduName = null)
        {
            var phySigVariableInfo = new PhysicalSignalVariableInfo(signal);

            var name = $"{signal.Name}";
            var path = subpduName.IsNullOrEmpty()
                ? $"{ecuName}/{controllerName}/{channelName}/{frameName}/{pduName}/{signal.Name}"
                : $"{ecuName}/{controllerName}/{channelName}/{frameName}/{pduName}/{subpduName}/{signal.Name}";

            var variableInfo = new Variable(name, phySigVariableInfo)
            {
                TrcPath = path,
            };

            // The variable is stored as the info's Constant, with the info as its parent.
            phySigVariableInfo.Constant = variableInfo;

            return phySigVariableInfo;
        }

        /// <summary>
        /// The Tx signal variable uses the signal name with the literal TrcPath "trcPath", the same
        /// for every signal, instead of a hierarchical path.
        /// </summary>
        private static IPhysicalSignalVariableInfo GetTxSignalVariableInfo(CANArMessagePhysicalSignal signal)
        {
            var phySigVariableInfo = new PhysicalSignalVariableInfo(signal);

            string name = $"{signal.Name}";
            string path = "trcPath";

            var variableInfo = new Variable(name, phySigVariableInfo)
            {
                TrcPath = path,
            };

            phySigVariableInfo.Constant = variableInfo;

            return phySigVariableInfo;
        }

        #endregion
    }
}
