/*
 * Loads a LIN configuration through BusConfigurationManagerImpl, which adds DelayedLINHardware to
 * the host processor. The tests follow a sparse load through Load, Unload and Update, check that
 * logging objects carry over to the new hardware, and check how a truncated or foreign file is
 * reported with code 2017.
 */
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationManager;
using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace BusConfigurationManager.Tests;

public class LinConfigurationTests
{
    [Fact]
    public void LinConfigurationLoadsSparselyThroughTheEntry()
    {
        var host = new TestHost();
        // No user-data file path is passed.
        var manager = new BusConfigurationManagerImpl(host.BusConfiguration, null);

        Assert.True(manager.LoadBaseLINConfiguration(TestHost.Data("Lin", "LinConfig.xml"), true));

        var hardware = Assert.IsType<DelayedLINHardware>(Assert.Single(host.Processor.Hardwares));
        // The first hardware gets monitoring service ID 30.
        Assert.Equal(30, hardware.MonitoringHostServiceId);
        var matrix = Assert.Single(hardware.Controllers).CommunicationMatrices[0];
        Assert.Equal("BodyLin.ldf", matrix.SourceDBCFile);
        var nodes = matrix.NetworkNodes.Cast<LINNetworkNode>().ToList();
        // The node list keeps file order, with BCM as the LIN master.
        Assert.Equal([("BCM", true), ("DoorModule", false)], nodes.Select(n => (n.Name, n.IsMaster)));
        var bcmRx = (LINMessage)nodes[0].Messages[0];
        // The LIN ID is kept as the string "32".
        Assert.Equal(("DoorStatus", "32", Direction.Rx), (bcmRx.Name, bcmRx.ID, bcmRx.Direction));
        Assert.All(matrix.BusMessages, m => Assert.Empty(m.PhysicalSignals));

        hardware.Load();
        // After Load, the signals of all messages add up to 7.
        Assert.Equal(7, matrix.BusMessages.Sum(m => m.PhysicalSignals.Count));
        var temperature = (PhysicalSignal)bcmRx.PhysicalSignals[1];
        // Temperature starts at bit 8 and decodes as raw × 0.5 − 40.
        Assert.Equal((8, 0.5, -40.0), (temperature.DecodingInfo.SignalStartBit, temperature.DecodingInfo.MonitoringScalingInfo.Factor, temperature.DecodingInfo.MonitoringScalingInfo.Offset));
        Assert.Equal("LIN_1/BCM/RX/DoorStatus/Temperature", temperature.RxVariableInfo.Value.TrcPath);

        hardware.Unload();
        Assert.All(matrix.BusMessages, m => Assert.Empty(m.PhysicalSignals));

        // The logger is added before the update to show that it moves to the new hardware object.
        hardware.Loggings.Add(new Logging(hardware, ProtocolType.LIN, "LinLogger", true, false, "out.log", true, 5, 0, true, "l-1"));
        Assert.True(manager.UpdateBaseLINConfiguration(TestHost.Data("Lin", "LinConfig.xml"), true));
        var updated = Assert.IsType<DelayedLINHardware>(Assert.Single(host.Processor.Hardwares));
        Assert.NotSame(hardware, updated);
        Assert.Equal("LinLogger", Assert.Single(updated.Loggings).Name);

        Assert.True(manager.LoadBaseDBCConfiguration(TestHost.Data("Can", "CanConfig.xml"), true));
        Assert.True(manager.LoadBaseLINConfiguration(TestHost.Data("Lin", "LinConfig.xml"), true));
        // Loading CAN and then LIN again must not give two hardwares the same monitoring service
        // ID.
        Assert.Distinct(host.Processor.Hardwares.Select(h => h.MonitoringHostServiceId));
    }

    [Fact]
    public void DelayedLoadOfAFileCutShortReplacesNoSignalsAndLeavesItUnmodified()
    {
        var host = new TestHost();
        // Works on a temporary copy so the truncation does not touch the shared data file.
        string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "LinConfig.xml");
        File.Copy(TestHost.Data("Lin", "LinConfig.xml"), path);
        Assert.True(new BusConfigurationManagerImpl(host.BusConfiguration, null).LoadBaseLINConfiguration(path, true));
        var hardware = (DelayedLINHardware)host.Processor.Hardwares[0];

        // Clears the flag first, so the final check sees only what the failed Load changed.
        host.BusConfiguration.Modified = false;
        string text = File.ReadAllText(path);
        // Cuts the file just before the DoorModule node, which leaves the XML incomplete.
        File.WriteAllText(path, text[..text.IndexOf("<NetworkNode Name=\"DoorModule\"")]);
        hardware.Load();

        Assert.Equal(2017, Assert.Single(host.Errors.LogView).MessageCode);
        // The failed load leaves the first LPDU's signal list empty instead of filling it in part.
        Assert.Empty(hardware.LINSystem.Databases.LINDatabaseContainer.Databases[0].DSLPDUs.LPDU[0].SignalList.ISignal);
        Assert.False(hardware.Loaded);
        Assert.False(host.BusConfiguration.Modified);
    }

    [Fact]
    public void FileThatIsNotALinConfigurationLogsError2017()
    {
        var host = new TestHost();
        var manager = new BusConfigurationManagerImpl(host.BusConfiguration, null);

        // A CAN file is rejected: the call returns false and adds no hardware.
        Assert.False(manager.LoadBaseLINConfiguration(TestHost.Data("Can", "CanConfig.xml"), false));

        Assert.Empty(host.Processor.Hardwares);
        Assert.Equal(2017, Assert.Single(host.Errors.LogView).MessageCode);
    }
}
