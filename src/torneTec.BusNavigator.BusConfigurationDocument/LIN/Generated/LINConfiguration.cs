using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using torneTec.BusNavigator.BusConfigurationDocument.LIN.Generated.Serializer;

namespace torneTec.BusNavigator.BusConfigurationDocument.LIN.Generated
{
    /// <summary>
    /// Root of a LIN configuration file: the databases (LDF contents) and the RTI bus system that uses them.
    /// </summary>
    public class LINConfiguration
    {
        [XmlAttribute] public string GUID { get; set; }
        public LINVersionInformation VersionInformation { get; set; }
        public LINDatabases Databases { get; set; }
        public LINBusSystem BusSystems { get; set; }
    }

    public class LINVersionInformation
    {
        [XmlAttribute] public string RTILINMMVersion { get; set; }
    }

    /// <summary>
    /// The LIN system of a processor, made from a <see cref="LINConfiguration"/>.
    /// </summary>
    public class LINSystem
    {
        public string Name { get; set; }
        public string GUID { get; set; }
        public LINVersionInformation VersionInfo { get; set; }
        public LINDatabases Databases { get; set; }
        public LINBusSystem LINBusSystem { get; set; }

        /// <summary>
        /// Links each node LPDU to the database LPDU of the same name (in the database its variation names),
        /// and each of its signals to the database signal of the same name.
        /// </summary>
        public void Init()
        {
            foreach (var variation in LINBusSystem.BusSystemLINDetails.Controllers.SelectMany(controller => controller.Variations.VariationList))
            {
                var database = variation.Database = Databases.LINDatabaseContainer.Databases.Find(db => db.Name == variation.DatabaseRef);
                foreach (var lpdu in variation.NetworkNodes.NetworkNodeList.SelectMany(node => node.LPDUs.RXLPDUs.Concat<BusSystemLPDU>(node.LPDUs.TXLPDUs)))
                {
                    lpdu.DsLPDU = database?.DSLPDUs.LPDU.Find(dslpdu => dslpdu.Name == lpdu.Name);
                    foreach (var signal in lpdu.Signals.ISignal)
                    {
                        signal.DbDsISignal = lpdu.DsLPDU?.SignalList.ISignal.Find(dsi => dsi.Name == signal.Name);
                    }
                }
            }
        }
    }

    #region databases

    public class LINDatabases
    {
        public LINDatabaseContainer LINDatabaseContainer { get; set; }
    }

    public class LINDatabaseContainer
    {
        [XmlElement("Database")] public List<LINDatabase> Databases { get; set; } = [];
    }

