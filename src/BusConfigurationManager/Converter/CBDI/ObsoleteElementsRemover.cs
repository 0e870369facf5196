using System.Collections.Generic;
using System.Linq;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI;

internal class ObsoleteElementsRemover : IObsoleteElementsRemover
{
    public void RemoveObsoleteElements(Configuration configuration)
    {
        RemoveModelAccessAddedTrcElements(configuration);
    }

    /// <summary>
    /// Removes all trc parent elements ({package}_{name}) except for the ones semantically named 'IOSignal'
    /// <remarks>
    /// This is necessary because currently busses might be defined by both the scope instance and the VSM instance if the
    /// functions are connected via a transmit group. However, the scope session does not support transmit groups yet.
    /// </remarks>
    /// </summary>
    private void RemoveModelAccessAddedTrcElements(Configuration configuration)
    {
        IEnumerable<FunctionPort> functionPorts =
            from instance in configuration?.Instances
            from feature in instance?.Features
            from functionPort in feature?.FunctionPorts
            where functionPort?.Direction is Direction.Out
            select functionPort;

        foreach (FunctionPort functionPort in functionPorts)
            functionPort.TrcElements.Where(a => a.Semantic != "IOSignal")
                .ToList().ForEach(trcElement => functionPort.TrcElements.Remove(trcElement));
    }
}
