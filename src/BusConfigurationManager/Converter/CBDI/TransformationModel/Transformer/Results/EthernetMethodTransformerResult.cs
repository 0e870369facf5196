/*
 * Carries the single Ethernet method produced by a method transformation; the value is set once in
 * the constructor and is not nullable.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class EthernetMethodTransformerResult
    {
        internal EthernetMethodTransformerResult(EthernetMethod ethernetMethod)
        {
            EthernetMethod = ethernetMethod;
        }

        internal EthernetMethod EthernetMethod { get; }
    }
}
