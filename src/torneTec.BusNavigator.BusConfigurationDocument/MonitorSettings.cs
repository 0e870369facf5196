using System.Collections.ObjectModel;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
using torneTec.BusNavigator.Internal.MonitoringViewSettings;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// A list that tells its observers (the views) of each change.
    /// </summary>
    public class ObservableList<T> : ObservableCollection<T>;

    public class Column : IColumn
    {
        public int ID { get; set; }

        public int Width { get; set; } = 20;

        public SortOrderType SortOrder { get; set; } = SortOrderType.Descending;

        public bool IsConfigured { get; set; }
    }

    public class ColumnSet : IColumnSet
    {
        public string Name { get; set; }

        public ColumnSetSemanticType Semantic { get; set; }

        public string Guid { get; set; }

        public List<IColumn> Columns { get; set; } = [];
    }

    /// <summary>
    /// The view settings shared by a monitor's settings and the default settings of a protocol.
    /// </summary>
    public abstract class MonitorViewSetting : IMonitorViewSetting
    {
        public KernelViewModeType KernelViewMode { get; set; } = KernelViewModeType.StaticView;

        public KernelSubViewModeType KernelSubViewMode { get; set; } = KernelSubViewModeType.FrameSignals;

        public ScrollModeType ScrollMode { get; set; } = ScrollModeType.Tail;

        public VisualType IdDisplayFormat { get; set; } = VisualType.Hexadecimal;

        public VisualType DataDisplayFormat { get; set; } = VisualType.Hexadecimal;

        public ResolutionType NameResolutionType { get; set; }

        public bool BusStatisticsVisible { get; set; }

        public int BusStatisticsWindowSize { get; set; } = 500;

        public bool DecodingWindowVisible { get; set; } = true;

        public int DecodingWindowSize { get; set; } = 330;

        public int DecodingWindowByteViewSize { get; set; } = 100;
    }

    /// <summary>
    /// The view settings of one monitor; a new monitor shows an empty user column set.
    /// </summary>
    public class MonitorSetting(IMonitor parent) : MonitorViewSetting, IMonitorSetting
    {
        public object Parent { get; set; } = parent;

        public bool UseWireSharkDissectors { get; set; }

        public IColumnSet ColumnSet { get; set; } = new ColumnSet { Name = "User Configuration 1", Semantic = ColumnSetSemanticType.User, Guid = System.Guid.NewGuid().ToString() };

        /// <summary>
        /// The settings follow the monitor; this component has no view whose changes they would take over.
        /// </summary>
        public void ResyncFromControl(IMonitor monitor)
        {
            Parent = monitor;
        }
    }

    public class MonitorDefaultSetting : MonitorViewSetting, IMonitorDefaultSetting
    {
        public string GuidOfActiveColumnSet { get; set; }

        public ProtocolType ProtocolType { get; set; }

        public int Version { get; set; } = 1;

        public ObservableCollection<IColumnSet> FactoryDefaultColumnSets { get; set; } = new ObservableList<IColumnSet>();

        public ObservableCollection<IColumnSet> WorkingColumnSets { get; set; } = new ObservableList<IColumnSet>();

        public ObservableCollection<ushort> SomeIpSdPorts { get; set; } = new ObservableList<ushort>();
    }

    public class MonitorDefaultSettings : IMonitorDefaultSettings
    {
        public ObservableCollection<IMonitorDefaultSetting> MonitoringViewSettings { get; set; } = new ObservableList<IMonitorDefaultSetting>();
    }
}
