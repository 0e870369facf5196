namespace torneTec.BusNavigator.BusNavigatorCommonTypes
{
    /// <summary>
    /// Finds the services of the Bus Navigator. The host registers the implementations at start.
    /// </summary>
    public class BusNavigatorServiceProvider
    {
        private static readonly Dictionary<Type, object> Services = [];

        /// <summary>
        /// Registers <paramref name="service"/> as the implementation of <typeparamref name="T"/>.
        /// </summary>
        public static void Register<T>(T service)
        {
            Services[typeof(T)] = service;
        }

        public static T GetService<T>()
        {
            return (T)new BusNavigatorServiceProvider().TryGetService(typeof(T));
        }

        /// <summary>
        /// The registered implementation of <paramref name="serviceType"/>, or null.
        /// </summary>
        public object TryGetService(Type serviceType)
        {
            return Services.GetValueOrDefault(serviceType);
        }
    }
}
