using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    /// <summary>
    /// Class representing a signal group.
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class SignalGroup : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalGroup"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refISignalInstance">The reference <see cref="ISignalInstance"/>.</param>
        internal SignalGroup(ITransformationObject parent, ISignalInstance refISignalInstance)
            : base(parent: parent, id: refISignalInstance.ID)
        {
            // Only the instance's signal is kept. Unlike Signal, the instance itself is not
            // stored.
            this.RefObject = refISignalInstance.Signal;
            this.Signals = new List<Signal>();
            // Ports has a public setter, so the list created here can later be replaced.
            this.Ports = new List<EcuPort>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the signals that belong to the signal group.
        /// </summary>
        /// <value>
        /// The signals.
        /// </value>
        internal List<Signal> Signals { get; }

        /// <summary>
        /// Gets the reference signal.
        /// </summary>
        /// <value>
        /// The reference signal.
        /// </value>
        internal IISignalBase RefObject { get; }

        /// <summary>
        /// Gets or sets the TX/RX signal ports of the ECUs.
        /// </summary>
        internal List<EcuPort> Ports { get; set; }

        #endregion
    }
}
