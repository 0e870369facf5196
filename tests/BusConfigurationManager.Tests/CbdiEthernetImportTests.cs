/*
 * Imports the same Ethernet ARXML for each test and checks the bus manager model from two sides:
 * the node Sensor, which provides the service, and the node Display, which requires it. The Load
 * helper asserts what both tests share (one hardware, one controller, the nodes Sensor and
 * Display, an empty error log) and returns the single channel of the chosen node. The tests then
 * check that node's PDU and signals, its service with event groups, events, parameters and
 * methods, and its global time domain. They also check which of these are configured and which
 * carry a feature.
 */
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Ethernet;
using torneTec.BusNavigator.BusConfigurationManager;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager;

namespace BusConfigurationManager.Tests;

public class CbdiEthernetImportTests
{
    /// <summary>Loads the Ethernet configuration and returns the channel of the named node.</summary>
    private static BmChannel Load(TestHost host, string node)
    {
        // Errors go to host.Errors through ErrorMessageDisplayer, so the next assertion can demand
        // an empty log.
        Assert.True(new BusConfigurationManagerImpl(host.BusConfiguration, null)
            .LoadBaseConfiguration(TestHost.Data("Cbdi", "Ethernet.arxml"), false, new ErrorMessageDisplayer(host.Errors)));
        Assert.Empty(host.Errors.LogView);
        var hardware = (BmHardware)Assert.Single(host.Processor.Hardwares);
        var controller = Assert.Single(hardware.Controllers);
        Assert.Equal(("RT-ETHERNETHW", BusType.Ethernet, "Ethernet-Controller"), (hardware.Name, hardware.BusType, controller.Name));
        var matrix = Assert.Single(controller.CommunicationMatrices);
        Assert.Equal(["Sensor", "Display"], matrix.NetworkNodes.Select(n => n.Name));
        // Each node must sit on exactly one channel, or Single fails.
        return (BmChannel)Assert.Single(matrix.NetworkNodes.Single(n => n.Name == node).Channels);
    }

    /// <summary>
    /// Fails unless the element has exactly one feature, and returns that feature's name.
    /// </summary>
    private static string Feature(object configured) => Assert.Single(((IBmFeatureSupport)configured).Features).Name;

    /// <summary>
    /// Tuples let the expected and actual lists compare by value, field by field.
    /// </summary>
    private static List<(string, ParameterType, EthernetDataTypeCategory, bool)> Parameters(IEnumerable<object> parameters) =>
        parameters.Cast<BmEthernetParameter>().Select(p => (p.Name, p.ParameterType, p.DataTypeCategory, p.IsConfigured)).ToList();

