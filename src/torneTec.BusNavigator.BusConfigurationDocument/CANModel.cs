using torneTec.BusNavigator.BusConfigurationDocument.CAN.Generated;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// What the Bus Navigator reads of a CAN hardware loaded from a CAN configuration file.
    /// </summary>
    public interface IBnCANHardwareInternal
    {
        DsCANSystem CANSystem { get; }
    }

    /// <summary>
    /// A CAN controller: one communication matrix per main block of its controller setup, with the main block's messages.
    /// </summary>
    public class CANController : BnNamedObject, IController
    {
        public CANController(object parent, string name)
            : base(parent, name)
        {
        }

        public CANController(object parent, DSRTICANMMControllerSettings settings)
            : base(parent, settings.Name)
        {
            Identifier = ConfigurationHelper.AdjustTRCPath(settings.VariablePath, this);
            Baudrate = settings.Baudrate;
            CommunicationMatrices = new CommunicationMatrices(this);
            foreach (DSRTICANMMMainBlock mainBlock in settings.RTICANMMMainBlocks)
            {
                // SourceDBCFile is null when the main block has no database.
                var matrix = new CommunicationMatrix(this, mainBlock.Name) { SourceDBCFile = mainBlock.Database?.FileName };
                var messages = new Messages(matrix);
                // Only messages whose IsConfigured is null are added; a message with any
                // IsConfigured value set is skipped.
                foreach (DSRTIMessage rtiMessage in mainBlock.Settings.Messages.Messages.Where(m => m.IsConfigured == null))
                {
                    messages.Add(new CANMessage(matrix, rtiMessage));
                }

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
    /// A message of a CAN main block, with the signals of its RTI signal container and their database details.
    /// </summary>
    public class CANMessage : DelayLoadableMessage
    {
        private readonly DSRTIMessage rtiMessage;

        public CANMessage(object parent, DSRTIMessage rtiMessage)
            : base(rtiMessage.Name, parent)
        {
            this.rtiMessage = rtiMessage;
            // Without a database message, ID stays null and Length becomes 0.
            ID = rtiMessage.DbMessage?.ID.ToString();
            Length = rtiMessage.DbMessage?.DLC ?? 0;
            // Every direction other than TX counts as Rx.
            Direction = rtiMessage.Direction == DSRTIMessageDirection.TX ? Direction.Tx : Direction.Rx;
            // True only for the exact, case-sensitive text "True"; null or any other spelling
            // gives false.
            IsDynamic = "True".Equals(rtiMessage.IsDynamicMessage);
            Load();
        }

        public bool IsDynamic { get; }

        /// <summary>
        /// Reads rtiMessage and Direction, so the constructor sets both first.
        /// </summary>
        protected override IEnumerable<PhysicalSignal> CreateSignals(PhysicalSignals parent)
        {
            foreach (DSRTISignal rtiSignal in rtiMessage.Signals.Signals)
            {
                // A signal with no database match, or a message with no database message, falls
                // back to a default DSSignal's layout and scaling. With duplicate names, Find
                // takes the first match.
                DSSignal db = rtiMessage.DbMessage?.SignalList.Signals.Find(s => s.Name == rtiSignal.Name) ?? new DSSignal();
                // Any byte order other than Motorola is treated as Intel.
                yield return PhysicalSignal.Create(parent, rtiSignal.Name, Direction, rtiSignal.VariablePath, db.StartBit, db.Length, db.Unit, db.Factor, db.Offset, db.ByteOrder == DSByteOrder.Motorola ? MessageEndianess.Motorola : MessageEndianess.INTEL);
            }
        }
    }

    /// <summary>
    /// A gateway block that passes messages between two CAN controllers.
    /// </summary>
    public class CANGateway(object parent, DSCANMMGatewayBlockSettings settings) : BnNamedObject(parent, settings.Name), IBaseGateway
    {
        public string Controller1 { get; } = settings.Controller1;

        public string Controller2 { get; } = settings.Controller2;
    }

    /// <summary>
    /// The TRC variables of a monitoring block: the block's variable group.
    /// </summary>
    public abstract class MonitoringVariableInfo : IHardwareVariableInfo
    {
        protected MonitoringVariableInfo(string variablePath, object parent)
        {
            Parent = parent;
            Monitoring = new Variable("Monitoring", this) { TrcPath = ConfigurationHelper.AdjustTRCPath(variablePath, this) };
        }

        public object Parent { get; set; }

        public IVariable Monitoring { get; }
    }

    /// <summary>
    /// The TRC variables of the CAN monitoring block.
    /// </summary>
    public class CANHardwareVariableInfo(DSRTICANMMMonitoringSettings settings, object parent) : MonitoringVariableInfo(settings.VariablePath, parent);
}
