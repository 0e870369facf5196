/*
 * Maps a variable description file onto classes that XmlSerializer fills: elements and attributes
 * become the public lists and properties, and where one list or property accepts several element
 * names, the name picks the subclass. Parent links are not part of the XML, so after reading, Link
 * has to run from each cluster down through the Children each class lists. Only after that do
 * GetParent, a PDU's Direction and UniquePath, and a direction group's Direction work. The
 * interface members give dictionaries keyed by ID or name that are built anew on each access, so
 * changing them leaves the lists unchanged.
 */
using System.Xml.Serialization;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    /// <summary>
    /// A variable description file (.vdx): the clusters with their ECUs, controllers, channels, frames, PDUs and signals,
    /// each signal with its TRC path. Read with XmlSerializer; <see cref="VariableDescriptionInfoService"/> links the parents.
    /// </summary>
    [XmlRoot("VariableDescription")]
    public class FxSystem : ISystem, IFlexRayVariableDescriptionInfo
    {
        /// <summary>
        /// Each Cluster element becomes one FxCluster in file order; without any, the list stays
        /// empty.
        /// </summary>
        [XmlElement("Cluster")]
        public List<FxCluster> Clusters { get; set; } = [];

        /// <summary>
        /// The path of the file read.
        /// </summary>
        [XmlIgnore]
        public string FileName { get; set; }

        /// <summary>
        /// Keyed by cluster Name, not ID; ToDictionary throws on two clusters with the same name or
        /// on a missing name.
        /// </summary>
        Dictionary<string, IFxCluster> ISystem.FxClusters => Clusters.ToDictionary(cluster => cluster.Name, cluster => (IFxCluster)cluster);

        ISystem IFlexRayVariableDescriptionInfo.System => this;
    }

    /// <summary>
    /// Base of every node that takes part in the parent tree; types outside it, such as socket
    /// settings and table entries, never get a Parent.
    /// </summary>
    public abstract class FxObject : IFxObject
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string ID { get; set; }

        /// <summary>
        /// Not read from the file; it stays null until Link sets it, and is null for clusters after
        /// Link too.
        /// </summary>
        [XmlIgnore]
        public IFxObject Parent { get; set; }

        /// <summary>
        /// The nodes that Link descends into; a class that does not override it is a leaf, as a
        /// timing or a plain scaling is.
        /// </summary>
        protected virtual IEnumerable<FxObject> Children => [];

        /// <summary>
        /// Starts at Parent, so the object itself never matches; gives the nearest ancestor of type
        /// T, or null when none is found. A signal asking for IFxCluster passes its PDU, frame,
        /// channel, controller and ECU first.
        /// </summary>
        public T GetParent<T>()
        {
            for (IFxObject parent = Parent; parent != null; parent = parent.Parent)
            {
                if (parent is T found)
                {
                    return found;
                }
            }

            return default;
        }

        /// <summary>
        /// Depth-first: the node takes its parent before its children are linked to it; the service
        /// calls it with null on each cluster.
        /// </summary>
        internal void Link(IFxObject parent)
        {
            Parent = parent;
            foreach (FxObject child in Children)
            {
                child.Link(this);
            }
        }
    }

    internal static class FxMaps
    {
        /// <summary>
        /// Builds a new dictionary keyed by ID on each call; ToDictionary throws on a duplicate or
        /// missing ID.
        /// </summary>
        internal static Dictionary<string, T> ById<T>(this IEnumerable<T> items) where T : IFxObject => items.ToDictionary(item => item.ID);
    }

    public class FxCluster : FxObject, IFxCluster
    {
        [XmlAttribute]
        public FxBusClusterTypeConstants ClusterType { get; set; }

        /// <summary>
        /// This property and the others without XmlAttribute are child elements; a nullable one
        /// stays null when its element is absent.
        /// </summary>
        public FxEProtocol? Protocol { get; set; }

        public string ProtocolVersion { get; set; }

        public long? Speed { get; set; }

        public long? CanFdBaudrate { get; set; }

        public long? MaxFrameLength { get; set; }

        public bool? IsHighLowBitOrder { get; set; }

        public FxEBitCountingPolicy? BitCountingPolicy { get; set; }

        [XmlElement("Ecu")]
        public List<FxEcu> Ecus { get; set; } = [];

        /// <summary>
        /// ECUs keyed by their ID.
        /// </summary>
        Dictionary<string, IFxNetworkNode> IFxCluster.NetworkNodes => Ecus.ById<IFxNetworkNode>();

        protected override IEnumerable<FxObject> Children => Ecus;
    }

    public class FxEcu : FxObject, IFxNetworkNode
    {
        /// <summary>
        /// Both element names go into the one list in file order; FlexRayController yields
        /// FxFlexRayController.
        /// </summary>
        [XmlElement("Controller", typeof(FxController))]
        [XmlElement("FlexRayController", typeof(FxFlexRayController))]
        public List<FxController> Controllers { get; set; } = [];

        Dictionary<string, IFxController> IFxNetworkNode.Controllers => Controllers.ById<IFxController>();

        protected override IEnumerable<FxObject> Children => Controllers;
    }

    public class FxController : FxObject, IFxController
    {
        /// <summary>
        /// Plain, FlexRay and Ethernet channels share this list; the element name picks the class.
        /// </summary>
        [XmlElement("Channel", typeof(FxChannel))]
        [XmlElement("FlexRayChannel", typeof(FxFlexRayChannel))]
        [XmlElement("EthernetChannel", typeof(FxEthernetChannel))]
        public List<FxChannel> Channels { get; set; } = [];

        Dictionary<string, IFxChannel> IFxController.Channels => Channels.ById<IFxChannel>();

        protected override IEnumerable<FxObject> Children => Channels;
    }

    /// <summary>
    /// FxFrameExtensions matches PKeySlotId against the slot IDs of a frame's timings to tell sync
    /// and startup frames.
    /// </summary>
    public class FxFlexRayController : FxController, IFxFlexRayController
    {
        [XmlAttribute]
        public int PKeySlotId { get; set; }

        [XmlAttribute]
        public bool PKeySlotUsedForStartup { get; set; }

        [XmlAttribute]
        public bool PKeySlotUsedForSync { get; set; }
    }

    public class FxChannel : FxObject, IFxChannel
    {
        [XmlElement("Frame")]
        public List<FxFrame> Frames { get; set; } = [];

        Dictionary<string, IFxFrame> IFxChannel.Frames => Frames.ById<IFxFrame>();

        /// <summary>
        /// Only frames whose Direction attribute is Rx; those with any other value are left out of
        /// both this and FramesTx.
        /// </summary>
        Dictionary<string, IFxFrame> IFxChannel.FramesRx => Frames.Where(frame => frame.Direction == Direction.Rx).ById<IFxFrame>();

        Dictionary<string, IFxFrame> IFxChannel.FramesTx => Frames.Where(frame => frame.Direction == Direction.Tx).ById<IFxFrame>();

        /// <summary>
        /// Top-level PDUs of all frames; DistinctBy keeps the first PDU of each ID, so one carried
        /// by two frames appears once, and switched sub-PDUs are not included.
        /// </summary>
        Dictionary<string, IFxIPdu> IFxChannel.Pdus => Frames.SelectMany(frame => frame.Pdus).DistinctBy(pdu => pdu.ID).ById<IFxIPdu>();

        protected override IEnumerable<FxObject> Children => Frames;
    }

    public class FxFlexRayChannel : FxChannel, IFxFlexRayChannel
    {
        /// <summary>
        /// A or B.
        /// </summary>
        [XmlAttribute]
        public string ChannelName { get; set; }
    }

    public class FxEthernetChannel : FxChannel, IFxEthernetChannel
    {
        /// <summary>
        /// Null when the channel has no VlanIdentifier element.
        /// </summary>
        public uint? VlanIdentifier { get; set; }

        /// <summary>
        /// Each group is optional in the file and null when absent.
        /// </summary>
        public FxDirectionGroup Receiving { get; set; }

        public FxDirectionGroup Sending { get; set; }

        IFxDirectionGroup IFxEthernetChannel.Receiving => Receiving;

        IFxDirectionGroup IFxEthernetChannel.Sending => Sending;

        /// <summary>
        /// OfType drops absent groups, so Link never reaches a null; linking them gives each group
        /// this channel as Parent, which their Direction needs.
        /// </summary>
        protected override IEnumerable<FxObject> Children => base.Children.Concat(new[] { Receiving, Sending }.OfType<FxObject>());
    }

    /// <summary>
    /// The sockets of an Ethernet channel that receive, or those that send.
    /// </summary>
    public class FxDirectionGroup : FxObject, IFxDirectionGroup
    {
        [XmlElement("Socket")]
        public List<FxSocket> Sockets { get; set; } = [];

        /// <summary>
        /// Tx when this is the channel's Sending group, otherwise Rx; it casts Parent, so Link must
        /// have run and the group must sit under an Ethernet channel.
        /// </summary>
        Direction IFxDirectionGroup.Direction => ((FxEthernetChannel)Parent).Sending == this ? Direction.Tx : Direction.Rx;

        Dictionary<string, IFxSocket> IFxDirectionGroup.Sockets => Sockets.ById<IFxSocket>();

        protected override IEnumerable<FxObject> Children => Sockets;
    }

    /// <summary>
    /// A socket with its settings, its PDUs and the sockets it reaches.
    /// </summary>
    public class FxSocket : FxObject, IFxSocket
    {
        [XmlAttribute]
        public FxESocketType SocketType { get; set; }

        /// <summary>
        /// Stays an empty settings object, not null, when the element is absent.
        /// </summary>
        public FxSocketSettings SocketSettings { get; set; } = new();

        /// <summary>
        /// Nested Socket elements are the sockets this one reaches; they are linked with this
        /// socket as Parent, so the tree can go deeper than one socket.
        /// </summary>
        [XmlElement("Socket")]
        public List<FxSocket> Sockets { get; set; } = [];

        [XmlElement("Pdu", typeof(FxPdu))]
        [XmlElement("MultiplexedPdu", typeof(FxMultiplexedPdu))]
        public List<FxPdu> Pdus { get; set; } = [];

        IFxSocketSettings IFxSocket.SocketSettings => SocketSettings;

        Dictionary<string, IFxSocket> IFxSocket.Sockets => Sockets.ById<IFxSocket>();

        Dictionary<string, IFxIPdu> IFxSocket.Pdus => Pdus.ById<IFxIPdu>();

        /// <summary>
        /// A PDU here gets this socket as Parent; its Direction is then found by walking up through
        /// any enclosing sockets to the direction group.
        /// </summary>
        protected override IEnumerable<FxObject> Children => Sockets.Concat<FxObject>(Pdus);
    }

    /// <summary>
    /// Not an FxObject, so it is not linked; the nullable fields stay null when absent, while
    /// AddressFamily takes its enum default.
    /// </summary>
    public class FxSocketSettings : IFxSocketSettings
    {
        public FxAddressingType? AddressingType { get; set; }

        public FxTransportProtocolType? TransportProtocolType { get; set; }

        public uint? PortNumber { get; set; }

        public bool? IsPortNumberDynamicallyAssigned { get; set; }

        public string IpAddress { get; set; }

        public FxIpv6AddressSource? Ipv6AddressSource { get; set; }

        public FxIpv4AddressSource? Ipv4AddressSource { get; set; }

        public string NetworkMask { get; set; }

        public string DefaultGateway { get; set; }

        public uint? IpAddressPrefixLength { get; set; }

        public FxAddressFamily AddressFamily { get; set; }
    }

    public class FxFrame : FxObject, IFxFrame
    {
        [XmlAttribute]
        public long Identifier { get; set; }

        /// <summary>
        /// In bytes.
        /// </summary>
        [XmlAttribute]
        public long PayloadLength { get; set; }

        [XmlAttribute]
        public Direction Direction { get; set; }

        [XmlAttribute]
        public FrameSchedule FrameSchedule { get; set; }

        [XmlAttribute]
        public bool GenericRawByteAccessAvailable { get; set; }

        /// <summary>
        /// At most one triggering element, CanTriggering or FlexRayTriggering; null when the frame
        /// has neither.
        /// </summary>
        [XmlElement("CanTriggering", typeof(FxCanFrameTriggering))]
        [XmlElement("FlexRayTriggering", typeof(FxFlexRayFrameTriggering))]
        public FxFrameTriggering Triggering { get; set; }

        [XmlElement("Pdu", typeof(FxPdu))]
        [XmlElement("MultiplexedPdu", typeof(FxMultiplexedPdu))]
        public List<FxPdu> Pdus { get; set; } = [];

        IFxFrameTriggering IFxFrame.Triggering => Triggering;

        Dictionary<string, IFxIPdu> IFxFrame.IPdus => Pdus.ById<IFxIPdu>();

        /// <summary>
        /// Linking the triggering lets a timing reach its frame, and through it the cluster, with
        /// GetParent.
        /// </summary>
        protected override IEnumerable<FxObject> Children => Pdus.Concat<FxObject>(new[] { Triggering }.OfType<FxObject>());
    }

    /// <summary>
    /// Has no members of its own; it gives the two triggering kinds one property type on the frame.
    /// </summary>
    public abstract class FxFrameTriggering : FxObject, IFxFrameTriggering;

    public class FxCanFrameTriggering : FxFrameTriggering, IFxCanFrameTriggering
    {
        /// <summary>
        /// 29 bit identifier.
        /// </summary>
        [XmlAttribute]
        public bool ExtendedAddressing { get; set; }

        [XmlAttribute]
        public int LowerId { get; set; }

        [XmlAttribute]
        public int UpperId { get; set; }

        [XmlAttribute]
        public bool TxBitRateSwitch { get; set; }

        [XmlAttribute]
        public FxECanFrameTxBehavior CanFrameTxBehavior { get; set; }
    }

    public class FxFlexRayFrameTriggering : FxFrameTriggering, IFxFlexRayFrameTriggering
    {
        [XmlElement("Timing")]
        public List<FxTiming> Timings { get; set; } = [];

        /// <summary>
        /// Keyed by the timing ID; FxFrameExtensions uses only the SlotID of these values.
        /// </summary>
        Dictionary<string, IFxTiming> IFxFlexRayFrameTriggering.AbsolutelyScheduledTimings => Timings.ById<IFxTiming>();

        protected override IEnumerable<FxObject> Children => Timings;
    }

    public class FxTiming : FxObject, IFxTiming
    {
        [XmlAttribute]
        public int BaseCycle { get; set; }

        [XmlAttribute]
        public int CycleRepetition { get; set; }

        [XmlAttribute]
        public int SlotID { get; set; }

        [XmlAttribute]
        public int CycleCounter { get; set; }
    }

    /// <summary>
    /// A PDU; its direction is that of its frame or of the sockets that hold it.
    /// </summary>
    public class FxPdu : FxObject, IFxIPdu
    {
        /// <summary>
        /// In bits.
        /// </summary>
        [XmlAttribute]
        public long PayloadLength { get; set; }

        [XmlAttribute]
        public int StartBitPosition { get; set; }

        [XmlAttribute]
        public FxEEndianness Endianness { get; set; }

        /// <summary>
        /// Starts as Single; the multiplexed and switched subclasses overwrite it in their
        /// constructors, and a MultiplexType attribute in the file overrides either, since
        /// XmlSerializer sets attributes after construction.
        /// </summary>
        [XmlAttribute]
        public FxBusMultiplexTypeConstants MultiplexType { get; set; } = FxBusMultiplexTypeConstants.Single;

        [XmlAttribute]
        public uint UpdateBitPosition { get; set; }

        [XmlElement("Signal")]
        public List<FxSignal> Signals { get; set; } = [];

        Dictionary<string, IFxSignal> IFxIPdu.Signals => Signals.ById<IFxSignal>();

        /// <summary>
        /// Under a frame, the frame's direction; a socket PDU has no frame, so the enclosing
        /// direction group decides. A sub-PDU of a multiplexed PDU reaches its frame through that
        /// PDU. Link must have run first.
        /// </summary>
        Direction IFxIPdu.Direction => GetParent<IFxFrame>()?.Direction ?? GetParent<IFxDirectionGroup>().Direction;

        /// <summary>
        /// The names from the cluster down to the PDU.
        /// </summary>
        string IFxIPdu.UniquePath
        {
            // Walks from the PDU itself to the root, putting each name in front and skipping nodes
            // without a name. Cluster C, ECU E, controller K, channel A, frame F and PDU P give
            // "C/E/K/A/F/P".
            get
            {
                var names = new List<string>();
                for (IFxObject item = this; item != null; item = item.Parent)
                {
                    if (item.Name != null)
                    {
                        names.Insert(0, item.Name);
                    }
                }

                return string.Join("/", names);
            }
        }

        protected override IEnumerable<FxObject> Children => Signals;
    }

    public class FxMultiplexedPdu : FxPdu, IFxMultiplexedIPdu
    {
        public FxMultiplexedPdu()
        {
            MultiplexType = FxBusMultiplexTypeConstants.Multiplex;
        }

        /// <summary>
        /// Each SwitchedPdu element is one sub-PDU.
        /// </summary>
        [XmlElement("SwitchedPdu")]
        public List<FxSwitchedPdu> SubPdus { get; set; } = [];

        Dictionary<string, IFxSwitchedIPdu> IFxMultiplexedIPdu.SubIPdus => SubPdus.ById<IFxSwitchedIPdu>();

        /// <summary>
        /// Signals of the multiplexed PDU first, then the sub-PDUs, which thereby get this PDU as
        /// Parent.
        /// </summary>
        protected override IEnumerable<FxObject> Children => base.Children.Concat(SubPdus);
    }

    /// <summary>
    /// A part of a multiplexed PDU: switched by <see cref="SwitchCode"/>, or the static part.
    /// </summary>
    public class FxSwitchedPdu : FxPdu, IFxSwitchedIPdu
    {
        public FxSwitchedPdu()
        {
            MultiplexType = FxBusMultiplexTypeConstants.MultiplexSwitchedIPDU;
        }

        [XmlAttribute]
        public long SwitchCode { get; set; }
    }

    public class FxSignal : FxObject, IFxSignal
    {
        /// <summary>
        /// Read as given; nothing here checks or parses it.
        /// </summary>
        [XmlAttribute]
        public string TrcPath { get; set; }

        [XmlAttribute]
        public int StartBitPosition { get; set; }

        [XmlAttribute]
        public long BitLength { get; set; }

        [XmlAttribute]
        public FxByteOrderConstants ByteOrder { get; set; }

        [XmlAttribute]
        public FxVariableDataType BaseDataType { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }

        /// <summary>
        /// Multi is allowed here but not in a multi-scaling entry, so scalings nest at most one
        /// level.
        /// </summary>
        [XmlElement("Linear", typeof(FxLinearScaling))]
        [XmlElement("Verbal", typeof(FxVerbalTableScaling))]
        [XmlElement("VerbalRange", typeof(FxVerbalTableRangeScaling))]
        [XmlElement("Multi", typeof(FxMultiScaling))]
        public FxScaling Scaling { get; set; } = new();

        IFxScaling IFxSignal.Scaling => Scaling;

        /// <summary>
        /// Links the scaling, including the default one, with the signal as its Parent.
        /// </summary>
        protected override IEnumerable<FxObject> Children => [Scaling];
    }

    /// <summary>
    /// A signal's scaling; a signal without one has this one, of type <see cref="ScalingType.Undefined"/>.
    /// </summary>
    public class FxScaling : FxObject, IFxScaling
    {
        [XmlAttribute]
        public string Unit { get; set; }

        /// <summary>
        /// Each subclass constructor sets its own type; a ConversionType attribute in the file
        /// would take its place.
        /// </summary>
        [XmlAttribute]
        public ScalingType ConversionType { get; set; } = ScalingType.Undefined;
    }

    public class FxLinearScaling : FxScaling, IFxLinearScaling
    {
        public FxLinearScaling()
        {
            ConversionType = ScalingType.Linear;
        }

        [XmlAttribute]
        public double Factor { get; set; }

        [XmlAttribute]
        public double Offset { get; set; }
    }

    public class FxVerbalTableScaling : FxScaling, IFxVerbalTableScaling
    {
        public FxVerbalTableScaling()
        {
            ConversionType = ScalingType.TabVerb;
        }

        [XmlElement("Entry")]
        public List<FxVerbalTableEntry> Table { get; set; } = [];

        [XmlAttribute]
        public string DefaultValue { get; set; }

        /// <summary>
        /// A new list on each access, so adding to it does not change Table.
        /// </summary>
        List<IFxVerbalTableEntry> IFxVerbalTableScaling.Table => [.. Table];
    }

    /// <summary>
    /// Not an FxObject: entries get no Parent and are not linked.
    /// </summary>
    public class FxVerbalTableEntry : IFxVerbalTableEntry
    {
        [XmlAttribute]
        public double InValue { get; set; }

        [XmlAttribute]
        public string OutValue { get; set; }
    }

    public class FxVerbalTableRangeScaling : FxScaling, IFxVerbalTableRangeScaling
    {
        public FxVerbalTableRangeScaling()
        {
            ConversionType = ScalingType.TabVerbRange;
        }

        [XmlElement("Entry")]
        public List<FxVerbalTableRangeEntry> Table { get; set; } = [];

        /// <summary>
        /// A new list on each access, as for the verbal table.
        /// </summary>
        List<IFxVerbalTableRangeEntry> IFxVerbalTableRangeScaling.Table => [.. Table];
    }

    public class FxVerbalTableRangeEntry : IFxVerbalTableRangeEntry
    {
        [XmlAttribute]
        public double MinValue { get; set; }

        [XmlAttribute]
        public double MaxValue { get; set; }

        [XmlAttribute]
        public string OutValue { get; set; }
    }

    /// <summary>
    /// Several scalings, each for the range of raw values from LowerLimit to UpperLimit.
    /// </summary>
    public class FxMultiScaling : FxScaling, IFxMultiScaling
    {
        public FxMultiScaling()
        {
            ConversionType = ScalingType.MultiScaling;
        }

        [XmlElement("Entry")]
        public List<FxMultiScalingEntry> Scalings { get; set; } = [];

        /// <summary>
        /// A new list on each access; the entries are the same objects as in Scalings.
        /// </summary>
        List<IFxMultiScalingEntry> IFxMultiScaling.Scalings => [.. Scalings];

        /// <summary>
        /// The entries are not FxObjects, so their scalings are linked directly, with this
        /// multi-scaling as Parent.
        /// </summary>
        protected override IEnumerable<FxObject> Children => Scalings.Select(entry => entry.Scaling);
    }

    public class FxMultiScalingEntry : IFxMultiScalingEntry
    {
        [XmlAttribute]
        public double LowerLimit { get; set; }

        [XmlAttribute]
        public double UpperLimit { get; set; }

        /// <summary>
        /// Only the three single scalings are accepted here; without an element the entry keeps an
        /// Undefined scaling.
        /// </summary>
        [XmlElement("Linear", typeof(FxLinearScaling))]
        [XmlElement("Verbal", typeof(FxVerbalTableScaling))]
        [XmlElement("VerbalRange", typeof(FxVerbalTableRangeScaling))]
        public FxScaling Scaling { get; set; } = new();

        IFxScaling IFxMultiScalingEntry.Scaling => Scaling;
    }
}
