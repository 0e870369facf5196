/*
 * Converts a FIBEX IPDU carried by an Ethernet socket into an alias Ethernet message, including
 * its sub-PDUs and physical signals. HandleSocketPdu builds the alias and then chooses, by
 * multiplex type, between GetSubPdus plus GetSignals or the selector signal plus
 * GetMultiplexedSubPdus. Every signal built by GetSignals gets receive-side variable info whose
 * trace path comes from EvaluateVariablePath. That method walks the parent chain upward from the
 * signal, and the ecuControllerName handed to HandleSocketPdu is inserted into the path at the
 * channel level.
 */
using System.Linq;

using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums;
using torneTec.BusNavigator.Data.Model.Bus;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.Ethernet;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using BnMessage = torneTec.BusNavigator.BusConfigurationDocument.Message;
using BnMessages = torneTec.BusNavigator.BusConfigurationDocument.Messages;
using BnPhysicalSignal = torneTec.BusNavigator.BusConfigurationDocument.PhysicalSignal;
using BnPhysicalSignalVariableInfo = torneTec.BusNavigator.BusConfigurationDocument.PhysicalSignalVariableInfo;
using EthernetPhysicalSignal = torneTec.BusNavigator.BusConfigurationDocument.Ethernet.EthernetPhysicalSignal;
using IEthernetMessage = torneTec.BusNavigator.Data.Model.Bus.Interfaces.Ethernet.IEthernetMessage;
using BnVariable = torneTec.BusNavigator.BusConfigurationDocument.Variable;
using IEthernetChannel = torneTec.BusNavigator.Data.Model.Bus.Interfaces.Ethernet.IEthernetChannel;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex.Ethernet
{
    internal static class SocketPart
    {
        /// <summary>
        /// The alias is created for the socket and refers to the given PDU. The FIBEX payload
        /// length is given in bits and is converted to bytes by ConverterHelper.
        /// </summary>
        internal static IAliasEthernetMessage HandleSocketPdu(IBnObject socket, IFxIPdu fxPdu, IEthernetMessage referencedPdu, string ecuControllerName)
        {
            AliasEthernetMessage createdEthernetPdu = new(socket, referencedPdu)
            {
                Direction = fxPdu.Direction,
                UniquePath = fxPdu.UniquePath,
                UniqueIdentifier = fxPdu.ID,
                Length = (int)ConverterHelper.ConvertBitCountToByteCount(fxPdu.PayloadLength)
            };

            // Only Single and Multiplex PDUs get sub-PDUs or signals here. For any other multiplex
            // type, the alias keeps whatever collections its constructor sets up.
            switch (fxPdu.MultiplexType)
            {
                case FxBusMultiplexTypeConstants.Single:
                    createdEthernetPdu.SubPDUs = GetSubPdus(createdEthernetPdu, fxPdu, ecuControllerName);
                    createdEthernetPdu.PhysicalSignals = GetSignals(createdEthernetPdu, fxPdu, ecuControllerName);
                    break;
                case FxBusMultiplexTypeConstants.Multiplex:
                {
                    // A multiplex PDU is expected to carry at most its selector signal. If
                    // GetSignals returned two or more signals, SingleOrDefault would throw an
                    // InvalidOperationException.
                    IPhysicalSignal? multiplexSignal = GetSignals(createdEthernetPdu, fxPdu, ecuControllerName)?.SingleOrDefault();
                    if (multiplexSignal != null)
                    {
                        createdEthernetPdu.PhysicalSignals.Add(multiplexSignal);
                    }

                    createdEthernetPdu.SubPDUs = GetMultiplexedSubPdus(createdEthernetPdu, fxPdu, ecuControllerName);
                    break;
                }
            }

            return createdEthernetPdu;
        }
        
        /// <summary>
        /// Returns an empty container unless fxPdu is also an IFxMultiplexedIPdu. Each sub-PDU
        /// found is flagged Ethernet and DynamicPDU, and has no switch code.
        /// </summary>
        private static IMessages GetSubPdus(IBnObject parent, IFxIPdu fxPdu, string ecuControllerName)
        {
            BnMessages subPduContainer = new(parent);
            if (fxPdu is IFxMultiplexedIPdu multiplexedPdu)
            {
                foreach (IFxSwitchedIPdu fxSwitchedIPdu in multiplexedPdu.SubIPdus.Values)
                {
                    EthernetMessage pdu = new EthernetMessage(fxSwitchedIPdu.Name, parent)
                    {
                        Direction = fxSwitchedIPdu.Direction,
                        MessageType = MessageType.Ethernet | MessageType.DynamicPDU,
                        Length = (int)ConverterHelper.ConvertBitCountToByteCount(fxSwitchedIPdu.PayloadLength)
                    };
                    pdu.PhysicalSignals = GetSignals(pdu, fxSwitchedIPdu, ecuControllerName);
                    subPduContainer.Add(pdu);
                }
            }

            return subPduContainer;
        }
        
        /// <summary>
        /// Every sub-PDU takes the UniquePath of the outer PDU rather than one of its own. Its
        /// MessageType flags are extended to match its multiplex type.
        /// </summary>
        private static IMessages GetMultiplexedSubPdus(IEthernetMessage parent, IFxIPdu fxpdu, string ecuControllerName)
        {
            BnMessages subPduContainer = new(parent);
            if (fxpdu is IFxMultiplexedIPdu multiplexedPDU)
            {
                foreach (var fxSwitchedIPdu in multiplexedPDU.SubIPdus.Values)
                {
                    EthernetMessage pdu = new EthernetMessage(fxSwitchedIPdu.Name, parent)
                    {
                        Direction = fxSwitchedIPdu.Direction,
                        MessageType = MessageType.Ethernet,
                        UniquePath = fxpdu.UniquePath,
                        Length = (int)ConverterHelper.ConvertBitCountToByteCount(fxSwitchedIPdu.PayloadLength)
                    };
                    switch (fxSwitchedIPdu.MultiplexType)
                    {
                        // A switched part records its switch code on the sub-PDU and on each of
                        // its signals. For example, switch code 3 sets ModeIndex 3 and replaces
                        // the default of -1 from GetSignals. This ties the signals to that value
                        // of the selector.
                        case FxBusMultiplexTypeConstants.MultiplexSwitchedIPDU:
                            pdu.MessageType |= MessageType.MultiplexedPDU;
                            pdu.PhysicalSignals = GetSignals(pdu, fxSwitchedIPdu, ecuControllerName);
                            pdu.SwitchCode = (int)fxSwitchedIPdu.SwitchCode;
                            foreach (IPhysicalSignal physicalSignal in pdu.PhysicalSignals)
                            {
                                physicalSignal.DecodingInfo.ModeIndex = (int)fxSwitchedIPdu.SwitchCode;
                            }
                            break;
                        // Any sub-PDU type other than switched or static is still added, but only
                        // with the Ethernet flag and no signals set here.
                        case FxBusMultiplexTypeConstants.MultiplexStaticIPDU:
                            pdu.MessageType |= MessageType.MultiplexedStaticPDU;
                            pdu.PhysicalSignals = GetSignals(pdu, fxSwitchedIPdu, ecuControllerName);
                            break;
                    }
                    subPduContainer.Add(pdu);
                }
            }
            return subPduContainer;
        }
        
        /// <summary>
        /// Builds one EthernetPhysicalSignal for each FIBEX signal, parented to the given message.
        /// The monitoring scaling is identity (factor 1, offset 0). ModeIndex -1 means the signal
        /// is not bound to any switch code. Only receive-side variable info is created;
        /// TxVariableInfo stays null.
        /// </summary>
        private static IPhysicalSignals GetSignals(IBnObject parent, IFxIPdu fxpdu, string ecuControllerName)
        {
            IPhysicalSignals retVal = new PhysicalSignals(parent);
            foreach (IFxSignal fxSignal in fxpdu.Signals.Values.Select(c => c))
            {
                EthernetPhysicalSignal signal = new EthernetPhysicalSignal(fxSignal.Name, parent)
                {
                    DecodingInfo =
                    {
                        SignalStartBit = fxSignal.StartBitPosition,
                        Length = (int)fxSignal.BitLength,
                        DataType = ConverterHelper.ToMmDataType(fxSignal.BaseDataType),
                        ByteLayout = ConverterHelper.ToMMByteLayout(fxSignal.ByteOrder),
                        MonitoringScalingInfo =
                        {
                            Factor = 1.0,
                            Offset = 0
                        },
                        Unit = fxSignal.Scaling.Unit,
                        IsModeManager = false,
                        ModeIndex = -1,
                        ValueNamePairs = null
                    },                    
                    TxVariableInfo = null
                };
                // This must run after the signal exists with its parent set, because the path is
                // built by walking signal.Parent upward.
                signal.RxVariableInfo = GetRxSignalVariableInfo(signal, ecuControllerName);
                retVal.Add(signal);
            }
            return retVal;
        }
        
        /// <summary>
        /// The variable is named after the signal and is stored as the info's Constant. Path
        /// building starts from an empty path, so the first segment gets a trailing slash, which
        /// EvaluateVariablePath trims at the end.
        /// </summary>
        private static IPhysicalSignalVariableInfo GetRxSignalVariableInfo(EthernetPhysicalSignal signal, string ecuControllerName)
        {
                BnPhysicalSignalVariableInfo signalVariableInfo = new BnPhysicalSignalVariableInfo(signal);
                string name = signal.Name;
                string path = string.Empty;

                string varTrcPath = EvaluateVariablePath(signal, ref path, ecuControllerName);

                
                BnVariable variable = new BnVariable(name, signalVariableInfo)
                {
                    TrcPath = varTrcPath
                };
                signalVariableInfo.Constant = variable;


                return signalVariableInfo;
            }
        
        /// <summary>
        /// Recursive: each level prepends its own segment and then moves to its parent, stopping
        /// once an INetworkNode has been added. Every ancestor up to that node must be an
        /// IBnNamedObject, or the cast below throws. Example: signal S in PDU P under Rx socket Sk
        /// on channel Ch with ecuControllerName E. The path grows as S/, then P/S/, then
        /// RX/Sk/P/S/, then E/Ch/RX/Sk/P/S/. If the channel's parent is a node N, the result is
        /// N/E/Ch/RX/Sk/P/S.
        /// </summary>
        private static string EvaluateVariablePath(IBnNamedObject currentBnObject, ref string path, string ecuControllerName)
        {
            if (currentBnObject is IEthernetChannel ethernetChannel)
            {
                path = $"{ecuControllerName}/{currentBnObject.Name}/{path}";
            }
            else if (currentBnObject.Parent is IEthernetChannel channel)
            {
                if (currentBnObject is ISocket socket)
                {
                    // A socket whose SocketType is neither Tx nor Rx adds no segment, so its name
                    // is left out of the path.
                    switch (socket.SocketType)
                    {
                        case SocketType.Tx:
                            path = $"TX/" + currentBnObject.Name + "/" + path;
                            break;
                        case SocketType.Rx:
                            path = $"RX/" + currentBnObject.Name + "/" + path;
                            break;
                    }
                }
                else
                {
                    path = currentBnObject.Name + "/" + path;
                }
            }
            else
            {
                path = currentBnObject.Name + "/" + path;
            }

            if (!(currentBnObject is INetworkNode))
            {
                return EvaluateVariablePath((IBnNamedObject)currentBnObject.Parent, ref path, ecuControllerName);
            }
            // Only the trailing slash is removed. The path is returned from the network node
            // level, and that node's name is already included.
            return path.TrimEnd('/');
        }        
    }
}
