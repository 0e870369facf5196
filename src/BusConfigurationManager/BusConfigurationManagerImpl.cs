using torneTec.BusNavigator.Accessor;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;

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
            processor = busConfiguration.ProcessorList[0];
            UserDataPath = userDataPath;
        }

        public string UserDataPath { get; }

        public bool LoadGenericBaseDBCConfiguration(string baseConfig)
        {
            return LoadBaseDBCConfiguration(baseConfig, false);
        }

        public bool LoadBaseDBCConfiguration(string baseConfig, bool sparseLoad)
        {
            return AddHardware(new DelayedCANHardware(processor, Configuration.FromFile(baseConfig), sparseLoad));
        }

        public bool UpdateBaseDBCConfiguration(string baseConfig, bool sparseLoad)
        {
            RemoveHardware<DelayedCANHardware>();
            return LoadBaseDBCConfiguration(baseConfig, sparseLoad);
        }

        public bool LoadGenericBaseLINConfiguration(string baseConfig)
        {
            return LoadBaseLINConfiguration(baseConfig, false);
        }

        public bool LoadBaseLINConfiguration(string baseConfig, bool sparseLoad)
        {
            return AddHardware(new DelayedLINHardware(processor, Configuration.FromFile(baseConfig), sparseLoad));
        }

        public bool UpdateBaseLINConfiguration(string baseConfig, bool sparseLoad)
        {
            RemoveHardware<DelayedLINHardware>();
            return LoadBaseLINConfiguration(baseConfig, sparseLoad);
        }

        /// <summary>
        /// Imports the Bus Manager configurations of a bus description (ARXML or zip package) into Bm hardware.
        /// </summary>
        public bool LoadBaseConfiguration(string baseConfig, bool sparseLoad, IErrorMessageDisplayer errorMessageDisplayer)
        {
            new Converter.CBDI.CbdiConverter(processor, Configuration.FromFile(baseConfig), errorMessageDisplayer, new Converter.CBDI.ObsoleteElementsRemover()).Import();
            List<IHardware> imported = [.. processor.HardwareList.Where(hardware => hardware.Controllers.OfType<BmController>().Any())];
            processor.HardwareList.RemoveAll(imported.Contains);
            return imported.Count(AddHardware) > 0;
        }

        public bool UpdateBaseConfiguration(string baseConfig, bool sparseLoad, IErrorMessageDisplayer errorMessageDisplayer)
        {
            RemoveHardware<BmHardware>();
            return LoadBaseConfiguration(baseConfig, sparseLoad, errorMessageDisplayer);
        }

        public void CloseBaseConfiguration()
        {
            RemoveHardware<IHardware>();
        }

        public bool SaveBaseConfiguration() => throw new NotSupportedException();

        public bool CheckForUserData() => throw new NotSupportedException();

        /// <summary>
        /// Adds the hardware to the processor when its file gave controllers.
        /// </summary>
        private bool AddHardware(IHardware hardware)
        {
            if (hardware.Controllers == null || hardware.Controllers.Count == 0)
            {
                return false;
            }

            processor.HardwareList.Add(hardware);
            busConfiguration.Modified = true;
            busConfiguration.ObjectModelEvents.OnObjectStructureChanged(new ObjectModelEventHandlerArgs(processor, hardware));
            return true;
        }

        private void RemoveHardware<T>()
        {
            foreach (IHardware hardware in processor.HardwareList.OfType<T>().Cast<IHardware>().ToList())
            {
                processor.HardwareList.Remove(hardware);
                busConfiguration.ObjectModelEvents.OnObjectStructureChanged(new ObjectModelEventHandlerArgs(processor, hardware));
            }

            if (!processor.HardwareList.OfType<DelayedCANHardware>().Any())
            {
                processor.CANSystem = null;
            }

            if (!processor.HardwareList.OfType<DelayedLINHardware>().Any())
            {
                processor.LINSystem = null;
            }

            busConfiguration.Modified = true;
        }
    }
}
