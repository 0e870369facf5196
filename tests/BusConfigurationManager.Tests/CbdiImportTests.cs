/*
 * Imports an AUTOSAR file whose bus configuration sits in a CDATA section, with a mapping file of
 * the same name plus .mapping beside it, and checks the CAN and LIN bus manager model that
 * results. Most tests load a variant: Variant copies the file into a folder of its own, optionally
 * swapping the CDATA content, editing the text, zipping it or leaving out the mapping. Before,
 * Ports and PortRefs splice extra AUTOSAR elements in ahead of anchor texts that the shared file
 * must contain. Node and Frames find a node by name and index its frames by name for the
 * assertions.
 */
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common;
using torneTec.BusNavigator.BusConfigurationManager;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using XmlConfiguration = torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML.Configuration;

namespace BusConfigurationManager.Tests;

public class CbdiImportTests
{
    /// <summary>
    /// Shared test data, only ever read; each edited version is written to a new temporary folder.
    /// </summary>
    private static readonly string Arxml = TestHost.Data("Cbdi", "CanLin.arxml");

    /// <summary>
    /// Errors go to host.Errors, which the tests inspect through its LogView.
    /// </summary>
    private static bool Load(TestHost host, string path) =>
        new BusConfigurationManagerImpl(host.BusConfiguration, null).LoadBaseConfiguration(path, false, new ErrorMessageDisplayer(host.Errors));

    /// <summary>The bus configuration content of the ARXML.</summary>
    private static readonly string Content = Regex.Match(File.ReadAllText(Arxml), @"(?s)<!\[CDATA\[(.*)\]\]>").Groups[1].Value;

    /// <summary>
    /// Writes the ARXML (with another bus configuration content, when given, and edited, when asked) to a folder of
    /// its own, as a plain file or zipped, with or without the mapping file.
    /// </summary>
    private static string Variant(string content = null, bool mapping = true, bool zip = false, Func<string, string> edit = null)
    {
        // A fresh folder per call keeps variants apart and lets the mapping file be named after
        // the new path.
        string folder = Directory.CreateTempSubdirectory().FullName;
        string text = File.ReadAllText(Arxml);
        if (content != null)
        {
            // With (?s) and the greedy .*, this replaces everything from the first CDATA opening
            // to the last ]]> in the file; the content must not itself contain ]]>, or the section
            // would end early.
            text = Regex.Replace(text, @"(?s)<!\[CDATA\[.*\]\]>", $"<![CDATA[{content}]]>");
        }

        // The edit runs after the content swap, so its anchors are looked up in the final text; no
        // edit, or an edit that returns null, keeps the text as is.
        text = edit?.Invoke(text) ?? text;

        // The zip keeps the base name CanLin, so the mapping beside it becomes CanLin.zip.mapping.
        string path = Path.Combine(folder, zip ? "CanLin.zip" : "CanLin.arxml");
        if (zip)
        {
            // Both using declarations end with this block, the writer first and then the archive,
            // so the entry is flushed before the zip is closed.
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
            // When asked for, the mapping is always the shared file's, whatever content or form
            // the variant has.
            File.Copy(Arxml + ".mapping", path + ".mapping");
        }

        return path;
    }

    /// <summary>Inserts the elements before the first occurrence of the anchor.</summary>
    private static string Before(string text, string anchor, string elements) => text.Insert(text.IndexOf(anchor), elements);

    /// <summary>Adds an out port of the engine and an in port of the gateway on CAN1.</summary>
    private static string Ports(string text, string kind, string name) =>
        Before(Before(text, "<FRAME-PORT><SHORT-NAME>EngineData_Out", $"<{kind}><SHORT-NAME>{name}_Out</SHORT-NAME><COMMUNICATION-DIRECTION>OUT</COMMUNICATION-DIRECTION></{kind}>"),
            "<FRAME-PORT><SHORT-NAME>EngineData_In", $"<{kind}><SHORT-NAME>{name}_In</SHORT-NAME><COMMUNICATION-DIRECTION>IN</COMMUNICATION-DIRECTION></{kind}>");

