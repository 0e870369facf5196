/*
 * Carries the frames produced from PDU triggerings that are not tied to a frame. The list is
 * stored as given, so it may be null as well as empty.
 */
using System.Collections.Generic;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class NonFrameBasedPduTriggeringTransformerResult
    {
        internal NonFrameBasedPduTriggeringTransformerResult(IList<Frame>? frames)
        {
            Frames = frames;
        }

        internal IList<Frame>? Frames { get; }

        internal static NonFrameBasedPduTriggeringTransformerResult Empty()
        {
            return new NonFrameBasedPduTriggeringTransformerResult(null);
        }
    }
}
