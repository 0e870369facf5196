/*
 * Carries the Ethernet services produced by transforming one application endpoint. The list starts
 * empty, so a caller can iterate it without a null check even when nothing was produced.
 */
using System.Collections.Generic;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class ApplicationEndpointTransformerResult
    {
        internal IList<EthernetService> EthernetServices { get; }

        internal ApplicationEndpointTransformerResult()
        {
            EthernetServices = new List<EthernetService>();
        }
    }
}
