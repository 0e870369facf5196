/*
 * Carries the PDUs found while transforming one socket, in a list that starts empty and is filled
 * by the caller.
 */
using System.Collections.Generic;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class SocketTransformerResult
    {
        internal IList<Pdu> PDUs { get; }

        internal SocketTransformerResult()
        {
            PDUs = new List<Pdu>();
        }
    }
}
