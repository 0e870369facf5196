/*
 * Carries the Ethernet service built from one service instance. The result holds a service rather
 * than an instance type and is set once at construction.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class EthernetServiceInstanceTransformerResult
    {
        internal EthernetServiceInstanceTransformerResult(EthernetService ethernetService)
        {
            EthernetService = ethernetService;
        }

        internal EthernetService EthernetService { get; }
    }
}
