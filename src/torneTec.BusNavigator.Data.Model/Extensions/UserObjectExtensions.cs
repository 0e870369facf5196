using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.UserObjects;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;

namespace torneTec.BusNavigator.Data.Model.Extensions
{
    public static class UserObjectExtensions
    {
        extension(IController controller)
        {
            /// <summary>
            /// The monitoring filters of a controller: those it holds when it supports filters, else none.
            /// </summary>
            public IMonitoringFilters Filters => (controller as IMonitoringFilterSupport)?.Filters ?? new MonitoringFilters(controller, new UserObjectRenamer());
        }

        /// <summary>
        /// Whether a processor has hardware of that bus type.
        /// </summary>
        public static bool HasHardwareWithBusType(this IEnumerable<IProcessor> processors, BusType busType)
        {
            return processors.SelectMany(p => p.Hardwares).Any(h => h.BusType == busType);
        }
    }
}
