using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// Base of the object model's named objects.
    /// </summary>
    public abstract class BnNamedObject(object parent, string name) : IBnNamedObject
    {
        public object Parent { get; set; } = parent;

        public string Name { get; set; } = name;

        public override string ToString() => Name;
    }

    /// <summary>
    /// How the raw value of a signal is scaled to the physical value: physical = raw * Factor + Offset.
    /// </summary>
    public class ScalingInfo
    {
        public double Factor { get; set; } = 1.0;

        public double Offset { get; set; }
    }

    /// <summary>
    /// Where a signal stands in its message and how its value is read.
    /// </summary>
    public class SignalDecodingInfo : ISignalDecodingInfo
    {
        public int SignalStartBit { get; set; }

        public int Length { get; set; }

        public string Unit { get; set; }

        public ScalingInfo MonitoringScalingInfo { get; set; } = new();

        public MessageEndianess ByteLayout { get; set; }

        public int DataType { get; set; }

        public bool IsModeManager { get; set; }

        public int ModeIndex { get; set; } = -1;

        public IPhysicalSignalValueNamePairs ValueNamePairs { get; set; } = new PhysicalSignalValueNamePairs(null);
    }
}
