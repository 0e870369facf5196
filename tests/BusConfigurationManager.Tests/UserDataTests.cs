/*
 * Checks user objects (monitors, replays, loggings, filters and their conditions) kept in the
 * user-data file that BusConfigurationManagerImpl reads and writes. The objects are saved, the
 * configuration is closed, and they come back on the next load and after an update. Older V1 and
 * V2 files are migrated on load. The V4 monitoring-view default setting is parsed and turned into
 * a BusNavigator instance. Objects whose bus no longer exists are dropped and reported.
 */
using torneTec.BusNavigator.BusConfigurationDocument;
using BusConfigurationManager.Messages;
using torneTec.BusNavigator.BusConfigurationManager;
using torneTec.BusNavigator.Business.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.UserObjects.Enums;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
using torneTec.BusNavigator.Internal.MonitoringViewSettings;
using torneTec.Common.MessageHandler;
using Direction = torneTec.BusNavigator.Data.Model.UserObjects.Enums.Direction;
using MessageFormat = torneTec.BusNavigator.Data.Model.UserObjects.Enums.MessageFormat;
using Monitor = torneTec.BusNavigator.BusConfigurationDocument.Monitor;
using V4 = torneTec.BusNavigator.BusConfigurationManager.SerializationV4;

namespace BusConfigurationManager.Tests;

