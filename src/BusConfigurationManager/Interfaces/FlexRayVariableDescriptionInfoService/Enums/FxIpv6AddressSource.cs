namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public enum FxIpv6AddressSource
    {
        /// <summary>
        /// Represents the IP address configuration using the DHCPv6.
        /// </summary>
        Dhcpv6,

        /// <summary>
        /// Represents the IP address configuration to a fixed value.
        /// </summary>
        Fixed,

        /// <summary>
        /// Represents the configuration of an additional IP address of use_local_address type.
        /// </summary>
        LinkLocal,

        /// <summary>
        /// Represents the configuration of an additional IP address of use_local_address_doip type.
        /// </summary>
        LinkLocal_doip,

        /// <summary>
        /// Represents the configuration of an additional IP address of use_RA type.
        /// </summary>
        RouterAdvertisement
    }
}
