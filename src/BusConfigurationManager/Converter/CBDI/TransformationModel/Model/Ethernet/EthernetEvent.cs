using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet
{
    /// <summary>
    /// Class representing an ethernet event.
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class EthernetEvent : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetEvent"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refEvent">The reference event.</param>
        internal EthernetEvent(ITransformationObject parent, ISomeipEvent refEvent)
                            : base(parent, refEvent.ID)
        {
            // The Id is the event's ID, so a cache keyed by Id files this object under that event.
            this.RefObject = refEvent;
            // This list starts empty. Data type elements are added after construction.
            this.EthernetDataTypeElements = new List<EthernetDataTypeElementBase>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the data type elements that belong to this event.
        /// </summary>
        internal List<EthernetDataTypeElementBase> EthernetDataTypeElements { get; }

        /// <summary>
        /// Gets the reference event.
        /// </summary>
        internal ISomeipEvent RefObject { get; }
        #endregion
    }
}
