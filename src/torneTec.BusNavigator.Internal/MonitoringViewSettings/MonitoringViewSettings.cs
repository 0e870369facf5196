using System.Collections.ObjectModel;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;

namespace torneTec.BusNavigator.Internal.MonitoringViewSettings
{
    public enum ColumnSetSemanticType
    {
        Factory,
        User,
        FactoryDefault,
    }

    public enum KernelViewModeType
    {
        StaticView,
        FreeView,
        HierarchicalByIdView,
        NoView,
    }

    public enum KernelSubViewModeType
    {
        None,
        FrameSignals,
        FrameSubFramesSignals,
        SubFramesSignals,
    }

    public enum ScrollModeType
    {
        Head,
        Tail,
    }

    public enum VisualType
    {
        Hexadecimal,
        Decimal,
    }

    [Flags]
    public enum ResolutionType
    {
        None = 0,
        EthernetMacResolution = 1,
        EthernetIpv4Resolution = 2,
        EthernetIpv6Resolution = 4,
    }

    public enum SortOrderType
    {
        Ascending,
        Descending,
        None,
    }

    /// <summary>
    /// A column of a monitor's view: the property it shows (by its id), its width and sorting.
    /// </summary>
    public interface IColumn
    {
        int ID { get; set; }

        int Width { get; set; }

        SortOrderType SortOrder { get; set; }

        bool IsConfigured { get; set; }
    }

    /// <summary>
    /// A named set of columns of a monitor's view.
    /// </summary>
    public interface IColumnSet
    {
        string Name { get; set; }

        ColumnSetSemanticType Semantic { get; set; }

        string Guid { get; set; }

        List<IColumn> Columns { get; set; }
    }

    /// <summary>
    /// How a monitor's view shows the traffic.
    /// </summary>
    public interface IMonitorViewSetting
    {
        KernelViewModeType KernelViewMode { get; set; }

        KernelSubViewModeType KernelSubViewMode { get; set; }

        ScrollModeType ScrollMode { get; set; }

        VisualType IdDisplayFormat { get; set; }

        VisualType DataDisplayFormat { get; set; }

        ResolutionType NameResolutionType { get; set; }

        bool BusStatisticsVisible { get; set; }

        int BusStatisticsWindowSize { get; set; }

        bool DecodingWindowVisible { get; set; }

        int DecodingWindowSize { get; set; }

        int DecodingWindowByteViewSize { get; set; }
    }

    /// <summary>
    /// The view settings of one monitor, with the column set it shows.
    /// </summary>
    public interface IMonitorSetting : IMonitorViewSetting
    {
        object Parent { get; set; }

        bool UseWireSharkDissectors { get; set; }

        IColumnSet ColumnSet { get; set; }

        /// <summary>
        /// Takes over what the monitor's view changed since the settings were last read.
        /// </summary>
        void ResyncFromControl(IMonitor monitor);
    }

    /// <summary>
    /// The view settings a new monitor of one protocol starts with, and the column sets the user can choose from.
    /// </summary>
    public interface IMonitorDefaultSetting : IMonitorViewSetting
    {
        string GuidOfActiveColumnSet { get; set; }

        ProtocolType ProtocolType { get; set; }

        int Version { get; set; }

        ObservableCollection<IColumnSet> FactoryDefaultColumnSets { get; set; }

        ObservableCollection<IColumnSet> WorkingColumnSets { get; set; }

        ObservableCollection<ushort> SomeIpSdPorts { get; set; }
    }

    /// <summary>
    /// The default view settings of all protocols.
    /// </summary>
    public interface IMonitorDefaultSettings
    {
        ObservableCollection<IMonitorDefaultSetting> MonitoringViewSettings { get; set; }
    }
}
