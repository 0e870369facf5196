using System.IO.Compression;
using System.Text.RegularExpressions;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common;
using torneTec.BusNavigator.BusConfigurationManager;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;

namespace BusConfigurationManager.Tests;

public class CbdiImportTests
{
    private static readonly string Arxml = TestHost.Data("Cbdi", "CanLin.arxml");

    private static bool Load(TestHost host, string path) =>
        new BusConfigurationManagerImpl(host.BusConfiguration, null).LoadBaseConfiguration(path, false, new ErrorMessageDisplayer(host.Errors));

    /// <summary>
    /// Writes the ARXML (with another bus configuration content, when given) to a folder of its own, as a plain file
    /// or zipped, with or without the mapping file.
    /// </summary>
    private static string Variant(string content = null, bool mapping = true, bool zip = false)
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        string text = File.ReadAllText(Arxml);
        if (content != null)
        {
            text = Regex.Replace(text, @"(?s)<!\[CDATA\[.*\]\]>", $"<![CDATA[{content}]]>");
        }

        string path = Path.Combine(folder, zip ? "CanLin.zip" : "CanLin.arxml");
        if (zip)
        {
            using var archive = ZipFile.Open(path, ZipArchiveMode.Create);
            using var writer = new StreamWriter(archive.CreateEntry("CanLin.arxml").Open());
            writer.Write(text);
        }
        else
        {
            File.WriteAllText(path, text);
        }

        if (mapping)
        {
            File.Copy(Arxml + ".mapping", path + ".mapping");
        }

