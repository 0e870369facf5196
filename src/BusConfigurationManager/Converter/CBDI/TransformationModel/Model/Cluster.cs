/*
 * Wraps a source cluster as a tree node whose ID comes from the source cluster, with a list that
 * collects its network nodes.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    internal class Cluster : ConfigurableObject
    {
        internal Cluster(ITransformationObject parent, ICluster refCluster) : base(parent, refCluster.ID)
        {
            this.NetworkNodes = new List<NetworkNode>();
            this.RefObject = refCluster;
        }

        internal List<NetworkNode> NetworkNodes { get; }
        /// <summary>
        /// Semantics starts as null, unlike NetworkNodes, and stays null until something assigns
        /// it.
        /// </summary>
        internal List<string> Semantics { get; set; }
        internal ICluster RefObject { get; }
        public EEndianness ContainerIPduHeaderByteOrder { get; set; }
    }
}
