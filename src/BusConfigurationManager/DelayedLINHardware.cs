/*
 * Represents a LIN bus configuration file as hardware in the object model and lets its signal
 * lists be loaded later. The constructor reads the file once, passing the sparseLoad flag to the
 * serializer, then builds a LINSystem, hands it to the parent Processor and rebuilds controllers,
 * monitors, loggings and filters from it. Load rescans the same file with an XmlReader. It
 * deserializes each ISignals element that follows an LPDU, RXLPDU or TXLPDU start tag, keys it by
 * its line number, and swaps it into the signal list whose LineNumber matches. Unload swaps these
 * lists back for empty ones that keep their line and position, so a later Load can find them
 * again. The loaded flag guards both, and each raises a structure-changed event and marks the
 * parent document modified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.LIN.Generated;
using torneTec.BusNavigator.BusConfigurationDocument.LIN.Generated.Serializer;
using torneTec.BusNavigator.BusConfigurationDocument.LIN.Generated.Serializer.SignalSerializer.DB;
using torneTec.BusNavigator.BusConfigurationDocument.LIN.Generated.Serializer.SignalSerializer.RTI;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services.ProgressbarService;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services.MonitorService;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Extensions;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using torneTec.BusNavigator.Data.Model.UserObjects;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.Services.ErrorService;
using DialogFormat = torneTec.BusNavigator.Services.ErrorService.DialogFormat;
using IGateways = torneTec.BusNavigator.Data.Model.Features.Interfaces.IBaseGateways;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    /// <summary>
    /// Usable as soon as the constructor returns. With sparseLoad the signal lists stay as
    /// placeholders until Load is called, and Load and Unload each do nothing when loaded already
    /// has the state they would produce.
    /// </summary>
    public class DelayedLINHardware : IHardware, IHardwareInternal, IDelayLoadable, ILoggerSupport, IMonitorSupport, IMonitoringFilterSupport
    {
        #region private readonly fields

        /// <summary>
        /// Supplies SourcePath and SourceFileName. The file they name is opened in the constructor
        /// and again on each Load, so the line numbers recorded at construction are looked up in
        /// whatever the file holds when Load runs.
        /// </summary>
        private readonly Configuration configuration;
        /// <summary>
        /// Passed to the LINConfigurationSerializer; it also sets the starting value of loaded, so
        /// true here means loaded starts false and Load has the signal lists still to fill in.
        /// </summary>
        private readonly bool sparseLoad;
        #endregion

        #region private fields

        /// <summary>
        ///     True indicates that all data is read in and the object is loaded, false otherwise
        /// </summary>
        private bool loaded;

        /// <summary>
        ///     Holds the version information
        /// </summary>
        private IVersion blocksetVersion;

        /// <summary>
        ///     Type of the bus: LIN
        /// </summary>
        private BusType busType;

        /// <summary>
        ///     List of controllers
        /// </summary>
        private IControllers controllers;

        /// <summary>
        ///     Set of monitoring filters of the hardware
        /// </summary>
        private IMonitoringFilters filters;

        /// <summary>
        ///     Set of gateways of the hardware
        /// </summary>
        private IGateways gateways;

        /// <summary>
        ///     Set of loggings of the hardware
        /// </summary>
        private ILoggings loggings;

        /// <summary>
        ///     Identifier for the monitoring receiving host service
        /// </summary>
        private int monitoringHostServiceId;

        /// <summary>
        ///     Set of monitors of the hardware
        /// </summary>
        private IMonitors monitors;

        /// <summary>
        ///     Set of monitor variables of the hardware
        /// </summary>
        private IHardwareVariableInfo variableInfo;

        /// <summary>
        ///     GUID string representation
        /// </summary>
        private string guid;

        /// <summary>
        /// Set to RtI both in the constructor and in Initialize; there is no setter.
        /// </summary>
        private ProtocolType hardwareType;

        /// <summary>
        /// The LINSystem read from the file, the same instance stored on the parent Processor. It
        /// stays null when deserialization fails, and Load then does nothing.
        /// </summary>
        private LINSystem dsLinSystem;

        /// <summary>
        /// This class only ever resets it to null; only the public setter gives it a value.
        /// </summary>
        private string uniqueObjectIdentifier;

        /// <summary>
        ///     Name of the  Interfaces.Hardware
        /// </summary>
        private string name;

        /// <summary>
        /// Set from the constructor's Processor. LoadInitialState reads the file only when this is
        /// a Processor, and Load and Unload pass it as the first argument of
        /// ObjectModelEventHandlerArgs.
        /// </summary>
        private object parent;
        #endregion

        #region constructor

        /// <summary>
        /// Sets placeholder values first (an empty GUID, the name RT-LINHW, host service id 30),
        /// then calls LoadInitialState, which replaces them from the file when it can be
        /// deserialized. If deserialization fails, the placeholders remain. An exception from
        /// opening the file escapes from the constructor after the progress bar is stopped.
        /// </summary>
        public DelayedLINHardware(Processor parent, Configuration configuration, bool sparseLoad)
        {
            this.parent = parent;
            this.configuration = configuration;
            this.sparseLoad = sparseLoad;
            loaded = false;
            blocksetVersion = null;
            busType = BusType.Lin;
            controllers = new Controllers(this);
            filters = new MonitoringFilters(this, new UserObjectRenamer());
            gateways = new Gateways(this);
            loggings = new Loggings(this, new UserObjectRenamer());
            monitoringHostServiceId = 30;
            monitors = new Monitors(this, new UserObjectRenamer());
            variableInfo = null;
            guid = Guid.Empty.ToString();
            hardwareType = ProtocolType.RtI;
            uniqueObjectIdentifier = null;
            name = "RT-LINHW";
            this.parent = parent;

            LoadInitialState();
        }

        #endregion

        #region properties

        /// <summary>
        /// Null until Initialize builds it from the RTILINMMVersion in the file's version info.
        /// </summary>
        public IVersion BlocksetVersion
        {
            get { return blocksetVersion; }
        }

        public BusType BusType
        {
            get => busType;
            set => busType = value;
        }

        public IControllers Controllers
        {
            get => controllers;
            set => controllers = value;
        }

        public IMonitoringFilters Filters
        {
            get => filters;
            set => filters = value;
        }

        public IGateways Gateways
        {
            get => gateways;
            set => gateways = value;
        }

        public ILoggings Loggings
        {
            get => loggings;
            set => loggings = value;
        }

        /// <summary>
        /// Holds 30 after construction until Initialize replaces it with the id returned by the
        /// monitor access service.
        /// </summary>
        public int MonitoringHostServiceId
        {
            get => monitoringHostServiceId;
            set => monitoringHostServiceId = value;
        }

        public IMonitors Monitors
        {
            get => monitors;
            set => monitors = value;
        }

        public IHardwareVariableInfo VariableInfo
        {
            get => variableInfo;
            set => variableInfo = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }

        public object Parent
        {
            get => parent;
            set => parent = value;
        }

        /// <summary>
        /// Holds the text of an empty GUID until Initialize copies the GUID from the deserialized
        /// system.
        /// </summary>
        public string GUID
        {
            get => guid;
        }

        public ProtocolType HardwareType
        {
            get => hardwareType;
        }

        public void Restore()
        {
        }

        #endregion

        /// <summary>
        /// Null when the file could not be deserialized. Load and Unload reach all LPDU data
        /// through this property.
        /// </summary>
        public LINSystem LINSystem
        {
            get => dsLinSystem;
        }

        public string UniqueObjectIdentifier
        {
            get => uniqueObjectIdentifier;

            set => uniqueObjectIdentifier = value;
        }

        /// <summary>
        /// Set by LoadInitialState, Load and Unload; true means the signal lists hold deserialized
        /// content rather than placeholders.
        /// </summary>
        public bool Loaded => loaded;

        /// <summary>
        /// Rebuilds the model from dsLinSystem, so it must run after dsLinSystem is set.
        /// Controllers, monitors, loggings and filters are replaced with new empty collections,
        /// discarding those made in the constructor. One LINController is then added per controller
        /// in BusSystemLINDetails, and the blockset version is taken from the file's version info.
        /// </summary>
        private void Initialize()
        {
            Name = dsLinSystem.Name;
            controllers = new Controllers(this);

            variableInfo = new LINHardwareVariableInfo(dsLinSystem.LINBusSystem.BusSystemLINDetails.Monitoring, this);
            // Asks the monitor access service for the LIN monitoring task id of this hardware,
            // replacing the value set in the constructor.
            monitoringHostServiceId =
                BusNavigatorServiceProvider.GetService<ILoggerMonitorReplayService>().MonitorAccessService.GetMonitoringTaskId(this, BusType.Lin);
            monitors = new Monitors(this, new UserObjectRenamer());
            loggings = new Loggings(this, new UserObjectRenamer());
            filters = new MonitoringFilters(this, new UserObjectRenamer());
            busType = BusType.Lin;
            uniqueObjectIdentifier = null;
            hardwareType = Data.Model.Bus.Enums.ProtocolType.RtI;
            guid = dsLinSystem.GUID;
            // Adds through the Controllers property, which returns the field reassigned above, so
            // the list holds only controllers from this file.
            foreach (var lincfgController in dsLinSystem.LINBusSystem.BusSystemLINDetails.Controllers)
            {
                IController linController = new LINController(this, lincfgController);
                Controllers.Add(linController);
            }

            blocksetVersion = new BlocksetVersion(dsLinSystem.VersionInfo.RTILINMMVersion);
        }

        /// <summary>
        /// Reads the configuration file once at construction. The result is initialized, stored on
        /// the processor and passed to Initialize only when the parent is a Processor and the file
        /// deserializes; otherwise the constructor defaults remain. The finally block finishes and
        /// stops the progress bar even if reading throws.
        /// </summary>
        private void LoadInitialState()
        {
            var progressDescription = string.Format(Properties.Resource.LoadBusConfiguration, "LIN");
            IProgress progressInfo = BusNavigatorServiceProvider.GetService<IProgressBarService>().Start(100, progressDescription);

            progressInfo.Step(5);
            
            try
            {
                // Assigned before the file is read, so the flag follows sparseLoad alone and not
                // whether the read succeeds.
                loaded = !sparseLoad;
                if (parent is Processor dsProcessor)
                {
                    LINSystem result = GetLinSystemFromLincfgFile(sparseLoad);
                    if (result != null)
                    {
                        progressInfo.Step(30);
                        // Init runs before the system is shared with the processor and before
                        // Initialize reads from it.
                        result.Init();

                        dsProcessor.LINSystem = result;
                        dsLinSystem = result;
                        Initialize();
                        progressInfo.Step(60);
                    }
                }
            }
            finally
            {
                progressInfo.Finished();
                BusNavigatorServiceProvider.GetService<IProgressBarService>().Stop(progressInfo);
            }
        }

        #region methods
        /// <summary>
        /// Fills in the signal lists left as placeholders by a sparse load. It does nothing when
        /// loaded is already true or LINSystem is null, and also when GetSignals returns no
        /// entries, as after a read error. Database LPDUs come first, then RX, then TX LPDUs. The
        /// first list whose LineNumber is 0 or missing from the dictionary stops its loop and skips
        /// every later step, leaving loaded false while lists swapped before it keep their new
        /// content.
        /// </summary>
        public void Load()
        {
            var progressDescription = string.Format(Properties.Resource.LoadBusConfiguration, "LIN");
            IProgress progressInfo = BusNavigatorServiceProvider.GetService<IProgressBarService>()
                                                                .Start(100, progressDescription);

            progressInfo.Step(5);

            try
            {

                if (!loaded)
                {
                    if (LINSystem != null)
                    {
                        bool isSucceeded = true;

                        var dsiSignalList = GetSignals();
                        if (dsiSignalList.Any())
                        {
                            // Flattens the LPDUs of every database into one lazy sequence,
                            // enumerated once by the loop below.
                            var dslpdus = LINSystem.Databases.LINDatabaseContainer.Databases.SelectMany(database => database.DSLPDUs.LPDU, (database, dslpdu) => dslpdu);

                            // Collects the LPDUs object of every network node in every variation
                            // of every controller; ToArray materializes it so the RX and TX
                            // queries below both reuse the same result.
                            var networkNodeLpdus = LINSystem.LINBusSystem.BusSystemLINDetails.Controllers.SelectMany(controller => controller.Variations.VariationList, (controller, variation) => new { controller, variation })
                                                            .SelectMany(a => a.variation.NetworkNodes.NetworkNodeList, (a, networkNode) => networkNode.LPDUs).ToArray();

                            var dsRxlpdus =
                                networkNodeLpdus.SelectMany(nodeLpdUs => nodeLpdUs.RXLPDUs,
                                                            (nodeLpdUs, busSystemRxlpdu) => busSystemRxlpdu);

                            var dsTxlpdus =
                                networkNodeLpdus.SelectMany(nodeLpdUs => nodeLpdUs.TXLPDUs,
                                                            (nodeLpdUs, txlpdu) => txlpdu);

                            progressInfo.Step(25);

                            progressInfo.Description = configuration.SourceFileName;

                            foreach (var dslpdu in dslpdus)
                            {
                                isSucceeded = dslpdu.SignalList.LineNumber != 0 && dsiSignalList.ContainsKey(dslpdu.SignalList.LineNumber);
                                if (!isSucceeded)
                                {
                                    break;
                                }
                                // Line and position are saved before the swap and written onto the
                                // replacement, so that Unload can keep them and a later Load can
                                // look the list up again.
                                var line = dslpdu.SignalList.LineNumber;
                                var position = dslpdu.SignalList.LinePosition;

                                // The dictionary holds object values, so this cast expects the
                                // DsISignals that GetSignals produced for an LPDU element at that
                                // line.
                                dslpdu.SignalList = (DsISignals)dsiSignalList[dslpdu.SignalList.LineNumber];
                                dslpdu.SignalList.LineNumber = line;
                                dslpdu.SignalList.LinePosition = position;
                            }
                            if (isSucceeded)
                            {
                                foreach (var rxlpdu in dsRxlpdus)
                                {
                                    isSucceeded = rxlpdu.Signals.LineNumber != 0 && dsiSignalList.ContainsKey(rxlpdu.Signals.LineNumber);
                                    if (!isSucceeded)
                                    {
                                        break;
                                    }
                                    var line = rxlpdu.Signals.LineNumber;
                                    var position = rxlpdu.Signals.LinePosition;

                                    rxlpdu.Signals = (BusSystemISignals)dsiSignalList[rxlpdu.Signals.LineNumber];
                                    // Runs after the swap, so the links to the database signals
                                    // are set on the newly deserialized signal objects.
                                    AssignDBSignalDetails(rxlpdu);
                                    rxlpdu.Signals.LineNumber = line;
                                    rxlpdu.Signals.LinePosition = position;
                                }
                            }
                            if (isSucceeded)
                            {
                                foreach (var txlpdu in dsTxlpdus)
                                {
                                    isSucceeded = txlpdu.Signals.LineNumber != 0 && dsiSignalList.ContainsKey(txlpdu.Signals.LineNumber);
                                    if (!isSucceeded)
                                    {
                                        break;
                                    }
                                    var line = txlpdu.Signals.LineNumber;
                                    var position = txlpdu.Signals.LinePosition;

                                    txlpdu.Signals = (BusSystemISignals)dsiSignalList[txlpdu.Signals.LineNumber];
                                    AssignDBSignalDetails(txlpdu);
                                    txlpdu.Signals.LineNumber = line;
                                    txlpdu.Signals.LinePosition = position;
                                }
                            }
                            if (isSucceeded)
                            {
                                // Reached only when every list was swapped. Each bus message in
                                // each communication matrix that supports delayed loading is
                                // loaded too, before loaded is set.
                                foreach (var message in Controllers.SelectMany(controller => controller.CommunicationMatrices, (controller, communicationMatrix) => new { controller, communicationMatrix })
                                                                   .SelectMany(a => a.communicationMatrix.BusMessages, (a, message) => message))
                                {
                                    if (message is IDelayLoadable delayLoadableMessage)
                                    {
                                        delayLoadableMessage.Load();
                                    }
                                }

                                progressInfo.Step(50);

                                loaded = true;
                                // Tells object model listeners, through the enclosing bus
                                // configuration, that the structure under parent changed.
                                this.GetParent<IBusConfigurationInternal>()
                                    .ObjectModelEvents.OnObjectStructureChanged(
                                         new Accessor.ObjectModelEventHandlerArgs(parent, null));
                            }

                            var parentDocument = this.GetParent<IBusConfigurationBase>();

                            // The document is marked modified only when every step succeeded;
                            // after a failure it is left as it was.
                            if (isSucceeded && parentDocument != null)
                            {
                                parentDocument.Modified = true;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Stop runs in the finally block, so the progress bar closes even if a step
                // throws.
                BusNavigatorServiceProvider.GetService<IProgressBarService>().Stop(progressInfo);
            }
        }

        /// <summary>
        /// Reverses Load. Each signal list with a nonzero LineNumber is replaced by a new empty
        /// instance carrying the same LineNumber and LinePosition, the keys Load needs to find its
        /// data again. Lists with LineNumber 0 are left unchanged. Delay-loadable messages are then
        /// unloaded, loaded is cleared, and the event and Modified flag follow. It does nothing
        /// when loaded is false.
        /// </summary>
        public void Unload()
        {
            var progressDescription = string.Format(Properties.Resource.UnloadBusConfiguration, "LIN");
            IProgress progressInfo =
                BusNavigatorServiceProvider.GetService<IProgressBarService>()
                                           .Start(100, progressDescription);

            progressInfo.Step(5);

            try
            {
                if (loaded)
                {
                    var dslpdus = LINSystem.Databases.LINDatabaseContainer.Databases.SelectMany(database => database.DSLPDUs.LPDU, (database, dslpdu) => dslpdu);

                    var networkNodeLpdus = LINSystem.LINBusSystem.BusSystemLINDetails.Controllers.SelectMany(controller => controller.Variations.VariationList, (controller, variation) => new { controller, variation })
                                                    .SelectMany(a => a.variation.NetworkNodes.NetworkNodeList, (a, networkNode) => networkNode.LPDUs).ToArray();

                    var dsRxlpdus =
                        networkNodeLpdus.SelectMany(nodeLpdUs => nodeLpdUs.RXLPDUs,
                                                    (nodeLpdUs, busSystemRxlpdu) => busSystemRxlpdu);

                    var dsTxlpdus =
                        networkNodeLpdus.SelectMany(nodeLpdUs => nodeLpdUs.TXLPDUs,
                                                    (nodeLpdUs, txlpdu) => txlpdu);

                    progressInfo.Step(25);

                    progressInfo.Description = configuration.SourceFileName;

                    foreach (var dslpdu in dslpdus)
                    {
                        if (dslpdu.SignalList.LineNumber != 0)
                        {
                            var line = dslpdu.SignalList.LineNumber;
                            var position = dslpdu.SignalList.LinePosition;
                            dslpdu.SignalList = new DsISignals();
                            dslpdu.SignalList.LineNumber = line;
                            dslpdu.SignalList.LinePosition = position;
                        }
                    }
                    foreach (var rxlpdu in dsRxlpdus)
                    {
                        if (rxlpdu.Signals.LineNumber != 0)
                        {
                            var line = rxlpdu.Signals.LineNumber;
                            var position = rxlpdu.Signals.LinePosition;
                            rxlpdu.Signals = new BusSystemISignals();
                            rxlpdu.Signals.LineNumber = line;
                            rxlpdu.Signals.LinePosition = position;
                        }
                    }
                    foreach (var txlpdu in dsTxlpdus)
                    {
                        if (txlpdu.Signals.LineNumber != 0)
                        {
                            var line = txlpdu.Signals.LineNumber;
                            var position = txlpdu.Signals.LinePosition;
                            txlpdu.Signals = new BusSystemISignals();
                            txlpdu.Signals.LineNumber = line;
                            txlpdu.Signals.LinePosition = position;
                        }
                    }
                    // Message unloading comes after the signal lists are reset, the same order
                    // Load uses in reverse.
                    foreach (var message in Controllers.SelectMany(controller => controller.CommunicationMatrices, (controller, communicationMatrix) => new { controller, communicationMatrix })
                                                       .SelectMany(a => a.communicationMatrix.BusMessages, (a, message) => message))
                    {
                        if (message is IDelayLoadable delayLoadableMessage)
                        {
                            delayLoadableMessage.Unload();
                        }
                    }

                    progressInfo.Step(50);

                    loaded = false;
                    this.GetParent<IBusConfigurationInternal>()
                        .ObjectModelEvents.OnObjectStructureChanged(
                            new Accessor.ObjectModelEventHandlerArgs(parent, null));

                    var parentDocument = this.GetParent<IBusConfigurationBase>();

                    if (parentDocument != null)
                    {
                        parentDocument.Modified = true;
                    }
                }
            }
            finally
            {
                BusNavigatorServiceProvider.GetService<IProgressBarService>().Stop(progressInfo);
            }
        }

        /// <summary>
        /// Streams the configuration file and collects each ISignals element that follows an LPDU,
        /// RXLPDU or TXLPDU start tag. Each is deserialized and keyed by the line on which its
        /// ISignals tag starts; LPDU entries use DsISignalsSerializer, RX and TX entries
        /// BusSystemISignalsSerializer. Any exception, including a duplicate key when two such tags
        /// start on the same line, clears the dictionary and shows an error with the file name and
        /// message.
        /// </summary>
        private Dictionary<int, object> GetSignals()
        {
            var dsiSignalList = new Dictionary<int, object>();
            try
            {
                using (var streamReader = new StreamReader(configuration.SourcePath + "//" + configuration.SourceFileName))
                using (var reader = XmlReader.Create(streamReader))
                {
                    var dsiSignalsSerializer = new DsISignalsSerializer();
                    var busSystemISignalsSerializer = new BusSystemISignalsSerializer();
                    // The cast gives access to the line of the reader's current node, used as the
                    // dictionary key.
                    var lineInfo = (IXmlLineInfo)reader;
                    while (reader.Read())
                    {
                        if (reader.IsStartElement())
                        {
                            switch (reader.Name)
                            {
                                // CHI lpdu(db)
                                case "LPDU":
                                    bool dsLPDUFinalized = false;
                                    // Starting at the LPDU tag, reads forward to the next ISignals
                                    // start tag; IsStartElement first moves past whitespace and
                                    // other non-content nodes. If the file ends first, no entry is
                                    // added.
                                    while ((!reader.IsStartElement() || reader.Name != "ISignals") && reader.Read())
                                    {
                                        if (reader.IsStartElement() && reader.Name == "ISignals")
                                        {
                                            // The line is captured before Deserialize moves the
                                            // reader past the element, so the key is the line of
                                            // the ISignals start tag itself.
                                            int lineNumber = lineInfo.LineNumber;
                                            object value = dsiSignalsSerializer.Deserialize(reader);
                                            dsiSignalList.Add(lineNumber, value);
                                            dsLPDUFinalized = true;
                                        }
                                        if (dsLPDUFinalized)
                                        {
                                            break;
                                        }
                                    }
                                    break;
                                // CHI lpdu(rti)
                                case "RXLPDU":
                                    bool rtiRXLPDUFinalized = false;
                                    while ((!reader.IsStartElement() || reader.Name != "ISignals") && reader.Read())
                                    {
                                        if (reader.IsStartElement() && reader.Name == "ISignals")
                                        {
                                            int lineNumber = lineInfo.LineNumber;
                                            object value = busSystemISignalsSerializer.Deserialize(reader);
                                            dsiSignalList.Add(lineNumber, value);
                                            rtiRXLPDUFinalized = true;
                                        }
                                        if (rtiRXLPDUFinalized)
                                        {
                                            break;
                                        }
                                    }
                                    break;
                                // CHI lpdu(rti)
                                case "TXLPDU":
                                    bool rtiTXLPDUFinalized = false;
                                    while ((!reader.IsStartElement() || reader.Name != "ISignals") && reader.Read())
                                    {
                                        if (reader.IsStartElement() && reader.Name == "ISignals")
                                        {
                                            int lineNumber = lineInfo.LineNumber;
                                            object value = busSystemISignalsSerializer.Deserialize(reader);
                                            dsiSignalList.Add(lineNumber, value);
                                            rtiTXLPDUFinalized = true;
                                        }
                                        if (rtiTXLPDUFinalized)
                                        {
                                            break;
                                        }
                                    }
                                    break;
                                default:
                                    // Any other element is skipped and the outer loop reads the
                                    // next node.
                                    continue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing drops entries read before the failure, so Load gets an empty result and
                // changes nothing.
                dsiSignalList.Clear();
                BusNavigatorServiceProvider
                                           .GetService<IErrorMessageService>()
                                           .ShowError(2017,
                                                      DialogFormat.Text,
                                                      configuration.SourceFileName,
                                                      ex.Message + (ex.InnerException?.Message ?? string.Empty));
            }
            return dsiSignalList;
        }

        /// <summary>
        /// Deserializes the whole file into a LINConfiguration and wraps its GUID, version info,
        /// databases and bus systems in a new LINSystem named RT-LINHW. A deserialization error is
        /// shown to the user and yields null. The StreamReader is created outside the try, so a
        /// failure to open the file throws to the caller instead.
        /// </summary>
        private LINSystem GetLinSystemFromLincfgFile(bool sparseLoad)
        {
            LINConfigurationSerializer lincfgSerializer =
                new LINConfigurationSerializer(sparseLoad);

            LINSystem dslinSystem = null;

            using (var streamReader = new StreamReader(configuration.SourcePath + "//" + configuration.SourceFileName))
            {
                try
                {
                    var lincfgLinConfiguration =
                        (LINConfiguration)lincfgSerializer.Deserialize(streamReader);

                    dslinSystem = new LINSystem()
                    {
                        Name = "RT-LINHW",
                        GUID = lincfgLinConfiguration.GUID,
                        VersionInfo = lincfgLinConfiguration.VersionInformation,
                        Databases = lincfgLinConfiguration.Databases,
                        LINBusSystem = lincfgLinConfiguration.BusSystems,
                    };
                }
                catch (Exception ex)
                {
                    BusNavigatorServiceProvider
                                               .GetService<IErrorMessageService>()
                                               .ShowError(2017,
                                                          DialogFormat.Text,
                                                          configuration.SourceFileName,
                                                          ex.Message + (ex.InnerException?.Message ?? string.Empty));
                }
            }
            return dslinSystem;
        }


        /// <summary>
        /// For each signal in the DsLPDU's signal list, the TX signal of the same name found by
        /// GetSignal gets DbDsISignal set to it. Names with no match are skipped, and so is the
        /// whole step when DsLPDU, its SignalList or ISignal is null.
        /// </summary>
        private void AssignDBSignalDetails(BusSystemTXLPDU busSystemTxlpdu)
        {
            if (busSystemTxlpdu.DsLPDU != null)
            {
                if ((busSystemTxlpdu.DsLPDU.SignalList != null) && (busSystemTxlpdu.DsLPDU.SignalList.ISignal != null))
                {
                    foreach (var dsi in busSystemTxlpdu.DsLPDU.SignalList.ISignal)
                    {
                        if (busSystemTxlpdu.Signals.GetSignal(dsi.Name) != null)
                        {
                            busSystemTxlpdu.Signals.GetSignal(dsi.Name).DbDsISignal = dsi;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same linking as the TX overload, applied to an RX LPDU's signals.
        /// </summary>
        private void AssignDBSignalDetails(BusSystemRXLPDU busSystemRxlpdu)
        {
            if (busSystemRxlpdu.DsLPDU != null)
            {
                if ((busSystemRxlpdu.DsLPDU.SignalList != null) && (busSystemRxlpdu.DsLPDU.SignalList.ISignal != null))
                {
                    foreach (var dsi in busSystemRxlpdu.DsLPDU.SignalList.ISignal)
                    {
                        if (busSystemRxlpdu.Signals.GetSignal(dsi.Name) != null)
                        {
                            busSystemRxlpdu.Signals.GetSignal(dsi.Name).DbDsISignal = dsi;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
