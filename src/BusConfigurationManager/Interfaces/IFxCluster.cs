/*
 * Get-only view of a cluster: its network nodes keyed by string, a source file name string and its
 * cluster parameters.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    using System.Collections.Generic;

    public interface IFxCluster : IFxObject
    {
        Dictionary<string, IFxNetworkNode> NetworkNodes { get; }

        string SourcFile
        {
            get;
        }

        IFxClusterParameters ClusterParameters
        {
            get;
        }
    }
}