    public class LINDatabase
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string FileName { get; set; }
        public DsLPDUs DSLPDUs { get; set; }
    }

    public class DsLPDUs
    {
        [XmlElement("LPDU")] public List<DsLPDU> LPDU { get; set; } = [];
    }

    /// <summary>
    /// A frame of the database.
    /// </summary>
    public class DsLPDU
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public int Length { get; set; }
        [XmlElement("ISignals")] public DsISignals SignalList { get; set; }
    }

    [XmlRoot("ISignals")]
    public class DsISignals : SignalList<DsISignal>
    {
    }

    /// <summary>
    /// A signal of a database frame: its place in the frame and its coding.
    /// </summary>
    [XmlRoot("ISignal")]
    public class DsISignal
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int StartBit { get; set; }
        [XmlAttribute] public int Length { get; set; }
        [XmlAttribute] public double InitValue { get; set; }
        [XmlAttribute] public double Factor { get; set; } = 1;
        [XmlAttribute] public double Offset { get; set; }
        [XmlAttribute] public string Unit { get; set; }
        [XmlAttribute] public double Minimum { get; set; }
        [XmlAttribute] public double Maximum { get; set; }
    }

    #endregion

    #region bus system

    public class LINBusSystem
    {
        public BusSystemLINDetails BusSystemLINDetails { get; set; }
    }

    public class BusSystemLINDetails
    {
        public BusSystemMonitoring Monitoring { get; set; }
        [XmlArrayItem("Controller")] public List<BusSystemLINController> Controllers { get; set; } = [];
    }

    public class BusSystemMonitoring
    {
        /// <summary>TRC group of the monitoring block.</summary>
        [XmlAttribute] public string VariablePath { get; set; }
    }

    public class BusSystemLINController
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int Channel { get; set; }
        [XmlAttribute] public int Baudrate { get; set; }
        public BusSystemVariations Variations { get; set; }
    }

    public class BusSystemVariations
    {
        [XmlElement("Variation")] public List<BusSystemVariation> VariationList { get; set; } = [];
    }

    /// <summary>
    /// One variation of a controller: the database it uses and the nodes simulated on it.
    /// </summary>
    public class BusSystemVariation
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public string DatabaseRef { get; set; }
        public BusSystemNetworkNodes NetworkNodes { get; set; }
        [XmlIgnore] public LINDatabase Database { get; set; }
    }

    public class BusSystemNetworkNodes
    {
        [XmlElement("NetworkNode")] public List<BusSystemNetworkNode> NetworkNodeList { get; set; } = [];
    }

    public class BusSystemNetworkNode
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public bool IsMaster { get; set; }
        public BusSystemLPDUs LPDUs { get; set; }
    }

    public class BusSystemLPDUs
    {
        [XmlElement("RXLPDU")] public List<BusSystemRXLPDU> RXLPDUs { get; set; } = [];
        [XmlElement("TXLPDU")] public List<BusSystemTXLPDU> TXLPDUs { get; set; } = [];
    }

    /// <summary>
    /// A frame a node receives or sends; <see cref="DsLPDU"/> is its database frame, set by <see cref="LINSystem.Init"/>.
    /// </summary>
    public abstract class BusSystemLPDU
    {
        [XmlAttribute] public string Name { get; set; }
        /// <summary>TRC group of the frame.</summary>
        [XmlAttribute] public string VariablePath { get; set; }
        [XmlElement("ISignals")] public BusSystemISignals Signals { get; set; }
        [XmlIgnore] public DsLPDU DsLPDU { get; set; }
    }

    public class BusSystemRXLPDU : BusSystemLPDU
    {
    }

    public class BusSystemTXLPDU : BusSystemLPDU
    {
    }

    [XmlRoot("ISignals")]
    public class BusSystemISignals : SignalList<BusSystemISignal>
    {
        public BusSystemISignal GetSignal(string name) => ISignal.Find(signal => signal.Name == name);
    }

    [XmlRoot("ISignal")]
    public class BusSystemISignal
    {
        [XmlAttribute] public string Name { get; set; }
        /// <summary>TRC path of the signal's value.</summary>
        [XmlAttribute] public string VariablePath { get; set; }
        [XmlIgnore] public DsISignal DbDsISignal { get; set; }
    }

    #endregion

    /// <summary>
    /// A signal list (ISignals element) with the line and position where it starts in the file. A sparse read
    /// (<see cref="LINConfigurationSerializer"/>) skips its signals; Load() reads them back at that line.
    /// </summary>
    public abstract class SignalList<T> : IXmlSerializable
    {
        private static readonly XmlSerializer itemSerializer = new(typeof(T));

        public List<T> ISignal { get; set; } = [];
        public int LineNumber { get; set; }
        public int LinePosition { get; set; }

        XmlSchema IXmlSerializable.GetSchema() => null;

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader is IXmlLineInfo lineInfo)
            {
                LineNumber = lineInfo.LineNumber;
                LinePosition = lineInfo.LinePosition;
            }
            if (LINConfigurationSerializer.SkipSignals || reader.IsEmptyElement)
            {
                reader.Skip();
                return;
            }
            reader.ReadStartElement();
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == "ISignal")
                {
                    ISignal.Add((T)itemSerializer.Deserialize(reader));
                }
                else
                {
                    reader.Skip();
                }
            }
            reader.ReadEndElement();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer) => throw new NotSupportedException();
    }
}
