/*
 * Describes the tree XmlSerializer builds from the file. The root holds bus systems with
 * controllers, variations and processing information. Each variation's ELEMENTS hold ECUs,
 * channels, PDUs and signals, and an ECU reaches the included PDUs, their signals and nested
 * sub-PDUs through its connectors and its input, output and monitoring ports. Cross links are
 * plain ID-REF strings, so a reader must match each one against the ID attributes itself. A
 * missing list stays empty, and a missing single element leaves its property null, or 0, false or
 * the first enum member for value types.
 */
using System.Xml.Serialization;

// Classes of the FlexRay configuration file (root EXP_SW_CFG_ROOT), read with XmlSerializer.
// Mapping: element name = member name with hyphens between its words (SHORTNAME -> SHORT-NAME);
// lists are wrapped in their plural element (ECUS/ECU ...); IDs are the attribute ID, references the attribute ID-REF.
// See tests/BusConfigurationManager.Tests/Data/FlexRay/FlexRayConfig.xml.
namespace torneTec.BusNavigator.BusConfigurationDocument.FLEXRAY
{
    /// <summary>
    /// If the root element has another name, deserialization fails instead of returning an empty
    /// root.
    /// </summary>
    [XmlRoot("EXP_SW_CFG_ROOT")]
    public class EXP_SW_CFG_ROOT
    {
        [XmlElement("GUID")] public string GUID { get; set; }
        [XmlArray("BUS-SYSTEMS"), XmlArrayItem("BUS-SYSTEM")] public List<BUSSYSTEMTYPE> BUSSYSTEMS { get; set; } = new();
    }

    public class BUSSYSTEMTYPE
    {
        [XmlElement("SHORT-NAME")] public string SHORTNAME { get; set; }
        [XmlArray("CONTROLLERS"), XmlArrayItem("CONTROLLER")] public List<CONTROLLERTYPE> CONTROLLERS { get; set; } = new();
        [XmlElement("VARIATIONS")] public BUSSYSTEMTYPEVARIATIONS VARIATIONS { get; set; }
        [XmlElement("PROCESSING-INFORMATION")] public BUSSYSTEMTYPEPROCESSINGINFORMATION PROCESSINGINFORMATION { get; set; }
    }

    public class CONTROLLERTYPE
    {
        [XmlAttribute("ID")] public string ID { get; set; }
        [XmlElement("SHORT-NAME")] public string SHORTNAME { get; set; }
    }

    public class BUSSYSTEMTYPEVARIATIONS
    {
        /// <summary>
        /// VARIATION elements sit directly in VARIATIONS with no further wrapper. Each one is read
        /// as VARIATIONTYPE1, so its BUS-ACCESS-ALIAS is kept.
        /// </summary>
        [XmlElement("VARIATION")] public List<VARIATIONTYPE1> VARIATION { get; set; } = new();
    }

    /// <summary>
    /// Holds what a variation has besides the alias; in this file only the subclass VARIATIONTYPE1
    /// is deserialized.
    /// </summary>
    public class VARIATIONTYPE
    {
        [XmlElement("VARIATION-INFO")] public VARIATIONINFOTYPE VARIATIONINFO { get; set; }
        [XmlElement("ELEMENTS")] public ELEMENTSTYPE ELEMENTS { get; set; }
    }

    /// <summary>The FlexRay variation: may name the bus access that becomes the controller's name.</summary>
    public class VARIATIONTYPE1 : VARIATIONTYPE
    {
        [XmlElement("BUS-ACCESS-ALIAS")] public string BUSACCESSALIAS { get; set; }
    }

    public class VARIATIONINFOTYPE
    {
        [XmlElement("COM-MATRIX-FILE-INFO")] public COMMATRIXFILEINFOTYPE COMMATRIXFILEINFO { get; set; }
    }

    public class COMMATRIXFILEINFOTYPE
    {
        [XmlElement("COM-MATRIX-FILE-NAME")] public string COMMATRIXFILENAME { get; set; }
    }

    public class ELEMENTSTYPE
    {
        [XmlArray("ECUS"), XmlArrayItem("ECU")] public List<ECUTYPE> ECUS { get; set; } = new();
        [XmlArray("CHANNELS"), XmlArrayItem("CHANNEL")] public List<CHANNELTYPE1> CHANNELS { get; set; } = new();
        [XmlArray("PDUS"), XmlArrayItem("PDU")] public List<PDUTYPE> PDUS { get; set; } = new();
        [XmlArray("SIGNALS"), XmlArrayItem("SIGNAL")] public List<SIGNALTYPE1> SIGNALS { get; set; } = new();
    }

    public class ECUTYPE
    {
        [XmlElement("SHORT-NAME")] public string SHORTNAME { get; set; }
        [XmlArray("CONNECTORS"), XmlArrayItem("CONNECTOR")] public List<CONNECTORTYPE> CONNECTORS { get; set; } = new();
    }