    /// <summary>The references to the ports that <see cref="Ports"/> adds.</summary>
    private static string PortRefs(string kind, string name) =>
        $"<{kind}-REF DEST=\"{kind}\">/ECU/Engine/Engine_CAN1/{name}_Out</{kind}-REF><{kind}-REF DEST=\"{kind}\">/ECU/Gateway/Gateway_CAN1/{name}_In</{kind}-REF>";

    /// <summary>
    /// Wraps one more bus configuration, under the given name, in a package with an SDG holding the
    /// name and the content in CDATA; the gateway test places it before the file's first
    /// AR-PACKAGE.
    /// </summary>
    private static string BusConfigurationPackage(string name, string content) =>
        $"<AR-PACKAGE><SHORT-NAME>BusConfiguration_{name}</SHORT-NAME><ADMIN-DATA><SDGS><SDG GID=\"BusConfiguration\"><SD GID=\"BusConfigurationName\">{name}</SD>" +
        $"<SD GID=\"BusConfigurationContent\"><![CDATA[{content}]]></SD></SDG></SDGS></ADMIN-DATA></AR-PACKAGE>";

    /// <summary>
    /// Single throws if no node, or more than one node, of that name is found across all the
    /// hardware's matrices.
    /// </summary>
    private static BmNetworkNode Node(IHardware hardware, string name) =>
        hardware.Controllers.SelectMany(c => c.CommunicationMatrices).SelectMany(m => m.NetworkNodes).Cast<BmNetworkNode>().Single(n => n.Name == name);

    /// <summary>
    /// ToDictionary throws if two frames on the node's channels share a name.
    /// </summary>
    private static Dictionary<string, BmFrame> Frames(BmNetworkNode node) =>
        node.Channels.Cast<BmChannel>().SelectMany(c => c.Frames).Cast<BmFrame>().ToDictionary(f => f.Name);

