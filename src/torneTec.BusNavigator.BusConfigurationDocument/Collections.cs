/*
 * Each class fixes BnCollection to one element interface and adds the matching collection
 * interface, so the model's collection-typed properties can hold these classes. The parent is
 * passed straight to BnCollection.
 */
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// This is the type behind BusHardware.Controllers.
    /// </summary>
    public class Controllers(object parent) : BnCollection<IController>(parent), IControllers;

    public class CommunicationMatrices(object parent) : BnCollection<ICommunicationMatrix>(parent), ICommunicationMatrices;

    public class NetworkNodes(object parent) : BnCollection<INetworkNode>(parent), INetworkNodes;

    /// <summary>
    /// CANArNetworkNode.Channels takes this type.
    /// </summary>
    public class Channels(object parent) : BnCollection<IChannel>(parent), IChannels;

    public class Frames(object parent) : BnCollection<IFrame>(parent), IFrames;

    /// <summary>
    /// This serves both Frame.PDUs and CANArMessage.SubPDUs.
    /// </summary>
    public class Messages(object parent) : BnCollection<IMessage>(parent), IMessages;

    public class PhysicalSignals(object parent) : BnCollection<IPhysicalSignal>(parent), IPhysicalSignals;

    /// <summary>
    /// It holds IBaseGateway items for BusHardware.Gateways.
    /// </summary>
    public class Gateways(object parent) : BnCollection<IBaseGateway>(parent), IBaseGateways;

    public class PhysicalSignalValueNamePairs(object parent) : BnCollection<IPhysicalSignalValueNamePair>(parent), IPhysicalSignalValueNamePairs;
}
