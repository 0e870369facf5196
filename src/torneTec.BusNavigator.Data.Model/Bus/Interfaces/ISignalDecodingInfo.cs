using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace torneTec.BusNavigator.Data.Model.Bus.Interfaces
{
    /// <summary>
    /// Where a signal stands in its message and how its value is read and named.
    /// </summary>
    public interface ISignalDecodingInfo
    {
        int SignalStartBit { get; set; }

        int Length { get; set; }

        string Unit { get; set; }

        ScalingInfo MonitoringScalingInfo { get; set; }

        MessageEndianess ByteLayout { get; set; }

        /// <summary>
        /// The data type of the monitoring (see E_MM_DataType).
        /// </summary>
        int DataType { get; set; }

        /// <summary>
        /// Whether the signal is the selector of a multiplexed message.
        /// </summary>
        bool IsModeManager { get; set; }

        /// <summary>
        /// The selector value of the multiplexed part that holds the signal, or -1.
        /// </summary>
        int ModeIndex { get; set; }

        IPhysicalSignalValueNamePairs ValueNamePairs { get; }
    }

    /// <summary>
    /// The name of a range of raw values of a signal (text table).
    /// </summary>
    public interface IPhysicalSignalValueNamePair : IBnNamedObject
    {
        long LowerLimit { get; }

        long UpperLimit { get; }
    }

    public interface IPhysicalSignalValueNamePairs : IBnCollection<IPhysicalSignalValueNamePair>
    {
    }
}
