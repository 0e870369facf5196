/*
 * Builds a LIN hardware tree for the bus configuration document from a parsed variable-description
 * system, going from clusters through ECUs, controllers, channels, frames and PDUs down to
 * signals. GetHardware is the only public entry: it creates one hardware node holding one
 * controller. Each private method then builds one level and calls the next, passing the node it
 * just created as the parent. The names collected on the way down (ECU, controller, channel,
 * frame, PDU) are passed through so that each signal's Rx variable can get a slash-separated trace
 * path. Everything is static and no state is kept between calls.
 */
using System;
using System.Data;
using System.Linq;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.LIN;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex
{
    internal static class LinVarDescConverter
    {
        public static IHardware GetHardware(IBnObject parent, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            // The hardware name is fixed. A call always yields exactly one hardware node, however
            // many clusters the system holds.
            LINHardware hardware = new LINHardware("LIN-Interfaces", parent) { MonitoringHostServiceId = 0 };

            // Controllers must be built after the hardware exists, because the hardware is the
            // parent the controller is constructed with.
            hardware.Controllers = GetControllers(hardware, variableDescriptionInfo);

            return hardware;
        }

        /// <summary>
        /// Always yields a collection with exactly one controller, whose name, identifier and
        /// UniqueID 1 are fixed. Every cluster of the system ends up as a communication matrix
        /// under this single controller.
        /// </summary>
        private static IControllers GetControllers(IBnObject parent, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            var controllers = new BusConfigurationDocument.Controllers(parent);
            var controller = new LINController("LIN-Controller", parent)
            {
                Identifier = "LIN-Controller",
                UniqueID = 1
            };

            controller.CommunicationMatrices = GetCommunicationMatrices(controller, variableDescriptionInfo);
            controllers.Add(controller);
            return controllers;
        }

        /// <summary>
        /// Produces one matrix per cluster, named after the cluster; with no clusters the returned
        /// collection is empty. Every matrix gets the system's file name as source and DatabaseID
        /// 1, so matrices cannot be told apart by those two fields.
        /// </summary>
        private static ICommunicationMatrices GetCommunicationMatrices(object parent, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            var communicationMatrices = new BusConfigurationDocument.CommunicationMatrices(parent);

            foreach (IFxCluster cluster in variableDescriptionInfo.System.FxClusters.Values.Select(it => it))
            {
                CommunicationMatrix communicationMatrix = new CommunicationMatrix(cluster.Name, parent)
                {
                    SourceDBCFile = variableDescriptionInfo.System.FileName,
                    DatabaseID = 1
                };

                // Settings are copied field by field from the cluster. Protocol and
                // BitCountingPolicy go through null-conditional calls, so a missing value stays
                // null instead of being converted.
                communicationMatrix.CommunicationMatrixSettings =
                    new CommunicationMatrixSettings
                    {
                        ProtocolVersion = cluster.ProtocolVersion,
                        MaxFrameLength = cluster.MaxFrameLength,
                        IsHighLowBitOrder = cluster.IsHighLowBitOrder,
                        Protocol = (cluster.Protocol)?.ToBusType(),
                        BitCountingPolicy = (cluster.BitCountingPolicy)?.MapEnum<Data.Model.Bus.Enums.BitCountingPolicy>(),
                        Speed = cluster.Speed,
                        CanFdBaudrate = cluster.CanFdBaudrate
                    };

                // The matrix-level variable info is attached before the network nodes are built,
                // with the matrix as its owner.
                communicationMatrix.VariableInfo = new LINMatrixVariableInfo(communicationMatrix);

                communicationMatrix.NetworkNodes = GetNetworkNodes(communicationMatrix, cluster);

                communicationMatrices.Add(communicationMatrix);
            }

            return communicationMatrices;
        }

        /// <summary>
        /// Each ECU in the cluster becomes one LIN network node named after the ECU, constructed
        /// with the matrix as parent.
        /// </summary>
        private static INetworkNodes GetNetworkNodes(IBnObject parent, IFxCluster cluster)
        {
            var networkNodes = new NetworkNodes(parent);

            foreach (IFxNetworkNode ecu in cluster.NetworkNodes.Values.Select(it => it))
            {
                var networkNode = new LINArNetworkNode(ecu.Name, parent);
                networkNode.Channels = GetChannels(networkNode, ecu);
                networkNodes.Add(networkNode);
            }

            return networkNodes;
        }

        /// <summary>
        /// Flattens two levels into one: every channel of every controller of the ECU becomes its
        /// own LIN channel under the node. For example, two controllers with two channels each give
        /// four LIN channels. After this point the controller survives only as the name carried
        /// into the trace paths.
        /// </summary>
        private static IChannels GetChannels(IBnObject parent, IFxNetworkNode fxNetworkNode)
        {
            var channels = new Channels(parent);
            foreach (var controller in fxNetworkNode.Controllers.Values)
            {

                foreach (var channel in controller.Channels.Values)
                {
                    var linChannel = new LINChannel(parent)
                    {
                        Name = channel.Name,
                        ID = channel.ID
                    };
                    // No controllers or no channel: no frames
                    linChannel.Frames = GetFrames(linChannel, channel, fxNetworkNode.Name, controller.Name);
                    // A controller or channel without frames still yields a LIN channel, just with
                    // an empty frame collection.
                    channels.Add(linChannel);
                }

            }

            return channels;
        }

        /// <summary>
        /// Shared by the Rx and Tx loops so that both directions get the same header. IsStatic is
        /// always true. The identifier and payload length are cast to uint for the frame model.
        /// </summary>
        private static IFrame CreateFrame(IFxFrame frame, IBnObject parent, Data.Model.Bus.Enums.Direction direction)
        {
            return new Frame(frame.Name, parent)
            {
                Direction = direction,
                IsStatic = true,
                ID = (uint)frame.Identifier,
                ByteLength = (uint)frame.PayloadLength
            };
        }

        /// <summary>
        /// Rx frames are added before Tx frames. A frame listed in both maps produces two Frame
        /// entries that differ only in Direction. Each frame's PDUs inherit that direction.
        /// </summary>
        private static IFrames GetFrames(IBnObject parent, IFxChannel channel, string ecuName, string controllerName)
        {
            var frames = new BusConfigurationDocument.Frames(parent);

            // rx
            foreach (IFxFrame fxframe in channel.FramesRx.Values.Select(it => it))
            {
                var frame = CreateFrame(fxframe, parent, Data.Model.Bus.Enums.Direction.Rx);

                // The channel name is passed on separately because PDUs and signals need it for
                // the trace path and do not get it from their parent.
                frame.PDUs = GetPdus(frame, fxframe, Data.Model.Bus.Enums.Direction.Rx, ecuName, controllerName, channel.Name);
                frames.Add(frame);
            }

            // tx
            foreach (IFxFrame fxframe in channel.FramesTx.Values.Select(it => it))
            {
                var frame = CreateFrame(fxframe, parent, Data.Model.Bus.Enums.Direction.Tx);

                frame.PDUs = GetPdus(frame, fxframe, Data.Model.Bus.Enums.Direction.Tx, ecuName, controllerName, channel.Name);
                frames.Add(frame);
            }

            return frames;
        }

        /// <summary>
        /// Creates one LIN message per IPdu of the frame. Every message takes the frame's
        /// Identifier and PayloadLength rather than values of its own, so a frame carrying two PDUs
        /// yields two messages with the same ID and Length.
        /// </summary>
        private static IMessages GetPdus(IBnObject parent, IFxFrame frame, Data.Model.Bus.Enums.Direction direction, string ecuName, string controllerName, string channelName)
        {
            var pdus = new Messages(parent);

            foreach (IFxIPdu fxpdu in frame.IPdus.Values.Select(it => it))
            {
                var pdu = new LINArMessage(fxpdu.Name, parent)
                {
                    Direction = direction,
                    ID = (int)frame.Identifier,
                    Length = (int)frame.PayloadLength
                };

                // An empty signal collection is assigned before the variable infos are created. It
                // is replaced further down by the collection GetSignals fills.
                pdu.PhysicalSignals = new PhysicalSignals(pdu);
                pdu.RXVariableInfo = GenerateFrameRxVariableInfos(pdu);
                pdu.TXVariableInfo = GenerateFrameTxVariableInfos(pdu);

                pdu.PhysicalSignals = GetSignals(pdu, fxpdu, ecuName, controllerName, channelName, frame.Name, pdu.Name);

                pdus.Add(pdu);
            }

            return pdus;
        }

        /// <summary>
        /// The Rx and Tx helpers build separate instances of the same variable-info type, so the
        /// two directions never share one object.
        /// </summary>
        private static ILinMessageVariableInfo GenerateFrameRxVariableInfos(LINArMessage parent)
        {
            return new LINArMessageVariableInfo(parent);
        }

        private static ILinMessageVariableInfo GenerateFrameTxVariableInfos(LINArMessage parent)
        {
            return new LINArMessageVariableInfo(parent);
        }

        /// <summary>
        /// subpduName is optional. The only call here leaves it null, so Rx trace paths get the
        /// six-segment form.
        /// </summary>
        private static IPhysicalSignals GetSignals(IBnObject parent, IFxIPdu fxpdu, string ecuName, string controllerName, string channelName, string frameName, string pduName, string subpduName = null)
        {
            IPhysicalSignals signals = new PhysicalSignals(parent);

            foreach (IFxSignal fxSignal in fxpdu.Signals.Values.Select(it => it))
            {
                var signal = new LINArMessagePhysicalSignal(fxSignal.Name, parent);

                // Start bit, length, data type and byte layout come straight from the source
                // signal. The bit length is cast to int, and ConverterHelper maps the type and
                // byte order onto the model's enums.
                signal.DecodingInfo.SignalStartBit = fxSignal.StartBitPosition;
                signal.DecodingInfo.Length = (int)fxSignal.BitLength;
                signal.DecodingInfo.DataType = ConverterHelper.ToMmDataType(fxSignal.BaseDataType);
                signal.DecodingInfo.ByteLayout = ConverterHelper.ToMMByteLayout(fxSignal.ByteOrder);
                // Monitoring scaling is fixed at factor 1 and offset 0. The source signal's actual
                // conversion is stored through HandleScaling as compu scales or value-name pairs
                // instead.
                signal.DecodingInfo.MonitoringScalingInfo.Factor = 1;
                signal.DecodingInfo.MonitoringScalingInfo.Offset = 0;
                signal.DecodingInfo.Unit = fxSignal.Scaling.Unit;
                // The compu scale collection must exist before HandleScaling runs, because its
                // linear branches add to it.
                signal.CompuScales = new BusConfigurationDocument.LIN.LINPhysicalSignalCompuScales(signal);

                HandleScaling(fxSignal, signal);
                
                // The names gathered from every level above are handed over here to build the Rx
                // trace path. The Tx side needs only the signal.
                signal.RxVariableInfo = GetRxSignalVariableInfo(signal, ecuName, controllerName, channelName, frameName, pduName, subpduName);
                signal.TxVariableInfo = GetTxSignalVariableInfo(signal);
                
                signals.Add(signal);
            }
            return signals;
        }

        /// <summary>
        /// Chooses the mapping by ConversionType. Each case also type-checks the scaling object
        /// with a pattern match. If the object does not implement the expected interface, nothing
        /// is added and the signal keeps empty compu scales and value-name pairs.
        /// </summary>
        private static void HandleScaling(IFxSignal fxSignal, LINArMessagePhysicalSignal signal)
        {
            switch (fxSignal.Scaling.ConversionType)
            {
                case torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.ScalingType.TabVerb:
                    if (fxSignal.Scaling is IFxVerbalTableScaling verbalTableScaling)
                    {
                        foreach (var entry in verbalTableScaling.Table)
                        {
                            // A single-value table entry uses InValue as both the lower and the
                            // upper bound, in int and double form. InValue 3.0 gives (3, 3.0, 3,
                            // 3.0). The int cast truncates toward zero, so 2.7 gives 2 beside 2.7.
                            var signalValueNamePair = new PhysicalSignalValueNamePair(entry.OutValue, signal, (int)entry.InValue, entry.InValue, (int)entry.InValue, entry.InValue);
                            signal.DecodingInfo.ValueNamePairs.Add(signalValueNamePair);
                        }
                    }

                    break;
                case torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.ScalingType.Linear:
                    if (fxSignal.Scaling is IFxLinearScaling linearScaling)
                    {
                        var compuScale = new LINPhysicalSignalCompuScale(signal)
                        {

                            Scale = linearScaling.Factor,
                            Offset = linearScaling.Offset,
                            Unit = linearScaling.Unit,
                            LowerLimit = double.MinValue,
                            UpperLimit = double.MaxValue
                        };

                        signal.CompuScales.Add(compuScale);
                    }

                    break;
                case torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.ScalingType.TabVerbRange:
                    if (fxSignal.Scaling is IFxVerbalTableRangeScaling tabVerbRangeScaling)
                    {

                        foreach (var entry in tabVerbRangeScaling.Table)
                        {
                            // Range entries use MinValue and MaxValue as the bounds. A range from
                            // 1.5 to 4.9 yields the int bounds 1 and 4 next to the exact doubles.
                            var signalValueNamePair = new PhysicalSignalValueNamePair(entry.OutValue, signal, (int)entry.MinValue, entry.MinValue, (int)entry.MaxValue, entry.MaxValue);
                            signal.DecodingInfo.ValueNamePairs.Add(signalValueNamePair);
                        }
                    }
                    break;
                case torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.ScalingType.MultiScaling:

                    if (fxSignal.Scaling is IFxMultiScaling multiScaling)
                    {
                        // Entries are mapped like the top-level cases. Value-name pairs from all
                        // entries collect into one list, and each linear entry adds its own compu
                        // scale. An entry whose conversion type is not TabVerb, Linear or
                        // TabVerbRange adds nothing, including a nested MultiScaling.
                        foreach (IFxMultiScalingEntry entry in multiScaling.Scalings)
                        {
                            switch (entry.Scaling.ConversionType)
                            {
                                case torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.ScalingType.TabVerb:
                                    if (entry.Scaling is IFxVerbalTableScaling multiScalingVerbalTableScaling)
                                    {

                                        foreach (var verbEntry in multiScalingVerbalTableScaling.Table)
                                        {
                                            var signalValueNamePair = new PhysicalSignalValueNamePair(verbEntry.OutValue, signal, (int)verbEntry.InValue, verbEntry.InValue, (int)verbEntry.InValue, verbEntry.InValue);
                                            signal.DecodingInfo.ValueNamePairs.Add(signalValueNamePair);
                                        }
                                    }
                                    break;
                                case torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.ScalingType.Linear:
                                    if (entry.Scaling is IFxLinearScaling multiScalingLinearScaling)
                                    {
                                        // Unlike plain linear scaling, each entry keeps its own
                                        // lower and upper limits, so several compu scales can
                                        // split the raw range. For example, entries 0–100 and
                                        // 100–200 give two scales.
                                        var compuScale = new LINPhysicalSignalCompuScale(signal)
                                        {
                                            LowerLimit = entry.LowerLimit,
                                            UpperLimit = entry.UpperLimit,
                                            Scale = multiScalingLinearScaling.Factor,
                                            Offset = multiScalingLinearScaling.Offset,
                                            Unit = multiScalingLinearScaling.Unit
                                        };

                                        signal.CompuScales.Add(compuScale);
                                    }
                                    break;
                                case torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.ScalingType.TabVerbRange:
                                    if (entry.Scaling is IFxVerbalTableRangeScaling multiScalingVerbalTableRange)
                                    {
                                        foreach (var verbEntry in multiScalingVerbalTableRange.Table)
                                        {
                                            var signalValueNamePair = new PhysicalSignalValueNamePair(verbEntry.OutValue, signal, (int)verbEntry.MinValue, verbEntry.MinValue, (int)verbEntry.MaxValue, verbEntry.MaxValue);
                                            signal.DecodingInfo.ValueNamePairs.Add(signalValueNamePair);
                                        }
                                    }

                                    break;

                            }
                        }
                    }

                    break;

                case torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.ScalingType.TabIntp:
                    break;
                case torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.ScalingType.TabNoIntp:
                    break;
                case torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.ScalingType.RatFunc:
                    break;
                case torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums.ScalingType.Form:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The Rx variable is named after the signal and owned by the variable info it is assigned
        /// to.
        /// </summary>
        private static IPhysicalSignalVariableInfo GetRxSignalVariableInfo(PhysicalSignal signal, string ecuName, string controllerName, string channelName, string frameName, string pduName, string subpduName = null)
        {
            var vi = new LINArPhysicalSignalVariableInfo(signal);

            var name = signal.Name;
            // Null and empty subpduName both take the shorter form. With ECU "E", controller "C",
            // channel "Ch", frame "F", PDU "P" and signal "S" the path is "E/C/Ch/F/P/S". With
            // subpduName "SP" it becomes "E/C/Ch/F/P/SP/S".
            var trcpath =
              Extensions.IsNullOrEmpty(subpduName)
              ? $"{ecuName}/{controllerName}/{channelName}/{frameName}/{pduName}/{signal.Name}"
              : $"{ecuName}/{controllerName}/{channelName}/{frameName}/{pduName}/{subpduName}/{signal.Name}";

            var constant = new Variable(name, vi) { TrcPath = trcpath };
            vi.Constant = constant;
            return vi;
        }

        /// <summary>
        /// Builds the Tx variable the same way as the Rx one, but its trace path is the literal
        /// "trcPath" rather than one built from names. Every Tx variable therefore carries the same
        /// TrcPath.
        /// </summary>
        private static IPhysicalSignalVariableInfo GetTxSignalVariableInfo(PhysicalSignal signal)
        {
            var vi = new LINArPhysicalSignalVariableInfo(signal);
            var name = signal.Name;
            string value = "trcPath";
            var constant = new Variable(name, vi) { TrcPath = value };
            vi.Constant = constant;
            return vi;
        }
    }
}
