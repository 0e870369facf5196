namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Fibex;

    using torneTec.Common.BusData.Model.Interfaces;
    using Model;

    internal class RelevantPortProvider : IRelevantPortProvider
    {
        private readonly IECUConnector ecuConnector;
        private readonly PortDirection portDirection;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelevantPortProvider"/> class.
        /// </summary>
        /// <param name="ecuConnector">The ECU connector.</param>
        /// <param name="portDirection">The port direction.</param>
        internal RelevantPortProvider(IECUConnector ecuConnector, PortDirection portDirection)
        {
            this.ecuConnector = ecuConnector;
            this.portDirection = portDirection;
        }

        /// <summary>
        /// Tries to get ecu ports.
        /// </summary>
        /// <param name="pduTriggering">The pdu triggering.</param>
        /// <param name="ecuPorts">The ecu ports.</param>
        /// <returns>True if ecu ports found, false otherwise.</returns>
        public bool TryGetEcuPorts(IIPDUTriggering pduTriggering, out IEnumerable<IECUPort> ecuPorts)
        {
            ecuPorts = null;

            switch (this.portDirection)
            {
                case PortDirection.In:
                    ecuPorts = pduTriggering.InPorts.Where(port => ((IECUPort) port).ECUConnector == this.ecuConnector);
                    break;
                case PortDirection.Out:
                    ecuPorts = pduTriggering.OutPorts.Where(port => ((IECUPort) port).ECUConnector == this.ecuConnector);
                    break;
            }

            return !ecuPorts.IsNullOrEmpty();
        }

        /// <summary>
        /// Tries to get ecu ports.
        /// </summary>
        /// <param name="signalInstance">The signal instance.</param>
        /// <param name="ecuPorts">The ecu ports.</param>
        /// <returns>True if ecu ports found, false otherwise.</returns>
        public bool TryGetEcuPorts(ISignalInstance signalInstance, out IEnumerable<IECUPort> ecuPorts)
        {
            ecuPorts = null;

            switch (this.portDirection)
            {
                case PortDirection.In:
                    ecuPorts = signalInstance.InPorts.Where(port => ((IECUPort) port).ECUConnector == this.ecuConnector);
                    break;
                case PortDirection.Out:
                    ecuPorts = signalInstance.OutPorts.Where(port => ((IECUPort) port).ECUConnector == this.ecuConnector);
                    break;
            }

            return !ecuPorts.IsNullOrEmpty();
        }
    }
}
