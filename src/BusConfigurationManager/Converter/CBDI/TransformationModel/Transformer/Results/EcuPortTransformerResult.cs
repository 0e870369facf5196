/*
 * Carries the frames found while transforming one ECU port, in a list that starts empty and is
 * filled by the caller.
 */
using System.Collections.Generic;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class EcuPortTransformerResult
    {
        internal IList<Frame> Frames { get; }

        internal EcuPortTransformerResult()
        {
            Frames = new List<Frame>();
        }
    }
}
