/*
 * Carries the single event group produced by an event group transformation. Unlike several other
 * results, it has no empty form and its value is not nullable.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class EthernetEventGroupTransformerResult
    {
        internal EthernetEventGroupTransformerResult(EthernetEventGroup ethernetEventGroup)
        {
            EthernetEventGroup = ethernetEventGroup;
        }

        internal EthernetEventGroup EthernetEventGroup { get; }
    }
}