    [Fact]
    public void BusManagerConfigurationImportsCanAndLinClusters()
    {
        var host = new TestHost();

        Assert.True(Load(host, Arxml));

        // Expected order: the CAN hardware, then the LIN hardware, each with exactly one
        // controller.
        var hardware = host.Processor.Hardwares.Cast<BmHardware>().ToList();
        Assert.Equal([("RT-CANHW", BusType.CAN, "CAN 1"), ("RT-LINHW", BusType.Lin, "LIN 1")], hardware.Select(h => (h.Name, h.BusType, Assert.Single(h.Controllers).Name)));
        Assert.True(host.BusConfiguration.Modified);
        var matrix = (BmCommunicationMatrix)hardware[0].Controllers[0].CommunicationMatrices[0];
        // The matrix is expected to carry the name CAN1, Powertrain as source file name and a
        // speed of 500000.
        Assert.Equal(("CAN1", "Powertrain", 500000L), (matrix.Name, matrix.SourceDBCFile, matrix.CommunicationMatrixSettings.Speed));
        Assert.Equal(["Engine", "Gateway"], matrix.NetworkNodes.Select(n => n.Name));

        var engine = Node(hardware[0], "Engine");
        var controller = (BmCommunicationController)Assert.Single(engine.CommunicationControllers);
        Assert.Equal(("Engine_CANCtrl", "BusCfgControllerAccess"), (controller.Name, Assert.Single(controller.Features).Name));
        var frames = Frames(engine);
        // EngineData is received with ID 256 in base CAN format, while ContainerFrame is sent with
        // an extended ID in a CAN FD format.
        Assert.Equal((256u, Direction.Rx, MessageFormat.BaseCAN), (frames["EngineData"].ID, frames["EngineData"].Direction, frames["EngineData"].CanMessageFormat));
        Assert.Equal((0x18FF0010u, Direction.Tx, MessageFormat.CanFdExtendedNoBrs), (frames["ContainerFrame"].ID, frames["ContainerFrame"].Direction, frames["ContainerFrame"].CanMessageFormat));

        var engineData = (BmMessage)Assert.Single(frames["EngineData"].PDUs);
        Assert.Equal((MessageType.Pdu, 8, ProtocolType.CAN, true), (engineData.MessageType, engineData.Length, engineData.ProtocolType, engineData.IsConfigured));
        Assert.Equal("BusCfgPDURawDataAccess", Assert.Single(engineData.Features).Name);
        var speed = (BmPhysicalSignal)engineData.PhysicalSignals[0];
        var decoding = speed.DecodingInfo;
        // The frame is Rx on Engine, yet the signal's one function port, checked next, is Tx.
        Assert.Equal((0, 16, "1/min", 0.25, MessageEndianess.INTEL), (decoding.SignalStartBit, decoding.Length, decoding.Unit, decoding.MonitoringScalingInfo.Factor, decoding.ByteLayout));
        var port = Assert.Single(Assert.Single(speed.Features).FunctionPorts);
        Assert.Equal(("BusSystems/CAN1/EngineData/EngineSpeed", Direction.Tx, "IOSignal"), (port.TrcPath, port.Direction, Assert.Single(port.TrcElements).Name));
        // EngineState is Motorola with start bit 23, and its value table maps 0 to Off and the
        // range 1 to 2 to Running.
        var state = ((BmPhysicalSignal)engineData.PhysicalSignals[1]).DecodingInfo;
        Assert.Equal((23, MessageEndianess.Motorola), (state.SignalStartBit, state.ByteLayout));
        Assert.Equal([("Off", 0L, 0L), ("Running", 1L, 2L)], state.ValueNamePairs.Select(p => (p.Name, p.LowerLimit, p.UpperLimit)));

        var container = (BmMessage)Assert.Single(frames["ContainerFrame"].PDUs);
        Assert.Equal((MessageType.Container, ContainerIpduHeaderType.Short), (container.MessageType, container.ContainerPduInfo.HeaderType));
        var gearStatus = (BmMessage)Assert.Single(container.SubPDUs);
        // Only the short header ID (0x10) is set and the long one stays null, matching the
        // container's Short header type.
        Assert.Equal(("GearStatus", 0x10u, null), (gearStatus.Name, gearStatus.ContainerPduInfo.HeaderIdShortHeader, gearStatus.ContainerPduInfo.HeaderIdLongHeader));
        Assert.Equal(1, ((BmPhysicalSignal)Assert.Single(gearStatus.PhysicalSignals)).DecodingInfo.DataType);

        // The LIN hardware sits at index 1, and its node Door receives DoorStatus with ID 16.
        var doorStatus = Frames(Node(hardware[1], "Door"))["DoorStatus"];
        Assert.Equal((16u, Direction.Rx), (doorStatus.ID, doorStatus.Direction));
        var doorOpen = (BmPhysicalSignal)Assert.Single(doorStatus.PDUs[0].PhysicalSignals);
        Assert.Equal(["Closed", "Open"], doorOpen.DecodingInfo.ValueNamePairs.Select(p => p.Name));
        Assert.Empty(host.Errors.LogView);

        // A second manager over the same bus configuration runs the update; the two hardware
        // entries must stay two, not be added again.
        var manager = new BusConfigurationManagerImpl(host.BusConfiguration, null);
        Assert.True(manager.UpdateBaseConfiguration(Arxml, false, new ErrorMessageDisplayer(host.Errors)));
        Assert.Equal(2, host.Processor.Hardwares.Count);
        // After the update the processor holds exactly one feature, BusCfgGlobalEnable, which
        // closing the base configuration removes.
        Assert.Equal("BusCfgGlobalEnable", Assert.Single(host.Processor.Features).Name);
        manager.CloseBaseConfiguration();
        Assert.Empty(host.Processor.Features);
    }

    [Fact]
    public void ConfigurationOfVersion1IsMigrated()
    {
        var host = new TestHost();

        // Version 1.0.0 content loads without a mapping file, whereas the current content without
        // one fails with 2074 in the theory below; the controller Access1 and the matrix CAN1 show
        // what it was turned into.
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
        // Order makes the check independent of the order in which frames come out.
        Assert.Equal(["ContainerFrame", "EngineData"], Frames(Node(host.Processor.Hardwares[0], "Engine")).Keys.Order());
    }

    /// <summary>
    /// Case one keeps the real content but drops its mapping and expects 2074; case two keeps the
    /// mapping but gives content that is not a Configuration element and expects 1.
    /// </summary>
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

