/*
 * Maps the TRC entry part of a FlexRay configuration file onto classes for XmlSerializer, with
 * each property naming the hyphenated element it is read from and written to. A TRCENTRYTYPE
 * describes one variable, TRCGROUPTYPE subclasses bundle such entries under a group name, and the
 * RX and TX entry classes collect groups or entries per direction for a PDU or a signal. The
 * classes nest only by composition, so a missing element leaves its property null and the data
 * simply passes from the XML into these objects.
 */
using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationDocument.FLEXRAY
{
    /// <summary>A TRC variable: its path, name, data type and coding; an array when ARRAY-LENGTH is given and not 0.</summary>
    public class TRCENTRYTYPE
    {
        /// <summary>
        /// XmlSerializer creates instances through this public parameterless constructor and then
        /// fills the properties from the child elements, so removing it breaks reading.
        /// </summary>
        public TRCENTRYTYPE()
        {
        }

        /// <summary>
        /// Copies each argument to its property unchanged, and the Specified flags are taken as
        /// passed rather than derived, so arrayLength 4 with arrayLengthSpecified false keeps
        /// ARRAYLENGTH at 4 but leaves ARRAY-LENGTH out when written.
        /// </summary>
        public TRCENTRYTYPE(string trcPath, string trcDataType, bool isPointer, bool isPointerSpecified, CODINGREF codingRef,
            int arrayLength, bool arrayLengthSpecified, string variableName)
        {
            TRCPATH = trcPath;
            TRCDATATYPE = trcDataType;
            ISPOINTER = isPointer;
            ISPOINTERSpecified = isPointerSpecified;
            CODINGREF = codingRef;
            ARRAYLENGTH = arrayLength;
            ARRAYLENGTHSpecified = arrayLengthSpecified;
            VARIABLENAME = variableName;
        }

        /// <summary>
        /// Absent string or CODING-REF elements leave these properties null, and null values are
        /// not written back out.
        /// </summary>
        [XmlElement("TRC-PATH")] public string TRCPATH { get; set; }
        [XmlElement("VARIABLE-NAME")] public string VARIABLENAME { get; set; }
        [XmlElement("TRC-DATA-TYPE")] public string TRCDATATYPE { get; set; }
        [XmlElement("CODING-REF")] public CODINGREF CODINGREF { get; set; }
        /// <summary>
        /// IS-POINTER is read as an XML boolean ("true", "false", "1" or "0"); any other text makes
        /// deserialization fail.
        /// </summary>
        [XmlElement("IS-POINTER")] public bool ISPOINTER { get; set; }
        /// <summary>
        /// XmlSerializer pairs this flag with ISPOINTER by its name suffix: reading sets it to true
        /// only when IS-POINTER is present, and writing emits IS-POINTER only while it is true,
        /// which tells an explicit false from a missing element.
        /// </summary>
        [XmlIgnore] public bool ISPOINTERSpecified { get; set; }
        /// <summary>
        /// Reads as 0 when the element is missing, so only the Specified flag below separates a
        /// missing length from an explicit 0.
        /// </summary>
        [XmlElement("ARRAY-LENGTH")] public int ARRAYLENGTH { get; set; }
        /// <summary>
        /// Follows the same naming rule for ARRAY-LENGTH; renaming either this property or
        /// ARRAYLENGTH breaks the pairing.
        /// </summary>
        [XmlIgnore] public bool ARRAYLENGTHSpecified { get; set; }
    }

    /// <summary>The TRC entries of a PDU or signal, for receiving (RX) or sending (TX).</summary>
    public abstract class ABSTRACTTRCENTRIESTYPE
    {
    }

    public class PDUTRCENTRIESRX : ABSTRACTTRCENTRIESTYPE
    {
        /// <summary>
        /// The RX and TX classes reuse element names such as CRC-GROUP with different group types;
        /// which type is read depends only on the enclosing class.
        /// </summary>
        [XmlElement("CRC-GROUP")] public PDUTRCCRCGROUPRX CRCGROUP { get; set; }
        [XmlElement("RAW-DATA-GROUP")] public PDUTRCRAWDATAGROUPRX RAWDATAGROUP { get; set; }
        [XmlElement("STATUS-GROUP")] public PDUTRCSTATUSGROUPRX STATUSGROUP { get; set; }
        [XmlElement("GTS-GROUP")] public PDUTRCGLOBALTIMESYNCGROUPRX GTSGROUP { get; set; }
        [XmlElement("UPDATE-BIT-GROUP")] public PDUTRCUPDATEBITGROUPRX UPDATEBITGROUP { get; set; }
    }

    /// <summary>
    /// The enable, trigger, transmission mode and minimum delay time groups exist only on this TX
    /// side, not in the RX entries.
    /// </summary>
    public class PDUTRCENTRIESTX : ABSTRACTTRCENTRIESTYPE
    {
        [XmlElement("CRC-GROUP")] public PDUTRCCRCGROUPTX CRCGROUP { get; set; }
        [XmlElement("ENABLE-GROUP")] public PDUTRCENABLEGROUPTX ENABLEGROUP { get; set; }
        [XmlElement("RAW-DATA-GROUP")] public PDUTRCRAWDATAGROUPTX RAWDATAGROUP { get; set; }
        [XmlElement("TRIGGER-GROUP")] public PDUTRCTRIGGERGROUPTX TRIGGERGROUP { get; set; }
        [XmlElement("UPDATE-BIT-GROUP")] public PDUTRCUPDATEBITGROUPTX UPDATEBITGROUP { get; set; }
        [XmlElement("TRANSMISSION-MODE-GROUP")] public PDUTRCTRANSMISSIONMODEGROUPTX TRANSMISSIONMODEGROUP { get; set; }
        [XmlElement("GTS-GROUP")] public PDUTRCGLOBALTIMESYNCGROUPTX GTSGROUP { get; set; }
        [XmlElement("MINIMUM-DELAY-TIME-GROUP")] public PDUTRCMINIMUMDELAYTIMEGROUPTX MINIMUMDELAYTIMEGROUP { get; set; }
    }

    /// <summary>A group of TRC entries, with the name it is shown under.</summary>
    public abstract class TRCGROUPTYPE
    {
        /// <summary>
        /// Declared on the base class, so XmlSerializer writes GROUP-NAME before the elements of
        /// each derived group.
        /// </summary>
        [XmlElement("GROUP-NAME")] public string GROUPNAME { get; set; }
    }

    /// <summary>
    /// Differs from the TX CRC group by its STATUS entry; the other six element names are the same
    /// in both.
    /// </summary>
    public class PDUTRCCRCGROUPRX : TRCGROUPTYPE
    {
        [XmlElement("CRC-ENABLE")] public TRCENTRYTYPE CRCENABLE { get; set; }
        [XmlElement("SOURCE-SWITCH")] public TRCENTRYTYPE SOURCESWITCH { get; set; }
        [XmlElement("STATUS")] public TRCENTRYTYPE STATUS { get; set; }
        [XmlElement("TYPE")] public TRCENTRYTYPE TYPE { get; set; }
        [XmlElement("DYNAMIC-CRC-ENABLE")] public TRCENTRYTYPE DYNAMICCRCENABLE { get; set; }
        [XmlElement("DYNAMIC-TYPE")] public TRCENTRYTYPE DYNAMICTYPE { get; set; }
        [XmlElement("COUNTDOWN-VALUE")] public TRCENTRYTYPE COUNTDOWNVALUE { get; set; }
    }

    public class PDUTRCCRCGROUPTX : TRCGROUPTYPE
    {
        [XmlElement("CRC-ENABLE")] public TRCENTRYTYPE CRCENABLE { get; set; }
        [XmlElement("TYPE")] public TRCENTRYTYPE TYPE { get; set; }
        [XmlElement("SOURCE-SWITCH")] public TRCENTRYTYPE SOURCESWITCH { get; set; }
        [XmlElement("DYNAMIC-CRC-ENABLE")] public TRCENTRYTYPE DYNAMICCRCENABLE { get; set; }
        [XmlElement("DYNAMIC-TYPE")] public TRCENTRYTYPE DYNAMICTYPE { get; set; }
        [XmlElement("COUNTDOWN-VALUE")] public TRCENTRYTYPE COUNTDOWNVALUE { get; set; }
    }

    /// <summary>Raw bytes of a PDU: RX-BYTES is a pointer to ARRAY-LENGTH bytes, one variable per byte.</summary>
    public class PDUTRCRAWDATAGROUPRX : TRCGROUPTYPE
    {
        [XmlElement("RX-BYTES")] public TRCENTRYTYPE RXBYTES { get; set; }
        [XmlElement("PAYLOAD-LENGTH-VALUE")] public TRCENTRYTYPE PAYLOADLENGTHVALUE { get; set; }
    }

    /// <summary>
    /// Holds TX-BYTES plus RAW-DATA-ENABLE and SOURCE-SWITCH entries and has no payload length
    /// entry, unlike the RX group.
    /// </summary>
    public class PDUTRCRAWDATAGROUPTX : TRCGROUPTYPE
    {
        [XmlElement("TX-BYTES")] public TRCENTRYTYPE TXBYTES { get; set; }
        [XmlElement("RAW-DATA-ENABLE")] public TRCENTRYTYPE RAWDATAENABLE { get; set; }
        [XmlElement("SOURCE-SWITCH")] public TRCENTRYTYPE SOURCESWITCH { get; set; }
    }

    public class PDUTRCSTATUSGROUPRX : TRCGROUPTYPE
    {
        [XmlElement("ERROR")] public TRCENTRYTYPE ERROR { get; set; }
        [XmlElement("DATA-RECEIVE-COUNTER")] public TRCENTRYTYPE DATARECEIVECOUNTER { get; set; }
        [XmlElement("NULL-FRAME")] public TRCENTRYTYPE NULLFRAME { get; set; }
        /// <summary>
        /// MULTIPLEXER-SWITCH-CODE also appears in the TX enable and trigger groups; each
        /// occurrence is read into its own group object.
        /// </summary>
        [XmlElement("MULTIPLEXER-SWITCH-CODE")] public TRCENTRYTYPE MULTIPLEXERSWITCHCODE { get; set; }
    }

    public class PDUTRCUPDATEBITGROUPRX : TRCGROUPTYPE
    {
        [XmlElement("VALUE")] public TRCENTRYTYPE VALUE { get; set; }
        [XmlElement("IGNORE-UPDATE-BIT")] public TRCENTRYTYPE IGNOREUPDATEBIT { get; set; }
    }

    public class PDUTRCUPDATEBITGROUPTX : TRCGROUPTYPE
    {
        [XmlElement("VALUE")] public TRCENTRYTYPE VALUE { get; set; }
        [XmlElement("UPDATE-BIT-ENABLE")] public TRCENTRYTYPE UPDATEBITENABLE { get; set; }
        [XmlElement("SOURCE-SWITCH")] public TRCENTRYTYPE SOURCESWITCH { get; set; }
        [XmlElement("DYNAMIC-UPDATE-BIT-ENABLE")] public TRCENTRYTYPE DYNAMICUPDATEBITENABLE { get; set; }
        [XmlElement("DYNAMIC-VALUE")] public TRCENTRYTYPE DYNAMICVALUE { get; set; }
        [XmlElement("COUNTDOWN-VALUE")] public TRCENTRYTYPE COUNTDOWNVALUE { get; set; }
    }

    /// <summary>The PDU's enable switch: either SW-ENABLE or TX-ENABLE (ItemElementName tells which).</summary>
    public class PDUTRCENABLEGROUPTX : TRCGROUPTYPE
    {
        /// <summary>
        /// Both choices share the type TRCENTRYTYPE, so XmlSerializer needs the choice identifier
        /// to know which element name a value came from or must be written as; without it, building
        /// the serializer fails.
        /// </summary>
        [XmlElement("SW-ENABLE", typeof(TRCENTRYTYPE)), XmlElement("TX-ENABLE", typeof(TRCENTRYTYPE)), XmlChoiceIdentifier(nameof(ItemElementName))]
        public TRCENTRYTYPE Item { get; set; }
        /// <summary>
        /// Reading sets it from the element found, for example SW-ENABLE gives SWENABLE; writing
        /// picks the element name from it, and since SWENABLE is the zero value, an Item set
        /// without this property is written as SW-ENABLE.
        /// </summary>
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
        [XmlElement("MULTIPLEXER-SWITCH-CODE")] public TRCENTRYTYPE MULTIPLEXERSWITCHCODE { get; set; }
        [XmlElement("SOURCE-SWITCH")] public TRCENTRYTYPE SOURCESWITCH { get; set; }
    }

    /// <summary>
    /// The XmlEnum names must match the XmlElement names on Item exactly, because the serializer
    /// maps between them by that text.
    /// </summary>
    public enum ItemChoiceType
    {
        [XmlEnum("SW-ENABLE")] SWENABLE,
        [XmlEnum("TX-ENABLE")] TXENABLE
    }

    public class PDUTRCTRIGGERGROUPTX : TRCGROUPTYPE
    {
        [XmlElement("TX-TRIGGER")] public TRCENTRYTYPE TXTRIGGER { get; set; }
        [XmlElement("MULTIPLEXER-SWITCH-CODE")] public TRCENTRYTYPE MULTIPLEXERSWITCHCODE { get; set; }
        [XmlElement("SOURCE-SWITCH")] public TRCENTRYTYPE SOURCESWITCH { get; set; }
    }

    public class PDUTRCTRANSMISSIONMODEGROUPTX : TRCGROUPTYPE
    {
        [XmlElement("VALUE")] public TRCENTRYTYPE VALUE { get; set; }
        [XmlElement("SOURCE-SWITCH")] public TRCENTRYTYPE SOURCESWITCH { get; set; }
    }

    public class PDUTRCMINIMUMDELAYTIMEGROUPTX : TRCGROUPTYPE
    {
        [XmlElement("TIME")] public TRCENTRYTYPE TIME { get; set; }
        [XmlElement("ENABLE")] public TRCENTRYTYPE ENABLE { get; set; }
        [XmlElement("STATE")] public TRCENTRYTYPE STATE { get; set; }
        [XmlElement("SOURCE-SWITCH")] public TRCENTRYTYPE SOURCESWITCH { get; set; }
    }

    /// <summary>
    /// Keeps the received global time values as plain entries, while the TX side nests an item
    /// group per value.
    /// </summary>
    public class PDUTRCGLOBALTIMESYNCGROUPRX : TRCGROUPTYPE
    {
        [XmlElement("CRC")] public TRCENTRYTYPE CRC { get; set; }
        [XmlElement("E2E-PROTECTION-STATUS")] public TRCENTRYTYPE E2EPROTECTIONSTATUS { get; set; }
        [XmlElement("E2E-SEQUENCE-COUNTER")] public TRCENTRYTYPE E2ESEQUENCECOUNTER { get; set; }
        [XmlElement("FLEXRAY-CYCLE-COUNTER")] public TRCENTRYTYPE FLEXRAYCYCLECOUNTER { get; set; }
        [XmlElement("SYNCHRONIZATION-TIME-NANOSECONDS")] public TRCENTRYTYPE SYNCHRONIZATIONTIMENANOSECONDS { get; set; }
        [XmlElement("SYNCHRONIZATION-TIME-SECONDS")] public TRCENTRYTYPE SYNCHRONIZATIONTIMESECONDS { get; set; }
        [XmlElement("STATUS")] public TRCENTRYTYPE STATUS { get; set; }
        [XmlElement("TIME-BASE-STATUS")] public TRCENTRYTYPE TIMEBASESTATUS { get; set; }
        [XmlElement("TIME-DOMAIN-ID")] public TRCENTRYTYPE TIMEDOMAINID { get; set; }
        [XmlElement("TIME-GATEWAY-SYNCHRONIZATION-STATUS")] public TRCENTRYTYPE TIMEGATEWAYSYNCHRONIZATIONSTATUS { get; set; }
        [XmlElement("TOTAL-TIME")] public TRCENTRYTYPE TOTALTIME { get; set; }
        [XmlElement("USER-BYTE-0")] public TRCENTRYTYPE USERBYTE0 { get; set; }
        [XmlElement("USER-BYTE-1")] public TRCENTRYTYPE USERBYTE1 { get; set; }
    }

    /// <summary>Global time synchronization of a sent PDU: all parts are required.</summary>
    public class PDUTRCGLOBALTIMESYNCGROUPTX : TRCGROUPTYPE
    {
        /// <summary>
        /// Each sent value is its own named group with switch, value, dynamic and countdown
        /// entries; only GTS-SENT-VALUES holds plain entries.
        /// </summary>
        [XmlElement("GTS-CRC")] public PDUTRCGTSITEMGROUPTX GTSCRC { get; set; }
        [XmlElement("GTS-E2E-SEQUENCE-COUNTER")] public PDUTRCGTSITEMGROUPTX GTSE2ESEQUENCECOUNTER { get; set; }
        [XmlElement("GTS-TIME-GATEWAY-SYNC-VALUE")] public PDUTRCGTSITEMGROUPTX GTSTIMEGATEWAYSYNCVALUE { get; set; }
        [XmlElement("GTS-TOTAL-TIME")] public PDUTRCGTSITEMGROUPTX GTSTOTALTIME { get; set; }
        [XmlElement("GTS-USER-BYTE-0")] public PDUTRCGTSITEMGROUPTX GTSUSERBYTE0 { get; set; }
        [XmlElement("GTS-USER-BYTE-1")] public PDUTRCGTSITEMGROUPTX GTSUSERBYTE1 { get; set; }
        [XmlElement("GTS-SENT-VALUES")] public PDUTRCGTSSENTVALUESTX GTSSENTVALUES { get; set; }
    }

    public class PDUTRCGTSITEMGROUPTX : TRCGROUPTYPE
    {
        [XmlElement("SOURCE-SWITCH")] public TRCENTRYTYPE SOURCESWITCH { get; set; }
        [XmlElement("VALUE")] public TRCENTRYTYPE VALUE { get; set; }
        [XmlElement("DYNAMIC-VALUE")] public TRCENTRYTYPE DYNAMICVALUE { get; set; }
        [XmlElement("COUNTDOWN-VALUE")] public TRCENTRYTYPE COUNTDOWNVALUE { get; set; }
    }

    /// <summary>
    /// Not derived from TRCGROUPTYPE, so this element carries no GROUP-NAME.
    /// </summary>
    public class PDUTRCGTSSENTVALUESTX
    {
        [XmlElement("CRC")] public TRCENTRYTYPE CRC { get; set; }
        [XmlElement("E2E-SEQUENCE-COUNTER")] public TRCENTRYTYPE E2ESEQUENCECOUNTER { get; set; }
        [XmlElement("TIME-GATEWAY-SYNCHRONIZATION-VALUE")] public TRCENTRYTYPE TIMEGATEWAYSYNCHRONIZATIONVALUE { get; set; }
        [XmlElement("TOTAL-TIME")] public TRCENTRYTYPE TOTALTIME { get; set; }
        [XmlElement("USER-BYTE-0")] public TRCENTRYTYPE USERBYTE0 { get; set; }
        [XmlElement("USER-BYTE-1")] public TRCENTRYTYPE USERBYTE1 { get; set; }
        [XmlElement("TIME-DOMAIN-ID")] public TRCENTRYTYPE TIMEDOMAINID { get; set; }
        [XmlElement("FLEXRAY-CYCLE-COUNTER")] public TRCENTRYTYPE FLEXRAYCYCLECOUNTER { get; set; }
        /// <summary>
        /// Uses the SYNC-TIME-* element names, while the RX group uses SYNCHRONIZATION-TIME-*; each
        /// class matches only its own spelling.
        /// </summary>
        [XmlElement("SYNC-TIME-NANOSECONDS")] public TRCENTRYTYPE SYNCTIMENANOSECONDS { get; set; }
        [XmlElement("SYNC-TIME-SECONDS")] public TRCENTRYTYPE SYNCTIMESECONDS { get; set; }
    }

    /// <summary>
    /// Entries of a received signal, as plain entries without any nested group.
    /// </summary>
    public class SIGNALTRCENTRIESRX : ABSTRACTTRCENTRIESTYPE
    {
        [XmlElement("VALUE")] public TRCENTRYTYPE VALUE { get; set; }
        [XmlElement("PHYSICAL-VALUE")] public TRCENTRYTYPE PHYSICALVALUE { get; set; }
        [XmlElement("STATUS")] public TRCENTRYTYPE STATUS { get; set; }
        [XmlElement("VALIDITY")] public TRCENTRYTYPE VALIDITY { get; set; }
    }

    /// <summary>
    /// Mixes two nested groups with plain entries; the group elements read into their own classes,
    /// the others into TRCENTRYTYPE.
    /// </summary>
    public class SIGNALTRCENTRIESTX : ABSTRACTTRCENTRIESTYPE
    {
        [XmlElement("ALIVE-COUNTER-GROUP")] public SIGNALTRCALIVECOUNTERGROUPTX ALIVECOUNTERGROUP { get; set; }
        [XmlElement("TX-INSPECT-GROUP")] public SIGNALTRCTXINSPECTGROUP TXINSPECTGROUP { get; set; }
        [XmlElement("VALUE")] public TRCENTRYTYPE VALUE { get; set; }
        [XmlElement("COUNTDOWN-VALUE")] public TRCENTRYTYPE COUNTDOWNVALUE { get; set; }
        [XmlElement("DYNAMIC-PHYSICAL-VALUE")] public TRCENTRYTYPE DYNAMICPHYSICALVALUE { get; set; }
        /// <summary>
        /// The element is matched by the exact text DYNAMIC-VALIDTY, so the file must use that
        /// spelling for this entry to be read.
        /// </summary>
        [XmlElement("DYNAMIC-VALIDTY")] public TRCENTRYTYPE DYNAMICVALIDTY { get; set; }
        [XmlElement("DYNAMIC-VALUE")] public TRCENTRYTYPE DYNAMICVALUE { get; set; }
        [XmlElement("PHYSICAL-VALUE")] public TRCENTRYTYPE PHYSICALVALUE { get; set; }
        [XmlElement("SOURCE-SWITCH")] public TRCENTRYTYPE SOURCESWITCH { get; set; }
        [XmlElement("CODED-PHYSICAL-SOURCE-SWITCH")] public TRCENTRYTYPE CODEDPHYSICALSOURCESWITCH { get; set; }
        [XmlElement("VALIDITY")] public TRCENTRYTYPE VALIDITY { get; set; }
    }

    public class SIGNALTRCALIVECOUNTERGROUPTX : TRCGROUPTYPE
    {
        [XmlElement("VALUE")] public TRCENTRYTYPE VALUE { get; set; }
        [XmlElement("OFFSET")] public TRCENTRYTYPE OFFSET { get; set; }
        [XmlElement("RUNTIME-BEHAVIOR")] public TRCENTRYTYPE RUNTIMEBEHAVIOR { get; set; }
    }

    /// <summary>
    /// Derives from TRCGROUPTYPE, so TX-INSPECT-GROUP may carry a GROUP-NAME before its four
    /// entries.
    /// </summary>
    public class SIGNALTRCTXINSPECTGROUP : TRCGROUPTYPE
    {
        [XmlElement("TX-VALUE")] public TRCENTRYTYPE TXVALUE { get; set; }
        [XmlElement("TX-PHYSICAL-VALUE")] public TRCENTRYTYPE TXPHYSICALVALUE { get; set; }
        [XmlElement("AVAILABLE-SL-VALUE")] public TRCENTRYTYPE AVAILABLESLVALUE { get; set; }
        [XmlElement("AVAILABLE-SL-PHYSICAL-VALUE")] public TRCENTRYTYPE AVAILABLESLPHYSICALVALUE { get; set; }
    }
}