public class UserDataTests
{
    [Fact]
    public void UserObjectsAreSavedAndRestoredAfterTheNextLoad()
    {
        var host = new TestHost();
        // GetTempFileName creates the file. It is deleted right away, so the first load finds no
        // user data but the save later has a path to write to.
        string userData = Path.GetTempFileName();
        var manager = new BusConfigurationManagerImpl(host.BusConfiguration, userData);
        File.Delete(userData);
        Assert.True(manager.LoadBaseDBCConfiguration(TestHost.Data("Can", "CanConfig.xml"), false));
        // Nothing has been added yet, so there is no user data to report.
        Assert.False(manager.CheckForUserData());

        var root = host.BusConfiguration;
        var hardware = (DelayedCANHardware)host.Processor.Hardwares.Single();
        var monitor = new Monitor(root, ProtocolType.CAN, "m-1", "CanMonitor");
        // Name resolution entries map an ID string to a frame name, and the entry must survive the
        // round trip.
        monitor.HostMonitoringOptions.NameResolutionMap["0x100"] = "EngineData";
        monitor.MonitorSetting = new MonitorSetting(monitor)
        {
            KernelViewMode = KernelViewModeType.FreeView,
            ColumnSet = new ColumnSet
            {
                Name = "Mine", Semantic = ColumnSetSemanticType.User, Guid = "g-1",
                Columns = [new Column { ID = 1, Width = 80 }, new Column { ID = 2, Width = 40, SortOrder = SortOrderType.Ascending, IsConfigured = true }],
            },
        };
        root.Monitors.Add(monitor);
        root.Replays.Add(new Replay(root, "r-1", "CanReplay", ProtocolType.CAN) { LogFileFullPath = "can.log", NumberOfPasses = 3 });
        hardware.Loggings.Add(new Logging(hardware, ProtocolType.CAN, "CanLogger", true, false, "out.log", true, 5, 0, true, "l-1"));
        var canFilter = new MonitoringFilter(hardware, "f-1", "CanFilter", ProtocolType.CAN);
        // ControllerIDs has no setter in this initializer; the collection initializer adds 1 to
        // the existing list.
        canFilter.FilterConditions.Add(new FilterCondition(canFilter) { FrameId = 256, Direction = Direction.RX, FilterType = FilterConditionType.Message, MessageFormat = MessageFormat.XTD, ControllerIDs = { 1 } });
        // This monitor belongs to the filter, not to the root, so it is restored under the filter.
        canFilter.Monitors.Add(new Monitor(canFilter, ProtocolType.CAN, "m-2", "FilteredMonitor"));
        hardware.Filters.Add(canFilter);
        var ethernetFilter = new MonitoringFilter(hardware, "f-2", "EthFilter", ProtocolType.Ethernet);
        ethernetFilter.EthernetFilterConditions.Add(new EthernetFilterCondition(ethernetFilter) { Expression = "ip.src == 10.0.0.1" });
        hardware.Filters.Add(ethernetFilter);

        // Once user objects exist, CheckForUserData turns true.
        Assert.True(manager.CheckForUserData());
        Assert.True(manager.SaveBaseConfiguration());
        manager.CloseBaseConfiguration();
        // Closing clears both the hardware and the root's monitors, so everything checked after
        // the reload comes from the saved file.
        Assert.Empty(host.Processor.Hardwares);
        Assert.Empty(root.Monitors);
        Assert.True(manager.LoadBaseDBCConfiguration(TestHost.Data("Can", "CanConfig.xml"), false));

        hardware = (DelayedCANHardware)host.Processor.Hardwares.Single();
        IMonitor restored = Assert.Single(root.Monitors);
        Assert.Equal(("CanMonitor", "m-1", "EngineData"), (restored.Name, restored.UniqueObjectIdentifier, restored.HostMonitoringOptions.NameResolutionMap["0x100"]));
        Assert.Equal(KernelViewModeType.FreeView, restored.MonitorSetting.KernelViewMode);
        Assert.Equal(("Mine", "g-1"), (restored.MonitorSetting.ColumnSet.Name, restored.MonitorSetting.ColumnSet.Guid));
        // Column 1 was saved with no sort order and comes back as Descending. Column 2 keeps
        // Ascending.
        Assert.Equal([(1, 80, SortOrderType.Descending), (2, 40, SortOrderType.Ascending)], restored.MonitorSetting.ColumnSet.Columns.Select(c => (c.ID, c.Width, c.SortOrder)));
        IReplay replay = Assert.Single(root.Replays);
        Assert.Equal(("CanReplay", "can.log", 3), (replay.Name, replay.LogFileFullPath, replay.NumberOfPasses));
        ILogging logging = Assert.Single(hardware.Loggings);
        Assert.Equal(("CanLogger", true, "out.log", 5.0, true), (logging.Name, logging.Enabled, logging.HostLoggingOptions.LogFileFullPath, logging.HostLoggingOptions.Duration, logging.HostLoggingOptions.EnableBusStatistics));
        Assert.Equal(["CanFilter", "EthFilter"], hardware.Filters.Select(f => f.Name));
        IFilterCondition condition = Assert.Single(hardware.Filters[0].FilterConditions);
        Assert.Equal((256, Direction.RX, FilterConditionType.Message, MessageFormat.XTD, 1), (condition.FrameId, condition.Direction, condition.FilterType, condition.MessageFormat, condition.ControllerIDs.Single()));
        Assert.Equal("FilteredMonitor", Assert.Single(((MonitoringFilter)hardware.Filters[0]).Monitors).Name);
        Assert.Equal("ip.src == 10.0.0.1", Assert.Single(hardware.Filters[1].EthernetFilterConditions).Expression);

        // Updating to a different CAN file keeps the monitor, the logger and both filters on the
        // new hardware.
        Assert.True(manager.UpdateBaseDBCConfiguration(TestHost.Data("Can", "CanConfig2.xml"), false));
        hardware = (DelayedCANHardware)host.Processor.Hardwares.Single();
        Assert.Equal(("CanMonitor", "CanLogger", 2), (Assert.Single(root.Monitors).Name, Assert.Single(hardware.Loggings).Name, hardware.Filters.Count));
        Assert.Empty(host.Errors.LogView);
        // Removes the file that the save wrote.
        File.Delete(userData);
    }

    [Theory]
    [InlineData("UserDataV2.xml", new[] { 1 })]
    [InlineData("UserDataV1.xml", new int[0])]
    public void OlderUserDataFileIsMigratedAndRestored(string file, int[] columnIds)
    {
        var host = new TestHost();
        var manager = new BusConfigurationManagerImpl(host.BusConfiguration, TestHost.Data("UserData", file));

        Assert.True(manager.LoadBaseDBCConfiguration(TestHost.Data("Can", "CanConfig.xml"), false));

        var root = host.BusConfiguration;
        var hardware = (DelayedCANHardware)host.Processor.Hardwares.Single();
        IMonitor monitor = Assert.Single(root.Monitors);
        // Migrated monitors come back with ring buffer mode Fix and a column set named "User
        // Configuration 1".
        Assert.Equal(("CanMonitor", RingBufferMode.Fix), (monitor.Name, monitor.HostMonitoringOptions.RingBufferMode));
        Assert.Equal("User Configuration 1", monitor.MonitorSetting.ColumnSet.Name);
        Assert.Equal(columnIds, monitor.MonitorSetting.ColumnSet.Columns.Select(c => c.ID));
        Assert.Equal(("CanReplay", "can.log"), (Assert.Single(root.Replays).Name, root.Replays[0].LogFileFullPath));
        Assert.Equal(("CanLogger", "out.log"), (Assert.Single(hardware.Loggings).Name, hardware.Loggings[0].HostLoggingOptions.LogFileFullPath));
        var filter = (MonitoringFilter)Assert.Single(hardware.Filters);
        IFilterCondition condition = Assert.Single(filter.FilterConditions);
        // The migrated condition gets Block behavior along with its frame ID, direction and
        // controller ID.
        Assert.Equal((256, FilterConditionBehavior.Block, Direction.RX, 1), (condition.FrameId, condition.Behavior, condition.Direction, condition.ControllerIDs.Single()));
        Assert.Equal("FilteredMonitor", Assert.Single(filter.Monitors).Name);
        Assert.Empty(host.Errors.LogView);
    }

