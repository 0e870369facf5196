using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager
{
    /// <summary>
    /// The part of a bus configuration a feature belongs to.
    /// </summary>
    public enum FeatureSemantic
    {
        Other,
        Inspection,
        Manipulation,
        Simulation,
        Gateway,
    }

    /// <summary>
    /// An object that a Bus Manager configuration gives features.
    /// </summary>
    public interface IBmFeatureSupport
    {
        IList<IBmFeature> Features { get; }
    }

    /// <summary>
    /// A feature of a configured bus object (e.g. raw data access, counter, checksum) with its function ports.
    /// </summary>
    public interface IBmFeature : IBnNamedObject
    {
        FeatureSemantic Semantic { get; }

        IList<IBmFunctionPort> FunctionPorts { get; }
    }

    /// <summary>
    /// A port of a feature in the real-time application, with the TRC path of its variables.
    /// </summary>
    public interface IBmFunctionPort : IBnNamedObject
    {
        string TypeOfFunctionPort { get; }

        Direction Direction { get; }

        string TrcPath { get; }

        List<IBmTrcElement> TrcElements { get; }
    }

    /// <summary>
    /// A variable of a function port: its semantic (e.g. IOSignal) and the value under the port's TRC path.
    /// </summary>
    public interface IBmTrcElement : IBnNamedObject
    {
        string Value { get; }
    }
}
