/*
 * Carries the time domain produced by a global time domain transformation. A null value, as
 * returned by Empty, means nothing was produced, and callers must check before use.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class GlobalTimeDomainTransformerResult
    {
        internal GlobalTimeDomainTransformerResult(GlobalTimeDomain? globalTimeDomain)
        {
            GlobalTimeDomain = globalTimeDomain;
        }

        internal GlobalTimeDomain? GlobalTimeDomain { get; }

        internal static GlobalTimeDomainTransformerResult Empty()
        {
            return new GlobalTimeDomainTransformerResult(null);
        }
    }
}
