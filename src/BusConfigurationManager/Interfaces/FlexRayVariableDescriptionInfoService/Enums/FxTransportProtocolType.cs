namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public enum FxTransportProtocolType
    {
        /// <summary>
        /// Represents Transmission Control Protocol (TCP).
        /// </summary>
        Tcp,

        /// <summary>
        /// Represents User Datagram Protocol (UDP).
        /// </summary>
        Udp
    }
}
