/*
 * Imports bus description files from Data/Fibex through VarDescConverter and checks the hardware
 * tree it builds for CAN, LIN, FlexRay and Ethernet. Every test goes through Import, which creates
 * a fresh TestHost, registers a VariableDescriptionInfoService for the same file, and then
 * converts the file. Each test then walks the tree one level at a time: hardware, controller,
 * communication matrix, network node, channel, frame or socket, PDU, and signal. Assert.Single at
 * each step also checks that the file produces exactly one item at that level.
 */
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.Ethernet;
using torneTec.BusNavigator.BusConfigurationDocument.LIN;
using torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.Data.Model.Bus;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;

namespace BusConfigurationManager.Tests;

public class FibexImportTests
{
    [Fact]
    public void CanDescriptionGivesFramesWithMultiplexedPdu()
    {
        var hardware = Assert.IsType<CANHardware>(Import("Can.vdx"));

        // Assert.Single is nested, so this also checks that there is exactly one controller and
        // that it has exactly one matrix.
        var matrix = Assert.IsType<CommunicationMatrix>(Assert.Single(Assert.Single(hardware.Controllers).CommunicationMatrices));
        // Speed is compared as a long, so the literal needs the L suffix for the tuples to compare
        // equal.
        Assert.Equal(("PowertrainCAN", BusType.CAN, 500000L), (matrix.Name, matrix.CommunicationMatrixSettings.Protocol.Value, matrix.CommunicationMatrixSettings.Speed.Value));
        var channel = Assert.IsType<CANChannel>(Assert.Single(Assert.Single(matrix.NetworkNodes).Channels));
        var frames = channel.Frames.Cast<Frame>().ToList();
        // Frames come back in this order, GearData then EngineData, so frames[0] and frames[1]
        // below depend on it.
        Assert.Equal([("GearData", 512u, Direction.Rx), ("EngineData", 256u, Direction.Tx)], frames.Select(f => (f.Name, f.ID, f.Direction)));

        var engine = (CANArMessage)Assert.Single(frames[1].PDUs);
        var speed = (CANArMessagePhysicalSignal)Assert.Single(engine.PhysicalSignals);
        Assert.Equal((0.25, "rpm"), (speed.DecodingInfo.MonitoringScalingInfo.Factor, speed.DecodingInfo.Unit));
        // The TrcPath is the node, controller, cluster, frame, PDU and signal names joined by "/",
        // all under the Constant variable.
        Assert.Equal("EngineECU/CanCtrl/PT/EngineData/EngineDataPdu/EngineSpeed", speed.RxVariableInfo.Constant.TrcPath);

        var gear = (CANArMessage)Assert.Single(frames[0].PDUs);
        // GearData is the multiplexed frame: a container PDU whose one direct signal is the mode
        // manager that selects the sub-PDU.
        Assert.Equal((MessageFormat.CanFdExtendedNoBrs, MessageType.Container), (gear.MessageFormat, gear.MessageType));
        Assert.True(((CANArMessagePhysicalSignal)Assert.Single(gear.PhysicalSignals)).DecodingInfo.IsModeManager);
        var part = (CANArMessage)Assert.Single(gear.SubPDUs);
        var gearSignal = (CANArMessagePhysicalSignal)Assert.Single(part.PhysicalSignals);
        // The single sub-PDU is selected by switch code 1, and its signal carries the matching
        // mode index 1.
        Assert.Equal((1, 1), (part.SwitchCode, gearSignal.DecodingInfo.ModeIndex));
        Assert.Equal(["Neutral", "First"], gearSignal.DecodingInfo.ValueNamePairs.Select(p => p.Name));
        // The sub-PDU's path adds the multiplexer and part names between the frame and the signal.
        Assert.Equal("EngineECU/CanCtrl/PT/GearData/GearMux/GearPart1/Gear", gearSignal.RxVariableInfo.Constant.TrcPath);
    }

    [Fact]
    public void LinDescriptionGivesFramesWithScaledSignals()
    {
        var hardware = Assert.IsType<LINHardware>(Import("Lin.vdx"));

        var controller = Assert.IsType<LINController>(Assert.Single(hardware.Controllers));
        var matrix = (CommunicationMatrix)Assert.Single(controller.CommunicationMatrices);
        // The LIN protocol version is kept as the string "2.1", not as a number.
        Assert.Equal("2.1", matrix.CommunicationMatrixSettings.ProtocolVersion);
        var frames = Assert.IsType<LINChannel>(Assert.Single(Assert.Single(matrix.NetworkNodes).Channels)).Frames;
        Assert.Equal([("LightStatus", Direction.Rx), ("LightCmd", Direction.Tx)], frames.Select(f => (f.Name, f.Direction)));

        var brightness = (LINArMessagePhysicalSignal)Assert.Single(Assert.Single(frames[0].PDUs).PhysicalSignals);
        var scale = Assert.Single(brightness.CompuScales);
        // The one scale has factor 0.5 over the range 0 to 100.
        Assert.Equal((0.5, 0.0, 100.0), (scale.Scale, scale.LowerLimit, scale.UpperLimit));
        // Besides the scale, one value name, "Error", is attached to the same signal.
        Assert.Equal("Error", Assert.Single(brightness.DecodingInfo.ValueNamePairs).Name);
        Assert.Equal("LightMaster/LinCtrl/LIN1/LightStatus/LightStatusPdu/Brightness", brightness.RxVariableInfo.Constant.TrcPath);

        var mode = (LINArMessagePhysicalSignal)Assert.Single(Assert.Single(frames[1].PDUs).PhysicalSignals);
        // The mode signal's value names cover ranges, here 0–1 and 2–3, rather than single values.
        Assert.Equal([(0L, 1L), (2L, 3L)], mode.DecodingInfo.ValueNamePairs.Select(p => (p.LowerLimit, p.UpperLimit)));
    }

