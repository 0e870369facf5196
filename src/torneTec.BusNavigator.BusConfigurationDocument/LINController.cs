/*
 * Builds the LIN part of the object model from the deserialized bus-system settings. A controller
 * gets one communication matrix per variation; each matrix holds that variation's nodes, and each
 * node holds its own frames. The same frame objects also appear in one flat message list per
 * matrix, so a frame is reachable both from its node and from its matrix. Each frame builds its
 * signals from its LPDU's signal list as soon as it is constructed, and it can rebuild them later
 * through Load.
 */
using torneTec.BusNavigator.BusConfigurationDocument.LIN.Generated;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// A LIN controller: one communication matrix per variation, with the variation's nodes and their frames.
    /// </summary>
    public class LINController : BnNamedObject, IController
    {
        /// <summary>
        /// An empty controller, for the converters that fill it themselves.
        /// </summary>
        public LINController(string name, object parent)
            : base(parent, name)
        {
        }

        public LINController(object parent, BusSystemLINController settings)
            : base(parent, settings.Name)
        {
            // The controller is identified by the text form of its channel.
            Identifier = settings.Channel.ToString();
            Baudrate = settings.Baudrate;
            CommunicationMatrices = new CommunicationMatrices(this);
            foreach (BusSystemVariation variation in settings.Variations.VariationList)
            {
                // SourceDBCFile stays null when the variation has no database.
                var matrix = new CommunicationMatrix(this, variation.Name) { SourceDBCFile = variation.Database?.FileName };
                var nodes = new NetworkNodes(matrix);
                var messages = new Messages(matrix);
                foreach (BusSystemNetworkNode node in variation.NetworkNodes.NetworkNodeList)
                {
                    // The node's message list cannot name the node inside the node's own
                    // initializer, so it starts with a null parent and is reparented on the next
                    // line.
                    var networkNode = new LINNetworkNode(nodes, node.Name) { IsMaster = node.IsMaster, Messages = new Messages(null) };
                    ((Messages)networkNode.Messages).Parent = networkNode;
                    // RX frames come first, then TX frames, in both the node list and the matrix
                    // list. The generic Concat lets both sequences be read as the base LPDU type.
                    foreach (BusSystemLPDU lpdu in node.LPDUs.RXLPDUs.Concat<BusSystemLPDU>(node.LPDUs.TXLPDUs))
                    {
                        var message = new LINMessage(networkNode.Messages, lpdu);
                        networkNode.Messages.Add(message);
                        // The same instance is added to the node's list and to the matrix list,
                        // but its parent is the node's list.
                        messages.Add(message);
                    }

                    nodes.Add(networkNode);
                }

                matrix.NetworkNodes = nodes;
                matrix.BusMessages = messages;
                CommunicationMatrices.Add(matrix);
            }
        }

        public string Identifier { get; set; }

        public int UniqueID { get; set; }

        public int Baudrate { get; set; }

        public ICommunicationMatrices CommunicationMatrices { get; set; }
    }

    /// <summary>
    /// A LIN node with the frames it receives and sends.
    /// </summary>
    public class LINNetworkNode(object parent, string name) : BnNamedObject(parent, name), INetworkNode
    {
        public bool IsMaster { get; set; }

        public IChannels Channels { get; set; }

        public IMessages Messages { get; set; }
    }

    /// <summary>
    /// A frame (LPDU) of a LIN node, with the signals of its signal list and their database details.
    /// </summary>
    public class LINMessage : DelayLoadableMessage
    {
        private readonly BusSystemLPDU lpdu;

        public LINMessage(object parent, BusSystemLPDU lpdu)
            : base(lpdu.Name, parent)
        {
            this.lpdu = lpdu;
            // Without DsLPDU, ID stays null and Length falls back to 0.
            ID = lpdu.DsLPDU?.Id.ToString();
            Length = lpdu.DsLPDU?.Length ?? 0;
            // The direction follows the runtime type: any LPDU that is not a BusSystemTXLPDU
            // counts as Rx.
            Direction = lpdu is BusSystemTXLPDU ? Direction.Tx : Direction.Rx;
            // The lpdu field must already be set here, because Load calls CreateSignals, which
            // reads it.
            Load();
        }

        protected override IEnumerable<PhysicalSignal> CreateSignals(PhysicalSignals parent)
        {
            foreach (BusSystemISignal signal in lpdu.Signals.ISignal)
            {
                // A signal with no database entry is built from the values of a new DsISignal, so
                // it still gets a variable path.
                DsISignal db = signal.DbDsISignal ?? new DsISignal();
                yield return PhysicalSignal.Create(parent, signal.Name, Direction, signal.VariablePath, db.StartBit, db.Length, db.Unit, db.Factor, db.Offset);
            }
        }
    }

    /// <summary>
    /// The TRC variables of the LIN monitoring block.
    /// </summary>
    public class LINHardwareVariableInfo(BusSystemMonitoring settings, object parent) : MonitoringVariableInfo(settings?.VariablePath, parent);
}
