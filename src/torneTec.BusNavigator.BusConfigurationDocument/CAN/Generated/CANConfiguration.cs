using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationDocument.CAN.Generated
{
    /// <summary>
    /// Root of a CAN configuration file: the databases (DBC contents) and the RTI CAN MultiMessage blocks that use them.
    /// </summary>
    public class CANConfiguration
    {
        [XmlAttribute] public string GUID { get; set; }
        public DSVersionInformation VersionInformation { get; set; } = new();
        public DSDatabases Databases { get; set; } = new();
        public DSRTI RTI { get; set; } = new();
    }

    public class DSVersionInformation
    {
        [XmlAttribute] public string RTICANMMVersion { get; set; }
    }

    /// <summary>
    /// The CAN system of a processor, made from a <see cref="CANConfiguration"/>.
    /// </summary>
    public class DsCANSystem
    {
        public string Name { get; set; }
        public string GUID { get; set; }
        public DSVersionInformation VersionInfo { get; set; }
        public DSDatabases DatabaseList { get; set; }
        public DSRTI RTIList { get; set; }

        private IEnumerable<DSRTICANMMMainBlock> MainBlocks =>
            RTIList.RTICANMMContainer.CANMMControllerList.SelectMany(controller => controller.RTICANMMMainBlocks);

        /// <summary>
        /// True when the file has databases, each with a name, and every main block uses one of them.
        /// </summary>
        public bool AreDatabasesValid()
        {
            List<DSDatabase> databases = DatabaseList?.CANContainer?.DatabaseList;
            return databases is { Count: > 0 }
                && databases.TrueForAll(database => !string.IsNullOrEmpty(database.Name))
                && MainBlocks.All(mainBlock => databases.Exists(database => database.Name == mainBlock.DatabaseName));
        }

        /// <summary>
        /// Links each main block to its database and each of its messages to the database message of the same name,
        /// then the signals (<see cref="InitializeActiveDatabase"/>).
        /// </summary>
        public void Init()
        {
            foreach (DSRTICANMMMainBlock mainBlock in MainBlocks)
            {
                mainBlock.Database = DatabaseList.CANContainer.DatabaseList.Find(database => database.Name == mainBlock.DatabaseName);
                foreach (DSRTIMessage message in mainBlock.Settings.Messages.Messages)
                {
                    message.DbMessage = mainBlock.Database?.MessageList.Messages.Find(dbMessage => dbMessage.Name == message.Name);
                }
            }

            InitializeActiveDatabase();
        }

        /// <summary>
        /// Links each signal of the RTI messages to the signal of the same name in the database message (of the
        /// database its main block uses); called again once Load() has read the signals.
        /// </summary>
        public void InitializeActiveDatabase()
        {
            foreach (DSRTIMessage message in MainBlocks.SelectMany(mainBlock => mainBlock.Settings.Messages.Messages))
            {
                foreach (DSRTISignal signal in message.Signals.Signals)
                {
                    signal.DbSignal = message.DbMessage?.SignalList.Signals.Find(dbSignal => dbSignal.Name == signal.Name);
                }
            }
        }
    }

    /// <summary>
    /// A signal container (Sgns element) with the line and position where it starts in the file; the configuration
    /// serializer sets them, and Load() reads the container back at that line.
    /// </summary>
    public abstract class SignalContainerBase
    {
        [XmlIgnore] public int LineNumber { get; set; }
        [XmlIgnore] public int LinePosition { get; set; }
    }

    #region databases

    public class DSDatabases
    {
        public DSCANContainer CANContainer { get; set; } = new();
    }

    public class DSCANContainer
    {
        [XmlElement("Database")] public List<DSDatabase> DatabaseList { get; set; } = [];
    }

    public class DSDatabase
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string FileName { get; set; }
        [XmlElement("Msgs")] public DSMessageList MessageList { get; set; } = new();
    }

    public class DSMessageList
    {
        [XmlElement("Msg")] public List<DSMessage> Messages { get; set; } = [];
    }

    /// <summary>
    /// A message of a database; <see cref="IsConfigured"/> is "0" for one that is not configured, else absent.
    /// </summary>
    public class DSMessage
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int ID { get; set; }
        [XmlAttribute] public int DLC { get; set; }
        [XmlAttribute] public string IsConfigured { get; set; }
        [XmlElement("Sgns")] public SignalContainer SignalList { get; set; } = new();
    }

    /// <summary>
    /// The signals of a database message: a Sgns element without attributes.
    /// </summary>
    [XmlRoot("Sgns")]
    public class SignalContainer : SignalContainerBase
    {
        [XmlElement("Sgn")] public List<DSSignal> Signals { get; set; } = [];
    }

    public enum DSByteOrder
    {
        Intel,
        Motorola,
    }

    /// <summary>
    /// A signal of a database message: its place in the message and its coding.
    /// </summary>
    public class DSSignal
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int StartBit { get; set; }
        [XmlAttribute] public int Length { get; set; }
        [XmlAttribute] public DSByteOrder ByteOrder { get; set; }
        [XmlAttribute] public double Factor { get; set; } = 1;
        [XmlAttribute] public double Offset { get; set; }
        [XmlAttribute] public string Unit { get; set; }
    }

    #endregion

    #region RTI

    public class DSRTI
    {
        public DSRTICANMMContainer RTICANMMContainer { get; set; } = new();
    }

    public class DSRTICANMMContainer
    {
        [XmlElement("Controller")] public List<DSRTICANMMControllerSettings> CANMMControllerList { get; set; } = [];
        [XmlElement("Gateway")] public List<DSCANMMGatewayBlockSettings> CANMMGatewayBlockList { get; set; } = [];
        [XmlElement("Monitoring")] public List<DSRTICANMMMonitoringSettings> CANMonitoringList { get; set; } = [];
    }

    /// <summary>
    /// A CAN controller (controller setup block) with its main blocks.
    /// </summary>
    public class DSRTICANMMControllerSettings
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int Baudrate { get; set; }
        /// <summary>TRC group of the controller setup block.</summary>
        [XmlAttribute] public string VariablePath { get; set; }
        [XmlElement("MainBlock")] public List<DSRTICANMMMainBlock> RTICANMMMainBlocks { get; set; } = [];
    }

    /// <summary>
    /// A main block: the database it uses (<see cref="Database"/>, set by <see cref="DsCANSystem.Init"/>) and its messages.
    /// </summary>
    public class DSRTICANMMMainBlock
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute("Database")] public string DatabaseName { get; set; }
        /// <summary>TRC group of the main block.</summary>
        [XmlAttribute] public string VariablePath { get; set; }
        public DSRTICANMMMainBlockSettings Settings { get; set; } = new();
        [XmlIgnore] public DSDatabase Database { get; set; }

        public bool HasMessages => Settings.Messages.Messages.Count > 0;
    }

    public class DSRTICANMMMainBlockSettings
    {
        [XmlElement("Msgs")] public DSRTIMessageList Messages { get; set; } = new();
    }

    public class DSRTIMessageList
    {
        [XmlElement("Msg")] public List<DSRTIMessage> Messages { get; set; } = [];
    }

    public enum DSRTIMessageDirection
    {
        RX,
        TX,
    }

    /// <summary>
    /// A message a main block receives or sends; <see cref="DbMessage"/> is its database message, set by
    /// <see cref="DsCANSystem.Init"/>. <see cref="IsDynamicMessage"/> is "True" or "False".
    /// </summary>
    public class DSRTIMessage
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public DSRTIMessageDirection Direction { get; set; }
        /// <summary>TRC group of the message.</summary>
        [XmlAttribute] public string VariablePath { get; set; }
        [XmlAttribute] public string IsConfigured { get; set; }
        [XmlAttribute] public string IsDynamicMessage { get; set; }
        [XmlElement("Sgns")] public DSRTISignalContainer Signals { get; set; } = new();
        [XmlIgnore] public DSMessage DbMessage { get; set; }
    }

    /// <summary>
    /// The signals of an RTI message: a Sgns element with attributes.
    /// </summary>
    [XmlRoot("Sgns")]
    public class DSRTISignalContainer : SignalContainerBase
    {
        /// <summary>TRC group of the message's signals.</summary>
        [XmlAttribute] public string VariablePath { get; set; }
        [XmlElement("Sgn")] public List<DSRTISignal> Signals { get; set; } = [];
    }

    /// <summary>
    /// A signal of an RTI message; <see cref="DbSignal"/> is its database signal, set by
    /// <see cref="DsCANSystem.InitializeActiveDatabase"/>.
    /// </summary>
    public class DSRTISignal
    {
        [XmlAttribute] public string Name { get; set; }
        /// <summary>TRC path of the signal's value.</summary>
        [XmlAttribute] public string VariablePath { get; set; }
        [XmlIgnore] public DSSignal DbSignal { get; set; }
    }

    /// <summary>
    /// A gateway block between two controllers.
    /// </summary>
    public class DSCANMMGatewayBlockSettings
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Controller1 { get; set; }
        [XmlAttribute] public string Controller2 { get; set; }
        /// <summary>TRC group of the gateway block.</summary>
        [XmlAttribute] public string VariablePath { get; set; }
    }

    /// <summary>
    /// The monitoring block: the host service that reads the bus and its TRC group.
    /// </summary>
    public class DSRTICANMMMonitoringSettings
    {
        [XmlAttribute] public string HostService { get; set; }
        [XmlAttribute] public string VariablePath { get; set; }
    }

    #endregion
}
