/*
 * Interfaces of the bus object tree: a controller holds communication matrices, a matrix holds
 * network nodes and messages, a node holds channels, a frame holds PDUs, and a message holds
 * physical signals and sub-PDUs. Each collection is an IBnCollection, which is the parent of its
 * items.
 */
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace torneTec.BusNavigator.Data.Model.Bus.Interfaces
{
    public interface IController : IBnNamedObject
    {
        string Identifier { get; set; }

        ICommunicationMatrices CommunicationMatrices { get; set; }
    }

    public interface ICommunicationMatrix : IBnNamedObject
    {
        string SourceDBCFile { get; set; }

        INetworkNodes NetworkNodes { get; set; }

        IMessages BusMessages { get; set; }
    }

    public interface INetworkNode : IBnNamedObject
    {
        IChannels Channels { get; set; }
    }

    public interface IChannel : IBnNamedObject
    {
        string ID { get; set; }
    }

    public interface IFrame : IBnNamedObject
    {
        /// <summary>
        /// Kept as text here. IBmFrame redeclares ID as a uint with new, so the ID a caller gets
        /// depends on the static type it reads it through.
        /// </summary>
        string ID { get; set; }

        Direction Direction { get; set; }

        IMessages PDUs { get; set; }
    }

    public interface IMessage : IBnNamedObject
    {
        Direction Direction { get; set; }

        MessageType MessageType { get; set; }

        int Length { get; set; }

        IPhysicalSignals PhysicalSignals { get; set; }

        /// <summary>
        /// Messages of the same type, so a message can contain messages to any depth.
        /// </summary>
        IMessages SubPDUs { get; set; }
    }

    public interface IPhysicalSignal : IBnNamedObject
    {
        /// <summary>
        /// Get-only here; IBmPhysicalSignal restates the same getter.
        /// </summary>
        ISignalDecodingInfo DecodingInfo { get; }
    }

    public interface IControllers : IBnCollection<IController>
    {
    }

    public interface ICommunicationMatrices : IBnCollection<ICommunicationMatrix>
    {
    }

    public interface INetworkNodes : IBnCollection<INetworkNode>
    {
    }

    public interface IChannels : IBnCollection<IChannel>
    {
    }

    public interface IFrames : IBnCollection<IFrame>
    {
    }

    public interface IMessages : IBnCollection<IMessage>
    {
    }

    public interface IPhysicalSignals : IBnCollection<IPhysicalSignal>
    {
    }
}
