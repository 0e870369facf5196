/*
 * Scaling variant with an entry List, modifiable though get-only, and a read-only string
 * DefaultValue.
 */
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    public interface IFxVerbalTableScaling: IFxScaling
    {
        List<IFxVerbalTableEntry> Table { get; }

        string DefaultValue { get; }
    }
}
