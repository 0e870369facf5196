/*
 * Builds DelayedFLXHardware from FlexRay configuration XML in Data/FlexRay, either sparse or fully
 * loaded, and adds it to the host processor. The tests check that a sparse load keeps frames and
 * PDUs but leaves signals empty, that Load fills the signals and Unload empties them again, and
 * which error codes the error service logs for broken or foreign files.
 */
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationManager;
using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace BusConfigurationManager.Tests;

public class FlexRayConfigurationTests
{
    private static DelayedFLXHardware Load(TestHost host, string file, bool sparse)
    {
        // The last argument selects the sparse load.
        var hardware = new DelayedFLXHardware(host.Processor, Configuration.FromFile(TestHost.Data("FlexRay", file)), sparse);
        host.Processor.HardwareList.Add(hardware);
        return hardware;
    }

    /// <summary>
    /// Flattens controllers, matrices, the named node's channels, frames and PDUs into one list. An
    /// unknown node name gives an empty list.
    /// </summary>
    private static List<FlexRayMessage> Pdus(DelayedFLXHardware hardware, string node) =>
        hardware.Controllers.SelectMany(c => c.CommunicationMatrices).SelectMany(m => m.NetworkNodes).Where(n => n.Name == node)
            .SelectMany(n => n.Channels).Cast<BnFlexRayChannel>().SelectMany(c => c.Frames).SelectMany(f => f.PDUs).Cast<FlexRayMessage>().ToList();

    [Fact]
    public void FlexRayConfigurationLoadsSparselyWithTrcPaths()
    {
        var host = new TestHost();
        DelayedFLXHardware hardware = Load(host, "FlexRayConfig.xml", true);

        Assert.Equal("FlexRayBusAccess1", Assert.Single(hardware.Controllers).Name);
        var matrix = hardware.Controllers[0].CommunicationMatrices[0];
        Assert.Equal(["EngineECU", "GatewayECU", "MonitorECU"], matrix.NetworkNodes.Select(n => n.Name));
        // The monitoring node sees one PDU, flagged as both Static and Monitoring.
        Assert.Equal(MessageType.Static | MessageType.Monitoring, Assert.Single(Pdus(hardware, "MonitorECU")).MessageType);
        var channel = (BnFlexRayChannel)matrix.NetworkNodes[0].Channels[0];
        var engineFrame = channel.Frames.Cast<FlexRayFrame>().Single(f => f.PDUs[0].Name == "EngineData");
        Assert.Equal((10, true, Direction.Tx), (engineFrame.Timing.SlotId, engineFrame.IsStatic, engineFrame.Direction));
        // A sparse load leaves every PDU of the node without signals until Load runs.
        Assert.All(Pdus(hardware, "EngineECU"), pdu => Assert.Empty(pdu.PhysicalSignals));

        hardware.Load();
        FlexRayMessage engineData = Pdus(hardware, "EngineECU").Single(p => p.Name == "EngineData");
        Assert.Equal(["EngineSpeed", "AliveCounter", "WheelSpeeds"], engineData.PhysicalSignals.Select(s => s.Name));
        var wheelSpeeds = (FlexRayPhysicalSignal)engineData.PhysicalSignals[2];
        // Array signals get one sub-signal per element, with the index appended to the Value path,
        // here element 3.
        Assert.Equal("FlexRay/EngineECU/TX/EngineData/WheelSpeeds/Value[3]", ((FlexRayPhysicalSignal)wheelSpeeds.SubSignals[3]).TxVariableInfo.Value.TrcPath);
        var aliveCounter = (FlexRayPhysicalSignal)engineData.PhysicalSignals[1];
        // Alive-counter signals expose their Offset variable through a group of their own.
        Assert.Equal("FlexRay/EngineECU/TX/EngineData/AliveCounter/AliveCounter/Offset", aliveCounter.TxVariableInfo.AliveCounterGroup.Offset.TrcPath);
        Assert.True(hardware.Loaded);

        hardware.Unload();
        // Unload removes the signals again.
        Assert.All(Pdus(hardware, "EngineECU"), pdu => Assert.Empty(pdu.PhysicalSignals));
        Assert.Empty(host.Errors.LogView);
    }

    [Fact]
    public void UnresolvableCodingReferenceDropsOnlyThatPdusSignals()
    {
        var host = new TestHost();
        DelayedFLXHardware hardware = Load(host, "FlexRayUnresolvedCoding.xml", false);

        // Even a full load leaves this PDU without signals, and only one error, code 2018, is
        // logged.
        Assert.Empty(Assert.Single(Pdus(hardware, "EngineECU")).PhysicalSignals);
        Assert.Equal(2018, Assert.Single(host.Errors.LogView).MessageCode);
    }

    [Fact]
    public void FileThatIsNotAFlexRayConfigurationGivesNoControllers()
    {
        var host = new TestHost();
        // Goes up from Data/FlexRay into Data/Can to load a CAN file as FlexRay.
        DelayedFLXHardware hardware = Load(host, Path.Combine("..", "Can", "CanConfig.xml"), false);

        Assert.Empty(hardware.Controllers);
        // The two codes are logged in this order.
        Assert.Equal([2018, 1157], host.Errors.LogView.Select(e => e.MessageCode));
    }
}
