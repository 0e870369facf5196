/*
 * Contract for a triggering: a read-only frame reference string and a replaceable string-keyed
 * dictionary of timings.
 */
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    public interface IFxTriggering : IFxObject
    {
        string FrameRef { get; }

        Dictionary<string, IFxTiming> Timings { get; set; }
    }
}
