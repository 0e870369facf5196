/*
 * Models CAN hardware whose configuration comes from a CAN configuration XML file, where message
 * signal lists can be read later on demand instead of with the rest of the file. The constructor
 * reads the file right away, in sparse or full mode. If the resulting system's databases are
 * valid, it hands the system to the parent Processor and builds gateways, controllers, the
 * blockset version and monitoring data from it. Load reads the same file again, collects every
 * "Sgns" element keyed by the line where it starts, and swaps those parsed containers into
 * messages whose empty containers still record that line. Unload puts empty containers back with
 * the same line and position, so a later Load can match them again. The loaded flag keeps either
 * operation from running twice, and both raise a structure-changed event and mark the bus
 * configuration modified.
 */
using torneTec.BusNavigator.Accessor;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.CAN.Generated;
using torneTec.BusNavigator.BusConfigurationDocument.CAN.Generated.Serializer;
using torneTec.BusNavigator.BusConfigurationDocument.CAN.Generated.Serializer.SignalSerializer.DB;
using torneTec.BusNavigator.BusConfigurationDocument.CAN.Generated.Serializer.SignalSerializer.RTI;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services.ProgressbarService;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Extensions;
using torneTec.BusNavigator.Data.Model.UserObjects;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.Services.ErrorService;
using DialogFormat = torneTec.BusNavigator.Services.ErrorService.DialogFormat;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    public class DelayedCANHardware : IHardware, IBnNamedObject, IBnObject, IHardwareInternal, IBnCANHardwareInternal, IBnUniqueIdentifier, IDelayLoadable, ILoggerSupport, IMonitorSupport, IMonitoringFilterSupport
    {
        /// <summary>
        /// Supplies SourcePath and SourceFileName. The same file is read once by the constructor
        /// and again by every Load that gets past its early return.
        /// </summary>
        readonly Configuration configuration;
        /// <summary>
        /// Passed to the configuration serializer. It also sets the starting value of loaded: a
        /// full read starts as loaded, so Load returns at once, while a sparse read starts
        /// unloaded.
        /// </summary>
        readonly bool sparseLoad;
        /// <summary>
        /// True after a full initial read or a successful Load, and false after Unload. Load and
        /// Unload check it so their work is not repeated.
        /// </summary>
        bool loaded;
        Data.Model.Features.Interfaces.IVersion blocksetVersion;
        Data.Model.Bus.Enums.BusType busType;
        Data.Model.Bus.Interfaces.IControllers controllers;
        Data.Model.UserObjects.Interfaces.IMonitoringFilters filters;
        Data.Model.Features.Interfaces.IBaseGateways gateways;
        Data.Model.UserObjects.Interfaces.ILoggings loggings;
        int monitoringHostServiceId;
        Data.Model.UserObjects.Interfaces.IMonitors monitors;
        Data.Model.Features.Interfaces.IHardwareVariableInfo variableInfo;
        string guid;
        Data.Model.Bus.Enums.ProtocolType hardwareType;
        /// <summary>
        /// Stays null unless LoadInitialState finds a system with valid databases. While it is
        /// null, Load returns immediately, and the GetDs* helpers and Initialize cannot be used.
        /// </summary>
        DsCANSystem canSystem;
        string uniqueObjectIdentifier;

        private string name;
        private object parent;
        /// <summary>
        /// Sets default values, then calls LoadInitialState, which can overwrite them from the
        /// file. If the parent is not a Processor, the file fails to parse, or the databases are
        /// invalid, the defaults stay and CANSystem remains null.
        /// </summary>
        public DelayedCANHardware(object parent, Configuration configuration, bool sparseLoad)
        {
            this.parent = parent;
            this.configuration = configuration;
            this.sparseLoad = sparseLoad;
            loaded = false;
            blocksetVersion = null;
            busType = Data.Model.Bus.Enums.BusType.CAN;
            controllers = new Controllers(this);
            filters = new MonitoringFilters(this, new UserObjectRenamer());
            gateways = new Gateways(this);
            loggings = new Loggings(this, new UserObjectRenamer());
            // This default survives only when Initialize never runs. Initialize always replaces it
            // with -1 or a parsed HostService value.
            monitoringHostServiceId = 31;
            monitors = new Monitors(this, new UserObjectRenamer());
            variableInfo = null;
            // Replaced by canSystem.GUID once Initialize runs.
            guid = Guid.Empty.ToString();
            hardwareType = Data.Model.Bus.Enums.ProtocolType.CANStandard;
            uniqueObjectIdentifier = null;

            // Initialize replaces this with canSystem.Name, which GetCanSystemFromCancfgFile sets
            // to this same text.
            name = "RT-CANHW";
            this.parent = parent;

            canSystem = null;
            LoadInitialState();
        }
        public Data.Model.Features.Interfaces.IVersion BlocksetVersion
        {
            get
            {
                return blocksetVersion;
            }
        }

        public Data.Model.Bus.Enums.BusType BusType
        {
            get
            {
                return busType;
            }
            set
            {
                busType = value;
            }
        }

        public Data.Model.Bus.Interfaces.IControllers Controllers
        {
            get
            {
                return controllers;
            }
            set
            {
                controllers = value;
            }
        }


        public Data.Model.UserObjects.Interfaces.IMonitoringFilters Filters
        {
            get
            {
                return filters;
            }
            set
            {
                filters = value;
            }
        }

        public Data.Model.Features.Interfaces.IBaseGateways Gateways
        {
            get
            {
                return gateways;
            }
            set
            {
                gateways = value;
            }
        }


        public Data.Model.UserObjects.Interfaces.ILoggings Loggings
        {
            get
            {
                return loggings;
            }
            set
            {
                loggings = value;
            }
        }

        public int MonitoringHostServiceId
        {
            get
            {
                return monitoringHostServiceId;
            }
            set
            {
                monitoringHostServiceId = value;
            }
        }


        public Data.Model.UserObjects.Interfaces.IMonitors Monitors
        {
            get
            {
                return monitors;
            }
            set
            {
                monitors = value;
            }
        }



        public Data.Model.Features.Interfaces.IHardwareVariableInfo VariableInfo
        {
            get
            {
                return variableInfo;
            }
            set
            {
                variableInfo = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public object Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }

        public string GUID
        {
            get { return guid; }
        }

        public ProtocolType HardwareType
        {
            get { return hardwareType; }
        }

        /// <summary>
        /// Has no effect on this type.
        /// </summary>
        public void Restore()
        {
        }

        public DsCANSystem CANSystem
        {
            get { return canSystem; }
        }

        public string UniqueObjectIdentifier
        {
            get
            {
                return uniqueObjectIdentifier;
            }
            set
            {
                uniqueObjectIdentifier = value;
            }
        }

        public bool Loaded
        {
            get { return loaded; }
        }

        /// <summary>
        /// Requires canSystem to be set. Each collection is created new rather than added to, so
        /// calling this again does not duplicate gateways or controllers. Monitoring filters,
        /// loggings and monitors start empty.
        /// </summary>
        void Initialize()
        {
            gateways = new Gateways(this);
            // Each gateway block setting in the RTI container becomes one CANGateway owned by this
            // hardware.
            foreach (DSCANMMGatewayBlockSettings gatewaySettings in canSystem.RTIList.RTICANMMContainer.CANMMGatewayBlockList)
            {
                CANGateway canGateway = new CANGateway(this, gatewaySettings);
                gateways.Add(canGateway);
            }

            blocksetVersion = new BlocksetVersion(canSystem.VersionInfo.RTICANMMVersion);

            controllers = new Controllers(this);
            // Each controller setting becomes one CANController. These controllers are later
            // searched by GetDelayLoadableBusMessages.
            foreach (DSRTICANMMControllerSettings controllerSettings in canSystem.RTIList.RTICANMMContainer.CANMMControllerList)
            {
                CANController canController = new CANController(this, controllerSettings);
                controllers.Add(canController);
            }

            filters = new MonitoringFilters(this, new UserObjectRenamer());
            loggings = new Loggings(this, new UserObjectRenamer());
            monitors = new Monitors(this, new UserObjectRenamer());

            hardwareType = Data.Model.Bus.Enums.ProtocolType.CANStandard;
            busType = Data.Model.Bus.Enums.BusType.CAN;
            name = canSystem.Name;

            // Only the first monitoring entry is used. If the list is null or empty, variableInfo
            // keeps its previous value, which is null after construction.
            if (canSystem.RTIList.RTICANMMContainer.CANMonitoringList != null
                && canSystem.RTIList.RTICANMMContainer.CANMonitoringList.Count > 0)
            {
                variableInfo = new CANHardwareVariableInfo(canSystem.RTIList.RTICANMMContainer.CANMonitoringList[0], this);
            }

            try
            {
                // The value is -1 when there is no monitoring entry. A HostService that is null or
                // not an integer makes int.Parse throw, and the empty catch then leaves -1 in
                // place. For example, "12" gives 12, while "abc" gives -1.
                monitoringHostServiceId = -1;
                if (canSystem.RTIList.RTICANMMContainer.CANMonitoringList != null && canSystem.RTIList.RTICANMMContainer.CANMonitoringList.Count > 0)
                {
                    monitoringHostServiceId = int.Parse(canSystem.RTIList.RTICANMMContainer.CANMonitoringList[0].HostService, CultureInfo.InvariantCulture.NumberFormat);
                }
            }
            catch
            {
            }

            guid = canSystem.GUID;
        }

        /// <summary>
        /// loaded is set before the file is read. Because of this, a non-sparse instance reports
        /// Loaded as true even if reading fails and CANSystem stays null. The progress bar is
        /// always stopped in the finally block.
        /// </summary>
        void LoadInitialState()
        {
            string description = string.Format(Properties.Resource.LoadBusConfiguration, "CAN");
            IProgress progress = BusNavigatorServiceProvider.GetService<IProgressBarService>().Start(100, description);
            progress.Step(5);
            try
            {
                loaded = !sparseLoad;

                // The file is read only when the parent is a Processor. Any other parent leaves
                // canSystem null.
                if (parent is Processor processor)
                {
                    // Returns null after showing error 2016 if deserializing fails. If the file
                    // cannot be opened, the exception passes out of this method and the
                    // constructor.
                    DsCANSystem tmpCanSystem = GetCanSystemFromCancfgFile(sparseLoad);

                    if (tmpCanSystem != null && tmpCanSystem.AreDatabasesValid())
                    {
                        progress.Step(30);
                        // Init runs before the system is shared with the processor and before
                        // Initialize reads its lists.
                        tmpCanSystem.Init();
                        processor.CANSystem = tmpCanSystem;
                        canSystem = tmpCanSystem;

                        Initialize();
                        progress.Step(60);
                    }
                }
            }
            finally
            {
                progress.Finished();
                BusNavigatorServiceProvider.GetService<IProgressBarService>().Stop(progress);
            }
        }

        /// <summary>
        /// Completes a sparse load by filling in signal containers from the source file. It does
        /// nothing if the instance is already loaded or has no CAN system. The progress bar is
        /// stopped on every path, including the early return.
        /// </summary>
        public void Load()
        {
            string description = string.Format(Properties.Resource.LoadBusConfiguration, "CAN");
            IProgress progress = BusNavigatorServiceProvider.GetService<IProgressBarService>().Start(100, description);
            progress.Step(5);
            try
            {
                if (loaded || CANSystem is null)
                {
                    return;
                }

                bool success = true;

                // GetSignals returns an empty dictionary when the file has no "Sgns" elements or
                // cannot be parsed. In that case nothing is swapped and loaded stays false.
                Dictionary<int, object> signals = GetSignals();
                if (signals.Any())
                {
                    IEnumerable<DSMessage> dsMessages = GetDsMessages();
                    IEnumerable<DSRTIMessage> dsRtiMessages = GetDsRtiMessages();
                    progress.Step(25);

                    progress.Description = configuration.SourceFileName;
                    // Each message's empty SignalList records the line where its "Sgns" element
                    // begins. A line of 0 means no position was recorded. A zero line or a missing
                    // key sets success to false and stops the loop.
                    foreach (DSMessage dsMessage in dsMessages)
                    {
                        success = (dsMessage.SignalList.LineNumber != 0) && signals.ContainsKey(dsMessage.SignalList.LineNumber);
                        if (!success)
                        {
                            break;
                        }

                        int line = dsMessage.SignalList.LineNumber;
                        int pos = dsMessage.SignalList.LinePosition;
                        dsMessage.SignalList = (SignalContainer)signals[dsMessage.SignalList.LineNumber];
                        dsMessage.SignalList.LineNumber = line;
                        dsMessage.SignalList.LinePosition = pos;
                    }

                    foreach (DSRTIMessage dsRtiMessage in dsRtiMessages)
                    {
                        // "success &&" carries a failure over from the DB loop, so in that case
                        // the RTI loop stops at its first message. The cast below expects an
                        // element that had attributes.
                        success = success && (dsRtiMessage.Signals.LineNumber != 0) && signals.ContainsKey(dsRtiMessage.Signals.LineNumber);
                        if (!success)
                        {
                            break;
                        }

                        int line = dsRtiMessage.Signals.LineNumber;
                        int pos = dsRtiMessage.Signals.LinePosition;
                        dsRtiMessage.Signals = (DSRTISignalContainer)signals[dsRtiMessage.Signals.LineNumber];
                        dsRtiMessage.Signals.LineNumber = line;
                        dsRtiMessage.Signals.LinePosition = pos;
                    }

                    // The delay-loaded bus messages, the active database, the loaded flag and the
                    // structure event are handled only when every lookup matched. Otherwise loaded
                    // stays false.
                    if (success)
                    {
                        IEnumerable<IDelayLoadable> delayLoadableBusMessages = GetDelayLoadableBusMessages();
                        foreach (var message in delayLoadableBusMessages)
                        {
                            message.Load();
                        }

                        progress.Step(50);

                        CANSystem.InitializeActiveDatabase();
                        loaded = true;

                        this.GetParent<IBusConfigurationInternal>().ObjectModelEvents.OnObjectStructureChanged(new ObjectModelEventHandlerArgs(parent, null));
                    }

                    // Modified is set only after a successful swap. The null check lets this
                    // hardware sit outside a bus configuration.
                    IBusConfigurationBase busConfiguration =    this.GetParent<IBusConfigurationBase>();
                    if (success && busConfiguration is not null)
                    {
                        busConfiguration.Modified = true;
                    }
                }
            }
            finally
            {
                BusNavigatorServiceProvider.GetService<IProgressBarService>().Stop(progress);
            }
        }

        /// <summary>
        /// Reverses Load by replacing every matched signal container with an empty one and
        /// unloading the delay-loadable bus messages. It does nothing when the instance is not
        /// loaded.
        /// </summary>
        public void Unload()
        {
            string description = string.Format(Properties.Resource.UnloadBusConfiguration, "CAN");
            IProgress progress = BusNavigatorServiceProvider.GetService<IProgressBarService>().Start(100, description);
            progress.Step(5);

            try
            {
                if (loaded)
                {
                    IEnumerable<DSMessage> dsMessages = GetDsMessages();
                    IEnumerable<DSRTIMessage> dsRtiMessages = GetDsRtiMessages();
                    progress.Step(25);
                    progress.Description = configuration.SourceFileName;

                    // Line and position are kept on the new empty container because they are the
                    // only link Load has back to the element in the file.
                    foreach (DSMessage dsMessage in dsMessages)
                    {
                        int line = dsMessage.SignalList.LineNumber;
                        int pos = dsMessage.SignalList.LinePosition;
                        dsMessage.SignalList = new SignalContainer();
                        dsMessage.SignalList.LineNumber = line;
                        dsMessage.SignalList.LinePosition = pos;
                    }

                    foreach (DSRTIMessage dsRtiMessage in dsRtiMessages)
                    {
                        int line = dsRtiMessage.Signals.LineNumber;
                        int pos = dsRtiMessage.Signals.LinePosition;
                        dsRtiMessage.Signals = new DSRTISignalContainer();
                        dsRtiMessage.Signals.LineNumber = line;
                        dsRtiMessage.Signals.LinePosition = pos;
                    }

                    // Bus messages are unloaded after their signal containers have been emptied.
                    IEnumerable<IDelayLoadable> delayLoadableBusMessages = GetDelayLoadableBusMessages();
                    foreach (var message in delayLoadableBusMessages)
                    {
                        message.Unload();
                    }

                    progress.Step(50);
                    loaded = false;
                    this.GetParent<IBusConfigurationInternal>().ObjectModelEvents.OnObjectStructureChanged(new ObjectModelEventHandlerArgs(parent, null));

                    // Unlike Load, an Unload that did any work always marks the configuration
                    // modified, as long as a parent configuration exists.
                    IBusConfigurationBase busConfiguration =    this.GetParent<IBusConfigurationBase>();
                    if (busConfiguration is not null)
                    {
                        busConfiguration.Modified = true;
                    }
                }
            }
            finally
            {
                BusNavigatorServiceProvider.GetService<IProgressBarService>().Stop(progress);
            }
        }

        /// <summary>
        /// Maps each "Sgns" start tag's line number to its deserialized container. IXmlLineInfo
        /// line numbers start at 1, so the placeholder value 0 that Load rejects can never be a
        /// key.
        /// </summary>
        private Dictionary<int, object> GetSignals()
        {
            Dictionary<int, object> dictionary = new();

            try
            {
                using StreamReader sr = new(configuration.SourcePath + "//" + configuration.SourceFileName);
                using XmlReader xr = XmlReader.Create(sr);

                SignalContainerSerializer serializerDB = new();
                DSRTISignalContainerSerializer serializerRTI = new();

                IXmlLineInfo lineInfo = (IXmlLineInfo)xr;
                while (xr.Read())
                {
                    // Skips every node that is not the start of an "Sgns" element.
                    if (!xr.IsStartElement() || xr.Name != "Sgns")
                    {
                        continue;
                    }

                    // The attribute count chooses the serializer: none means the DB signal
                    // container, and any attribute means the RTI container. Load's casts depend on
                    // this split.
                    if (xr.AttributeCount == 0)
                    {
                        // The line is captured before Deserialize, because deserializing moves the
                        // reader past the element.
                        int line = lineInfo.LineNumber;
                        object signalContainer = serializerDB.Deserialize(xr);
                        // Add throws if two "Sgns" elements start on the same line. The catch
                        // below then clears everything.
                        dictionary.Add(line, signalContainer);
                    }
                    else
                    {
                        int line = lineInfo.LineNumber;
                        object signalContainer = serializerRTI.Deserialize(xr);
                        dictionary.Add(line, signalContainer);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure discards partial results, so Load sees an empty dictionary and makes
                // no changes.
                dictionary.Clear();
                BusNavigatorServiceProvider.GetService<IErrorMessageService>().ShowError(2016, DialogFormat.OkOnly, configuration.SourceFileName, e.Message + (e.InnerException?.Message ?? string.Empty));
            }

            return dictionary;
        }

        /// <summary>
        /// The sparse flag goes to the serializer. The StreamReader is opened outside the try
        /// block, so only deserialization errors are reported here and turned into a null result.
        /// </summary>
        private DsCANSystem GetCanSystemFromCancfgFile(bool sparseLoad)
        {
            CANConfigurationSerializer serializer = new(sparseLoad);

            using StreamReader sr = new(configuration.SourcePath + "//" + configuration.SourceFileName);

            DsCANSystem tmpCanSystem = null;
            try
            {
                CANConfiguration canConfiguration = (CANConfiguration)serializer.Deserialize(sr);
                tmpCanSystem = new DsCANSystem()
                {
                    Name = "RT-CANHW",
                    GUID = canConfiguration.GUID,
                    VersionInfo = canConfiguration.VersionInformation,
                    DatabaseList = canConfiguration.Databases,
                    RTIList = canConfiguration.RTI
                };
            }
            catch (Exception e)
            {
                BusNavigatorServiceProvider.GetService<IErrorMessageService>().ShowError(2016, DialogFormat.OkOnly, configuration.SourceFileName, e.Message + (e.InnerException?.Message ?? string.Empty));
            }

            return tmpCanSystem;
        }

        /// <summary>
        /// Flattens the messages of every database and keeps those whose IsConfigured is null. The
        /// query is lazy, so it reads CANSystem's current lists each time it is enumerated.
        /// </summary>
        private IEnumerable<DSMessage> GetDsMessages()
        {
            return CANSystem.DatabaseList.CANContainer.DatabaseList.SelectMany(
                    database => database.MessageList.Messages, (database, databaseMsg) => new
                    {
                        database,
                        databaseMsg
                    })
                    .Where(a => a.databaseMsg.IsConfigured == null)
                    .Select(a => a.databaseMsg);
        }

        /// <summary>
        /// Goes through every controller's main blocks that have messages. It keeps messages whose
        /// IsConfigured is null and whose IsDynamicMessage is exactly "False", using a
        /// case-sensitive compare. A null IsDynamicMessage excludes the message.
        /// </summary>
        private IEnumerable<DSRTIMessage> GetDsRtiMessages()
        {
            return CANSystem.RTIList.RTICANMMContainer.CANMMControllerList.SelectMany(
                    controllerSettings => controllerSettings.RTICANMMMainBlocks, (controllerSettings, mainBlock) => new
                    {
                        controllerSettings,
                        mainBlock
                    })
                    .Where(a => a.mainBlock.HasMessages)
                    .SelectMany(a => a.mainBlock.Settings.Messages.Messages, (a, dsRtiMessage) => new
                    {
                        a,
                        dsRtiMessage
                    })
                    .Where(a => a.dsRtiMessage.IsConfigured == null
                                && a.dsRtiMessage.IsDynamicMessage != null
                                && a.dsRtiMessage.IsDynamicMessage.Equals("False"))
                    .Select(a => a.dsRtiMessage);
        }

        /// <summary>
        /// Collects bus messages from every communication matrix of every controller. Messages that
        /// do not implement IDelayLoadable are skipped.
        /// </summary>
        private IEnumerable<IDelayLoadable> GetDelayLoadableBusMessages()
        {
            return Controllers.SelectMany(
                    controller => controller.CommunicationMatrices, (controller, communicationMatrix) => new
                    {
                        controller,
                        communicationMatrix
                    })
                    .SelectMany(a => a.communicationMatrix.BusMessages.OfType<IDelayLoadable>(), (a, bnMessage) => bnMessage);

        }
    }
}
