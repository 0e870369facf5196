/*
 * Builds an Ethernet bus model from a FIBEX variable description: one hardware object with a
 * single controller, one communication matrix per cluster, then network nodes, channels, two
 * levels of sockets, and PDUs. Each builder creates a collection whose parent is the object one
 * level up, then fills it by walking the matching FIBEX dictionary, so the call chain follows the
 * depth of the tree. Direct sockets come from a channel's receiving and sending sides and carry no
 * PDUs; the sockets nested under them carry the PDUs. Each PDU is split into a channel-level
 * message and a socket-level alias, linked back to each other.
 */
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.Ethernet;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Ethernet;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.Ethernet;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Extensions;
using torneTec.BusNavigator.Data.Model.Features;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using static torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions.EnumerableExtensions;
using static torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions.EnumExtensions;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex.Ethernet
{
    /// <summary>
    /// GetHardware is the only entry point; every other method is a private step reached through it
    /// in a fixed chain.
    /// </summary>
    static class EthVarDescConverter
    {
        #region Constants

        /// <summary>
        /// Used as the name of the hardware object.
        /// </summary>
        private const string EthernetInterfaces = "Ethernet-Interfaces";
        /// <summary>
        /// Used as both the name and the Identifier of the one controller created.
        /// </summary>
        private const string EthernetController = "Ethernet-Controller";

        #endregion

        #region Public methods

        public static IHardware GetHardware(IBnObject parent, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            // A fresh GUID on each call, so two conversions of the same description give hardware
            // objects with different unique IDs.
            string uniqueID = Guid.NewGuid().ToString();
            EthernetHardware hardware = new EthernetHardware(parent, EthernetInterfaces, 0, uniqueID);
            hardware.Controllers = GetControllers(hardware, variableDescriptionInfo);
            return hardware;
        }
        #endregion

        #region Private methods

        private static IControllers GetControllers(IBnObject parent, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            // Only one controller is ever created, with UniqueID fixed at 1; all clusters end up
            // as matrices under it.
            EthernetController ethernetController = new EthernetController(parent, EthernetController)
            {
                Identifier = EthernetController,
                UniqueID = 1
            };
            ethernetController.CommunicationMatrices = GetCommunicationMatrices(ethernetController, variableDescriptionInfo);
            Controllers controllers = new Controllers(parent);
            controllers.Add(ethernetController);
            return controllers;
        }

        private static ICommunicationMatrices GetCommunicationMatrices(IBnObject parent, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
        {
            CommunicationMatrices communicationMatrices = new CommunicationMatrices(parent);
            // One matrix per FIBEX cluster, named after the cluster; every matrix gets the same
            // source file name and DatabaseID 1.
            foreach (var fxCluster in variableDescriptionInfo.System.FxClusters.Values)
            {
                CommunicationMatrix ethernetCommunicationMatrix = new CommunicationMatrix(fxCluster.Name, parent)
                {
                    SourceDBCFile = variableDescriptionInfo.System.FileName,
                    DatabaseID = 1
                };
                // Protocol and BitCountingPolicy use null-conditional mapping, so a cluster
                // without them leaves the setting null rather than failing.
                ethernetCommunicationMatrix.CommunicationMatrixSettings = new CommunicationMatrixSettings
                {
                    ProtocolVersion = fxCluster.ProtocolVersion,
                    MaxFrameLength = fxCluster.MaxFrameLength,
                    IsHighLowBitOrder = fxCluster.IsHighLowBitOrder,
                    Protocol = fxCluster.Protocol?.ToBusType(),
                    BitCountingPolicy = fxCluster.BitCountingPolicy?.MapEnum<BitCountingPolicy>(),
                    Speed = fxCluster.Speed,
                    CanFdBaudrate = fxCluster.CanFdBaudrate
                };
                ethernetCommunicationMatrix.VariableInfo = new EthernetMatrixVariableInfo(ethernetCommunicationMatrix);
                ethernetCommunicationMatrix.NetworkNodes = GetNetworkNodes(ethernetCommunicationMatrix, fxCluster);
                communicationMatrices.Add(ethernetCommunicationMatrix);
            }
            return communicationMatrices;
        }

        private static INetworkNodes GetNetworkNodes(IBnObject parent, IFxCluster cluster)
        {
            NetworkNodes networkNodes = new NetworkNodes(parent);

            // Nodes are parented to the communication matrix, not to the NetworkNodes collection.
            foreach (var fxNetworkNode in cluster.NetworkNodes.Values)
            {
                EthernetNetworkNode networkNode = new EthernetNetworkNode(fxNetworkNode.Name, parent);
                networkNode.Channels = GetChannels(networkNode, fxNetworkNode);
                networkNodes.Add(networkNode);
            }

            return networkNodes;
        }
        
        private static IChannels GetChannels(IBnObject parent, IFxNetworkNode fxNetworkNode)
        {
            Channels channels = new Channels(parent);

            // Channels of all controllers of a node are flattened into one Channels collection,
            // parented to the network node.
            foreach (IFxController fxController in fxNetworkNode.Controllers.Values)
            {
                // The FIBEX controller name is passed down through both socket levels until it
                // reaches SocketPart.HandleSocketPdu.
                string controllerName = fxController.Name;

                // Cast throws InvalidCastException if any channel of the controller is not an
                // IFxEthernetChannel, so this path assumes Ethernet-only controllers.
                foreach (IFxEthernetChannel fxEthernetChannel in fxController.Channels.Values.Cast<IFxEthernetChannel>())
                {
                    EthernetChannel networkChannel = new EthernetChannel(parent)
                    {
                        Name = fxEthernetChannel.Name,
                        ID = fxEthernetChannel.ID,
                        VlanIdentifier = fxEthernetChannel.VlanIdentifier
                    };

                    channels.Add(networkChannel);

                    networkChannel.Sockets = GetDirectSockets(networkChannel, fxEthernetChannel, controllerName);
                }
            }
            return channels;
        }

        private static EthernetSockets GetDirectSockets(IBnObject parent, IFxEthernetChannel channel, string ecuControllerName)
        {
            EthernetSockets ethernetSockets = new EthernetSockets(parent);
            List<IFxSocket> fxSockets = new List<IFxSocket>();

            // The null-conditional skips a missing receiving or sending side; receiving sockets
            // are collected first, so they precede sending sockets in the result.
            channel.Receiving?
                .Sockets.Values
                .ForEach(fxSocket =>
                {
                    fxSockets.Add(fxSocket);
                });

            channel.Sending?
                .Sockets.Values
                .ForEach(fxSocket =>
                {
                    fxSockets.Add(fxSocket);
                });

            foreach (IFxSocket fxSocket in fxSockets)
            {
                EthernetSocket ethernetSocket = CreateEthernetSocket(parent, fxSocket);
                // Overwrites the Udp or Tcp value set in CreateEthernetSocket: a socket whose
                // FIBEX parent is the sending side becomes Tx, and every other socket becomes Rx.
                ethernetSocket.SocketType = fxSocket.Parent == channel.Sending ? SocketType.Tx : SocketType.Rx;

                ethernetSockets.Add(ethernetSocket);
                // Direct sockets get an empty message list; their PDUs are attached to the nested
                // sockets built next.
                ethernetSocket.BusMessages = new Messages(ethernetSocket);
                ethernetSocket.Sockets = GetIndirectSockets(ethernetSocket, fxSocket, ecuControllerName);
            }
            return ethernetSockets;
        }

        private static ISockets GetIndirectSockets(IBnObject parent, IFxSocket parentSocket, string ecuControllerName)
        {
            EthernetSockets sockets = new EthernetSockets(parent);

            foreach (IFxSocket fxSocket in parentSocket.Sockets.Values)
            {
                // Nested sockets are parented to the direct socket; only this one level is walked,
                // and the nested sockets' own Sockets dictionaries are not read.
                EthernetSocket socket = CreateEthernetSocket(parent, fxSocket);

                sockets.Add(socket);
                socket.BusMessages = GetPdus(socket, fxSocket, ecuControllerName);
            }
            return sockets;
        }

        private static IMessages GetPdus(IBnObject parent, IFxSocket socket, string ecuControllerName)
        {
            // The socket's parent chain, set by the constructors above, leads from nested socket
            // to direct socket to EthernetChannel, which is the channel looked up here for all
            // PDUs of this socket.
            IEthernetChannel ethernetChannel = parent.GetParent<IEthernetChannel>();
            Messages busMessages = new Messages(parent);

            foreach (var fibexPdu in socket.Pdus.Values)
            {
                // Messages come out in the order of the socket's Pdus dictionary values.
                IAliasEthernetMessage socketPdu = HandlePdu(parent, fibexPdu, ethernetChannel, ecuControllerName);

                busMessages.Add(socketPdu);
            }

            return busMessages;
        }

        private static IAliasEthernetMessage HandlePdu(IBnObject socket, IFxIPdu fibexPdu, IEthernetChannel ethernetChannel, string ecuControllerName)
        {
              // ChannelPart supplies the channel-level message for this PDU and channel;
              // SocketPart then builds the socket-side alias from it, so the channel message must
              // exist before the alias is made.
              IEthernetMessage channelPdu = ChannelPart.HandleAndGetOrCreateChannelPdu(fibexPdu, ethernetChannel);
              IAliasEthernetMessage socketPdu = SocketPart.HandleSocketPdu(socket, fibexPdu, channelPdu, ecuControllerName);

              // Registers the alias on the channel message, so the channel message records each
              // socket alias that refers to it.
              channelPdu.IncomingReferences.Add(socketPdu);

              return socketPdu;
        }

        private static EthernetSocket CreateEthernetSocket(IBnObject parent, IFxSocket fxSocket)
        {
            // Optional enum settings map only when present and stay null otherwise, while
            // AddressFamily is always mapped; SocketType is Udp only for FxSocketTypeUdp, and any
            // other FIBEX type becomes Tcp.
            return new EthernetSocket(fxSocket.Name, parent)
            {
                SocketSettings = new SocketSettings
                {
                    AddressingType = fxSocket.SocketSettings.AddressingType?.MapEnum<AddressingType>(),
                    TransportProtocolType = fxSocket.SocketSettings.TransportProtocolType?.MapEnum<TransportProtocolType>(),
                    PortNumber = fxSocket.SocketSettings.PortNumber,
                    IsPortNumberDynamicallyAssigned = fxSocket.SocketSettings.IsPortNumberDynamicallyAssigned,
                    IpAddress = fxSocket.SocketSettings.IpAddress,
                    Ipv4AddressSource = fxSocket.SocketSettings.Ipv4AddressSource?.MapEnum<Ipv4AddressSource>(),
                    Ipv6AddressSource = fxSocket.SocketSettings.Ipv6AddressSource?.MapEnum<Ipv6AddressSource>(),
                    NetworkMask = fxSocket.SocketSettings.NetworkMask,
                    DefaultGateway = fxSocket.SocketSettings.DefaultGateway,
                    IpAddressPrefixLength = fxSocket.SocketSettings.IpAddressPrefixLength,
                    AddressFamily = fxSocket.SocketSettings.AddressFamily.MapEnum<AddressFamily>()
                },
                SocketType = fxSocket.SocketType == FxESocketType.FxSocketTypeUdp ? SocketType.Udp : SocketType.Tcp
            };
        }

        #endregion
    }
}
