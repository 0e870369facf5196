/*
 * Get-only view of a channel: dictionaries keyed by string for all, received and transmitted
 * frames, plus triggerings and an IsChannelA flag.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    using System.Collections.Generic;

    public interface IFxChannel : IFxObject
    {
        Dictionary<string, IFxFrame> Frames { get; }
        Dictionary<string, IFxFrame> FramesRx { get; }
        Dictionary<string, IFxFrame> FramesTx { get; }
        Dictionary<string, IFxTriggering> Triggerings { get; }
        bool IsChannelA { get; }
    }
}
