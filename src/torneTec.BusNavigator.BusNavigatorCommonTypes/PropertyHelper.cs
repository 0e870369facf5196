using torneTec.BusNavigator.BusNavigatorCommonTypes.Data;
using static torneTec.BusNavigator.BusNavigatorCommonTypes.MonitorProperty;

namespace torneTec.BusNavigator.BusNavigatorCommonTypes
{
    /// <summary>
    /// The properties of the traffic that a monitor's view shows in its columns, by their ids.
    /// </summary>
    public enum MonitorProperty
    {
        Time = 1,
        Identifier,
        Name,
        Direction,
        Length,
        Data,
        Controller,
        MessageFormat,
        Channel,
        SlotId,
        Cycle,
        Source,
        Destination,
        Protocol,
    }

    /// <summary>
    /// Translates between the ids of the monitor properties and their names (as the user-data file keeps them), for the
    /// properties that apply to a bus type.
    /// </summary>
    public static class PropertyHelper
    {
        private static readonly Dictionary<BusType, MonitorProperty[]> Properties = new()
        {
            [BusType.CAN] = [Time, Identifier, Name, Direction, Length, MonitorProperty.Data, Controller, MessageFormat],
            [BusType.LIN] = [Time, Identifier, Name, Direction, Length, MonitorProperty.Data, Controller],
            [BusType.FlexRay] = [Time, Identifier, Name, Length, MonitorProperty.Data, Channel, SlotId, Cycle],
            [BusType.Ethernet] = [Time, Name, Length, MonitorProperty.Data, Source, Destination, Protocol],
        };

        public static bool TryGetEnumNameByPropertyId(BusType busType, int propertyId, out string name)
        {
            name = Properties[busType].Where(p => (int)p == propertyId).Select(p => p.ToString()).FirstOrDefault();
            return name != null;
        }

        public static bool TryGetPropertyIdByEnumValueName(BusType busType, string name, out int propertyId)
        {
            propertyId = Properties[busType].Where(p => p.ToString() == name).Select(p => (int)p).FirstOrDefault();
            return propertyId != 0;
        }
    }
}
