/*
 * Resolves a service of type T from a given or new BusNavigatorServiceProvider and casts it to T.
 */
using torneTec.BusNavigator.BusNavigatorCommonTypes;

namespace torneTec.BusNavigator.BusConfigurationManager.Helper;

internal class ServiceProviderHelper
{
    public static T GetService<T>(BusNavigatorServiceProvider p)
    {
        return (T)p.TryGetService(typeof(T));
    }

    public static T GetService<T>()
    {
        return GetService<T>(new BusNavigatorServiceProvider());
    }
}