    [Fact]
    public void ConfigurationWrittenBackKeepsOneFunctionPort()
    {
        // Deserializes and serializes the content with the converter's XML classes, so the import
        // reads what the serializer writes back rather than the hand-written XML.
        var serializer = new XmlSerializer(typeof(XmlConfiguration));
        // StringWriter reports UTF-16, so the written text opens with an XML declaration naming
        // utf-16, which then ends up inside the CDATA section.
        var written = new StringWriter();
        serializer.Serialize(written, serializer.Deserialize(new StringReader(Content)));
        var host = new TestHost();

        Assert.True(Load(host, Variant(written.ToString())));

        var speed = (BmPhysicalSignal)Frames(Node(host.Processor.Hardwares[0], "Engine"))["EngineData"].PDUs[0].PhysicalSignals[0];
        // The written-back configuration still gives the signal exactly one function port, named
        // EngineSpeed Value.
        Assert.Equal("EngineSpeed Value", Assert.Single(Assert.Single(speed.Features).FunctionPorts).Name);
    }

    [Fact]
    public void EthernetConfigurationLeavesTheMappingToTheNextConfiguration()
    {
        string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "Vehicle.zip");
        // The using block closes the archive before the mapping is copied and the file loaded, so
        // the zip is complete on disk.
        using (var archive = ZipFile.Open(path, ZipArchiveMode.Create))
        {
            archive.CreateEntryFromFile(TestHost.Data("Cbdi", "Ethernet.arxml"), "Ethernet.arxml");
            archive.CreateEntryFromFile(Arxml, "CanLin.arxml");
        }

        // Only CanLin's mapping is provided, under the zip's name.
        File.Copy(Arxml + ".mapping", path + ".mapping");
        var host = new TestHost();

        Assert.True(Load(host, path));

        // Ethernet.arxml is added to the archive first, and its controller is expected first,
        // ahead of CAN 1 and LIN 1.
        Assert.Equal(["Ethernet-Controller", "CAN 1", "LIN 1"], host.Processor.Hardwares.SelectMany(h => h.Controllers).Select(c => c.Name));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GatewayOfTwoConfigurationsIsCreatedOnceAndAMissingOneIsLeftOut(bool gatewayInFile)
    {
        // A gateway request under ID B2 for the filter package /Gateways/FGW1/CAN1_Filters.
        const string gatewayRequest = "<Ref ID=\"B2\" DEST=\"FRAME-GATEWAY\">/Gateways/FGW1/CAN1_Filters</Ref><BusConfigurationPart>GATEWAYS</BusConfigurationPart>";
        // Puts the gateway request in place of the CAN1 inspection request; string.Replace
        // silently changes nothing if that exact text is absent, so the shared content must
        // contain it verbatim.
        string content = Content.Replace("<Ref ID=\"B2\" DEST=\"CAN-CLUSTER\">/Cluster/CAN1</Ref><BusConfigurationPart>INSPECTION</BusConfigurationPart>", gatewayRequest);
        // A second configuration, Body, asks for the same gateway, so both configurations point at
        // FGW1.
        string body = $"<Configuration><Version>2.0.0</Version><Instances /><BusAccessRequests><BusAccessRequest><SHORT-NAME>Request_CAN</SHORT-NAME><ID>BAR_CAN_INS</ID>{gatewayRequest}</BusAccessRequest></BusAccessRequests></Configuration>";
        // The gateway as nested packages Gateways, FGW1 and CAN1_Filters, holding a single filter
        // package EngineData_Filter.
        const string gateway = "<AR-PACKAGE><SHORT-NAME>Gateways</SHORT-NAME><AR-PACKAGES><AR-PACKAGE><SHORT-NAME>FGW1</SHORT-NAME><AR-PACKAGES><AR-PACKAGE><SHORT-NAME>CAN1_Filters</SHORT-NAME>" +
            "<AR-PACKAGES><AR-PACKAGE><SHORT-NAME>EngineData_Filter</SHORT-NAME></AR-PACKAGE></AR-PACKAGES></AR-PACKAGE></AR-PACKAGES></AR-PACKAGE></AR-PACKAGES></AR-PACKAGE>";
        var host = new TestHost();

        // Both packages go in front of the file's first AR-PACKAGE; without the flag only Body is
        // added, so the requested gateway does not exist.
        Assert.True(Load(host, Variant(content, edit: text => Before(text, "<AR-PACKAGE>", (gatewayInFile ? gateway : "") + BusConfigurationPackage("Body", body)))));

        var hardware = host.Processor.Hardwares[0];
        // The CAN controller keeps its single matrix CAN1 even though its inspection request was
        // replaced.
        Assert.Equal(("CAN 1", "CAN1"), (hardware.Controllers[0].Name, Assert.Single(hardware.Controllers[0].CommunicationMatrices).Name));
        if (!gatewayInFile)
        {
            // A requested gateway that does not exist is left out, and the load still succeeds.
            Assert.Empty(hardware.Gateways);
            return;
        }

        // Although two configurations request it, the gateway is created once, with its one filter
        // tied to controller CAN 1.
        var frameGateway = (BmFrameGateway)Assert.Single(hardware.Gateways);
        var filter = (BmFrameGatewayFilter)Assert.Single(frameGateway.FrameGatewayFilters);
        Assert.Equal(("FGW1", "EngineData_Filter", "CAN 1"), (frameGateway.Name, filter.Name, filter.ControllerName));
    }

