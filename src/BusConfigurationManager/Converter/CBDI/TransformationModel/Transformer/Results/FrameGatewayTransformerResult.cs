/*
 * Carries the frame gateway produced by a gateway transformation, or null when none was made, set
 * once at construction.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class FrameGatewayTransformerResult
    {
        internal FrameGatewayTransformerResult(FrameGateway? gateway)
        {
            FrameGateway = gateway;
        }

        internal FrameGateway? FrameGateway { get; }
    }
}
