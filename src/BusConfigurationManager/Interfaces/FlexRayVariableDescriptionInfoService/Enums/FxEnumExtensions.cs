using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public static class FxEnumExtensions
    {
        /// <summary>
        /// The bus type of the protocol; null for <see cref="FxEProtocol.UNSPECIFIC"/>.
        /// </summary>
        public static BusType? ToBusType(this FxEProtocol protocol)
        {
            return Enum.TryParse(protocol.ToString(), true, out BusType busType) ? busType : null;
        }
    }
}
