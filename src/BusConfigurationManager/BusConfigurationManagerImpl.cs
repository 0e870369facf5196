using torneTec.BusNavigator.Accessor;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common;
using torneTec.BusNavigator.BusConfigurationManager.Helper;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    /// <summary>
    /// The component's entry: loads the base configurations into the processor of the bus configuration it manages.
    /// </summary>
    public class BusConfigurationManagerImpl : IBusConfigurationManagerInternal
    {
        private readonly BusConfiguration busConfiguration;
        private readonly Processor processor;

        /// <param name="busConfiguration">The bus configuration with the processor that gets the hardware.</param>
        /// <param name="userDataPath">The file of the user objects (monitors, loggings, replays, filters).</param>
        public BusConfigurationManagerImpl(BusConfiguration busConfiguration, string userDataPath)
        {
            this.busConfiguration = busConfiguration;
            // Only the first processor is managed, so the configuration must hold at least one.
            processor = busConfiguration.ProcessorList[0];
            UserDataPath = userDataPath;
        }

        public string UserDataPath { get; }

        public bool LoadGenericBaseDBCConfiguration(string baseConfig)
        {
            // The generic load is the non-sparse load.
            return LoadBaseDBCConfiguration(baseConfig, false);
        }

        public bool LoadBaseDBCConfiguration(string baseConfig, bool sparseLoad)
        {
            // When the file gives no controllers, nothing is added and the user data is not
            // restored.
            if (!AddHardware(new DelayedCANHardware(processor, Configuration.FromFile(baseConfig), sparseLoad)))
            {
                return false;
            }

            RestoreUserData();
            return true;
        }

        public bool UpdateBaseDBCConfiguration(string baseConfig, bool sparseLoad)
        {
            return KeepUserObjects(() => ReplaceHardware<DelayedCANHardware>(new DelayedCANHardware(processor, Configuration.FromFile(baseConfig), sparseLoad)));
        }

        public bool LoadGenericBaseLINConfiguration(string baseConfig)
        {
            return LoadBaseLINConfiguration(baseConfig, false);
        }

        public bool LoadBaseLINConfiguration(string baseConfig, bool sparseLoad)
        {
            if (!AddHardware(new DelayedLINHardware(processor, Configuration.FromFile(baseConfig), sparseLoad)))
            {
                return false;
            }

            RestoreUserData();
            return true;
        }

        public bool UpdateBaseLINConfiguration(string baseConfig, bool sparseLoad)
        {
            return KeepUserObjects(() => ReplaceHardware<DelayedLINHardware>(new DelayedLINHardware(processor, Configuration.FromFile(baseConfig), sparseLoad)));
        }

        /// <summary>
        /// Imports the Bus Manager configurations of a bus description (ARXML or zip package) into Bm hardware.
        /// </summary>
        public bool LoadBaseConfiguration(string baseConfig, bool sparseLoad, IErrorMessageDisplayer errorMessageDisplayer)
        {
            if (!ImportBusManagerConfiguration(baseConfig, errorMessageDisplayer))
            {
                return false;
            }

            RestoreUserData();
            return true;
        }

        public bool UpdateBaseConfiguration(string baseConfig, bool sparseLoad, IErrorMessageDisplayer errorMessageDisplayer)
        {
            return KeepUserObjects(() =>
            {
                // The old Bm hardware and features are copied before removal, because removing the
                // last Bm hardware also clears processor.Features. A failed import puts both back.
                List<IHardware> oldHardware = [.. processor.HardwareList.OfType<BmHardware>()];
                List<IBmFeature> oldFeatures = [.. processor.Features];
                RemoveHardware<BmHardware>();
                if (ImportBusManagerConfiguration(baseConfig, errorMessageDisplayer))
                {
                    return true;
                }

                // A description that gives no controllers keeps the old Bm hardware and its features.
                oldHardware.ForEach(hardware => AddHardware(hardware));
                oldFeatures.ForEach(processor.Features.Add);
                return false;
            });
        }

        /// <summary>
        /// Imports the Bus Manager configurations of a bus description (ARXML or zip package) into Bm hardware.
        /// </summary>
        private bool ImportBusManagerConfiguration(string baseConfig, IErrorMessageDisplayer errorMessageDisplayer)
        {
            new Converter.CBDI.CbdiConverter(processor, Configuration.FromFile(baseConfig), errorMessageDisplayer, new Converter.CBDI.ObsoleteElementsRemover()).Import();
            // The converter adds its hardware straight to the list. Those with Bm controllers are
            // taken out and added again through AddHardware, so they mark the configuration
            // modified and raise the structure event. Hardware without Bm controllers stays where
            // the converter left it.
            List<IHardware> imported = [.. processor.HardwareList.Where(hardware => hardware.Controllers.OfType<BmController>().Any())];
            processor.HardwareList.RemoveAll(imported.Contains);
            // Count runs AddHardware on every imported item. The result is false only when no
            // hardware had Bm controllers.
            return imported.Count(AddHardware) > 0;
        }

        public void CloseBaseConfiguration()
        {
            SerializationHelper.CloseUserConfiguredObjects(busConfiguration);
            // Removing every hardware leaves no Bm hardware, so the Bm features are cleared as
            // well.
            RemoveHardware<IHardware>();
        }

        /// <summary>
        /// Writes the user objects to the user-data file; false when the file cannot be written.
        /// </summary>
        public bool SaveBaseConfiguration()
        {
            try
            {
                UserDataFile.Write(UserDataPath, SerializationHelper.GetSerialization(busConfiguration));
                return true;
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether the configuration holds user objects (monitors, loggings, replays, monitoring filters).
        /// </summary>
        public bool CheckForUserData()
        {
            var userObjects = SerializationHelper.GetSerialization(busConfiguration);
            return userObjects.Filter.Count + userObjects.Monitor.Count + userObjects.Logger.Count + userObjects.Replay.Count > 0;
        }

        /// <summary>
        /// After a load: the user objects of the user-data file, when there is one, take the place of those the
        /// configuration holds.
        /// </summary>
        private void RestoreUserData()
        {
            // Without a user-data file, the user objects already in the configuration stay.
            if (File.Exists(UserDataPath))
            {
                // The current user objects are closed first, so the file's objects replace them
                // rather than join them.
                SerializationHelper.CloseUserConfiguredObjects(busConfiguration);
                SerializationHelper.RestoreSerialization(busConfiguration, UserDataFile.Read(UserDataPath));
            }
        }

        /// <summary>
        /// Reloads a base configuration and keeps the user objects across it: they are taken off before and put back
        /// after, on the nodes their accessors name.
        /// </summary>
        private bool KeepUserObjects(Func<bool> reload)
        {
            var userObjects = SerializationHelper.GetSerialization(busConfiguration);
            // User objects come off before the hardware changes and are restored afterwards from
            // the serialization taken just above.
            SerializationHelper.CloseUserConfiguredObjects(busConfiguration);
            try
            {
                return reload();
            }
            finally
            {
                // This also runs when the reload returns false or throws, so the user objects
                // taken off before are always put back.
                SerializationHelper.RestoreSerialization(busConfiguration, userObjects);
            }
        }

        /// <summary>
        /// Adds the hardware to the processor when its file gave controllers.
        /// </summary>
        private bool AddHardware(IHardware hardware)
        {
            if (!HasControllers(hardware))
            {
                return false;
            }

            processor.HardwareList.Add(hardware);
            busConfiguration.Modified = true;
            busConfiguration.ObjectModelEvents.OnObjectStructureChanged(new ObjectModelEventHandlerArgs(processor, hardware));
            return true;
        }

        /// <summary>
        /// Takes the old hardware of its type off the processor and adds the new one, only when the new one's file gave
        /// controllers.
        /// </summary>
        private bool ReplaceHardware<T>(IHardware hardware)
        {
            // This is checked before removal, so a file without controllers leaves the old
            // hardware of type T in place.
            if (!HasControllers(hardware))
            {
                return false;
            }

            RemoveHardware<T>();
            return AddHardware(hardware);
        }

        private static bool HasControllers(IHardware hardware)
        {
            // A null controller list counts as no controllers.
            return hardware.Controllers != null && hardware.Controllers.Count > 0;
        }

        private void RemoveHardware<T>()
        {
            // The matches are copied to a list first, since the loop removes items from the list
            // it would otherwise be enumerating.
            foreach (IHardware hardware in processor.HardwareList.OfType<T>().Cast<IHardware>().ToList())
            {
                processor.HardwareList.Remove(hardware);
                busConfiguration.ObjectModelEvents.OnObjectStructureChanged(new ObjectModelEventHandlerArgs(processor, hardware));
                // The processor's CAN system is cleared only when it is the one of the removed
                // hardware. The LIN check below works the same way.
                if (hardware is DelayedCANHardware canHardware && processor.CANSystem == canHardware.CANSystem)
                {
                    processor.CANSystem = null;
                }

                if (hardware is DelayedLINHardware linHardware && processor.LINSystem == linHardware.LINSystem)
                {
                    processor.LINSystem = null;
                }
            }

            // The processor's Bm features come with the Bm hardware.
            if (!processor.HardwareList.OfType<BmHardware>().Any())
            {
                processor.Features.Clear();
            }

            busConfiguration.Modified = true;
        }
    }
}
