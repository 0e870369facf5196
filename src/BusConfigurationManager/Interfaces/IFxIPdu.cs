/*
 * Read-only contract for an IPdu: bit position, byte-order and role flags, an update bit position,
 * three timing objects, and string-keyed dictionaries of signals and of sub-IPdus, which share
 * this interface and so can nest to any depth.
 */
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    public interface IFxIPdu : IFxObject
    {
        ushort BitPosition { get; }

        IFxEventControlledTiming EventControlledTiming { get; }

        bool IsHighLowByteOrder { get; }

        bool IsMultiplexor { get; }

        bool IsStartUp { get; }

        bool IsStatic { get; }

        bool IsSync { get; }

        bool UpdateBitPositionSpecified { get; }

        uint UpdateBitPosition { get; }

        IFxPduCyclicTiming CyclicTiming { get; }

        IFxRequestControlledTiming RequestControlledTiming { get; }

        Dictionary<string, IFxSignal> Signals { get; }

        Dictionary<string, IFxIPdu> SubIPdus { get; }
    }
}
