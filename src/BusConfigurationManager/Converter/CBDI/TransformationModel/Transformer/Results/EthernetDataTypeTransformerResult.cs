/*
 * Carries the Ethernet data type elements produced by one transformation step. They are held as
 * the base element type, so elements of any derived kind fit into the same list, which starts
 * empty.
 */
using System.Collections.Generic;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class EthernetDataTypeTransformerResult
    {
        internal IList<EthernetDataTypeElementBase> EthernetDataTypeElements { get; }

        internal EthernetDataTypeTransformerResult()
        {
            EthernetDataTypeElements = new List<EthernetDataTypeElementBase>();
        }
    }
}
