namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public enum FxAddressingType
    {
        /// <summary>
        /// Represents the unicast address mode.
        /// </summary>
        Unicast,

        /// <summary>
        /// Represents the multicast address mode.
        /// </summary>
        Multicast
    }
}