        return path;
    }

    private static BmNetworkNode Node(IHardware hardware, string name) =>
        hardware.Controllers.SelectMany(c => c.CommunicationMatrices).SelectMany(m => m.NetworkNodes).Cast<BmNetworkNode>().Single(n => n.Name == name);

    private static Dictionary<string, BmFrame> Frames(BmNetworkNode node) =>
        node.Channels.Cast<BmChannel>().SelectMany(c => c.Frames).Cast<BmFrame>().ToDictionary(f => f.Name);

    [Fact]
    public void BusManagerConfigurationImportsCanAndLinClusters()
    {
        var host = new TestHost();

        Assert.True(Load(host, Arxml));

        var hardware = host.Processor.Hardwares.Cast<BmHardware>().ToList();
        Assert.Equal([("RT-CANHW", BusType.CAN, "CAN 1"), ("RT-LINHW", BusType.Lin, "LIN 1")], hardware.Select(h => (h.Name, h.BusType, Assert.Single(h.Controllers).Name)));
        Assert.True(host.BusConfiguration.Modified);
        var matrix = (BmCommunicationMatrix)hardware[0].Controllers[0].CommunicationMatrices[0];
        Assert.Equal(("CAN1", "Powertrain", 500000L), (matrix.Name, matrix.SourceDBCFile, matrix.CommunicationMatrixSettings.Speed));
        Assert.Equal(["Engine", "Gateway"], matrix.NetworkNodes.Select(n => n.Name));

        var engine = Node(hardware[0], "Engine");
        var controller = (BmCommunicationController)Assert.Single(engine.CommunicationControllers);
        Assert.Equal(("Engine_CANCtrl", "BusCfgControllerAccess"), (controller.Name, Assert.Single(controller.Features).Name));
        var frames = Frames(engine);
        Assert.Equal((256u, Direction.Rx, MessageFormat.BaseCAN), (frames["EngineData"].ID, frames["EngineData"].Direction, frames["EngineData"].CanMessageFormat));
        Assert.Equal((0x18FF0010u, Direction.Tx, MessageFormat.CanFdExtendedNoBrs), (frames["ContainerFrame"].ID, frames["ContainerFrame"].Direction, frames["ContainerFrame"].CanMessageFormat));

        var engineData = (BmMessage)Assert.Single(frames["EngineData"].PDUs);
        Assert.Equal((MessageType.Pdu, 8, ProtocolType.CAN, true), (engineData.MessageType, engineData.Length, engineData.ProtocolType, engineData.IsConfigured));
        Assert.Equal("BusCfgPDURawDataAccess", Assert.Single(engineData.Features).Name);
        var speed = (BmPhysicalSignal)engineData.PhysicalSignals[0];
        var decoding = speed.DecodingInfo;
        Assert.Equal((0, 16, "1/min", 0.25, MessageEndianess.INTEL), (decoding.SignalStartBit, decoding.Length, decoding.Unit, decoding.MonitoringScalingInfo.Factor, decoding.ByteLayout));
        var port = Assert.Single(Assert.Single(speed.Features).FunctionPorts);
        Assert.Equal(("BusSystems/CAN1/EngineData/EngineSpeed", Direction.Tx, "IOSignal"), (port.TrcPath, port.Direction, Assert.Single(port.TrcElements).Name));
        var state = ((BmPhysicalSignal)engineData.PhysicalSignals[1]).DecodingInfo;
        Assert.Equal((23, MessageEndianess.Motorola), (state.SignalStartBit, state.ByteLayout));
        Assert.Equal([("Off", 0L, 0L), ("Running", 1L, 2L)], state.ValueNamePairs.Select(p => (p.Name, p.LowerLimit, p.UpperLimit)));

        var container = (BmMessage)Assert.Single(frames["ContainerFrame"].PDUs);
        Assert.Equal((MessageType.Container, ContainerIpduHeaderType.Short), (container.MessageType, container.ContainerPduInfo.HeaderType));
        var gearStatus = (BmMessage)Assert.Single(container.SubPDUs);
        Assert.Equal(("GearStatus", 0x10u, null), (gearStatus.Name, gearStatus.ContainerPduInfo.HeaderIdShortHeader, gearStatus.ContainerPduInfo.HeaderIdLongHeader));
        Assert.Equal(1, ((BmPhysicalSignal)Assert.Single(gearStatus.PhysicalSignals)).DecodingInfo.DataType);

        var doorStatus = Frames(Node(hardware[1], "Door"))["DoorStatus"];
        Assert.Equal((16u, Direction.Rx), (doorStatus.ID, doorStatus.Direction));
        var doorOpen = (BmPhysicalSignal)Assert.Single(doorStatus.PDUs[0].PhysicalSignals);
        Assert.Equal(["Closed", "Open"], doorOpen.DecodingInfo.ValueNamePairs.Select(p => p.Name));
        Assert.Empty(host.Errors.LogView);

        var manager = new BusConfigurationManagerImpl(host.BusConfiguration, null);
        Assert.True(manager.UpdateBaseConfiguration(Arxml, false, new ErrorMessageDisplayer(host.Errors)));
        Assert.Equal(2, host.Processor.Hardwares.Count);
        Assert.Equal("BusCfgGlobalEnable", Assert.Single(host.Processor.Features).Name);
        manager.CloseBaseConfiguration();
        Assert.Empty(host.Processor.Features);
    }

    [Fact]
    public void ConfigurationOfVersion1IsMigrated()
    {
        var host = new TestHost();

        Assert.True(Load(host, Variant(File.ReadAllText(TestHost.Data("Cbdi", "Configuration_1.0.0.xml")), mapping: false)));

        var controller = Assert.Single(Assert.Single(host.Processor.Hardwares).Controllers);
        Assert.Equal(("Access1", "CAN1"), (controller.Name, Assert.Single(controller.CommunicationMatrices).Name));
    }

    [Fact]
    public void ZipPackageImportsLikeThePlainFile()
    {
        var host = new TestHost();

        Assert.True(Load(host, Variant(zip: true)));

        Assert.Equal(["CAN 1", "LIN 1"], host.Processor.Hardwares.SelectMany(h => h.Controllers).Select(c => c.Name));
        Assert.Equal(["ContainerFrame", "EngineData"], Frames(Node(host.Processor.Hardwares[0], "Engine")).Keys.Order());
    }

    [Theory]
    [InlineData(false, null, 2074)]
    [InlineData(true, "<NoConfiguration />", 1)]
    public void FailingConfigurationLogsAndImportsNothing(bool mapping, string content, long messageCode)
    {
        var host = new TestHost();

        Assert.False(Load(host, Variant(content, mapping)));

        Assert.Empty(host.Processor.Hardwares);
        Assert.Equal(messageCode, Assert.Single(host.Errors.LogView).MessageCode);
    }
}