    [Fact]
    public void J1939TransportWithoutTransmitterGetsItsFrame()
    {
        // A broadcast J1939 connection on CAN1 with no transmitter; its parameter group 65265
        // names EngineData as direct PDU and Telltale as SDU.
        const string config = "<J1939-TP-CONFIG><SHORT-NAME>J1939Tp</SHORT-NAME><COMMUNICATION-CLUSTER-REF DEST=\"CAN-CLUSTER\">/Cluster/CAN1</COMMUNICATION-CLUSTER-REF>" +
            "<TP-CONNECTIONS><J1939-TP-CONNECTION><BROADCAST>true</BROADCAST><TP-PGS><J1939-TP-PG><PGN>65265</PGN><DIRECT-PDU-REF DEST=\"I-SIGNAL-I-PDU\">/Pdu/EngineData</DIRECT-PDU-REF>" +
            "<SDU-REFS><SDU-REF DEST=\"I-SIGNAL-I-PDU\">/Pdu/Telltale</SDU-REF></SDU-REFS></J1939-TP-PG></TP-PGS></J1939-TP-CONNECTION></TP-CONNECTIONS></J1939-TP-CONFIG>";
        // The inner calls run first: they add ports for Telltale on Engine (out) and Gateway (in),
        // put the config before the CAN cluster, add Telltale_PT on those ports before
        // EngineData_PT, and add a Telltale PDU of length 16 before the first I-SIGNAL-I-PDU.
        string Edit(string text) => Before(Before(Before(Ports(text, "I-PDU-PORT", "Telltale"), "<CAN-CLUSTER>", config),
            "<PDU-TRIGGERING><SHORT-NAME>EngineData_PT", $"<PDU-TRIGGERING><SHORT-NAME>Telltale_PT</SHORT-NAME><I-PDU-PORT-REFS>{PortRefs("I-PDU-PORT", "Telltale")}</I-PDU-PORT-REFS><I-PDU-REF DEST=\"I-SIGNAL-I-PDU\">/Pdu/Telltale</I-PDU-REF></PDU-TRIGGERING>"),
            "<I-SIGNAL-I-PDU>", "<I-SIGNAL-I-PDU><SHORT-NAME>Telltale</SHORT-NAME><LENGTH>16</LENGTH></I-SIGNAL-I-PDU>");
        var host = new TestHost();

        Assert.True(Load(host, Variant(edit: Edit)));

        Assert.Empty(host.Errors.LogView);
        var telltale = Frames(Node(host.Processor.Hardwares[0], "Engine"))["Telltale"];
        // No frame in the file carries Telltale, yet Engine gets a frame of that name; 0x18FEF100
        // holds the PGN 65265 (0xFEF1) in bits 8 to 23.
        Assert.Equal((0x18FEF100u, MessageType.J1939), (telltale.ID, ((BmMessage)Assert.Single(telltale.PDUs)).MessageType));
    }

