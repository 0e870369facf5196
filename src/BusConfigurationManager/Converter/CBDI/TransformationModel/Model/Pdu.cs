using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System;
using System.Collections.Generic;
using torneTec.BusNavigator.Data.Model.Bus.Enums;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    /// <summary>
    /// This class represents a Pdu. It can be a simple <see cref="Pdu"/> or a parent <see cref="Pdu"/> for other sub pdus (dynamic <see cref="Pdu"/>s).
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    /// <seealso cref="ISubPdus" />
    internal class Pdu : ConfigurableObject, ISubPdus
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Pdu"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refIIpdu">The reference <see cref="IIPDU"/>.</param>
        /// <param name="messageType">The actually <see cref="MessageType"/>.</param>
        internal Pdu(ITransformationObject parent, IIPDU refIIpdu, MessageType messageType)
            : base(parent: parent, id: refIIpdu.ID)
        {
            // The Id is the IPDU's ID, so refIIpdu must be non-null.
            this.RefObject = refIIpdu;
            // This list stays empty for a simple Pdu. It is filled only when this Pdu acts as the
            // parent of dynamic sub pdus.
            this.SubPdus = new List<Pdu>();
            this.Signals = new List<Signal>();
            this.SignalGroups = new List<SignalGroup>();
            // This stays null until a triggering is attached, so code reading it must handle a Pdu
            // without one.
            this.PduTriggering = null;
            // Direction is not set here and keeps its enum default until assigned.
            this.MessageType = messageType;
            // -1 is the same default Signal uses when no switch code is given.
            this.SwitchCode = -1;
            // This stays null until a mux signal is assigned.
            this.MuxSignal = null;
            this.GlobalTimeDomains = new List<GlobalTimeDomain>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the reference IPdu.
        /// </summary>
        /// <value>
        /// The reference IPdu.
        /// </value>
        internal IIPDU RefObject { get; }

        /// <summary>
        /// Gets or sets the direction of this <see cref="Pdu"/>.
        /// </summary>
        internal Direction Direction { get; set; }

        /// <summary>
        /// Gets the sub pdus.
        /// </summary>
        /// <value>
        /// The sub pdus.
        /// </value>
        public List<Pdu> SubPdus { get; }

        /// <summary>
        /// Gets the signals that belong to this <see cref="Pdu"/>.
        /// </summary>
        /// <value>
        /// The signals.
        /// </value>
        internal List<Signal> Signals { get; }

        /// <summary>
        /// Gets the signal groups.
        /// </summary>
        /// <value>
        /// The signal groups.
        /// </value>
        internal List<SignalGroup> SignalGroups { get; }
        
        /// <summary>
        /// Gets or sets a reference <see cref="PduTriggering"/>.
        /// </summary>
        internal PduTriggering PduTriggering { get; set; }

        /// <summary>
        /// Gets or sets the type of the message.
        /// </summary>
        /// <value>
        /// The type of the message.
        /// </value>
        internal MessageType MessageType { get; set; }

        /// <summary>
        /// Gets or sets the switch code.
        /// </summary>
        /// <value>
        /// The switch code.
        /// </value>
        internal long SwitchCode { get; set; }

        /// <summary>
        /// Gets or sets the mux signal.
        /// </summary>
        /// <value>
        /// The mux signal.
        /// </value>
        public MuxSignal MuxSignal { get; set; }

        /// <summary>
        /// Gets the global time domains that belong to this <see cref="Pdu"/>.
        /// </summary>
        internal List<GlobalTimeDomain> GlobalTimeDomains { get; }

        #endregion
    }
}
