using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    /// <summary>
    /// Representation of a FlexRay System
    /// </summary>
    public interface ISystem
    {
        /// <summary>
        /// Map of FlexRay Cluster. The key is the Cluster name.
        /// </summary>
        Dictionary<string, IFxCluster> FxClusters { get; }

        string FileName { get;}
    }
}