    [Fact]
    public void SecuredPduCarriesOnlyItsOwnPayload()
    {
        // A frame triggering with ID 512 that carries only Secured_PT; string.Format fills {0}
        // with the references to the new SecuredFrame ports.
        const string frameTriggering = "<CAN-FRAME-TRIGGERING><SHORT-NAME>SecuredFrame_FT</SHORT-NAME><FRAME-PORT-REFS>{0}</FRAME-PORT-REFS><FRAME-REF DEST=\"CAN-FRAME\">/Frame/SecuredFrame</FRAME-REF>" +
            "<PDU-TRIGGERINGS><PDU-TRIGGERING-REF-CONDITIONAL><PDU-TRIGGERING-REF DEST=\"PDU-TRIGGERING\">/Cluster/CAN1/CAN1_Channel/Secured_PT</PDU-TRIGGERING-REF></PDU-TRIGGERING-REF-CONDITIONAL></PDU-TRIGGERINGS>" +
            "<IDENTIFIER>512</IDENTIFIER></CAN-FRAME-TRIGGERING>";
        // A CAN frame of length 16 whose single PDU mapping places the Secured PDU.
        const string frame = "<CAN-FRAME><SHORT-NAME>SecuredFrame</SHORT-NAME><FRAME-LENGTH>16</FRAME-LENGTH>" +
            "<PDU-TO-FRAME-MAPPINGS><PDU-TO-FRAME-MAPPING><SHORT-NAME>Secured_M</SHORT-NAME><PDU-REF DEST=\"SECURED-I-PDU\">/Pdu/Secured</PDU-REF></PDU-TO-FRAME-MAPPING></PDU-TO-FRAME-MAPPINGS></CAN-FRAME>";
        // Secured_PT has no ports of its own, while Payload_PT triggers the EngineData PDU through
        // the new Payload ports.
        string pduTriggerings = "<PDU-TRIGGERING><SHORT-NAME>Secured_PT</SHORT-NAME><I-PDU-REF DEST=\"SECURED-I-PDU\">/Pdu/Secured</I-PDU-REF></PDU-TRIGGERING>" +
            $"<PDU-TRIGGERING><SHORT-NAME>Payload_PT</SHORT-NAME><I-PDU-PORT-REFS>{PortRefs("I-PDU-PORT", "Payload")}</I-PDU-PORT-REFS><I-PDU-REF DEST=\"I-SIGNAL-I-PDU\">/Pdu/EngineData</I-PDU-REF></PDU-TRIGGERING>";
        // Adds the frame ports and I-PDU ports, then the frame triggering, the two PDU
        // triggerings, the frame and a SECURED-I-PDU whose payload is Payload_PT, each before the
        // first element of its kind.
        string Edit(string text) => Before(Before(Before(Before(Ports(Ports(text, "FRAME-PORT", "SecuredFrame"), "I-PDU-PORT", "Payload"),
            "<CAN-FRAME-TRIGGERING>", string.Format(frameTriggering, PortRefs("FRAME-PORT", "SecuredFrame"))), "<PDU-TRIGGERING><SHORT-NAME>EngineData_PT", pduTriggerings), "<CAN-FRAME>", frame),
            "<I-SIGNAL-I-PDU>", "<SECURED-I-PDU><SHORT-NAME>Secured</SHORT-NAME><LENGTH>16</LENGTH><PAYLOAD-REF DEST=\"PDU-TRIGGERING\">/Cluster/CAN1/CAN1_Channel/Payload_PT</PAYLOAD-REF></SECURED-I-PDU>");
        var host = new TestHost();

        Assert.True(Load(host, Variant(edit: Edit)));

        var frames = Frames(Node(host.Processor.Hardwares[0], "Engine"));
        var secured = (BmMessage)Assert.Single(frames["SecuredFrame"].PDUs);
        // The secured PDU's single sub PDU is its payload, EngineData, reached through Payload_PT.
        var payload = (BmMessage)Assert.Single(secured.SubPDUs);
        Assert.Equal("EngineData", payload.Name);
        // The raw data access is configured on the PDU of the EngineData frame, not on the secured payload.
        Assert.Empty(payload.Features);
        Assert.Equal("BusCfgPDURawDataAccess", Assert.Single(((BmMessage)frames["EngineData"].PDUs[0]).Features).Name);
    }
}