    /// <summary>An ECU's connection to a channel, with the PDUs it receives, sends and monitors there.</summary>
    public class CONNECTORTYPE
    {
        [XmlElement("CHANNEL-REF")] public CHANNELREF CHANNELREF { get; set; }
        /// <summary>
        /// The three port lists share PORTTYPE, which carries no direction, so the list a port sits
        /// in is what separates received, sent and monitored PDUs.
        /// </summary>
        [XmlArray("INPUTS"), XmlArrayItem("PORT")] public List<PORTTYPE> INPUTS { get; set; } = new();
        [XmlArray("OUTPUTS"), XmlArrayItem("PORT")] public List<PORTTYPE> OUTPUTS { get; set; } = new();
        [XmlArray("MONITORING"), XmlArrayItem("PORT")] public List<PORTTYPE> MONITORING { get; set; } = new();
    }

    public class PORTTYPE
    {
        /// <summary>
        /// Items are read as INCLUDEDPDUTYPE2, so each PDU on a port also brings its additional
        /// information, TRC entries and sub-PDUs.
        /// </summary>
        [XmlArray("INCLUDED-PDUS"), XmlArrayItem("INCLUDED-PDU")] public List<INCLUDEDPDUTYPE2> INCLUDEDPDUS { get; set; } = new();
    }

    public class INCLUDEDPDUTYPE
    {
        [XmlElement("PDU-REF")] public PDUREF PDUREF { get; set; }
        [XmlArray("INCLUDED-SIGNALS"), XmlArrayItem("INCLUDED-SIGNAL")] public List<INCLUDEDSIGNALTYPE1> INCLUDEDSIGNALS { get; set; } = new();
    }

    /// <summary>A PDU on a port: its timing, its PDU TRC entries (Item) and its sub-PDUs.</summary>
    public class INCLUDEDPDUTYPE2 : INCLUDEDPDUTYPE
    {
        [XmlElement("ADDITIONAL-INFORMATION")] public ADDITIONALPDUINFORMATIONTYPE ADDITIONALINFORMATION { get; set; }
        /// <summary>
        /// Two XmlElement attributes on one property form a choice. PDU-TRC-ENTRIES-RX is read as
        /// PDUTRCENTRIESRX and PDU-TRC-ENTRIES-TX as PDUTRCENTRIESTX, and the runtime type of Item
        /// tells which was present; with neither, Item is null.
        /// </summary>
        [XmlElement("PDU-TRC-ENTRIES-RX", typeof(PDUTRCENTRIESRX)), XmlElement("PDU-TRC-ENTRIES-TX", typeof(PDUTRCENTRIESTX))]
        public ABSTRACTTRCENTRIESTYPE Item { get; set; }
        /// <summary>
        /// Sub-PDUs have the same type as their parent, so the nesting has no fixed depth and code
        /// that walks it has to recurse.
        /// </summary>
        [XmlArray("INCLUDED-SUB-PDUS"), XmlArrayItem("INCLUDED-SUB-PDU")] public List<INCLUDEDPDUTYPE2> INCLUDEDSUBPDUS { get; set; } = new();
    }

    public class ADDITIONALPDUINFORMATIONTYPE
    {
        /// <summary>
        /// Not nullable: a missing TIMING-TYPE reads as STATIC, the enum's zero value, so it cannot
        /// be told from an explicit STATIC.
        /// </summary>
        [XmlElement("TIMING-TYPE")] public ADDITIONALPDUINFORMATIONTYPETIMINGTYPE TIMINGTYPE { get; set; }
        [XmlElement("IS-SYNC-PDU")] public bool ISSYNCPDU { get; set; }
        [XmlElement("IS-STARTUP-SYNC-PDU")] public bool ISSTARTUPSYNCPDU { get; set; }
        [XmlElement("ABSOLUTELY-SCHEDULED-TIMING-REF")] public ABSOLUTELYSCHEDULEDTIMINGREF ABSOLUTELYSCHEDULEDTIMINGREF { get; set; }
    }

    /// <summary>
    /// The element text must match a member name exactly; any other text makes deserialization
    /// throw.
    /// </summary>
    public enum ADDITIONALPDUINFORMATIONTYPETIMINGTYPE
    {
        STATIC,
        DYNAMIC
    }

    /// <summary>A signal in a PDU, with its signal TRC entries (Item).</summary>
    public class INCLUDEDSIGNALTYPE1
    {
        [XmlElement("SIGNAL-INSTANCE-REF")] public SIGNALINSTANCEREF SIGNALINSTANCEREF { get; set; }
        /// <summary>
        /// The same choice as on INCLUDEDPDUTYPE2.Item, here between the signal RX and TX TRC entry
        /// types.
        /// </summary>
        [XmlElement("SIGNAL-TRC-ENTRIES-RX", typeof(SIGNALTRCENTRIESRX)), XmlElement("SIGNAL-TRC-ENTRIES-TX", typeof(SIGNALTRCENTRIESTX))]
        public ABSTRACTTRCENTRIESTYPE Item { get; set; }
    }

