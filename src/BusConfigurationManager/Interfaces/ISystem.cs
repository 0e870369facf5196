/*
 * Top-level contract with a settable file name and clusters in a string-keyed dictionary; unlike
 * the other interfaces it does not extend IFxObject.
 */
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    public interface ISystem
    {
        string FileName { get; set; }

        Dictionary<string, IFxCluster> FxClusters { get; }
    }
}