    [Fact]
    public void MonitoringViewDefaultSettingIsReadWithACopyOfTheFactoryDefaults()
    {
        var setting = new V4.MonitoringViewDefaultSetting();

        // The input holds a factory-default set and a user set. Reading it adds a third, Factory
        // set built from the factory defaults.
        setting.InitByXml(File.ReadAllText(TestHost.Data("UserData", "MonitoringViewDefaultSetting.xml")));

        var columnSets = Assert.Single(setting.MonitoringViewSettings).ColumnSet;
        Assert.Equal([("fd-1", V4.ColumnSetSemanticType.FactoryDefault), ("u-1", V4.ColumnSetSemanticType.User), ("fd-1", V4.ColumnSetSemanticType.Factory)],
            columnSets.Select(c => (c.Guid, c.Semantic)));
        // The Factory set gets its own column objects with equal values, so changing one set does
        // not change the other.
        Assert.NotSame(columnSets[0].ColumnSetting[0], columnSets[2].ColumnSetting[0]);
        Assert.Equal(columnSets[0].ColumnSetting.Select(c => (c.ID, c.Width)), columnSets[2].ColumnSetting.Select(c => (c.ID, c.Width)));

        // GetBnInstance reduces the sets to factory defaults and working sets, and the active set
        // is given by its GUID.
        IMonitorDefaultSetting bnSetting = Assert.Single(setting.GetBnInstance().MonitoringViewSettings);
        Assert.Equal((ProtocolType.CAN, "u-1"), (bnSetting.ProtocolType, bnSetting.GuidOfActiveColumnSet));
        Assert.Equal([1, 2], Assert.Single(bnSetting.FactoryDefaultColumnSets).Columns.Select(c => c.ID));
        Assert.Equal("Mine", Assert.Single(bnSetting.WorkingColumnSets).Name);
    }

    [Fact]
    public void UserObjectWhoseBusIsGoneIsReportedAsRemoved()
    {
        var host = new TestHost();
        host.BusConfiguration.SystemType = SystemType.eTMC350;
        var manager = new BusConfigurationManagerImpl(host.BusConfiguration, TestHost.Data("UserData", "UserDataRestoreBranches.xml"));
        // Submitted is static, so it is cleared to drop messages from earlier tests before
        // counting this one.
        MessageHandlerFactory.Submitted.Clear();

        Assert.True(manager.LoadBaseDBCConfiguration(TestHost.Data("Can", "CanConfig.xml"), false));

        // Only CAN hardware is loaded, so the LIN monitor from the file has no bus and is dropped.
        // It is named in one removal message.
        Assert.Empty(host.BusConfiguration.Monitors);
        var message = Assert.IsType<IDS_USEROBJECT_REMOVED>(Assert.Single(MessageHandlerFactory.Submitted));
        Assert.Equal("LinMonitor", Assert.Single(message.Parameters));
    }

    [Fact]
    public void DelayLoadedHardwareListedAsLoadedIsLoaded()
    {
        var host = new TestHost();
        // Delayed load is switched on in global settings, and the load call passes true.
        host.GlobalSettings.EnableDelayedLoad = true;
        var manager = new BusConfigurationManagerImpl(host.BusConfiguration, TestHost.Data("UserData", "UserDataRestoreBranches.xml"));

        Assert.True(manager.LoadBaseDBCConfiguration(TestHost.Data("Can", "CanConfig.xml"), true));

        // The user-data file marks this hardware as loaded, so it is loaded even though its load
        // was delayed.
        Assert.True(((DelayedCANHardware)host.Processor.Hardwares.Single()).Loaded);
    }
}
