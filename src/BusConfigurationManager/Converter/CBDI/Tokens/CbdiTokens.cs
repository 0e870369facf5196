namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.Tokens;

internal static class CbdiTokens
{
    /// <summary>
    /// These texts equal the XmlEnum names of BusConfigurationPart; Gateways below equals GATEWAYS
    /// there.
    /// </summary>
    internal const string Inspection = "INSPECTION";
    internal const string Manipulation = "MANIPULATION";
    internal const string Simulation = "SIMULATION";

    /// HINT:
    /// currently the interface provides the semantics of the signals but not the value
    /// therefore we cannot differentiate between MDL_ and IO_ signals from interface
    /// perspective.
    /// Maybe in future the ECUPort provides both the signal semantic (as an enum) and the
    /// signal value (string).
    /// The internal definitions simulates this situation therefore in the interface presenter
    /// we use the semantic and later (if available) the value
    internal const string ModelSignalSemantic = "ModelSignal";
    /// <summary>
    /// These must stay equal to the XmlEnum names in Semantic and Value: ModelSignal and
    /// MDL_Signal, IOSignal and IO_Signal.
    /// </summary>
    internal const string ModelSignalValue = "MDL_Signal";
    internal const string IoSignalSemantic = "IOSignal";
    internal const string IoSignalValue = "IO_Signal";

    // special data item names ->
    internal const string SpecialDataItemCommunicationMatrixName = "CommunicationMatrixName";
    internal const string SpecialDataItemBusConfigurationName = "BusConfigurationName";

    internal const string BusConfigurationContent = "BusConfigurationContent";

    internal const string BusConfigurationPrefix = "BusConfiguration_";

    internal const string BusConfigurationType = "BUS-CONFIGURATION";

    // keys of "if conditions"
    internal const string BusCfgPDURawDataAccess = "BusCfgPDURawDataAccess";
    /// <summary>
    /// Current if-condition keys spell PDU; the older IPDU spellings live in DeprecatedCbdiTokens.
    /// </summary>
    internal const string BusCfgPDUTriggerAccess = "BusCfgPDUTriggerAccess";
    internal const string BusCfgPDUEnableAccess = "BusCfgPDUEnableAccess";
    internal const string BusCfgPDUCyclicTimingControlAccess = "BusCfgPDUCyclicTimingControlAccess";

    internal const string Gateways = "GATEWAYS";
}
