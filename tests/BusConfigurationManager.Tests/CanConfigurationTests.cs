/*
 * Checks the CAN configuration path against a TestHost. A sparse load creates a DelayedCANHardware
 * whose messages get their signals only on Load and lose them on Unload. Failing updates keep the
 * hardware and its loggings, while a successful one replaces the hardware. The other tests expect
 * Load on an edited copy to give up without marking the configuration modified, and a LIN file to
 * be refused with code 2016.
 */
using System.Text.RegularExpressions;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationManager;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;

namespace BusConfigurationManager.Tests;

public class CanConfigurationTests
{
    [Fact]
    public void CanConfigurationLoadsSparselyAndUpdates()
    {
        var host = new TestHost();
        var manager = new BusConfigurationManagerImpl(host.BusConfiguration, null);

        // With true the load is sparse: hardware, controllers, gateway and messages exist at once,
        // but every message has no physical signals until hardware.Load runs.
        Assert.True(manager.LoadBaseDBCConfiguration(TestHost.Data("Can", "CanConfig.xml"), true));

        var hardware = Assert.IsType<DelayedCANHardware>(Assert.Single(host.Processor.Hardwares));
        Assert.Equal(["CAN1", "CAN2"], hardware.Controllers.Select(c => c.Name));
        Assert.Equal("Gateway1", Assert.Single(hardware.Gateways).Name);
        Assert.Equal(31, hardware.MonitoringHostServiceId);
        // Messages are collected in controller order, so index 0 is EngineData and index 2 is
        // DoorStatus in the checks after Load.
        var messages = hardware.Controllers.SelectMany(c => c.CommunicationMatrices).SelectMany(m => m.BusMessages).Cast<CANMessage>().ToList();
        Assert.Equal(["EngineData", "GearData", "DoorStatus"], messages.Select(m => m.Name));
        Assert.All(messages, m => Assert.Empty(m.PhysicalSignals));

        hardware.Load();
        // Load fills in four signals over the three messages and marks the bus configuration
        // modified.
        Assert.Equal(4, messages.Sum(m => m.PhysicalSignals.Count));
        var speed = (PhysicalSignal)messages[0].PhysicalSignals[0];
        Assert.Equal(("EngineSpeed", 16, 0.25), (speed.Name, speed.DecodingInfo.Length, speed.DecodingInfo.MonitoringScalingInfo.Factor));
        // The expected path joins Model Root, the controller, MainBlock1, RX, the message, Signals
        // and the signal name.
        Assert.Equal("Model Root/CAN1/MainBlock1/RX/EngineData/Signals/EngineSpeed", speed.RxVariableInfo.Value.TrcPath);
        Assert.Equal(MessageEndianess.Motorola, ((PhysicalSignal)messages[2].PhysicalSignals[0]).DecodingInfo.ByteLayout);
        Assert.True(host.BusConfiguration.Modified);

        // Unload empties the signal lists but keeps the message objects, so the same list can be
        // checked again.
        hardware.Unload();
        Assert.All(messages, m => Assert.Empty(m.PhysicalSignals));

        // Added by hand so the failing updates below can show they leave it in place.
        hardware.Loggings.Add(new Logging(hardware, ProtocolType.CAN, "CanLogger", true, false, "out.log", true, 5, 0, true, "l-1"));
        // A missing file throws instead of returning false.
        Assert.Throws<FileNotFoundException>(() => manager.UpdateBaseDBCConfiguration(TestHost.Data("Can", "Missing.xml"), false));
        Assert.Equal("CanLogger", Assert.Single(hardware.Loggings).Name);
        // A LIN file as CAN update returns false, logs code 2016 and keeps the very same hardware
        // object.
        Assert.False(manager.UpdateBaseDBCConfiguration(TestHost.Data("Lin", "LinConfig.xml"), false));
        Assert.Equal(2016, Assert.Single(host.Errors.LogView).MessageCode);
        Assert.Same(hardware, Assert.Single(host.Processor.Hardwares));
        Assert.Equal("CanLogger", Assert.Single(hardware.Loggings).Name);

        // With false, the new hardware's two signals are there without calling Load.
        Assert.True(manager.UpdateBaseDBCConfiguration(TestHost.Data("Can", "CanConfig2.xml"), false));
        var updated = Assert.IsType<DelayedCANHardware>(Assert.Single(host.Processor.Hardwares));
        Assert.Equal("ChassisCAN", Assert.Single(updated.Controllers).Name);
        Assert.Equal(2, updated.Controllers.SelectMany(c => c.CommunicationMatrices).SelectMany(m => m.BusMessages).Sum(m => m.PhysicalSignals.Count));
    }

    [Fact]
    public void DelayedLoadOfAFileChangedSinceTheSparseLoadLeavesItUnloadedAndUnmodified()
    {
        var host = new TestHost();
        // A copy in its own temporary folder, so the edit below never touches the shared test
        // data.
        string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "CanConfig.xml");
        File.Copy(TestHost.Data("Can", "CanConfig.xml"), path);
        Assert.True(new BusConfigurationManagerImpl(host.BusConfiguration, null).LoadBaseDBCConfiguration(path, true));
        var hardware = (DelayedCANHardware)host.Processor.Hardwares[0];

        // Reset so the final check shows that Load itself did not set Modified.
        host.BusConfiguration.Modified = false;
        // The first database message's signals move up one line; the RTI messages' stay where they were.
        File.WriteAllText(path, Regex.Replace(File.ReadAllText(path), @"DLC=""8"">\s*<Sgns>", "DLC=\"8\"><Sgns>\n"));
        hardware.Load();

        // Unlike the unedited file in the first test, the edited one is expected to stay unloaded.
        Assert.False(hardware.Loaded);
        Assert.False(host.BusConfiguration.Modified);
    }

    [Fact]
    public void FileThatIsNotACanConfigurationLogsError2016()
    {
        var host = new TestHost();
        var manager = new BusConfigurationManagerImpl(host.BusConfiguration, null);

        // No hardware is created and exactly one message, code 2016, is logged.
        Assert.False(manager.LoadBaseDBCConfiguration(TestHost.Data("Lin", "LinConfig.xml"), false));

        Assert.Empty(host.Processor.Hardwares);
        Assert.Equal(2016, Assert.Single(host.Errors.LogView).MessageCode);
    }
}
