/*
 * Carries what a signal instance transformation produced, typed as the common base so it can be
 * either a Signal or a SignalGroup. StandardPduSubElementCreator switches on the runtime type to
 * file it, and null means nothing was produced.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class SignalInstanceTransformerResult
    {
        internal SignalInstanceTransformerResult(ConfigurableObject? signalsOrSignalGroup)
        {
            SignalsOrSignalGroup = signalsOrSignalGroup;
        }

        internal ConfigurableObject? SignalsOrSignalGroup { get; }

        internal static SignalInstanceTransformerResult Empty()
        {
            return new SignalInstanceTransformerResult(null);
        }
    }
}