    public class CHANNELTYPE1
    {
        [XmlAttribute("ID")] public string ID { get; set; }
        [XmlElement("SHORT-NAME")] public string SHORTNAME { get; set; }
        /// <summary>
        /// A missing FLEXRAY-CHANNEL-NAME reads as A, the enum's zero value.
        /// </summary>
        [XmlElement("FLEXRAY-CHANNEL-NAME")] public CHANNELTYPEFLEXRAYCHANNELNAME FLEXRAYCHANNELNAME { get; set; }
        [XmlArray("ABSOLUTELY-SCHEDULED-TIMINGS"), XmlArrayItem("ABSOLUTELY-SCHEDULED-TIMING")]
        public List<ABSOLUTELYSCHEDULEDTIMINGTYPE> ABSOLUTELYSCHEDULEDTIMINGS { get; set; } = new();
    }

    public enum CHANNELTYPEFLEXRAYCHANNELNAME
    {
        A,
        B
    }

    public class ABSOLUTELYSCHEDULEDTIMINGTYPE
    {
        [XmlAttribute("ID")] public string ID { get; set; }
        /// <summary>
        /// Unsigned: an absent element reads as 0, and a negative number makes deserialization
        /// fail.
        /// </summary>
        [XmlElement("SLOT-ID")] public uint SLOTID { get; set; }
        [XmlElement("BASE-CYCLE")] public uint BASECYCLE { get; set; }
        [XmlElement("CYCLE-REPETITION")] public uint CYCLEREPETITION { get; set; }
    }

    public class PDUTYPE
    {
        [XmlAttribute("ID")] public string ID { get; set; }
        [XmlElement("SHORT-NAME")] public string SHORTNAME { get; set; }
        /// <summary>
        /// PDU-LENGTH and MAX-PDU-LENGTH both land in Item, and XmlChoiceIdentifier stores which
        /// one was read in ItemElementName. For example,
        /// &lt;MAX-PDU-LENGTH&gt;64&lt;/MAX-PDU-LENGTH&gt; gives Item = 64 and ItemElementName =
        /// MAXPDULENGTH.
        /// </summary>
        [XmlElement("PDU-LENGTH", typeof(int)), XmlElement("MAX-PDU-LENGTH", typeof(int)), XmlChoiceIdentifier(nameof(ItemElementName))]
        public int Item { get; set; }
        /// <summary>
        /// Not read as an element of its own; the choice mechanism fills it. With neither length
        /// element present, it stays PDULENGTH and Item stays 0.
        /// </summary>
        [XmlIgnore] public ItemChoiceType1 ItemElementName { get; set; }
        [XmlArray("SIGNAL-INSTANCES"), XmlArrayItem("SIGNAL-INSTANCE")] public List<SIGNALINSTANCETYPE> SIGNALINSTANCES { get; set; } = new();
    }

    public enum ItemChoiceType1
    {
        /// <summary>
        /// These XmlEnum names must equal the XmlElement names on PDUTYPE.Item, or the choice
        /// identifier cannot match them.
        /// </summary>
        [XmlEnum("PDU-LENGTH")] PDULENGTH,
        [XmlEnum("MAX-PDU-LENGTH")] MAXPDULENGTH
    }

    public class SIGNALINSTANCETYPE
    {
        [XmlAttribute("ID")] public string ID { get; set; }
        [XmlElement("SIGNAL-REF")] public SIGNALREF SIGNALREF { get; set; }
    }

    public class SIGNALTYPE
    {
        [XmlAttribute("ID")] public string ID { get; set; }
        [XmlElement("SHORT-NAME")] public string SHORTNAME { get; set; }
    }

    public class SIGNALTYPE1 : SIGNALTYPE
    {
        [XmlElement("EXTENDED-SIGNAL-INFO")] public EXTENDEDSIGNALINFOTYPE EXTENDEDSIGNALINFO { get; set; }
    }

    public class EXTENDEDSIGNALINFOTYPE
    {
        [XmlElement("CODING-REF")] public CODINGREF CODINGREF { get; set; }
    }

    /// <summary>A reference: ID-REF holds the ID of the referenced element.</summary>
    public abstract class IDREFTYPE
    {
        /// <summary>
        /// Read from an attribute of the reference element, not from its text.
        /// </summary>
        [XmlAttribute("ID-REF")] public string IDREF { get; set; }
    }

    /// <summary>
    /// These subclasses add no members; they only give each kind of reference its own type.
    /// </summary>
    public class CHANNELREF : IDREFTYPE { }
    public class PDUREF : IDREFTYPE { }
    public class SIGNALREF : IDREFTYPE { }
    public class SIGNALINSTANCEREF : IDREFTYPE { }
    public class CODINGREF : IDREFTYPE { }
    public class ABSOLUTELYSCHEDULEDTIMINGREF : IDREFTYPE { }
}
