/*
 * Read-only contract for a frame: byte length, four boolean flags, one triggering, and its IPdus
 * in a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    public interface IFxFrame : IFxObject
    {
        Dictionary<string, IFxIPdu> IPdus { get; }

        uint ByteLength { get; }

        bool IsDynamic { get; }

        bool IsStatic { get; }

        bool IsStartUp { get; }

        bool IsSync { get; }

        IFxTriggering Triggering { get; }
    }
}
