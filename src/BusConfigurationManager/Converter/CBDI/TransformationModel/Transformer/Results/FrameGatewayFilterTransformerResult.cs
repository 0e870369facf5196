/*
 * Carries the gateway filter produced by a filter transformation, or null when none was made.
 * There is no Empty helper, so callers pass null themselves.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class FrameGatewayFilterTransformerResult
    {
        internal FrameGatewayFilterTransformerResult(FrameGatewayFilter? gatewayFilter)
        {
            FrameGatewayFilter = gatewayFilter;
        }

        internal FrameGatewayFilter? FrameGatewayFilter { get; }
    }
}
