/*
 * Get-only view of a controller: its channels keyed by string, flags for whether startup and sync
 * are present, and their slot IDs as ints.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    using System.Collections.Generic;

    public interface IFxController : IFxObject
    {
        Dictionary<string, IFxChannel> Channels { get; }
        bool IsStartUpPresent
        {
            get;
        }

        bool IsSyncPresent
        {
            get;
        }

        int StartUpSlotID
        {
            get;
        }

        int SyncSlotID
        {
            get;
        }
    }
}
