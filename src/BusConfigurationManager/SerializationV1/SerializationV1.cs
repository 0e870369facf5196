/*
 * These XML-serializable classes hold the user objects of a 1.0.0 user-data file.
 * UserDataFile.Read deserializes such a file into the SerializationV1 BNVSerialization and passes
 * it through the SerializationV2 and then the SerializationV4 constructors. Every scalar is mapped
 * to an XML attribute. Because the serializer sets only the attributes present in the file, the
 * property initializers act as the defaults for older or partial files. The collection classes
 * give each list a named type, and the Filter wrappers place their items as repeated elements
 * directly inside the wrapper element.
 */
using System.Xml.Serialization;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.UserObjects.Enums;

namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV1
{
    // The parts of the first user-data file (XMLVersion 1.0.0) that XmlCodeSerializationSchemaV1.cs refers to.

    public class Monitor
    {
        [XmlAttribute]
        public string Name { get; set; } = string.Empty;

        [XmlAttribute]
        public bool ViewVisible { get; set; }

        /// <summary>
        /// Monitoring follows the parent unless the file says false.
        /// </summary>
        [XmlAttribute]
        public bool SyncMonitoringWithParent { get; set; } = true;

        [XmlAttribute]
        public RingBufferMode RingBufferMode { get; set; } = RingBufferMode.Continious;

        /// <summary>
        /// Without the attribute, the ring buffer size is 10000 in the continuous mode set above.
        /// </summary>
        [XmlAttribute]
        public double RingBufferSizeValue { get; set; } = 10000;

        [XmlAttribute]
        public MonitorProtocolType ProtocolType { get; set; }

        [XmlAttribute]
        public string Accessor { get; set; } = string.Empty;
    }

    public class Logger
    {
        [XmlAttribute]
        public string Name { get; set; } = string.Empty;

        [XmlAttribute]
        public ProtocolType ProtocolType { get; set; }

        [XmlAttribute]
        public string LogFilePath { get; set; } = string.Empty;

        [XmlAttribute]
        public bool Enabled { get; set; }

        /// <summary>
        /// A logger's duration defaults to 60, whereas a replay's duration below defaults to 10.
        /// </summary>
        [XmlAttribute]
        public double Duration { get; set; } = 60;

        [XmlAttribute]
        public bool ContinousLogging { get; set; }

        [XmlAttribute]
        public bool OverwriteEnabled { get; set; }

        [XmlAttribute]
        public string Accessor { get; set; } = string.Empty;
    }

    public class Replay
    {
        [XmlAttribute]
        public string Name { get; set; } = string.Empty;

        [XmlAttribute]
        public string LogFilePath { get; set; } = string.Empty;

        [XmlAttribute]
        public double Duration { get; set; } = 10;

        /// <summary>
        /// A replay runs once by default, with the repeat mode counting passes.
        /// </summary>
        [XmlAttribute]
        public int NumberOfPasses { get; set; } = 1;

        [XmlAttribute]
        public bool StartMonitoringOnReplay { get; set; }

        [XmlAttribute]
        public ReplayRepeatMode RepeatMode { get; set; } = ReplayRepeatMode.Passes;

        [XmlAttribute]
        public ProtocolType ProtocolType { get; set; }

        [XmlAttribute]
        public string Accessor { get; set; } = string.Empty;
    }

    /// <summary>
    /// These empty-bodied List subclasses exist only to give the serializer named collection types.
    /// </summary>
    public class MonitorCollection : List<Monitor>;

    public class LoggerCollection : List<Logger>;

    public class ReplayCollection : List<Replay>;

    public class Int32Collection : List<int>;

    public class FilterFilterConditions
    {
        /// <summary>
        /// XmlElement on a collection writes each item as a FilterCondition element directly inside
        /// this element, with no extra wrapping element; the Monitor and Logger wrappers below work
        /// the same way.
        /// </summary>
        [XmlElement("FilterCondition")]
        public FilterConditionCollection FilterCondition { get; set; } = [];
    }

    public class FilterMonitors
    {
        [XmlElement("Monitor")]
        public MonitorCollection Monitor { get; set; } = [];
    }

    public class FilterLoggers
    {
        [XmlElement("Logger")]
        public LoggerCollection Logger { get; set; } = [];
    }
}
