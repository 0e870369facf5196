namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    /// <summary>
    /// The transport protocol of a socket.
    /// </summary>
    public enum FxESocketType
    {
        FxSocketTypeUdp,
        FxSocketTypeTcp
    }
}
