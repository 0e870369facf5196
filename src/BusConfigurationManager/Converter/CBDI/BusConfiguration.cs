/*
 * Pairs a bus name with its XML configuration object. Both are fixed at construction, while one
 * flag stays writable.
 */
using System;
using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI
{
    internal class BusConfiguration
    {
        internal BusConfiguration(string name, XML.Configuration configuration)
        {
            Name = name;
            Configuration = configuration;
        }
        internal XML.Configuration Configuration { get; }

        internal string Name { get; }
        /// <summary>
        /// Starts false, and nothing in this class sets it.
        /// </summary>
        internal bool WasUpdatedFromMappingFile { get; set; }
    }
}
