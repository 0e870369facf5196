/*
 * Base contract shared by the Fx interfaces: ID, name, parent link, and a generic parent lookup.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    public interface IFxObject
    {
        string ID { get; }

        string Name { get; }

        IFxObject Parent { get; }

        T GetParent<T>();
    }
}
