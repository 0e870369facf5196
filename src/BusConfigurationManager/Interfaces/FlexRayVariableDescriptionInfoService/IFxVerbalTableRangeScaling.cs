/*
 * Scaling variant that exposes its range entries through a get-only List that callers can still
 * modify.
 */
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    public interface IFxVerbalTableRangeScaling: IFxScaling
    {
        List<IFxVerbalTableRangeEntry> Table { get; }
    }
}
