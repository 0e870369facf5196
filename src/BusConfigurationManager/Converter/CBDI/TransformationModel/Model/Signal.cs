using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    /// <summary>
    /// Class representing a signal.
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class Signal : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Signal"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="signalInstance">The reference <see cref="ISignalInstance"/>.</param>
        /// <param name="switchCode">The switch code to distinguish the dynamic pdus.</param>
        internal Signal(ITransformationObject parent, ISignalInstance signalInstance, long switchCode = -1)
            : base(parent: parent, id: signalInstance.ID)
        {
            this.SignalInstance = signalInstance;
            // The instance's signal is read once here. A later change to the instance's Signal is
            // not reflected in RefObject.
            this.RefObject = signalInstance.Signal;
            // The default of -1 means no switch code was given. Switch codes are what distinguish
            // signals of dynamic pdus.
            this.SwitchCode = switchCode;
            this.Ports = new List<EcuPort>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the signal instance.
        /// </summary>
        /// <value>
        /// The signal instance.
        /// </value>
        public ISignalInstance SignalInstance { get; }

        /// <summary>
        /// Gets the reference <see cref="IISignalBase"/>
        /// </summary>
        internal IISignalBase RefObject { get; }

        /// <summary>
        /// Gets or sets the switch code.
        /// </summary>
        /// <value>
        /// The switch code.
        /// </value>
        internal long SwitchCode { get; set; }

        /// <summary>
        /// Gets the TX/RX signal ports of the ECUs.
        /// </summary>
        internal List<EcuPort> Ports { get; }

        #endregion
    }
}
