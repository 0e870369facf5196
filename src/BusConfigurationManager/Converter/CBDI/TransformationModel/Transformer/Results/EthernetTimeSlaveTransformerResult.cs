/*
 * Carries the single Ethernet time slave produced by a time slave transformation, set once at
 * construction with a non-nullable type.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class EthernetTimeSlaveTransformerResult
    {
        internal EthernetTimeSlaveTransformerResult(EthernetTimeSlave timeSlave)
        {
            TimeSlave = timeSlave;
        }

        internal EthernetTimeSlave TimeSlave { get; }
    }
}
