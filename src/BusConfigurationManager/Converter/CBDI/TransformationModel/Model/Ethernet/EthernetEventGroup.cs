using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet
{
    /// <summary>
    /// Class representing an ethernet event group.
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class EthernetEventGroup : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetEventGroup"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refEventGroup">The reference event group.</param>
        internal EthernetEventGroup(ITransformationObject parent, ISomeipEventGroup refEventGroup)
                                : base(parent, refEventGroup.ID)
        {
            // The Id is the event group's ID, so the group and this object share one key.
            this.RefObject = refEventGroup;
            // This list starts empty. Events are added after construction.
            this.EthernetEvents = new List<EthernetEvent>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the events that belong to this event group.
        /// </summary>
        internal List<EthernetEvent> EthernetEvents { get; }

        /// <summary>
        /// Gets the reference event group.
        /// </summary>
        internal ISomeipEventGroup RefObject { get; }
        #endregion
    }
}
