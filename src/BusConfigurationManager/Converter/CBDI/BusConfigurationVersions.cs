/*
 * Named configuration-format versions, from 1.0.0 to 2.0.0, exposed as static properties.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI
{
    internal static class BusConfigurationVersions
    {
        /// <summary>
        /// Each getter builds a new Version on every read. System.Version compares by value, so
        /// equality and ordering checks still work.
        /// </summary>
        public static System.Version Version100 => new (1, 0, 0);

        public static System.Version Version110 => new System.Version(1, 1, 0);

        public static System.Version Version120 => new System.Version(1, 2, 0);

        public static System.Version Version130 => new System.Version(1, 3, 0);

        public static System.Version Version200 => new System.Version(2, 0, 0);
    }
}
