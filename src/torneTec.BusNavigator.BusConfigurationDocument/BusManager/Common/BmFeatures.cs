using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Configuration.Bus.Interfaces.BusManager;
using torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager;

namespace torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common
{
    public class BmBusConfiguration(string name) : IBmBusConfiguration
    {
        public string Name { get; } = name;
    }

    /// <summary>
    /// A feature that a bus configuration gives a bus object; its name is the type of feature.
    /// </summary>
    public class BmFeature(string typeOfFeature, object parent, IBmBusConfiguration busConfiguration, FeatureSemantic semantic)
        : BnNamedObject(parent, typeOfFeature), IBmFeature
    {
        public IBmBusConfiguration BusConfiguration { get; } = busConfiguration;

        public FeatureSemantic Semantic { get; } = semantic;

        public IList<IBmFunctionPort> FunctionPorts { get; } = [];
    }

    public class BmFunctionPort(string name, string typeOfFunctionPort, object parent, Direction direction, string trcPath, List<IBmTrcElement> trcElements)
        : BnNamedObject(parent, name), IBmFunctionPort
    {
        public string TypeOfFunctionPort { get; } = typeOfFunctionPort;

        public Direction Direction { get; } = direction;

        public string TrcPath { get; } = trcPath;

        public List<IBmTrcElement> TrcElements { get; } = trcElements;
    }

    /// <summary>
    /// A variable of a function port; its name is its semantic.
    /// </summary>
    public class BmTrcElement(object parent, string semantic, string value) : BnNamedObject(parent, semantic), IBmTrcElement
    {
        public string Value { get; } = value;
    }
}
