using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet
{
    /// <summary>
    /// Class representing an ethernet service instance.
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class EthernetService : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetService"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refService">The reference service.</param>
        internal EthernetService(ITransformationObject parent, IServiceInstance refService)
                            : base(parent, refService.ID)
        {
            // The Id is the service instance's ID, so the service instance and this object share
            // one key.
            this.RefObject = refService;
            // Both child lists start empty rather than null. A service with neither events nor
            // methods keeps them empty.
            this.EthernetEventGroups = new List<EthernetEventGroup>();
            this.EthernetMethods = new List<EthernetMethod>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the event groups that belong to this service.
        /// </summary>
        internal List<EthernetEventGroup> EthernetEventGroups { get; } 
        
        /// <summary>
        /// Gets the methods that belong to this service.
        /// </summary>
        internal List<EthernetMethod> EthernetMethods { get; }

        /// <summary>
        /// Gets the reference service.
        /// </summary>
        internal IServiceInstance RefObject { get; }
        #endregion
    }
}
