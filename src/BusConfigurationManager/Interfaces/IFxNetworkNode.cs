/*
 * Contract for a network node exposing its controllers in a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    public interface IFxNetworkNode : IFxObject
    {
        Dictionary<string, IFxController> Controllers { get; }
    }
}