    [Fact]
    public void EthernetClusterImportsServicesPdusAndTimeDomain()
    {
        var channel = Load(new TestHost(), "Sensor");

        var diag = (BmMessage)Assert.Single(channel.BusMessages);
        Assert.Equal(("Diag", Direction.Tx, ProtocolType.Ethernet, "BusCfgPDURawDataAccess"), (diag.Name, diag.Direction, diag.ProtocolType, Feature(diag)));
        // Both signals are imported, but only DiagCode is configured.
        Assert.Equal([("DiagCode", true), ("DiagLevel", false)], diag.PhysicalSignals.Cast<BmPhysicalSignal>().Select(s => (s.Name, s.IsConfigured)));

        var service = (BmEthernetService)Assert.Single(channel.EthernetServices);
        Assert.Equal(("SensorService", ServiceInstanceType.Provided, "BusCfgServiceOfferAccess"), (service.Name, service.ServiceInstanceType, Feature(service)));
        var group = (BmEthernetEventGroup)Assert.Single(service.EthernetEventGroups);
        Assert.Equal(("SensorEvents", "BusCfgEventGroupAccess"), (group.Name, Feature(group)));
        var events = group.EthernetEvents.Cast<BmEthernetEvent>().ToList();
        Assert.Equal([("SensorStatus", EthernetSerializationType.someip), ("SensorPosition", EthernetSerializationType.someipTp)], events.Select(e => (e.Name, e.EventType)));
        // On the providing node, event parameters have the type Response; the requiring node sees
        // the same parameters as Request.
        var status = (BmEthernetParameter)Assert.Single(events[0].EthernetParameters);
        // The data element is configured with all its elements; the record element has a feature of its own.
        Assert.Equal([("Status", ParameterType.Response, EthernetDataTypeCategory.Struct, true)], Parameters([status]));
        Assert.Equal([("Temperature", ParameterType.Response, EthernetDataTypeCategory.Value, true), ("Humidity", ParameterType.Response, EthernetDataTypeCategory.Value, true),
            ("Samples", ParameterType.Response, EthernetDataTypeCategory.Array, true)], Parameters(status.Parameters));
        // The struct parameter carries raw data access, while its value element Temperature
        // carries value access.
        Assert.Equal(("BusCfgParameterRawDataAccess", "BusCfgParameterValueAccess"), (Feature(status), Feature(status.Parameters[0])));
        // The array element Samples is compared as a whole: size text [4], FixedSize semantics and
        // Value element category.
        Assert.Equal(new ArrayDataTypeProperties("[4]", 1, EthernetParameterSizeSemantic.FixedSize, EthernetDataTypeCategory.Value), ((BmEthernetParameter)status.Parameters[2]).ArrayDataTypeProperties);
        Assert.Equal(["PosX", "PosY"], events[1].EthernetParameters.Select(p => p.Name));

        var method = (BmEthernetMethod)Assert.Single(service.EthernetMethods);
        Assert.Equal(("Calibrate", true), (method.Name, method.IsConfigured));
        // The input argument Offset is configured and the output argument Result is not.
        Assert.Equal([("Offset", ParameterType.Input, EthernetDataTypeCategory.Value, true), ("Result", ParameterType.Output, EthernetDataTypeCategory.Value, false)],
            Parameters(method.EthernetParameters));

        var master = (BmEthernetGlobalTimeDomain)Assert.Single(channel.EthernetGlobalTimeDomains);
        Assert.Equal(("SensorMaster", GlobalTimeDomainRole.Master, "BusCfgTimeMasterAccess"), (master.Name, master.Role, Feature(master)));
    }

    [Fact]
    public void ConsumedServiceInstanceImportsRequiredEventGroup()
    {
        var channel = Load(new TestHost(), "Display");

        var service = (BmEthernetService)Assert.Single(channel.EthernetServices);
        // The required instance is configured but has no methods, and its event parameters below
        // stay unconfigured.
        Assert.Equal(("SensorClient", ServiceInstanceType.Required, true), (service.Name, service.ServiceInstanceType, service.IsConfigured));
        Assert.Empty(service.EthernetMethods);
        var group = (BmEthernetEventGroup)Assert.Single(service.EthernetEventGroups);
        Assert.Equal(("SensorEvents", "BusCfgEventGroupAccess"), (group.Name, Feature(group)));
        // Index 1 relies on the events keeping the order SensorStatus, SensorPosition seen on the
        // providing side.
        var position = (BmEthernetEvent)group.EthernetEvents[1];
        Assert.Equal([("PosX", ParameterType.Request, EthernetDataTypeCategory.Value, false), ("PosY", ParameterType.Request, EthernetDataTypeCategory.Value, false)],
            Parameters(position.EthernetParameters));
        var diag = (BmMessage)Assert.Single(channel.BusMessages);
        // The Diag PDU that Sensor sends is received here and is not configured.
        Assert.Equal((Direction.Rx, false), (diag.Direction, diag.IsConfigured));
        var slave = (BmEthernetGlobalTimeDomain)Assert.Single(channel.EthernetGlobalTimeDomains);
        Assert.Equal(("DisplaySlave", GlobalTimeDomainRole.Slave), (slave.Name, slave.Role));
    }
}
