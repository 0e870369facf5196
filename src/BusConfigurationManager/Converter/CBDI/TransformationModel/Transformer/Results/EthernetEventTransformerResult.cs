/*
 * Carries the single Ethernet event produced by an event transformation, fixed at construction
 * with a non-nullable type.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class EthernetEventTransformerResult
    {
        internal EthernetEventTransformerResult(EthernetEvent ethernetEvent)
        {
            EthernetEvent = ethernetEvent;
        }

        internal EthernetEvent EthernetEvent { get; }
    }
}
