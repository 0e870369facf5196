/*
 * Carries the channel produced by a channel transformation, or null when none was produced.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class ChannelTransformerResult
    {
        internal ChannelTransformerResult(Channel? channel)
        {
            this.Channel = channel;
        }

        public Channel? Channel { get; }

        /// <summary>
        /// Returns a new instance on each call rather than a shared one; its Channel is null.
        /// </summary>
        internal static ChannelTransformerResult Empty()
        {
            return new ChannelTransformerResult(null);
        }
    }
}
