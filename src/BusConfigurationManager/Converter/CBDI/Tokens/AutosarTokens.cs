/*
 * Holds AUTOSAR XML tag names as internal compile-time constants for CAN, LIN, Ethernet, common
 * and structural elements. Callers can compare against these tags or emit them without retyping
 * the literals, and because they are const, their values are inlined into the code that uses them.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.Tokens;

/// <summary>
/// Export relevant SWC names.
/// </summary>
internal static class AutosarTokens
{
    // supported AUTOSAR Com parameters and their meanings

    // CAN
    internal const string CanCommunicationController = "CAN-COMMUNICATION-CONTROLLER";

    // Ethernet
    internal const string EthernetCommunicationController = "ETHERNET-COMMUNICATION-CONTROLLER";

    /// <summary>
    /// The LIN master and slave roles are two separate tags, so a check for any LIN controller has
    /// to test both.
    /// </summary>
    internal const string LinSlave = "LIN-SLAVE";
    internal const string LinMaster = "LIN-MASTER";

    // common
    internal const string FramePort = "FRAME-PORT";
    internal const string IPDUPort = "I-PDU-PORT";
    internal const string ProvidedServiceInstance = "PROVIDED-SERVICE-INSTANCE";
    internal const string ConsumedServiceInstance = "CONSUMED-SERVICE-INSTANCE";
    /// <summary>
    /// The constant names end in Instance, but the tags are "CONSUMED-EVENT-GROUP" and
    /// "EVENT-HANDLER". Search by value, not by name.
    /// </summary>
    internal const string ConsumedEventGroupInstance = "CONSUMED-EVENT-GROUP";
    internal const string ProvidedEventGroupInstance = "EVENT-HANDLER";

    internal const string SenderReceiverInterface = "SENDER-RECEIVER-INTERFACE";
    /// <summary>
    /// The name says Instance, yet the value is an interface tag, which pairs it with
    /// SenderReceiverInterface.
    /// </summary>
    internal const string ClientServerInstance = "CLIENT-SERVER-INTERFACE";

    /// <summary>
    /// These three Instance and Element names map to prototype and record-element tags, not
    /// instance tags.
    /// </summary>
    internal const string VariableDataPrototypeInstance = "VARIABLE-DATA-PROTOTYPE";
    internal const string ArgumentDataPrototypeInstance = "ARGUMENT-DATA-PROTOTYPE";
    internal const string ApplicationRecordElement = "APPLICATION-RECORD-ELEMENT";

    internal const string ISignalToIPduMapping = "I-SIGNAL-TO-I-PDU-MAPPING";

    internal const string PduTriggering = "PDU-TRIGGERING";
    internal const string CanFrameTriggering = "CAN-FRAME-TRIGGERING";
    internal const string TxBitRateSwitch = "TX-BIT-RATE-SWITCH";
    internal const string LinFrameTriggering = "LIN-FRAME-TRIGGERING";

    internal const string CanCluster = "CAN-CLUSTER";
    internal const string LinCluster = "LIN-CLUSTER";
    internal const string EthernetCluster = "ETHERNET-CLUSTER";
    internal const string GlobalTimeDomain = "GLOBAL-TIME-DOMAIN";
    /// <summary>
    /// The Ethernet time master and slave tags share the "GLOBAL-TIME-ETH-" prefix.
    /// </summary>
    internal const string EthernetTimeMaster = "GLOBAL-TIME-ETH-MASTER";

    internal const string EthernetTimeSlave = "GLOBAL-TIME-ETH-SLAVE";

    // structural & generic
    internal const string ArPackage = "AR-PACKAGE";

    /// <summary>
    /// This Ethernet tag sits under the structural section and not with the Ethernet controller
    /// tag.
    /// </summary>
    internal const string EthernetCommunicationConnector = "ETHERNET-COMMUNICATION-CONNECTOR";
}