    [Fact]
    public void FlexRayDescriptionGivesStaticAndDynamicFrames()
    {
        var hardware = Assert.IsType<FlexRayHardware>(Import("FlexRay.vdx"));

        var matrix = Assert.IsType<FlexRayCommunicationMatrix>(Assert.Single(Assert.Single(hardware.Controllers).CommunicationMatrices));
        // The cluster parameters come from the file: high-low bit order with SAWTOOTH bit
        // counting.
        Assert.Equal((true, BitCountingPolicy.SAWTOOTH), (matrix.ClusterParameters.IsHighLowBitOrder, matrix.ClusterParameters.BitCountingPolicy));
        var channel = Assert.IsType<BnFlexRayChannel>(Assert.Single(Assert.Single(matrix.NetworkNodes).Channels));
        Assert.True(channel.IsChannelA);
        var frames = channel.Frames.Cast<FlexRayFrame>().ToList();

        var diag = frames[0];
        // The diagnostic frame is dynamic and not a sync frame, in slot 70 with cycle repetition
        // 2.
        Assert.Equal(("DiagFrame", true, false, 70, 2), (diag.Name, diag.IsDynamic, diag.IsSync, diag.Timing.SlotId, diag.Timing.CycleRepetition));
        var diagPdu = (FlexRayMessage)Assert.Single(diag.PDUs);
        Assert.True(diagPdu.IsMultiplexor);
        var request = (FlexRayMessage)Assert.Single(diagPdu.SubPDUs);
        // A sub-PDU of a dynamic frame carries both flags combined.
        Assert.Equal(MessageType.Dynamic | MessageType.SubPdu, request.MessageType);
        // FlexRay paths start at "Model Root/FlexRay" and use the Value variable, unlike the
        // Constant used for CAN, LIN and Ethernet.
        Assert.Equal("Model Root/FlexRay/Gateway/DiagRequest/Request/Value", ((FlexRayPhysicalSignal)Assert.Single(request.PhysicalSignals)).RxVariableInfo.Value.TrcPath);

        var sync = frames[1];
        Assert.Equal(("SyncFrame", true, true, true, Direction.Tx), (sync.Name, sync.IsStatic, sync.IsSync, sync.IsStartUpSync, sync.Direction));
        var syncPdu = (FlexRayMessage)Assert.Single(sync.PDUs);
        // The update bit sits at position 127, the last bit index of the 128-bit PDU. The PDU's
        // own timing repeats slot 5.
        Assert.Equal((MessageType.Static, true, 128u, 127u, 5), (syncPdu.MessageType, syncPdu.IsHighLowByteOrder, syncPdu.BitLength, syncPdu.UpdateBitPosition, syncPdu.FlexRayTiming.SlotId));
        Assert.Equal("Model Root/FlexRay/Gateway/SyncPdu/Speed/Value", ((FlexRayPhysicalSignal)Assert.Single(syncPdu.PhysicalSignals)).RxVariableInfo.Value.TrcPath);
    }

    [Fact]
    public void EthernetDescriptionGivesSocketsWithPdus()
    {
        var hardware = Assert.IsType<EthernetHardware>(Import("Ethernet.vdx"));

        var matrix = (CommunicationMatrix)Assert.Single(Assert.Single(hardware.Controllers).CommunicationMatrices);
        var channel = Assert.IsType<EthernetChannel>(Assert.Single(Assert.Single(matrix.NetworkNodes).Channels));
        Assert.Equal(10u, channel.VlanIdentifier);
        var socket = (EthernetSocket)Assert.Single(channel.Sockets);
        Assert.Equal(("TxSocket", SocketType.Tx, 30490u), (socket.Name, socket.SocketType, socket.SocketSettings.PortNumber.Value));
        // The Tx socket holds its remote endpoint as a nested UDP socket.
        var remote = (EthernetSocket)Assert.Single(socket.Sockets);
        Assert.Equal(SocketType.Udp, remote.SocketType);

        var pdu = (AliasEthernetMessage)Assert.Single(remote.BusMessages);
        var channelPdu = (EthernetMessage)Assert.Single(channel.BusMessages);
        // The socket's PDU is an alias of the channel-level PDU. The link runs both ways: the
        // alias points to the original, and the original lists the alias as its only incoming
        // reference.
        Assert.Same(channelPdu, pdu.ReferencedMessage);
        Assert.Same(pdu, Assert.Single(channelPdu.IncomingReferences));
        Assert.Equal(("StatusPdu", Direction.Tx, 4), (pdu.Name, pdu.Direction, pdu.Length));
        var voltage = (PhysicalSignal)Assert.Single(pdu.PhysicalSignals);
        // The alias's signal path runs through the socket direction, socket and remote names.
        Assert.Equal("CentralEcu/EthCtrl/Eth1/TX/TxSocket/Remote/StatusPdu/Voltage", voltage.RxVariableInfo.Constant.TrcPath);
    }

    [Fact]
    public void DescriptionWithoutClustersGivesNoHardware()
    {
        // With no clusters in the file, the import returns null instead of empty hardware.
        Assert.Null(Import("Empty.vdx"));
    }

    private static IHardware Import(string file)
    {
        var host = new TestHost();
        string path = TestHost.Data("Fibex", file);
        // The service is registered with the processor for the same file that the converter reads.
        var service = new VariableDescriptionInfoService();
        service.Register(host.Processor, path);
        // Registration goes to the static service provider and happens before ImportHardware, so
        // the service is already in place during the conversion.
        BusNavigatorServiceProvider.Register<IFlexRayVariableDescriptionInfoService>(service);
        return new VarDescConverter(Configuration.FromFile(path)).ImportHardware(host.Processor);
    }
}
