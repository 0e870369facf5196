using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Internal.MonitoringViewSettings;

namespace torneTec.BusNavigator.Services.GlobalSettingsService
{
    /// <summary>
    /// The user's settings that hold for every bus configuration.
    /// </summary>
    public interface IGlobalSettingsService
    {
        /// <summary>
        /// Whether delay-loadable hardware stays unloaded until the user loads it.
        /// </summary>
        bool EnableDelayedLoad { get; }

        /// <summary>
        /// The guid of the column set a new monitor of the bus type shows.
        /// </summary>
        string GetDefaultGuid(BusType busType);

        IEnumerable<IColumnSet> GetColumnSets(BusType busType);
    }

    public class GlobalSettingsService : IGlobalSettingsService
    {
        public bool EnableDelayedLoad { get; set; }

        /// <summary>
        /// The default monitor view settings per protocol, as <c>MonitoringViewDefaultSetting.GetBnInstance</c> gives them.
        /// </summary>
        public IMonitorDefaultSettings MonitorDefaultSettings { get; set; } = new MonitorDefaultSettings();

        public string GetDefaultGuid(BusType busType) => Of(busType)?.GuidOfActiveColumnSet;

        public IEnumerable<IColumnSet> GetColumnSets(BusType busType) => Of(busType) is { } setting ? setting.FactoryDefaultColumnSets.Concat(setting.WorkingColumnSets) : [];

        private IMonitorDefaultSetting Of(BusType busType) => MonitorDefaultSettings.MonitoringViewSettings.FirstOrDefault(s => s.ProtocolType.ToBusType() == busType);
    }
}
