using torneTec.BusNavigator.BusConfigurationManager.Interfaces;
using System;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    /// <summary>
    /// Load and Update methods come in pairs per format with matching parameters, and each returns
    /// a bool.
    /// </summary>
    public interface IBusConfigurationManagerInternal
    {
        /// <summary>
        /// Loads a generic dbc configuration to the bus configuration.
        /// </summary>
        /// <param name="baseConfig"> full path of the generic config.</param>
        bool LoadGenericBaseDBCConfiguration(String baseConfig);

        /// <summary>
        /// Loads a dbc configuration as a base configuration.
        /// </summary>
        /// <param name="baseConfig"> full path of the config</param>
        /// <param name="sparseLoad"> only load the frames, signals and their relations</param>
        bool LoadBaseDBCConfiguration(String baseConfig, bool sparseLoad);

        /// <summary>
        /// Updates a dbc configuration as a base configuration.
        /// </summary>
        /// <param name="baseConfig"> full path of the config</param>
        /// <param name="sparseLoad"> only load the frames, signals and their relations</param>

        bool UpdateBaseDBCConfiguration(String baseConfig, bool sparseLoad);

        /// <summary>
        /// Loads a generic ldf configuration to the bus configuration.
        /// </summary>
        /// /// <param name="baseConfig"> full path of the generic config.</param>
        bool LoadGenericBaseLINConfiguration(String baseConfig);

        /// <summary>
        /// Loads a ldf configuration as a base configuration.
        /// </summary>
        /// <param name="baseConfig"> full path of the config</param>
        /// <param name="sparseLoad"> only load the frames, signals and their relations</param>
        bool LoadBaseLINConfiguration(String baseConfig, bool sparseLoad);
        /// <summary>
        /// Updates a ldf configuration as a base configuration.
        /// </summary>
        /// <param name="baseConfig"> full path of the config</param>
        /// <param name="sparseLoad"> only load the frames, signals and their relations</param>
        bool UpdateBaseLINConfiguration(String baseConfig, bool sparseLoad);
        /// <summary>
        /// Unlike the DBC and LIN loaders, this takes an IErrorMessageDisplayer. It has the same
        /// parameters as UpdateBaseConfiguration.
        /// </summary>
        bool LoadBaseConfiguration(String baseConfig, bool sparseLoad, IErrorMessageDisplayer errorMessageDisplayer);

        bool UpdateBaseConfiguration(string baseConfig, bool sparseLoad, IErrorMessageDisplayer errorMessageDisplayer);

        void CloseBaseConfiguration();

        /// <summary>
        /// Takes no path argument, unlike the Load and Update methods.
        /// </summary>
        bool SaveBaseConfiguration();

        bool CheckForUserData();
    }
}
