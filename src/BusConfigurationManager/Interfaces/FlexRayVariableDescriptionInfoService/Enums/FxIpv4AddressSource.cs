namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public enum FxIpv4AddressSource
    {
        /// <summary>
        /// Represents the IP address configuration using AutoIP.
        /// </summary>
        AutoIp,

        /// <summary>
        /// Represents the IP address configuration using the AutoIP_doip.
        /// </summary>
        AutoIp_doip,

        /// <summary>
        /// Represents the IP address configuration using the DHCPv4.
        /// </summary>
        Dhcpv4,

        /// <summary>
        /// Represents the IP address configuration to a fixed value.
        /// </summary>
        Fixed
    }
}
