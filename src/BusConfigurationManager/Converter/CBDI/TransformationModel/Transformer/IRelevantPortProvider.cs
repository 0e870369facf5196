using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

/// <summary>
/// Provides the relevant (e.g. not the application specific) ECUPorts
/// </summary>
internal interface IRelevantPortProvider
{
    /// <summary>
    /// Overloads for a PDU triggering and a signal instance; false means no ports were obtained.
    /// </summary>
    bool TryGetEcuPorts(IIPDUTriggering pduTriggering, out IEnumerable<IECUPort> ecuPorts);

    bool TryGetEcuPorts(ISignalInstance signalInstance, out IEnumerable<IECUPort> ecuPorts);
}
