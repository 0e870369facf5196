using torneTec.BusNavigator.Data.Model.Base.Interfaces;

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
    public class SignalDecodingInfo
    {
        public int SignalStartBit { get; set; }

        public int Length { get; set; }

        public string Unit { get; set; }

        public ScalingInfo MonitoringScalingInfo { get; } = new();
    }
}
