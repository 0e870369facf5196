/*
 * Get-only view exposing a coding's compu methods, keyed by string.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    using System.Collections.Generic;

    public interface IFxCoding : IFxObject
    {
        Dictionary<string, IFxCompuMethod> CompuMethods { get; }
    }
}
