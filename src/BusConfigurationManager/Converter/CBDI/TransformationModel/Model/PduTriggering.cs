using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    /// <summary>
    /// This class represents a PduTriggering.
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class PduTriggering : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PduTriggering"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="transformedPdu">The corresponding Pdu.</param>
        /// <param name="refIIpduTriggering">The reference <see cref="IIPDUTriggering"/>.</param>
        internal PduTriggering(ITransformationObject parent, Pdu transformedPdu, IIPDUTriggering refIIpduTriggering)
            : base(parent: parent, id: refIIpduTriggering.ID)
        {
            // This constructor does not set transformedPdu.PduTriggering. The link from the Pdu
            // back to this triggering is set separately.
            this.TransformedPdu = transformedPdu;
            this.RefObject = refIIpduTriggering;
            // This list starts empty. TX and RX ports are added after construction.
            this.Ports = new List<EcuPort>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the transformed pdu.
        /// </summary>
        /// <value>
        /// The transformed pdu.
        /// </value>
        public Pdu TransformedPdu { get; }

        /// <summary>
        /// Gets the reference <see cref="IIPDUTriggering"/>.
        /// </summary>
        /// <value>
        /// The reference <see cref="IIPDUTriggering"/>.
        /// </value>
        internal IIPDUTriggering RefObject { get; }

        /// <summary>
        /// Gets the TX/RX PduPorts of the ECUs.
        /// </summary>
        internal List<EcuPort> Ports { get; }

        #endregion
    }
}
