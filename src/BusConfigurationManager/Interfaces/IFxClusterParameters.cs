/*
 * Declares FxEBitCountingPolicy, whose UNKNOWN, MONOTONE and SAWTOOTH values are returned by
 * BitCountingPolicy, and a get-only interface of numeric cluster parameters plus a high-low bit
 * order flag.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    public enum FxEBitCountingPolicy { UNKNOWN, MONOTONE, SAWTOOTH
    }
    public interface IFxClusterParameters : IFxObject
    {
        double MacroTick
        {
            get;
        }

        ushort StaticSlot
        {
            get;
        }

        ushort NumberOfStaticSlots
        {
            get;
        }

        ushort Cycle
        {
            get;
        }

        byte PayloadLengthStatic
        {
            get;
        }

        bool IsHighLowBitOrder
        {
            get;
        }

        FxEBitCountingPolicy BitCountingPolicy
        {
            get;
        }
    }
}
