/*
 * Carries the frame reached through a frame triggering, or null when the transformation produced
 * none.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class FrameTriggeringTransformerResult
    {
        internal FrameTriggeringTransformerResult(Frame? frame)
        {
            this.Frame = frame;
        }

        internal Frame? Frame { get; }

        /// <summary>
        /// Returns a new null-valued result on each call, so callers must check Frame for null.
        /// </summary>
        internal static FrameTriggeringTransformerResult Empty()
        {
            return new FrameTriggeringTransformerResult(null);
        }
    }
}
