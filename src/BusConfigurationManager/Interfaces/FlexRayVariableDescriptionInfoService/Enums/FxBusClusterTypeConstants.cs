using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    public enum FxBusClusterTypeConstants
    {
        /// <summary>
        /// The cluster type is not given.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// The cluster type of a CAN Cluster.
        /// </summary>
        CAN = 1,

        /// <summary>
        /// The cluster type of a LIN Cluster.
        /// </summary>
        LIN = 2,

        /// <summary>
        /// The cluster type of a FlexRay Cluster.
        /// </summary>
        FlexRay = 3,

        /// <summary>
        /// The cluster type of a Ethernet Cluster.
        /// </summary>
        Ethernet = 4
    }
}
