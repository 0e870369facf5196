using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    /// <summary>
    /// Class representing a network node (ECU).
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class NetworkNode : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkNode"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refEcu">The reference ECU.</param>
        internal NetworkNode(ITransformationObject parent, IECU refEcu)
            : base(parent: parent, id: refEcu.ID)
        {
            // The Id is the ECU's ID, so refEcu must be non-null.
            this.RefObject = refEcu;
            // This list starts empty. Controllers are added after construction.
            this.CommunicationController = new List<CommunicationController>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the CAN communication controller that belongs to the ECU.
        /// </summary>
        internal List<CommunicationController> CommunicationController { get; }

        /// <summary>
        /// Gets the reference ECU.
        /// </summary>
        public IECU RefObject { get; }

        #endregion
    }
}
