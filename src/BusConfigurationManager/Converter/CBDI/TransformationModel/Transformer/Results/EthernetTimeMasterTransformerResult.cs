/*
 * Carries the single Ethernet time master produced by a time master transformation, stored once at
 * construction in a non-nullable property.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class EthernetTimeMasterTransformerResult
    {
        internal EthernetTimeMasterTransformerResult(EthernetTimeMaster timeMaster)
        {
            TimeMaster = timeMaster;
        }

        internal EthernetTimeMaster TimeMaster { get; }
    }
}
