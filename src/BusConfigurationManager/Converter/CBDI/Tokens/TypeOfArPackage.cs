namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.Tokens;

/// <summary>
/// Which types of ARXML packages are used and exported to the ARXML.
/// (Currently only relevant for bus diversion)
/// </summary>
internal static class TypeOfArPackage
{
    /// <summary>
    /// Unlike the AUTOSAR tokens, these are PascalCase package type names.
    /// </summary>
    internal const string Gateway = "BusFrameGateway";
    internal const string GatewayFilter = "BusFrameGatewayFilter";
}
