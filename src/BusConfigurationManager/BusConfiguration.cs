using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.BusNavigator.Automation;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    /// <summary>
    /// Class defining the Bus COnfiguration Manager
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class BusConfiguration : IBnBusConfiguration, IBnBusConfigurationBase, IBusConfigurationInternal, IDisposable
    {
        #region Private Members
        /// <summary>
        /// Configuration modified state
        /// </summary>
        private bool m_IsModified;

        /// <summary>
        /// Application online state
        /// </summary>
        private bool m_IsOnline;

        /// <summary>
        /// Constant for starting XML Tag for a Slave Processor
        /// </summary>
        private const string SPOpeningTag = "<SP";

        /// <summary>
        /// Constant for ending XML Tag for a Slave Processor
        /// </summary>
        private const string SPClosingTag = "</SP>";

        /// <summary>
        /// Bus configuration events receiver
        /// </summary>
        private IBnBusConfigurationEvents m_BusConfigurationEvents;

        /// <summary>
        /// Access to variable values
        /// </summary>
        private IBnValueAccess m_ValueAccess;

        /// <summary>
        /// Master processor
        /// </summary>
        private IBnProcessor m_MasterProcessor;

        /// <summary>
        /// Collection of gateways
        /// </summary>
        private IBnGateways m_Gateways;

        /// <summary>
        /// Parent object
        /// </summary>
        private Object m_Parent;

        /// <summary>
        /// Host monitoring options
        /// </summary>
        private IBnHostMonitoringOptions m_HostMonitoringOptions;

        /// <summary>
        /// Monitoring filters
        /// </summary>
        private IBnMonitoringFilters m_MonitoringFilters;

        /// <summary>
        /// Layout generator
        /// </summary>
        private IBnLayoutGenerator m_BnLayoutGenerator;

        /// <summary>
        /// Monitoring events receiver
        /// </summary>
        private IBnBusConfigurationMonitoringEvents m_BusConfigurationMonitoringEvents;

        /// <summary>
        /// Replay events receiver
        /// </summary>
        private IBnBusConfigurationReplayEvents m_BusConfigurationReplayEvents;

        /// <summary>
        /// Logging events receiver
        /// </summary>
        private IBnBusConfigurationLoggingEvents m_BusConfigurationLoggingEvents;

        /// <summary>
        /// Script engine
        /// </summary>
        private IBnBusNavigatorScriptEngine m_BusNavigatorScriptEngine;

        /// <summary>
        /// Root of the deserialized configuration
        /// </summary>
        private CANConfiguration m_Root;

        /// <summary>
        /// Navigator tree type
        /// </summary>
        private NavigatorTreeType m_TreeType;

        /// <summary>
        /// Loaded layout configuration
        /// </summary>
        private LayoutConfiguration m_LayoutConfiguration;

        /// <summary>
        /// Property to get the bus configuration as a string
        /// </summary>
        private string m_BusConfigurationContents = string.Empty;

        /// <summary>
        /// Property to get the XSD as a string
        /// </summary>
        private string m_BusConfigurationXSDContents = string.Empty;

        /// <summary>
        /// CAN or LIN realtime monitoring options
        /// </summary>
        private IBnRTMonitoringOptionsList m_RTMonitoringOptionsList = new RTMonitoringOptionsList();

        /// <summary>
        /// Holds Slave Processor collection
        /// </summary>
        private IBnProcessors m_SlaveProcessors = new Processors();

        /// <summary>
        /// Bus configuration - Author
        /// </summary>
        private string m_Author = string.Empty;

        /// <summary>
        /// Bus configuration - Description
        /// </summary>
        private string m_Description = string.Empty;

        /// <summary>
        /// Global Monitoring Registry file path
        /// </summary>
        private string m_GlobalMonitorRegistryPath = string.Empty;

        /// <summary>
        /// Collection of Monitor objects
        /// </summary>
        private IBnMonitors m_Monitors = new Monitors();

        /// <summary>
        /// Collection of Logging objects
        /// </summary>
        private IBnLoggings m_Loggers = new Loggings();

        /// <summary>
        /// List to hold the open layouts
        /// </summary>
        private List<object> m_OpenLayoutList = new List<object>();
        
        /// <summary>
        /// List to hold the UALogging List Loggings derived from UA
        /// </summary>
        private List<IBnLogging> m_LoggingsList = new List<IBnLogging>();

       /// <summary>
        /// Gets or sets the MonitorList.
       /// </summary>
        private List<IBnMonitoringConfigurationProvider> m_MonitorList = new List<IBnMonitoringConfigurationProvider>();

        /// <summary>
        /// Gets or sets the ActiveLoggerList.
        /// </summary>
        private List<IBnLogging> m_ActiveLoggerList = new List<IBnLogging>();

        /// <summary>
        /// Gets or sets the ActiveReplayList.
        /// </summary>
        private List<IBnReplay> m_ActiveReplayList = new List<IBnReplay>();

        /// <summary>
        /// Dictionary to hold controller path and number of running instance (monitor and logger) per controller.
        /// </summary>
        private Dictionary<string, Int32> m_ControllerEnablePathVsRunningClient = new Dictionary<string, Int32>();

        /// <summary>
        /// Replay List currently Running
        /// </summary>
        private List<IBnReplay> m_RunningReplayList = new List<IBnReplay>();

        /// <summary>
        /// To track communication matrices added to variable watcher
        /// </summary>
        private List<IBnCommunicationMatrix> m_MatrixRegisteredToWatcher = new List<IBnCommunicationMatrix>();

        /// <summary>
        /// Hold the LayoutConfiguration file
        /// </summary>
        private string m_LayoutConfileFile = string.Empty;
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes the monitoring filters, loggers, monitors and realtime monitoring options
        /// </summary>
        public BusConfiguration()
        {
            // Filters, loggers and monitors get this instance as Parent so they can call back into
            // it, for example into OnLoggerActiveStatusChanged or OnMonitorStateChanged.
            m_MonitoringFilters = new MonitoringFilters();
            m_MonitoringFilters.Parent = this;
            m_Loggers.Parent = this;
            m_Monitors.Parent = this;
            (m_Monitors as IMonitorsInternal).Add(ProtocolType.CAN);
            (m_Monitors as IMonitorsInternal).Add(ProtocolType.LIN);
            // The realtime monitoring options list starts empty here; the RTMonitoringOptionsList
            // getter fills in default entries lazily on first read, depending on which hardware is
            // present.
            m_RTMonitoringOptionsList.Parent = this;
        }

        /// <summary>
        /// Releases the configuration objects
        /// </summary>
        ~BusConfiguration()
        {
            // The finalizer runs the same CleanUp as CloseBusConfiguration; every step there
            // checks for null first, so running it again after an explicit close passes over
            // fields that are already null.
            CleanUp();
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised when the layout name macros change
        /// </summary>
        public event LayoutMacroNameChangedEvent LayoutNameChanged;

        /// <summary>
        /// Raised when the bus configuration has been reloaded
        /// </summary>
        public event EventHandler BusConfigurationReloaded;
        #endregion

        #region IBusNavigatorConfiguration Members
        /// <summary>
        /// Property to get the platform of this configuration
        /// </summary>
        public Object Platform { get; set; }

        /// <summary>
        /// Get m_IsModified.
        /// </summary>
        public bool Modified
        {
            // Reading this property can change it: while the flag is false, the getter asks the
            // layout generator whether any open view differs from the object's own visibility
            // flags. On a mismatch it sets the flag through the setter, which also raises
            // ModifiedStateChanged. When m_OpenLayoutList is not empty, a layout generator must
            // already be set.
            get
            {
                if (!m_IsModified)
                {
                    // An example: a message in the open list reports RXViewVisible true, but the
                    // generator says its RX view is hidden, so IsLayoutVisibilityChanged returns
                    // true and Modified becomes true.
                    Modified = IsLayoutVisibilityChanged();
                }
                return m_IsModified;
            }
            set
            {
                // The event is raised only on a real change, so setting true twice in a row
                // notifies the receiver once; without a receiver, the flag still changes silently.
                if (value != m_IsModified)
                {
                    m_IsModified = value;
                    if (m_BusConfigurationEvents != null)
                    {
                        m_BusConfigurationEvents.ModifiedStateChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true at the first open layout whose object still reports a view as visible while
        /// the layout generator reports that view as not visible; objects that are neither
        /// messages, matrices nor gateways are not checked.
        /// </summary>
        private bool IsLayoutVisibilityChanged()
        {
            foreach (Object obj in m_OpenLayoutList)
            {
                // For messages, each direction is checked only if the message believes that
                // direction is shown; a direction the message already reports as hidden never
                // counts as a change.
                if (obj is IBnMessage)
                {
                    // Check RXViewVisible property of message
                    if ((obj as IBnMessage).RXViewVisible && !m_BnLayoutGenerator.IsRXViewVisible(obj as IBnMessage))
                    {
                        return true;
                    }

                    // Check TXViewVisible property of message 
                    if ((obj as IBnMessage).TXViewVisible && !m_BnLayoutGenerator.IsTXViewVisible(obj as IBnMessage))
                    {
                        return true;
                    }
                }
                else if (obj is IBnCommunicationMatrix || obj is IBnGateway)
                {
                    if (!m_BnLayoutGenerator.IsViewVisible(obj))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Author for the configuration
        /// </summary>
        public string Author
        {
            get
            {
                return m_Author;
            }
            set
            {
                m_Author = value;
            }
        }

        /// <summary>
        /// Description of the configuration
        /// </summary>
        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
            }
        }

        /// <summary>
        /// Gets the Collection of IBnGateways level Objects
        /// </summary>
        public IBnGateways Gateways
        {
            get
            {
                // The gateway collection is built lazily from the hardware on first read; setting
                // the property to null makes the next read rebuild it from the current processors.
                if (m_Gateways == null)
                {
                    m_Gateways = new Gateways();
                    // Populate Gateways only of it doesnt already exist
                    PopulateGateways();
                }
                return m_Gateways;
            }
            set
            {
                m_Gateways = value;
            }
        }

        /// <summary>
        /// Gets or sets the Parent, would be an application when returned.
        /// </summary>
        public Object Parent
        {
            get
            {
                return m_Parent;
            }
            set
            {
                m_Parent = value;
            }
        }

        /// <summary>
        /// Gets or sets the Monitoring Filters.
        /// </summary>
        public IBnMonitoringFilters MonitoringFilters
        {
            get
            {
                return m_MonitoringFilters;
            }

            set
            {
                // A null filter collection is rejected with ArgumentNullException, and each
                // accepted collection is reparented to this configuration before use.
                if (value != null)
                {
                    m_MonitoringFilters = value;
                    m_MonitoringFilters.Parent = this;
                }
                else
                {
                    throw new System.ArgumentNullException();
                }
            }
        }

        /// <summary>
        /// Gets or sets the log objects to persist them.
        /// </summary>
        public IBnLoggings Loggings
        {
            get
            {
                return m_Loggers;
            }

            set
            {
                // The same null rule holds as for MonitoringFilters: a replacement logging
                // collection must be non-null and is reparented here so its loggers can reach
                // OnLoggerActiveStatusChanged.
                if (value != null)
                {
                    m_Loggers = value;
                    m_Loggers.Parent = this;
                }
                else
                {
                    throw new System.ArgumentNullException();
                }
            }
        }

        /// <summary>
        /// Gets or sets the MasterProcessor.
        /// </summary>
        public IBnProcessor MasterProcessor
        {
            get
            {
                return m_MasterProcessor;
            }

            set
            {
                m_MasterProcessor = value;
            }
        }

        /// <summary>
        /// Gets or sets the HostMonitoringOptions.
        /// </summary>
        public IBnHostMonitoringOptions HostMonitoringOptions
        {
            get
            {
                // Host monitoring options are created on demand with this instance as parent; a
                // value assigned through the setter is stored as given and is not reparented.
                if (m_HostMonitoringOptions == null)
                {
                    m_HostMonitoringOptions = new HostMonitoringOptions();
                    m_HostMonitoringOptions.Parent = this;
                }
                return m_HostMonitoringOptions;
            }

            set
            {
                m_HostMonitoringOptions = value;
            }
        }

        /// <summary>
        /// Gets or sets the RTMonitoringOptions.
        /// </summary>
        public IBnRTMonitoringOptionsList RTMonitoringOptionsList
        {
            get
            {
                // When the list is empty, one default entry is added for each protocol whose
                // hardware ConfigurationHelper reports as present. With CAN hardware only, the
                // list gets a single CAN entry; with no hardware it stays empty, and the check
                // repeats on every read.
                if (m_RTMonitoringOptionsList.Count == 0)
                {
                    // Create default RT Monitoring Options.
                    if (ConfigurationHelper.IsHwPresent(this, ProtocolType.CAN))
                    {
                        (m_RTMonitoringOptionsList as IRTMonitoringOptionsListInternal).Add(ProtocolType.CAN);
                    }

                    if (ConfigurationHelper.IsHwPresent(this, ProtocolType.LIN))
                    {
                        (m_RTMonitoringOptionsList as IRTMonitoringOptionsListInternal).Add(ProtocolType.LIN);
                    }
                }
                return m_RTMonitoringOptionsList;
            }

            set
            {
                if (value != null)
                {
                    // The setter rejects null, reparents the new list and passes the same list to
                    // the monitoring events receiver when one is set, so both sides work on one
                    // list object.
                    m_RTMonitoringOptionsList = value;
                    value.Parent = this;
                    if (m_BusConfigurationMonitoringEvents != null)
                    {
                        m_BusConfigurationMonitoringEvents.BusNavigatorRTMonitoringOptionsList = value;
                    }
                }
                else
                {
                    throw new System.ArgumentNullException();
                }
            }
        }

        /// <summary>
        /// Gets or sets the SlaveProcessors.
        /// </summary>
        public IBnProcessors SlaveProcessors
        {
            get
            {
                return m_SlaveProcessors;
            }

            set
            {
                // The value is cast to the concrete Processors type, because LoadConfiguration and
                // CleanUp treat the collection as an ArrayList; a different IBnProcessors
                // implementation fails this cast.
                m_SlaveProcessors = (Processors)value;
            }
        }

        /// <summary>
        /// Get & Set the online status of the application
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return m_IsOnline;
            }

            set
            {
                // The field is set before ProcessConnectionChange runs, because
                // AddMatrixToVariableWatcher checks IsOnline and would otherwise skip every matrix
                // when going online. The change processing runs even if the value did not change.
                m_IsOnline = value;
                ProcessConnectionChange(value);
            }
        }

        /// <summary>
        /// Process action for online / offline mode change
        /// </summary>
        /// <param name="isOnline"></param>
        /// <remarks></remarks>
        private void ProcessConnectionChange(bool isOnline)
        {
            // Matrix activation is handled first for both directions. Only the offline path then
            // stops all CAN and LIN monitors and loggers, ignoring the monitors' sync-with-parent
            // setting, tells active replays to stop and deactivates them. Going online restarts no
            // monitors, loggers or replays.
            ToogleDatabaseActivation(isOnline);

            if (!isOnline)
            {
                // Stop all Monitors if any client is running
                ChangeAllMonitorClientsRunningStatus(false, false, BusType.CAN);
                ChangeAllMonitorClientsRunningStatus(false, false, BusType.LIN);
                ChangeAllReplayRunningStatus(false);
                DeactivateAllReplays();
                // All clients have just been stopped, so the per-controller running-client counts
                // are reset to empty; IsMonitoring then reports false for every controller.
                m_ControllerEnablePathVsRunningClient.Clear();
            }
        }

        /// <summary>
        /// Toggle database activation based on online status
        /// </summary>
        /// <remarks></remarks>
        private void ToogleDatabaseActivation(bool isOnline)
        {
            try
            {
                // Both protocol lists are fetched before any toggling; any exception here is
                // written to the error trace and not rethrown, so a connection change never fails
                // because of this step.
                List<IBnController> canContollers = ConfigurationHelper.GetAllControllers(this, ProtocolType.CAN);
                List<IBnController> linControllers = ConfigurationHelper.GetAllControllers(this, ProtocolType.LIN);

                ToggleDatbaseActivationInternal(isOnline, canContollers);
                ToggleDatbaseActivationInternal(isOnline, linControllers);
            }
            catch (Exception ex)
            {
                ErrorHandler.SetStackTraceMessage("Error in ActivateDeactivateDatabaseForAllControllers()..." + ex.Message + ex.StackTrace + Environment.NewLine);
            }
        }

        /// <summary>
        /// Toggle databse activation based on online status
        /// </summary>
        /// <param name="isOnline"></param>
        /// <param name="controllerList"></param>
        private void ToggleDatbaseActivationInternal(bool isOnline, List<IBnController> controllerList)
        {
            // Only FIBEX matrices take part. Each controller has its own try block, so an error on
            // one controller does not stop the rest of the list. Offline, an active matrix is
            // deactivated and marked IsPrevioslyActive, and an inactive one is marked false;
            // online, only marked matrices are made active again. An example: going offline with A
            // active and B inactive leaves A flagged true and B false, and going online
            // reactivates A only.
            if (controllerList != null)
            {
                foreach (IBnController ctrl in controllerList)
                {
                    try
                    {
                        if (ctrl.CommunicationMatrices != null)
                        {
                            foreach (IBnCommunicationMatrix matrix in ctrl.CommunicationMatrices)
                            {
                                if (matrix.DataBaseType == DataBaseType.FIBEX)
                                {
                                    if (isOnline)
                                    {
                                        if ((matrix as ICommunicationMatrixInternal).IsPrevioslyActive)
                                        {
                                            matrix.Active = true;
                                        }
                                        // Every FIBEX matrix is registered with the watcher when
                                        // going online, active or not; registration is skipped if
                                        // the matrix is already in m_MatrixRegisteredToWatcher.
                                        AddMatrixToVariableWatcher(matrix);
                                    }
                                    else
                                    {
                                        // The watcher registration is removed before deactivation,
                                        // and IsPrevioslyActive is rewritten on every offline
                                        // pass, so a matrix's flag always reflects the most recent
                                        // time the configuration went offline.
                                        RemoveMatrixFromVariableWatcher(matrix);
                                        if (matrix.Active)
                                        {
                                            (matrix as ICommunicationMatrixInternal).DeActivate();
                                            (matrix as ICommunicationMatrixInternal).IsPrevioslyActive = true;
                                        }
                                        else
                                        {
                                            (matrix as ICommunicationMatrixInternal).IsPrevioslyActive = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorHandler.SetStackTraceMessage("Error in activating / deactivating databse in ActivateDeactivateDatabaseForController. Online state was : " + m_IsOnline + Environment.NewLine + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Removes a matrix from variable watcher.
        /// </summary>
        /// <param name="matrix"></param>
        private void RemoveMatrixFromVariableWatcher(IBnCommunicationMatrix matrix)
        {
            try
            {
                // Only matrices recorded in m_MatrixRegisteredToWatcher are removed, so add and
                // remove stay paired; a matrix never registered is ignored, and any failure is
                // only traced.
                if (matrix != null && m_ValueAccess != null &&
                    matrix.DataBaseType == DataBaseType.FIBEX && m_MatrixRegisteredToWatcher.Contains(matrix))
                {
                    m_ValueAccess.RemoveVariableWatcher(matrix as IBnValueChangedReceiver, (matrix as ICommunicationMatrixInternal).VariationPath);
                    m_MatrixRegisteredToWatcher.Remove(matrix);
                }
            }
            catch (Exception ex)
            {

                ErrorHandler.SetStackTraceMessage("Exception raised in RemoveMatrixFromVariableWatcher" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds a matrix to the variable watcher.
        /// </summary>
        /// <param name="matrix"></param>
        private void AddMatrixToVariableWatcher(IBnCommunicationMatrix matrix)
        {
            try
            {
                // Registration requires the online state, value access and a FIBEX matrix. The
                // tracking list blocks a second registration of the same matrix, which can be
                // reached both from RegisterHardwareEvents and from going online.
                if (IsOnline && matrix != null && m_ValueAccess != null &&
                    matrix.DataBaseType == DataBaseType.FIBEX && !m_MatrixRegisteredToWatcher.Contains(matrix))
                {
                    // The matrix itself is passed as the change receiver, together with its
                    // variation path from the internal interface.
                    m_ValueAccess.AddVariableWatcher(matrix as IBnValueChangedReceiver, (matrix as ICommunicationMatrixInternal).VariationPath);
                    m_MatrixRegisteredToWatcher.Add(matrix);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.SetStackTraceMessage("Exception raised in AddMatrixToVariableWatcher" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the bus configuration serialized as a string
        /// </summary>
        /// <returns></returns>
        public string GetBusConfiguration()
        {
            // The method returns an empty string when no configuration is loaded. Otherwise it
            // refreshes state in the tree before serializing. Open layout visibility is copied
            // from the layout generator, and active matrices are marked while online. Messages
            // whose IsConfigured is "0" are moved out of the message lists so they are not
            // written, and they are put back right after serialization.
            string contents = string.Empty;
            if (m_Root != null)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CANConfiguration));
                // The writer is created with UTF-8 encoding and collects the serialized text,
                // which is returned through ToString after the non-configured messages have been
                // restored.
                StringWriterWithEncoding writer = new StringWriterWithEncoding(Encoding.UTF8);
                UpdateOpenLayoutStatus();
                UpdateMatrixActivationStatus();
                // Non-configured messages must be taken out after the status updates and before
                // Serialize, because the serializer writes whatever is in Messages at that moment.
                RemoveNonConfiguredMessages();
                serializer.Serialize(writer, m_Root);
                ReAttachNonConfiguredMessage();
                contents = writer.ToString();
            }
            return contents;
        }

        /// <summary>
        /// Stores the active matrices of all processors while online
        /// </summary>
        private void UpdateMatrixActivationStatus()
        {
            // The flags are only updated while online; offline, the IsPrevioslyActive values left
            // by the last offline pass are what gets saved. This method sets flags to true only
            // and never clears one.
            if (IsOnline)
            {
                UpdateMatrixActivationStatus(m_MasterProcessor);
                foreach (IBnProcessor processor in m_SlaveProcessors)
                {
                    UpdateMatrixActivationStatus(processor);
                }
            }
        }

        /// <summary>
        /// Stores the active matrices of a processor
        /// </summary>
        /// <param name="processor"></param>
        private void UpdateMatrixActivationStatus(IBnProcessor processor)
        {
            // For each CAN and LIN controller of the processor, the currently active matrix is
            // flagged as previously active; a processor or hardware that is null is skipped.
            if (processor != null)
            {
                if (processor.CANHardware != null)
                {
                    foreach (IBnController controller in processor.CANHardware.Controllers)
                    {
                        if (controller.ActiveCommunicationMatrix != null)
                        {
                            (controller.ActiveCommunicationMatrix as ICommunicationMatrixInternal).IsPrevioslyActive = true;
                        }
                    }
                }
                if (processor.LINHardware != null)
                {
                    foreach (IBnController controller in processor.LINHardware.Controllers)
                    {
                        if (controller.ActiveCommunicationMatrix != null)
                        {
                            (controller.ActiveCommunicationMatrix as ICommunicationMatrixInternal).IsPrevioslyActive = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts the non configured messages back after serialization
        /// </summary>
        private void ReAttachNonConfiguredMessage()
        {
            // The master processor and then each slave processor of the serialized tree go through
            // the same restore step, reversing RemoveNonConfiguredMessages.
            if (m_Root != null)
            {
                if (m_Root.MasterProcessor != null)
                {
                    ReAttachNonConfiguredMessageForProcessor(m_Root.MasterProcessor);
                }
                if (m_Root.SlaveProcessors != null && m_Root.SlaveProcessors.Count > 0)
                {
                    foreach (DsBusProcessor processor in m_Root.SlaveProcessors)
                    {
                        ReAttachNonConfiguredMessageForProcessor(processor);
                    }
                }
            }
        }

        /// <summary>
        /// Each message in NonConfiguredMessages is appended to Messages again, after any copy
        /// already there is removed so it is not listed twice, and the side list is then emptied.
        /// Order changes in the process: Messages [A, B(not configured), C] becomes [A, C] while
        /// the XML is written, and then [A, C, B].
        /// </summary>
        private void ReAttachNonConfiguredMessageForProcessor(DsBusProcessor processor)
        {
            if (processor != null && processor.CANSystem != null && processor.CANSystem.RTIList != null)
            {
                foreach (DSRTICANMMControllerSettings controllerSettings in processor.CANSystem.RTIList.RTICANMMContainer.CANMMControllerList)
                {
                    if (controllerSettings != null && controllerSettings.RTICANMMMainBlocks != null)
                    {
                        foreach (DSRTICANMMMainBlock mainBlock in controllerSettings.RTICANMMMainBlocks)
                        {
                            if (mainBlock != null && mainBlock.Settings.Messages.Messages != null)
                            {
                                foreach (DSRTIMessage message in mainBlock.Settings.Messages.NonConfiguredMessages)
                                {
                                    if (mainBlock.Settings.Messages.Messages.Contains(message))
                                    {
                                        mainBlock.Settings.Messages.Messages.Remove(message);
                                    }
                                    mainBlock.Settings.Messages.Messages.Add(message);
                                }
                                mainBlock.Settings.Messages.NonConfiguredMessages.Clear();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the non configured messages aside before serialization
        /// </summary>
        private void RemoveNonConfiguredMessages()
        {
            // The master check reads the MasterProcessor automation property, but the serialized
            // m_Root.MasterProcessor is what gets processed; the per-processor method skips a null
            // processor on its own.
            if (m_Root != null)
            {
                if (MasterProcessor != null)
                {
                    RemoveNonConfiguredMessagesForProcessor(m_Root.MasterProcessor);
                }
                if (m_Root.SlaveProcessors != null && m_Root.SlaveProcessors.Count > 0)
                {
                    foreach (DsBusProcessor processor in m_Root.SlaveProcessors)
                    {
                        RemoveNonConfiguredMessagesForProcessor(processor);
                    }
                }
            }
        }

        /// <summary>
        /// This works in two passes. The first pass collects messages whose IsConfigured compares
        /// equal to "0", ignoring case, into NonConfiguredMessages, first removing a copy that is
        /// already there so nothing is listed twice. The second pass then removes those messages
        /// from Messages. Removing them inside the first loop would change the collection while it
        /// is being enumerated.
        /// </summary>
        private void RemoveNonConfiguredMessagesForProcessor(DsBusProcessor processor)
        {
            if (processor != null && processor.CANSystem != null && processor.CANSystem.RTIList != null)
            {
                foreach (DSRTICANMMControllerSettings controllerSettings in processor.CANSystem.RTIList.RTICANMMContainer.CANMMControllerList)
                {
                    if (controllerSettings != null && controllerSettings.RTICANMMMainBlocks != null)
                    {
                        foreach (DSRTICANMMMainBlock mainBlock in controllerSettings.RTICANMMMainBlocks)
                        {
                            if (mainBlock != null && mainBlock.Settings.Messages.Messages != null)
                            {
                                foreach (DSRTIMessage message in mainBlock.Settings.Messages.Messages)
                                {
                                    // Only the exact text "0" counts as not configured; any other
                                    // value, including an empty string, keeps the message in the
                                    // serialized output.
                                    if (string.Compare(message.IsConfigured, "0", true) == 0)
                                    {
                                        if (mainBlock.Settings.Messages.NonConfiguredMessages.Contains(message))
                                        {
                                            mainBlock.Settings.Messages.NonConfiguredMessages.Remove(message);
                                        }
                                        mainBlock.Settings.Messages.NonConfiguredMessages.Add(message);
                                    }
                                }
                                foreach (DSRTIMessage message in mainBlock.Settings.Messages.NonConfiguredMessages)
                                {
                                    if (mainBlock.Settings.Messages.Messages.Contains(message))
                                    {
                                        mainBlock.Settings.Messages.Messages.Remove(message);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the given configuration against the schema
        /// </summary>
        public bool IsValidBusConfiguration(string busConfigurationContents)
        {
            // Both the stored schema and the given XML must be non-empty; if
            // SetBusConfigurationValidation has not stored a schema yet, every configuration is
            // reported invalid.
            bool isValid = false;
            if (!string.IsNullOrEmpty(m_BusConfigurationXSDContents) && !string.IsNullOrEmpty(busConfigurationContents))
            {
                isValid = XmlValidator.ValidateXml(m_BusConfigurationXSDContents, busConfigurationContents);
            }
            return isValid;
        }

        /// <summary>
        /// Validates and loads the given configuration
        /// </summary>
        public bool SetBusConfiguration(string busConfigurationContents, bool IsCreateNew)
        {
            // The contents and the new root are stored before LoadConfiguration runs, so if
            // loading fails the method returns false but m_Root already holds the new tree. An
            // invalid document leaves all state untouched.
            bool isLoaded = false;
            if (IsValidBusConfiguration(busConfigurationContents))
            {
                m_BusConfigurationContents = busConfigurationContents;
                // CreateRoot is not guarded here, so a deserialization exception reaches the
                // caller of SetBusConfiguration.
                m_Root = CreateRoot(m_BusConfigurationContents);
                isLoaded = LoadConfiguration(m_Root, IsCreateNew);
            }
            return isLoaded;
        }

        public void SetBusConfigurationEvents(IBnBusConfigurationEvents busConfigurationEvents)
        {
            // One receiver serves as the general, monitoring, replay and logging receiver; any
            // interface it does not implement yields null from the as-cast, and code paths that
            // null-check that field then do nothing.
            m_BusConfigurationEvents = busConfigurationEvents;
            m_BusConfigurationMonitoringEvents = busConfigurationEvents as IBnBusConfigurationMonitoringEvents;
            m_BusConfigurationReplayEvents = busConfigurationEvents as IBnBusConfigurationReplayEvents;
            m_BusConfigurationLoggingEvents = busConfigurationEvents as IBnBusConfigurationLoggingEvents;
        }

        /// <summary>
        /// Sets the schema used to validate configurations
        /// </summary>
        public bool SetBusConfigurationValidation(string configuration)
        {
            // The schema text is validated on its own before being stored; a rejected schema shows
            // the InvalidSchema error and keeps whatever schema was stored earlier.
            if (XmlValidator.ValidateSchema(configuration))
            {
                m_BusConfigurationXSDContents = configuration;
                return true;
            }
            ErrorHandler.ShowError(Convert.ToInt32(CommonError.InvalidSchema), DialogFormat.Error, null);
            return false;
        }

        public void SetValueAccess(IBnValueAccess valueAccess)
        {
            m_ValueAccess = valueAccess;
        }

        public void StartCANReplay()
        {
            // This starts replaying for the replays in m_ActiveReplayList only; nothing happens
            // without a replay receiver or active replays.
            ChangeAllReplayRunningStatus(true);
        }

        public void StopCANReplay()
        {
            ChangeAllReplayRunningStatus(false);
        }

        public void StartCANMonitoring()
        {
            // Passing true for considerSyncWithParent means only monitors with
            // SyncMonitoringWithParent follow this call, while all loggers of the bus type are
            // started regardless.
            ChangeAllMonitorClientsRunningStatus(true, true, BusType.CAN);
        }

        public void StartLINMonitoring()
        {
            ChangeAllMonitorClientsRunningStatus(true, true, BusType.LIN);
        }

        public void StopCANMonitoring()
        {
            // Stopping uses the same filter as starting: monitors not synced with the parent keep
            // running, but every logger of the bus type is stopped.
            ChangeAllMonitorClientsRunningStatus(false, true, BusType.CAN);
        }

        public void StopLINMonitoring()
        {
            ChangeAllMonitorClientsRunningStatus(false, true, BusType.LIN);
        }

        public void DeactivateAllReplays()
        {
            // Each active replay is set inactive and the active list is emptied.
            DisableReplays();
        }

        public void GetMonitoringVariables(ProtocolType Protocol, out string[] ID, out string[] Service, out string[] Data1, out string[] Data2)
        {
            // ConfigurationHelper fills the four arrays from this configuration for the given
            // protocol.
            ConfigurationHelper.GetMonitoringVariables(this, Protocol, out ID, out Service, out Data1, out Data2);
        }

        /// <summary>
        /// Starts or stops all monitors and loggers of a bus type
        /// </summary>
        private void ChangeAllMonitorClientsRunningStatus(bool monitoringStatus, bool considerSyncWithParent, BusType busType)
        {
            // Monitors are switched before loggers; both use the same bus type and running status.
            ChangeAllMonitorRunningStatus(monitoringStatus, considerSyncWithParent, busType);
            ChangeAllLoggerRunningStatus(monitoringStatus, busType);
        }

        private void ChangeAllLoggerRunningStatus(bool monitoringStatus, BusType busType)
        {
            // The loop runs over an array copy, so changes to m_ActiveLoggerList made while a
            // logger reacts to its new running state do not disturb the loop.
            IBnLogging[] loggers = m_ActiveLoggerList.ToArray();
            foreach (IBnLogging logger in loggers)
            {
                // ProtocolType and BusType are compared by their integer values, which requires
                // both enums to number CAN and LIN the same way.
                if ((int)logger.ProtocolType == (int)busType)
                {
                    logger.IsLoggingRunning = monitoringStatus;
                }
            }
        }

        private void ChangeAllMonitorRunningStatus(bool monitoringStatus, bool considerSyncWithParent, BusType busType)
        {
            IBnMonitoringConfigurationProvider[] monitors = m_MonitorList.ToArray();
            foreach (IBnMonitoringConfigurationProvider monitor in monitors)
            {
                if (monitor.MonitoringConfig.BusType == busType)
                {
                    // With considerSyncWithParent false, every monitor of the bus type is
                    // switched; with true, only those whose SyncMonitoringWithParent is set.
                    if (!considerSyncWithParent || (monitor as IMonitorInternal).SyncMonitoringWithParent)
                    {
                        (monitor as IBnMonitor).IsMonitoring = monitoringStatus;
                    }
                }
            }
        }

        private void ChangeAllReplayRunningStatus(bool startReplay)
        {
            // The replay receiver is told before and after the whole batch. Because the catch
            // comes before ReplayConfigurationChanged, the closing notification is still sent when
            // one replay throws, although the remaining replays in the batch are skipped.
            if (m_BusConfigurationReplayEvents != null && m_ActiveReplayList.Count > 0)
            {
                m_BusConfigurationReplayEvents.ReplayConfigurationChanging();
                try
                {
                    IBnReplay[] replays = m_ActiveReplayList.ToArray();
                    foreach (IBnReplay replay in replays)
                    {
                        replay.ReplayStatusChanged(startReplay);
                    }
                }
                catch (Exception ex)
                {
                    ErrorHandler.SetStackTraceMessage("Error in toggling replay" + ex.Message + Environment.NewLine + ex.StackTrace);
                }
                m_BusConfigurationReplayEvents.ReplayConfigurationChanged();
            }
        }

        public void SetLayoutGenerator(IBnLayoutGenerator layoutGenerator)
        {
            m_BnLayoutGenerator = layoutGenerator;
        }

        public void SetDAQMonitoring(IBnDAQMonitoring daqMonitoring)
        {
        }

        /// <summary>
        /// Reloads the configuration while keeping the current state where possible
        /// </summary>
        public bool UpdateBusConfiguration(string configuration)
        {
            // A reload keeps the running state where possible. A valid new tree is deserialized,
            // and offline processing runs temporarily. If the old root accepts the new one, views
            // and clients are closed, the new tree is loaded, and state from the old tree is
            // carried over: processors by index, monitors, logging and filter settings, gateways
            // by name, and the layout name macros. Finally the online processing runs again. The
            // method returns true only when all of this succeeded.
            bool isUpdated = false;
            try
            {
                if (m_Root != null && IsValidBusConfiguration(configuration))
                {
                    CANConfiguration newRoot = CreateRoot(configuration);
                    // Offline processing runs here while m_IsOnline stays true, which is why the
                    // final IsOnline check below can run the online path again to reactivate the
                    // matrices flagged during this step.
                    if (IsOnline)
                    {
                        ProcessConnectionChange(false);
                    }

                    // When the old root rejects the new one, no state is replaced, but the offline
                    // and online processing still run; the method then returns false.
                    if (m_Root.CanReloadConfiguration(newRoot))
                    {
                        m_BusConfigurationContents = configuration;
                        CANConfiguration oldRoot = m_Root;
                        UpdateOpenLayoutStatus();
                        // Open layouts and their visible directions are captured before
                        // CloseBusConfigurationInternal and the Clear below empty
                        // m_OpenLayoutList, so RemoveUnloadedLayouts can later compare old against
                        // new.
                        Dictionary<ILayoutSupporter, Direction> openLayouts = GetOpenLayoutDetails();
                        // Passing true for isReload keeps layouts on screen and skips the offline
                        // processing already done above. Monitor views, loggers and replays are
                        // still closed or disabled, and the root is dropped.
                        CloseBusConfigurationInternal(true);
                        m_OpenLayoutList.Clear();

                        // The old gateways are copied out before LoadConfiguration clears the live
                        // collection, so their metadata can be passed to the new gateways. The
                        // field is non-null here because the previous load read it through the
                        // lazy Gateways getter.
                        IBnGateway[] oldGateways = new IBnGateway[m_Gateways.Count];
                        (m_Gateways as ArrayList).CopyTo(oldGateways, 0);

                        if (LoadConfiguration(newRoot, false))
                        {
                            // LoadConfiguration cleared the gateway list but did not refill it, so
                            // its RegisterGatewayEvents pass saw no gateways; here the list is
                            // refilled from the new hardware and the gateways are wired and
                            // restored.
                            ConfigurationHelper.ResetAllDataContainers(this);
                            PopulateGateways();
                            RegisterGatewayEvents();

                            if (m_MasterProcessor != null)
                            {
                                (m_MasterProcessor as IProcessorInternal).UpdateConfiguration(oldRoot.MasterProcessor);
                            }

                            // Slave processors are paired by position: the new slave at index i
                            // takes its configuration from the old root's slave at index i.
                            for (int index = 0; index < SlaveProcessors.Count; index++)
                            {
                                IBnProcessor slaveProcessor = SlaveProcessors.Item(index);
                                (slaveProcessor as IProcessorInternal).UpdateConfiguration(oldRoot.SlaveProcessors[index]);
                            }

                            // The monitor list object is taken over from the old root, while
                            // logging configs and monitor filters are copied into the new root's
                            // containers, so user settings outlive the file swap.
                            m_Root.UAMonitors = oldRoot.UAMonitors;
                            oldRoot.LoggingConfigs.CopyTo(m_Root.LoggingConfigs);
                            oldRoot.UAMonitorFilters.CopyTo(m_Root.UAMonitorFilters);

                            foreach (IBnGateway oldGateway in oldGateways)
                            {
                                // Gateways are matched by name; an old gateway with no namesake in
                                // the new configuration is dropped, and a new gateway without one
                                // keeps its fresh state.
                                IGatewayInternal gateway = (m_Gateways as Gateways).Find(oldGateway.Name) as IGatewayInternal;
                                if (gateway != null)
                                {
                                    gateway.UpdateConfiguration((oldGateway as IGatewayInternal).MetaData);
                                }
                            }

                            // Restore runs again because LoadConfiguration already restored
                            // against the new root's own monitor and logging data, which has just
                            // been replaced with the old root's data.
                            Restore();
                            RaiseBusConfigurationReloadedEvent();
                            // Layouts captured before the reload that have no counterpart in the
                            // current m_OpenLayoutList are hidden, by name and, for messages, by
                            // direction.
                            RemoveUnloadedLayouts(openLayouts);
                            // The layout name macros of the old root are put back after the reload
                            // so the macro names do not change.
                            m_Root.UALayoutNameConfig = oldRoot.UALayoutNameConfig;
                            isUpdated = true;
                            // A successful reload counts as an unsaved change.
                            Modified = true;
                        }
                    }

                    if (IsOnline)
                    {
                        ProcessConnectionChange(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions here go only to the trace output and not to the error handler; the
                // method then reports false.
                Trace.WriteLine(ex.ToString());
            }
            return isUpdated;
        }

        /// <summary>
        /// Collects the open layouts and their visible directions
        /// </summary>
        private Dictionary<ILayoutSupporter, Direction> GetOpenLayoutDetails()
        {
            // Each open layout starts as Both. A message showing only one direction records that
            // direction: TX visible and RX hidden gives TX. A message showing neither direction
            // also falls to the else branch and records RX.
            Dictionary<ILayoutSupporter, Direction> openLayouts = new Dictionary<ILayoutSupporter, Direction>();
            foreach (object layoutObject in m_OpenLayoutList)
            {
                openLayouts.Add(layoutObject as ILayoutSupporter, Direction.Both);
                if (layoutObject is IBnMessage)
                {
                    IBnMessage message = layoutObject as IBnMessage;
                    if (!message.TXViewVisible || !message.RXViewVisible)
                    {
                        if (message.TXViewVisible)
                        {
                            openLayouts[layoutObject as ILayoutSupporter] = Direction.TX;
                        }
                        else
                        {
                            openLayouts[layoutObject as ILayoutSupporter] = Direction.RX;
                        }
                    }
                }
            }
            return openLayouts;
        }

        private void UpdateOpenLayoutStatus()
        {
            // The layout generator is asked about each open object, and its answer is written into
            // the object's visibility flags. The loop runs over an array copy, so handlers that
            // remove objects from m_OpenLayoutList while flags change do not break it.
            if (LayoutGenerator != null && m_OpenLayoutList.Count > 0)
            {
                object[] layoutObjects = new object[m_OpenLayoutList.Count];
                m_OpenLayoutList.CopyTo(layoutObjects, 0);
                for (int index = 0; index < layoutObjects.Length; index++)
                {
                    UpdateViewStatus(layoutObjects[index]);
                }
            }
        }

        /// <summary>
        /// Visibility is pushed into the object for each direction that the object believes is
        /// visible, through the internal interface matching its type. When both directions are
        /// checked, the returned value is the TX result, because it overwrites the RX result.
        /// </summary>
        private bool UpdateViewStatus(object layoutObject)
        {
            bool isVisible = false;
            if (layoutObject is IBnMessage)
            {
                if ((layoutObject as IBnMessage).RXViewVisible)
                {
                    isVisible = m_BnLayoutGenerator.IsRXViewVisible(layoutObject as IBnMessage);
                    if (layoutObject is IMessageInternal)
                    {
                        (layoutObject as IMessageInternal).UpdateViewVisibility(Direction.RX, isVisible);
                    }
                    else if (layoutObject is ILINMessageInternal)
                    {
                        (layoutObject as ILINMessageInternal).UpdateViewVisibility(Direction.RX, isVisible);
                    }
                }
                if ((layoutObject as IBnMessage).TXViewVisible)
                {
                    isVisible = m_BnLayoutGenerator.IsTXViewVisible(layoutObject as IBnMessage);
                    if (layoutObject is IMessageInternal)
                    {
                        (layoutObject as IMessageInternal).UpdateViewVisibility(Direction.TX, isVisible);
                    }
                    else if (layoutObject is ILINMessageInternal)
                    {
                        (layoutObject as ILINMessageInternal).UpdateViewVisibility(Direction.TX, isVisible);
                    }
                }
            }
            else if (layoutObject is IBnCommunicationMatrix)
            {
                isVisible = m_BnLayoutGenerator.IsViewVisible(layoutObject);
                (layoutObject as ICommunicationMatrixInternal).UpdateViewVisibility(isVisible);
            }
            else if (layoutObject is IBnGateway)
            {
                isVisible = m_BnLayoutGenerator.IsViewVisible(layoutObject);
                (layoutObject as IGatewayInternal).UpdateViewVisibility(isVisible);
            }
            return isVisible;
        }

        /// <summary>
        /// Closes the layouts that are no longer open after a reload
        /// </summary>
        private void RemoveUnloadedLayouts(Dictionary<ILayoutSupporter, Direction> openLayouts)
        {
            // For each layout captured before the reload, the current list is searched for an
            // object of the same runtime type with matching layout names. Index 0 holds the TX
            // name and index 1 the RX name. The variable direction ends up holding the side that
            // still has to be closed.
            foreach (ILayoutSupporter openLayout in openLayouts.Keys)
            {
                bool isLoaded = false;
                Direction direction = openLayouts[openLayout];
                foreach (ILayoutSupporter currentLayout in m_OpenLayoutList)
                {
                    if (openLayout.GetType() == currentLayout.GetType())
                    {
                        if (openLayout is IBnMessage)
                        {
                            // For a message open in both directions, a TX-name match leaves only
                            // RX to close, and an RX-name match leaves only TX. A TX match
                            // followed by an RX match means both sides came back, even across two
                            // different current objects. An example: if only the TX name matches,
                            // CloseLayout hides just the RX view.
                            if (openLayouts[openLayout] == Direction.Both)
                            {
                                if (string.Compare(openLayout.LayoutNames[0], currentLayout.LayoutNames[0]) == 0)
                                {
                                    direction = Direction.RX;
                                }
                                if (string.Compare(openLayout.LayoutNames[1], currentLayout.LayoutNames[1]) == 0)
                                {
                                    if (direction == Direction.RX)
                                    {
                                        isLoaded = true;
                                        break;
                                    }
                                    direction = Direction.TX;
                                }
                            }
                            else if (openLayouts[openLayout] == Direction.TX)
                            {
                                if (string.Compare(openLayout.LayoutNames[0], currentLayout.LayoutNames[0]) == 0)
                                {
                                    isLoaded = true;
                                    break;
                                }
                            }
                            else if (string.Compare(openLayout.LayoutNames[1], currentLayout.LayoutNames[1]) == 0)
                            {
                                isLoaded = true;
                                break;
                            }
                        }
                        else if (string.Compare(openLayout.LayoutNames[0], currentLayout.LayoutNames[0]) == 0)
                        {
                            isLoaded = true;
                            break;
                        }
                    }
                }
                if (!isLoaded)
                {
                    // The view is hidden through the old object, which the layout generator still
                    // tracks; direction is Both unless a partial message match narrowed it.
                    CloseLayout(openLayout, direction);
                }
            }
        }

        private void RaiseBusConfigurationReloadedEvent()
        {
            // Subscribers to the reload event are notified after the new tree is loaded and
            // restored, and before stale layouts are closed.
            if (BusConfigurationReloaded != null)
            {
                BusConfigurationReloaded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Deserializes the configuration root from a string
        /// </summary>
        private CANConfiguration CreateRoot(string configuration)
        {
            // Deserializes a fresh tree, runs its Init step and attaches the currently loaded
            // layout configuration. That configuration is null if the LayoutConfiguration property
            // has not been set yet, in which case its setter attaches it later. Exceptions are not
            // caught here.
            CANConfiguration root = null;
            XmlSerializer serializer = new XmlSerializer(typeof(CANConfiguration));
            StringReader reader = new StringReader(configuration);
            root = (CANConfiguration)serializer.Deserialize(reader);
            reader.Close();
            root.Init();
            root.LayoutConfiguration = m_LayoutConfiguration;
            return root;
        }

        public void CloseBusConfiguration()
        {
            // The internal close hides layouts, shuts down clients and runs offline processing.
            // CleanUp then nulls the collection fields, and afterwards only the lazy Gateways and
            // HostMonitoringOptions getters recreate anything.
            CloseBusConfigurationInternal(false);
            CleanUp();
        }

        /// <summary>
        /// Each collection is emptied before its field is set to null; the null checks let this run
        /// twice, once from CloseBusConfiguration and once from the finalizer.
        /// </summary>
        private void CleanUp()
        {
            if (m_Gateways != null)
            {
                (m_Gateways as IList).Clear();
                m_Gateways = null;
            }
            if (m_SlaveProcessors != null)
            {
                (m_SlaveProcessors as IList).Clear();
                m_SlaveProcessors = null;
            }
            if (m_Loggers != null)
            {
                ((ArrayList)(m_Loggers as Loggings)).Clear();
                m_Loggers = null;
            }
            if (m_Monitors != null)
            {
                (m_Monitors as IMonitorsInternal).Clear();
                m_Monitors = null;
            }
            if (m_RTMonitoringOptionsList != null)
            {
                (m_RTMonitoringOptionsList as IRTMonitoringOptionsListInternal).Clear();
                m_RTMonitoringOptionsList = null;
            }
            m_SlaveProcessors = null;
            m_MasterProcessor = null;
            m_HostMonitoringOptions = null;
            if (m_MonitoringFilters != null)
            {
                (m_MonitoringFilters as IList).Clear();
                m_MonitoringFilters = null;
            }
            // The monitoring, replay and logging receivers are dropped; the general receiver in
            // m_BusConfigurationEvents is kept.
            m_BusConfigurationMonitoringEvents = null;
            m_BusConfigurationReplayEvents = null;
            m_BusConfigurationLoggingEvents = null;
            if (m_OpenLayoutList != null)
            {
                m_OpenLayoutList.Clear();
                m_OpenLayoutList = null;
            }
            if (m_LoggingsList != null)
            {
                m_LoggingsList.Clear();
                m_LoggingsList = null;
            }
            if (m_MonitorList != null)
            {
                m_MonitorList.Clear();
                m_MonitorList = null;
            }
            if (m_ActiveLoggerList != null)
            {
                m_ActiveLoggerList.Clear();
                m_ActiveLoggerList = null;
            }
            m_Root = null;
            if (m_ControllerEnablePathVsRunningClient != null)
            {
                m_ControllerEnablePathVsRunningClient.Clear();
                m_ControllerEnablePathVsRunningClient = null;
            }
            if (m_RunningReplayList != null)
            {
                m_RunningReplayList.Clear();
                m_RunningReplayList = null;
            }
            if (m_MatrixRegisteredToWatcher != null)
            {
                m_MatrixRegisteredToWatcher.Clear();
                m_MatrixRegisteredToWatcher = null;
            }
        }

        /// <summary>
        /// The order matters. Layouts are hidden, except on reload, while m_OpenLayoutList still
        /// lists them. Monitor views and loggers then need the monitoring and logging receivers to
        /// be set if any exist. Replays are disabled next, and offline processing runs, except on
        /// reload. Only after that are the root and the data containers dropped.
        /// </summary>
        private void CloseBusConfigurationInternal(bool isReload)
        {
            if (!isReload)
            {
                CloseOpenLayouts();
            }
            CloseMonitorViews();
            DisableLoggers();
            DisableReplays();
            if (!isReload)
            {
                // On reload this step is skipped, because UpdateBusConfiguration has already run
                // the offline processing itself.
                ProcessConnectionChange(false);
            }
            m_RunningReplayList.Clear();
            m_Root = null;
            ConfigurationHelper.ResetAllDataContainers(this);
        }

        private void DisableReplays()
        {
            // The active replays are copied first, since setting Active to false can lead back
            // into OnReplayActiveStatusChanged and remove entries from the list being looped over;
            // the list is emptied afterwards either way.
            IBnReplay[] replays = new IBnReplay[m_ActiveReplayList.Count];
            m_ActiveReplayList.CopyTo(replays);
            foreach (IBnReplay replay in replays)
            {
                replay.Active = false;
            }
            m_ActiveReplayList.Clear();
        }

        private void DisableLoggers()
        {
            // Each active logger is stopped and then its serializer is removed through the logging
            // receiver, which must be set whenever an active logger exists.
            IBnLogging[] loggers = new IBnLogging[m_ActiveLoggerList.Count];
            m_ActiveLoggerList.CopyTo(loggers);
            foreach (IBnLogging logger in loggers)
            {
                logger.IsLoggingRunning = false;
                m_BusConfigurationLoggingEvents.RemoveLoggingSerializer(logger as IBnMonitoringConfigurationProvider);
            }
            m_ActiveLoggerList.Clear();
        }

        private void CloseMonitorViews()
        {
            // Each tracked monitor is stopped before its view is closed through the monitoring
            // receiver, and the list is emptied afterwards.
            IBnMonitoringConfigurationProvider[] monitors = m_MonitorList.ToArray();
            foreach (IBnMonitoringConfigurationProvider monitor in monitors)
            {
                (monitor as IBnMonitor).IsMonitoring = false;
                m_BusConfigurationMonitoringEvents.CloseMonitoringView(monitor);
            }
            m_MonitorList.Clear();
        }

        private void CloseOpenLayouts()
        {
            // After CleanUp the list is null, so this guard lets the close run on an already
            // cleaned instance.
            if (m_OpenLayoutList == null)
            {
                return;
            }
            foreach (object layoutObject in m_OpenLayoutList)
            {
                CloseLayout(layoutObject, Direction.Both);
            }
            m_OpenLayoutList.Clear();
        }

        private void CloseLayout(object objToTrack, Direction direction)
        {
            // Messages are hidden only in the requested directions that the message still reports
            // as visible; matrices, gateways and other objects have one view and are always
            // hidden.
            if (objToTrack is IBnMessage)
            {
                if ((direction == Direction.Both || direction == Direction.RX) && (objToTrack as IBnMessage).RXViewVisible)
                {
                    m_BnLayoutGenerator.HideRXView(objToTrack);
                }
                if ((direction == Direction.Both || direction == Direction.TX) && (objToTrack as IBnMessage).TXViewVisible)
                {
                    m_BnLayoutGenerator.HideTXView(objToTrack);
                }
            }
            else
            {
                m_BnLayoutGenerator.HideView(objToTrack);
            }
        }

        public void SetErrorHandler(IBnErrorHandler ErrorHandler)
        {
            // The parameter named ErrorHandler hides the type of the same name, so the static
            // handler is reached through the full path; the handler is shared by every user of
            // that type, not held per configuration.
            BusConfigurationDocument.ErrorHandler.Errorhandler = ErrorHandler;
        }

        /// <summary>
        /// Gets or sets the Global Monitoring Registry file path
        /// </summary>
        public string GlobalMonitorRegistryPath
        {
            get
            {
                return m_GlobalMonitorRegistryPath;
            }
            set
            {
                m_GlobalMonitorRegistryPath = value;
            }
        }

        /// <summary>
        /// Builds the automation objects from the configuration root
        /// </summary>
        private bool LoadConfiguration(CANConfiguration serializedObject, bool IsCreateNew)
        {
            // The method returns false and logs the error if anything throws. A null argument
            // means the tree is recreated from the stored contents. The gateway, filter, logging
            // and slave collections are emptied before the tree is wrapped in new processor
            // objects.
            bool isLoaded = true;
            try
            {
                if (serializedObject == null)
                {
                    m_Root = CreateRoot(m_BusConfigurationContents);
                }
                else
                {
                    m_Root = serializedObject;
                }

                if (m_Gateways != null)
                {
                    (m_Gateways as IList).Clear();
                }
                (m_MonitoringFilters as IList).Clear();
                ((ArrayList)(m_Loggers as Loggings)).Clear();
                ((ArrayList)(m_SlaveProcessors as Processors)).Clear();

                // A tree without a master processor leaves m_MasterProcessor as it was; a tree
                // that has one gets a fresh processor object parented to this configuration.
                if (m_Root.MasterProcessor != null)
                {
                    m_MasterProcessor = new Processor(m_Root.MasterProcessor, IsCreateNew);
                    m_MasterProcessor.Parent = this;
                }

                IBnProcessor slaveProcessor = null;
                // Each serialized slave gets its own processor object, appended in file order;
                // UpdateBusConfiguration relies on this order when it pairs old and new slaves by
                // index.
                foreach (DsBusProcessor processor in m_Root.SlaveProcessors)
                {
                    slaveProcessor = new Processor(processor, IsCreateNew);
                    slaveProcessor.Parent = this;
                    ((ArrayList)(m_SlaveProcessors as Processors)).Add(slaveProcessor);
                    m_SlaveProcessors.Parent = this;
                }

                (m_Loggers as ILoggingsInternal).UALoggingConfigs = m_Root.LoggingConfigs;
                (m_MonitoringFilters as IMonitoringFiltersInternal).UAMonitorFilters = m_Root.UAMonitorFilters;
                // The monitoring receiver is called without a null check; with no receiver set,
                // this throws, the catch turns it into a false return, and the rest of the wiring
                // is skipped.
                m_BusConfigurationMonitoringEvents.SetMonitoringVariables();
                RegisterEvents(IsCreateNew);
                // The flag is reset last, after RegisterEvents, so handlers that fire while wiring
                // and restoring do not leave a freshly loaded configuration marked as changed.
                Modified = false;
            }
            catch (Exception ex)
            {
                isLoaded = false;
                ErrorHandler.SetStackTraceMessage("Exception occured while loading the configuration " + ex.Message);
            }
            return isLoaded;
        }

        /// <summary>
        /// Hardware of the master and then of each slave is wired, then gateways, and finally
        /// monitors, loggers and filters are restored from the tree.
        /// </summary>
        private void RegisterEvents(bool IsCreateNew)
        {
            RegisterEvents(m_MasterProcessor, IsCreateNew);
            for (int index = 0; index < m_SlaveProcessors.Count; index++)
            {
                IBnProcessor processor = m_SlaveProcessors.Item(index);
                RegisterEvents(processor, IsCreateNew);
            }
            RegisterGatewayEvents();
            Restore();
        }

        private void RegisterGatewayEvents()
        {
            // The Gateways getter creates and fills the collection on the first load; on later
            // loads LoadConfiguration has emptied it, so this loop does nothing until
            // UpdateBusConfiguration repopulates it.
            for (int index = 0; index < Gateways.Count; index++)
            {
                IBnGateway gateway = Gateways.Item(index);
                (gateway as IGatewayInternal).ViewVisibleChangeEvent += OnViewVisibleChangeEvent;
                (gateway as IGatewayInternal).Restore();
            }
        }

        /// <summary>
        /// For each controller, this subscribes to filter, replay and matrix add and remove events,
        /// then handles each matrix. A matrix gets its view handler, is restored, is added to the
        /// watcher when online, and has its messages restored. The controller itself is restored
        /// last, after all its matrices.
        /// </summary>
        private void RegisterHardwareEvents(IBnHardware hardware, bool IsCreateNew)
        {
            if (hardware != null)
            {
                (hardware as IHardwareInternal).Restore();
                int controllerCount = hardware.Controllers.Count;
                for (int controllerIndex = 0; controllerIndex < controllerCount; controllerIndex++)
                {
                    IBnController controller = hardware.Controllers.Item(controllerIndex);
                    if (controller != null)
                    {
                        (controller as IControllerInternal).VisualisationFilterSettingChanged += OnVisualisationFilterSettingChanged;
                        RegisterReplayEvents(controller);
                        // The count is read once before the loop; matrices added later reach this
                        // class through the MatrixAddedEvent subscribed just below.
                        int matrixCount = controller.CommunicationMatrices.Count;
                        (controller.CommunicationMatrices as ICommunicationMatricesInternal).MatrixAddedEvent += OnMatrixAddedEvent;
                        (controller.CommunicationMatrices as ICommunicationMatricesInternal).MatrixRemovedEvent += OnMatrixRemovedEvent;
                        for (int matrixIndex = 0; matrixIndex < matrixCount; matrixIndex++)
                        {
                            IBnCommunicationMatrix matrix = controller.CommunicationMatrices.Item(matrixIndex);
                            (matrix as ICommunicationMatrixInternal).TxStatusViewVisibleChangedEvent += OnTxStatusViewVisibleChange;
                            (matrix as ICommunicationMatrixInternal).Restore();
                            AddMatrixToVariableWatcher(matrix);
                            SubscibeMessageEvents(matrix);
                        }
                        (controller as IControllerInternal).Restore();
                    }
                }
            }
        }

        private void RegisterEvents(IBnProcessor processor, bool IsCreateNew)
        {
            if (processor != null)
            {
                RegisterHardwareEvents(processor.CANHardware, IsCreateNew);
                RegisterHardwareEvents(processor.LINHardware, IsCreateNew);
            }
        }

        private void OnVisualisationFilterSettingChanged(object sender, EventArgs e)
        {
            // Changing a controller's visualisation filter counts as an unsaved change.
            Modified = true;
        }

        private void OnMatrixRemovedEvent(object sender, MatrixEventArgs e)
        {
            (e.CommunicationMatrix as ICommunicationMatrixInternal).TxStatusViewVisibleChangedEvent -= OnTxStatusViewVisibleChange;
            Modified = true;
        }

        private void OnMatrixAddedEvent(object sender, MatrixEventArgs e)
        {
            (e.CommunicationMatrix as ICommunicationMatrixInternal).TxStatusViewVisibleChangedEvent += OnTxStatusViewVisibleChange;
            SubscibeMessageEvents(e.CommunicationMatrix);
            Modified = true;
        }

        private void RegisterReplayEvents(IBnController controller)
        {
            (controller.Replays as IReplaysInternal).ReplayRemovedEvent += OnReplayRemovedEvent;
        }

        private void OnReplayRemovedEvent(object sender, ReplayEventArgs e)
        {
            // Removing a replay from a controller counts as an unsaved change.
            Modified = true;
        }

        /// <summary>
        /// Activates the given matrix on the running application
        /// </summary>
        public bool ActivateMatrix(IBnCommunicationMatrix matrixToActivate)
        {
            bool isActivated = false;
            // Activation needs a FIBEX matrix, value access and the online state; otherwise false
            // is returned without writing.
            if (matrixToActivate != null && m_ValueAccess != null && IsOnline && matrixToActivate.DataBaseType == DataBaseType.FIBEX)
            {
                try
                {
                    // The value 1 is written to the matrix's TRCSWPath first, and only if that
                    // write succeeds is its VariationValue written to TRCPath; the result is that
                    // second write, so a failed first write returns false.
                    if (m_ValueAccess.WriteValue(1, (matrixToActivate as ICommunicationMatrixInternal).TRCSWPath))
                    {
                        isActivated = m_ValueAccess.WriteValue(matrixToActivate.VariationValue, (matrixToActivate as ICommunicationMatrixInternal).TRCPath);
                    }
                }
                catch (Exception ex)
                {
                    ErrorHandler.SetStackTraceMessage("Failed to load matrix parameter." + ex.Message + Environment.NewLine + ex.StackTrace);
                }
            }
            return isActivated;
        }

        private void SubscibeMessageEvents(IBnCommunicationMatrix matrix)
        {
            // Despite the method's name, it calls Restore on each message of the matrix through
            // the internal interface matching its CAN or LIN type; messages of neither type are
            // skipped.
            int messageCount = matrix.BusMessages.Count;
            for (int index = 0; index < messageCount; index++)
            {
                IBnMessage message = matrix.BusMessages.Item(index) as IBnMessage;
                if (message is IBnCANMessage)
                {
                    (message as IMessageInternal).Restore();
                }
                if (message is IBnLINMessage)
                {
                    (message as ILINMessageInternal).Restore();
                }
            }
        }

        public IBnVariable CreateExperimentalMessage(IBnMessage thisMessage)
        {
            // The method returns null when no script engine is set, the message is null, no
            // controller is found for the message, or anything throws.
            if (m_BusNavigatorScriptEngine != null && thisMessage != null)
            {
                try
                {
                    IBnController controller = ConfigurationHelper.GetController(thisMessage);
                    if (controller != null)
                    {
                        // A variable with an empty name is bound to the message and filled by the
                        // script engine. TX direction is passed as true, and the prefix comes from
                        // the message's matrix, or is empty when it has none.
                        IBnVariable variable = new Variable(string.Empty, thisMessage);
                        string trcPrefix = GetTRCPrefixGlobal(thisMessage);
                        m_BusNavigatorScriptEngine.CreateExperimentalMessage(thisMessage.Direction == Direction.TX, trcPrefix, variable);
                        return variable;
                    }
                }
                catch (Exception ex)
                {
                    ErrorHandler.SetStackTraceMessage("Exception occured while during activation of message - " + ex.Message);
                }
            }
            return null;
        }

        public bool RemoveExperimentalMessage(IBnVariable thisVariable)
        {
            if (m_BusNavigatorScriptEngine != null && thisVariable != null)
            {
                try
                {
                    // The script engine's result is returned as is; a missing engine or variable,
                    // or an exception, gives false.
                    return m_BusNavigatorScriptEngine.RemoveExperimentalMessage(thisVariable);
                }
                catch (Exception ex)
                {
                    ErrorHandler.SetStackTraceMessage("Exception occured while during activation of message - " + ex.Message);
                }
            }
            return false;
        }

        private string GetTRCPrefixGlobal(IBnMessage bnMessage)
        {
            // The prefix stays empty when ConfigurationHelper finds no matrix for the message.
            string trcPrefix = string.Empty;
            IBnCommunicationMatrix matrix = ConfigurationHelper.GetCommunicationMatrix(bnMessage);
            if (matrix != null)
            {
                trcPrefix = (matrix as ICommunicationMatrixInternal).TRCPrefixGlobalPath;
            }
            return trcPrefix;
        }

        private void OnViewVisibleChangeEvent(object sender, EventArgs e)
        {
            // Only gateways raise this event here; other senders are ignored.
            if (sender is IBnGateway)
            {
                GatewayViewVisibleChange(sender as IBnGateway);
            }
        }

        private void GatewayViewVisibleChange(IBnGateway gateway)
        {
            // The gateway's own ViewVisible flag decides whether to show or hide its view. The
            // open list is kept free of duplicates, and any toggle counts as a change. A layout
            // generator must be set.
            if (gateway.ViewVisible)
            {
                m_BnLayoutGenerator.ShowView(gateway);
                if (!m_OpenLayoutList.Contains(gateway))
                {
                    m_OpenLayoutList.Add(gateway);
                }
            }
            else
            {
                m_BnLayoutGenerator.HideView(gateway);
                if (m_OpenLayoutList.Contains(gateway))
                {
                    m_OpenLayoutList.Remove(gateway);
                }
            }
            Modified = true;
        }

        public void OnRXViewVisibleChange(IBnMessage message)
        {
            // A message stays in m_OpenLayoutList while either direction is visible. If RX and TX
            // are both open and RX closes, the message stays because TX is still visible; when TX
            // then closes, the message is removed.
            if (message.RXViewVisible)
            {
                m_BnLayoutGenerator.ShowRXView(message);
                if (!m_OpenLayoutList.Contains(message))
                {
                    m_OpenLayoutList.Add(message);
                }
            }
            else
            {
                m_BnLayoutGenerator.HideRXView(message);
                if (m_OpenLayoutList.Contains(message) && !message.TXViewVisible)
                {
                    m_OpenLayoutList.Remove(message);
                }
            }
            Modified = true;
        }

        public void OnTXViewVisibleChange(IBnMessage message)
        {
            // This mirrors the RX handler: hiding TX removes the message from the open list only
            // if its RX view is hidden too.
            if (message.TXViewVisible)
            {
                m_BnLayoutGenerator.ShowTXView(message);
                if (!m_OpenLayoutList.Contains(message))
                {
                    m_OpenLayoutList.Add(message);
                }
            }
            else
            {
                m_BnLayoutGenerator.HideTXView(message);
                if (m_OpenLayoutList.Contains(message) && !message.RXViewVisible)
                {
                    m_OpenLayoutList.Remove(message);
                }
            }
            Modified = true;
        }

        private void OnTxStatusViewVisibleChange(object sender, EventArgs e)
        {
            IBnCommunicationMatrix matrix = sender as IBnCommunicationMatrix;
            // Without a layout generator, the change is ignored entirely, including the Modified
            // flag, unlike the message and gateway handlers.
            if (m_BnLayoutGenerator != null)
            {
                if (matrix.TXStatusViewVisible)
                {
                    m_BnLayoutGenerator.ShowView(matrix);
                    if (!m_OpenLayoutList.Contains(matrix))
                    {
                        m_OpenLayoutList.Add(matrix);
                    }
                }
                else
                {
                    m_BnLayoutGenerator.HideView(matrix);
                    if (m_OpenLayoutList.Contains(matrix))
                    {
                        m_OpenLayoutList.Remove(matrix);
                    }
                }
                Modified = true;
            }
        }

        private void PopulateGateways()
        {
            // Gateways come from the CAN hardware of the master processor and then of each slave,
            // in that order; LIN hardware adds none.
            m_Gateways.Parent = this;
            if (MasterProcessor != null && MasterProcessor.CANHardware != null)
            {
                (MasterProcessor.CANHardware as IHardwareInternal).AddGateways(m_Gateways as IList);
            }
            foreach (IBnProcessor processor in SlaveProcessors)
            {
                if (processor.CANHardware != null)
                {
                    (processor.CANHardware as IHardwareInternal).AddGateways(m_Gateways as IList);
                }
            }
        }

        /// <summary>
        /// Restores monitors, loggers and monitor filters from the configuration root
        /// </summary>
        private void Restore()
        {
            // For CAN and then LIN, a monitor entry found in the tree is handed to the existing
            // monitor. If the tree has no entry, the monitor's current entry is added to the tree
            // so the next serialization writes it. The entry is first set to null so the second
            // assignment always replaces a null, even when the same entry is assigned again.
            UAMonitor uaMonitor = m_Root.GetMonitor(ProtocolType.CAN);
            if (uaMonitor != null)
            {
                IBnMonitor canMonitor = m_Monitors.Item(ProtocolType.CAN);
                (canMonitor as IMonitorInternal).UAMonitor = null;
                (canMonitor as IMonitorInternal).UAMonitor = uaMonitor;
            }
            else
            {
                m_Root.UAMonitors.Add((m_Monitors.Item(ProtocolType.CAN) as IMonitorInternal).UAMonitor);
            }

            uaMonitor = m_Root.GetMonitor(ProtocolType.LIN);
            if (uaMonitor != null)
            {
                IBnMonitor linMonitor = m_Monitors.Item(ProtocolType.LIN);
                (linMonitor as IMonitorInternal).UAMonitor = null;
                (linMonitor as IMonitorInternal).UAMonitor = uaMonitor;
            }
            else
            {
                m_Root.UAMonitors.Add((m_Monitors.Item(ProtocolType.LIN) as IMonitorInternal).UAMonitor);
            }

            // Loggers are rebuilt next, and the monitor filters in the tree are restored through
            // ConfigurationHelper with this configuration as context.
            RestoreLogger();
            ConfigurationHelper.RestoreValidMonitorFilters(m_Root.UAMonitorFilters.MonitorFilters, this);
        }

        private void RestoreLogger()
        {
            // The logging collection is rebuilt from scratch, one Logging object per config in
            // file order. Running is always reset to false, so loaded loggers never start running
            // by themselves.
            List<UALoggingConfig> loggingConfigs = m_Root.LoggingConfigs.Loggings;
            ((ArrayList)(m_Loggers as Loggings)).Clear();
            foreach (UALoggingConfig loggingConfig in loggingConfigs)
            {
                // The enabled state is saved and cleared on the config before wrapping it, then
                // set again through the wrapper once it is parented and in the collection. For a
                // config saved as enabled, the false-to-true change therefore runs through the new
                // logging object.
                bool isEnabled = loggingConfig.Enabled;
                loggingConfig.IsLoggingRunning = false;
                if (isEnabled)
                {
                    loggingConfig.Enabled = false;
                }
                ILoggingInternal logging = new Logging(loggingConfig.ProtocolType);
                (logging as IBnLogging).Parent = this;
                logging.UALoggingConfig = loggingConfig;
                ((ArrayList)(m_Loggers as Loggings)).Add(logging);
                (logging as IBnLogging).Enabled = isEnabled;
            }
        }

        public void Dispose()
        {
        }

        public void SyncMonitorWithReplay(bool replayStatus)
        {
            // Starting a replay passes true to every monitor with a view. A stop is passed on only
            // when no replay in m_RunningReplayList still reports running: with two replays
            // running, stopping one leaves the monitors untouched.
            bool noReplayRunning = true;
            if (!replayStatus)
            {
                foreach (IBnReplay replay in m_RunningReplayList)
                {
                    if (replay.IsReplayRunning)
                    {
                        noReplayRunning = false;
                        break;
                    }
                }
            }

            if (noReplayRunning || replayStatus)
            {
                IBnMonitoringConfigurationProvider[] monitors = m_MonitorList.ToArray();
                foreach (IBnMonitoringConfigurationProvider monitor in monitors)
                {
                    IMonitorInternal monitorInternal = (IMonitorInternal)monitor;
                    monitorInternal.SyncWithReplayStatus(replayStatus);
                }
            }
        }

        public IbnSDFInformationInternal SDFInfo
        {
            get
            {
                // Any exception while reading the SDF data returns null, the same value as having
                // no tree; the setter silently does nothing without a tree.
                try
                {
                    if (m_Root != null)
                    {
                        return m_Root.SDFInformation.SDFPersistInfo;
                    }
                    return null;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                if (m_Root != null)
                {
                    m_Root.SDFInformation.SDFPersistInfo = value;
                }
            }
        }

        public object ReadValue(string variablePath)
        {
            // The method returns null when no value access is set, the read reports failure, or
            // the read value itself is null.
            object result = null;
            if (m_ValueAccess != null)
            {
                object value = null;
                if (m_ValueAccess.ReadValue(out value, variablePath) && value != null)
                {
                    result = value;
                }
            }
            return result;
        }

        public bool WriteValue(object valueToWrite, string variablePath)
        {
            // There is no null check here, so SetValueAccess must have been called before writing.
            return m_ValueAccess.WriteValue(valueToWrite, variablePath);
        }

        public void SetScriptEngine(IBnBusNavigatorScriptEngine ScriptEngine)
        {
            m_BusNavigatorScriptEngine = ScriptEngine;
        }

        public void RaiseLayoutNameMacrosChagedEvent(string txLayoutName, string rxLayoutName)
        {
            // Names are stored and the event is raised only when someone subscribes; without
            // subscribers the call changes nothing, not even Modified.
            if (LayoutNameChanged != null)
            {
                // The macro setters ignore empty or null names, so passing one empty name changes
                // only the other one, while the event still carries both values as given.
                RXMacroName = rxLayoutName;
                TXMacroName = txLayoutName;
                LayoutNameChanged(this, new LayoutMacroChangedEventArgs(txLayoutName, rxLayoutName));
                Modified = true;
            }
        }

        public string RXMacroName
        {
            get
            {
                // Reading or writing the macro names needs a loaded tree.
                return m_Root.UALayoutNameConfig.RXName;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    m_Root.UALayoutNameConfig.RXName = value;
                }
            }
        }

        public string TXMacroName
        {
            get
            {
                return m_Root.UALayoutNameConfig.TXName;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    m_Root.UALayoutNameConfig.TXName = value;
                }
            }
        }

        public bool OnReplayRunningStateChanged(IBnReplay replay, bool state)
        {
            bool result = false;
            try
            {
                // Calls to the replay receiver are bracketed by ReplayConfigurationChanging and
                // Changed. Starting requires the online state and the receiver's approval.
                // Stopping online asks the receiver, while stopping offline reports success
                // without calling it. m_RunningReplayList follows only approved changes.
                if (m_BusConfigurationReplayEvents != null && replay != null)
                {
                    m_BusConfigurationReplayEvents.ReplayConfigurationChanging();
                    if (state)
                    {
                        if (m_IsOnline)
                        {
                            result = m_BusConfigurationReplayEvents.ReplayEnabled(replay);
                            if (result && !m_RunningReplayList.Contains(replay))
                            {
                                m_RunningReplayList.Add(replay);
                            }
                        }
                        else
                        {
                            // A start request while offline is refused without asking the
                            // receiver.
                            result = false;
                        }
                    }
                    else if (m_IsOnline)
                    {
                        result = m_BusConfigurationReplayEvents.ReplayDisabled(replay);
                        if (result && m_RunningReplayList.Contains(replay))
                        {
                            m_RunningReplayList.Remove(replay);
                        }
                    }
                    else
                    {
                        result = true;
                    }
                    m_BusConfigurationReplayEvents.ReplayConfigurationChanged();
                }
            }
            catch (Exception ex)
            {
                string action = state ? "start " : "stop ";
                ErrorHandler.SetStackTraceMessage(" Unable to " + action + " replay - " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
            return result;
        }

        public bool OnReplayActiveStatusChanged(IBnReplay replay, bool activateState)
        {
            bool result = false;
            try
            {
                if (m_BusConfigurationReplayEvents != null && replay != null)
                {
                    // Activation is possible only online and is tracked once in
                    // m_ActiveReplayList; deactivation asks the receiver in both states. Modified
                    // is set even when an offline activation was refused.
                    if (activateState)
                    {
                        if (m_IsOnline)
                        {
                            result = m_BusConfigurationReplayEvents.AddReplay(replay);
                            if (result && !m_ActiveReplayList.Contains(replay))
                            {
                                m_ActiveReplayList.Add(replay);
                            }
                        }
                    }
                    else
                    {
                        result = m_BusConfigurationReplayEvents.RemoveReplay(replay);
                        if (result && m_ActiveReplayList.Contains(replay))
                        {
                            m_ActiveReplayList.Remove(replay);
                        }
                    }
                    Modified = true;
                }
            }
            catch (Exception ex)
            {
                string action = activateState ? "start " : "stop ";
                ErrorHandler.SetStackTraceMessage(" Unable to " + action + " replay - " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
            return result;
        }

        public bool UpdateReplay(IBnReplay replay, ReplayClientUpdateType updateType)
        {
            if (m_BusConfigurationReplayEvents != null && replay != null)
            {
                try
                {
                    // Any exception from the receiver is swallowed and reported as false.
                    return m_BusConfigurationReplayEvents.UpdateReplay(replay, updateType);
                }
                catch
                {
                }
            }
            return false;
        }

        public bool OnMonitorStateChanged(IBnMonitoringConfigurationProvider monitor, bool state)
        {
            bool result = false;
            try
            {
                // Starting a monitor while online enables it at the receiver and counts one
                // running client for each controller enable path it uses. Stopping undoes that.
                // ChangedMonitoringConfiguration is sent from the finally block, so every Changing
                // is matched even when an exception occurs.
                if (m_BusConfigurationMonitoringEvents != null && monitor != null)
                {
                    m_BusConfigurationMonitoringEvents.MonitoringConfigurationChanging();
                    try
                    {
                        if (state)
                        {
                            if (m_IsOnline)
                            {
                                (m_BusConfigurationEvents as IBnBusConfigurationMonitoringEvents).MonitoringEnabled(monitor);
                                foreach (string controllerEnablePath in monitor.MonitoringConfig.ControllerEnablePath)
                                {
                                    // An example of the counts: a monitor on paths P1 and P2 plus
                                    // a logger on P1 gives P1 = 2 and P2 = 1. Stopping the monitor
                                    // leaves P1 = 1 and removes P2, so IsMonitoring is false for
                                    // the P2 controller.
                                    UpdateMonitorVar(controllerEnablePath, MonitorVarAction.Increment);
                                }
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            try
                            {
                                (m_BusConfigurationEvents as IBnBusConfigurationMonitoringEvents).MonitoringDisabled(monitor);
                                result = true;
                            }
                            catch
                            {
                            }
                            // If disabling at the receiver failed while online, the counts are
                            // kept and false is returned. Offline, the counts are decremented
                            // anyway, and missing keys are ignored because going offline already
                            // cleared them.
                            if (result || !IsOnline)
                            {
                                foreach (string controllerEnablePath in monitor.MonitoringConfig.ControllerEnablePath)
                                {
                                    UpdateMonitorVar(controllerEnablePath, MonitorVarAction.Decrement);
                                }
                                result = true;
                            }
                        }
                        Modified = true;
                    }
                    finally
                    {
                        m_BusConfigurationMonitoringEvents.MonitoringConfigurationChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                string action = state ? "start " : "stop ";
                ErrorHandler.SetStackTraceMessage(" Unable to " + action + " monitor - " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
            return result;
        }

        public bool OnMonitorViewVisibleChanged(IBnMonitoringConfigurationProvider monitor, bool viewState, string monitorName, object parent)
        {
            bool result = false;
            try
            {
                if (m_BusConfigurationMonitoringEvents != null && monitor != null)
                {
                    // Views are only opened or closed for monitors with a monitoring config.
                    // Showing adds the monitor to m_MonitorList and subscribes to its name changes
                    // once, since the Contains check guards both.
                    if (monitor.MonitoringConfig != null)
                    {
                        if (viewState)
                        {
                            (m_BusConfigurationEvents as IBnBusConfigurationMonitoringEvents).ShowMonitoringView(monitor);
                            if (!m_MonitorList.Contains(monitor))
                            {
                                m_MonitorList.Add(monitor);
                                (monitor as IMonitorInternal).MonitorNameChanged += BusConfiguration_MonitorNameChanged;
                            }
                        }
                        else
                        {
                            (m_BusConfigurationEvents as IBnBusConfigurationMonitoringEvents).CloseMonitoringView(monitor);
                            if (m_MonitorList.Contains(monitor))
                            {
                                m_MonitorList.Remove(monitor);
                            }
                        }
                        result = true;
                    }
                    // Any request with a valid receiver and monitor counts as a change, even when
                    // the monitor had no config and false is returned.
                    Modified = true;
                }
            }
            catch (Exception ex)
            {
                result = false;
                string action = viewState ? "show " : "close";
                ErrorHandler.SetStackTraceMessage(" Unable to " + action + " monitor view- " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
            return result;
        }

        private void BusConfiguration_MonitorNameChanged(object sender, MonitorNameChangedEventArgs e)
        {
            (m_BusConfigurationEvents as IBnBusConfigurationMonitoringEvents).UpdateMonitoringViewName(sender as IBnMonitoringConfigurationProvider, e.OldName, e.NewName);
        }

        public bool OnLoggerActiveStatusChanged(IBnLogging logger, bool activateState)
        {
            bool result = false;
            try
            {
                // Activating or deactivating a logger creates or removes its serializer at the
                // logging receiver and updates m_ActiveLoggerList. This works online and offline
                // and does not touch Modified or the running counts.
                if (m_BusConfigurationLoggingEvents != null && logger != null && (logger as IBnMonitoringConfigurationProvider).MonitoringConfig != null)
                {
                    if (activateState)
                    {
                        m_BusConfigurationLoggingEvents.CreateLoggingSerializer(logger as IBnMonitoringConfigurationProvider);
                        if (!m_ActiveLoggerList.Contains(logger))
                        {
                            m_ActiveLoggerList.Add(logger);
                        }
                    }
                    else
                    {
                        m_BusConfigurationLoggingEvents.RemoveLoggingSerializer(logger as IBnMonitoringConfigurationProvider);
                        if (m_ActiveLoggerList.Contains(logger))
                        {
                            m_ActiveLoggerList.Remove(logger);
                        }
                    }
                    result = true;
                }
            }
            catch (Exception ex)
            {
                result = false;
                string action = activateState ? "activate" : "de-actiavte";
                ErrorHandler.SetStackTraceMessage(" Unable to " + action + " logger- " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
            return result;
        }

        private void UpdateMonitorVar(string controllerMonitorVarPath, MonitorVarAction action)
        {
            // Only the increment and decrement actions change the counts; any other action value
            // does nothing.
            if (action == MonitorVarAction.Increment)
            {
                IncrementMonitorVar(controllerMonitorVarPath);
            }
            else if (action == MonitorVarAction.Decrement)
            {
                DecrementMonitorVar(controllerMonitorVarPath);
            }
        }

        private void DecrementMonitorVar(string controllerMonitorVarPath)
        {
            // A count that drops to zero removes its key, so a key being present always means at
            // least one client uses that controller; decrementing an unknown path is ignored.
            if (m_ControllerEnablePathVsRunningClient.ContainsKey(controllerMonitorVarPath))
            {
                m_ControllerEnablePathVsRunningClient[controllerMonitorVarPath]--;
                if (m_ControllerEnablePathVsRunningClient[controllerMonitorVarPath] == 0)
                {
                    m_ControllerEnablePathVsRunningClient.Remove(controllerMonitorVarPath);
                }
            }
        }

        private void IncrementMonitorVar(string controllerMonitorVarPath)
        {
            // The first client on a path adds the key with count 1; later clients raise it by one.
            if (m_ControllerEnablePathVsRunningClient.ContainsKey(controllerMonitorVarPath))
            {
                m_ControllerEnablePathVsRunningClient[controllerMonitorVarPath]++;
            }
            else
            {
                m_ControllerEnablePathVsRunningClient.Add(controllerMonitorVarPath, 1);
            }
        }

        public bool OnLoggerRunningStateChanged(IBnLogging logger, bool state)
        {
            bool result = false;
            try
            {
                // This follows the same rules as OnMonitorStateChanged: starting requires the
                // online state, the counts follow the logger's controller enable paths, and the
                // Changed notification is sent from finally. Unlike monitors, logger state changes
                // do not set Modified.
                if (m_BusConfigurationLoggingEvents != null && logger != null)
                {
                    m_BusConfigurationLoggingEvents.LoggingConfigurationChanging();
                    try
                    {
                        if (state)
                        {
                            if (m_IsOnline)
                            {
                                m_BusConfigurationLoggingEvents.LoggingEnabled(logger as IBnMonitoringConfigurationProvider);
                                foreach (string controllerEnablePath in (logger as IBnMonitoringConfigurationProvider).MonitoringConfig.ControllerEnablePath)
                                {
                                    UpdateMonitorVar(controllerEnablePath, MonitorVarAction.Increment);
                                }
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            try
                            {
                                m_BusConfigurationLoggingEvents.LoggingDisabled(logger as IBnMonitoringConfigurationProvider);
                                result = true;
                            }
                            catch
                            {
                            }
                            // A failed disable at the receiver keeps the counts only while online;
                            // offline the counts are decremented and true is returned.
                            if (result || !IsOnline)
                            {
                                foreach (string controllerEnablePath in (logger as IBnMonitoringConfigurationProvider).MonitoringConfig.ControllerEnablePath)
                                {
                                    UpdateMonitorVar(controllerEnablePath, MonitorVarAction.Decrement);
                                }
                                result = true;
                            }
                        }
                    }
                    finally
                    {
                        m_BusConfigurationLoggingEvents.LoggingConfigurationChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                string action = state ? "start" : "stop";
                ErrorHandler.SetStackTraceMessage(" Unable to " + action + " logger- " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
            return result;
        }

        public void OnItemSelected(object item)
        {
            // Selection is forwarded to the general receiver when one is set.
            if (m_BusConfigurationEvents != null)
            {
                m_BusConfigurationEvents.OnItemSelected(item);
            }
        }

        public bool IsMonitoring(IBnController controller)
        {
            // With no controller given, this reports whether any controller has a running client.
            // Otherwise it looks up the controller's monitoring enable TRC path in the counts, and
            // a missing path gives false.
            if (controller == null)
            {
                return m_ControllerEnablePathVsRunningClient.Count > 0;
            }
            return controller.VariableInfo != null && controller.VariableInfo.MonitoringEnable != null &&
                controller.VariableInfo.MonitoringEnable.TrcPath != null &&
                m_ControllerEnablePathVsRunningClient.ContainsKey(controller.VariableInfo.MonitoringEnable.TrcPath);
        }

        public bool IsReplayRunning
        {
            get
            {
                // Only replays the receiver approved through OnReplayRunningStateChanged are
                // listed here; any of them still running makes this true.
                foreach (IBnReplay replay in m_RunningReplayList)
                {
                    if (replay.IsReplayRunning)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public string SystemName
        {
            get
            {
                // The system name is the tree's GroupName, or empty when nothing is loaded.
                if (m_Root != null)
                {
                    return m_Root.GroupName;
                }
                return string.Empty;
            }
        }

        public NavigatorTreeType TreeType
        {
            get
            {
                return m_TreeType;
            }
            set
            {
                m_TreeType = value;
            }
        }

        public void UpdateLayout(object item, Direction direction)
        {
            // Without a layout generator, nothing happens and the item is not tracked. For
            // messages, RX refreshes the RX view and any other direction refreshes the TX view,
            // but only if that view is already visible. The view is then shown, and the item is
            // added to m_OpenLayoutList once.
            if (m_BnLayoutGenerator != null)
            {
                if (item is IBnMessage)
                {
                    if (direction == Direction.RX)
                    {
                        if (CanUpdateMessageRXView(item))
                        {
                            m_BnLayoutGenerator.UpdateRXView(item);
                        }
                        m_BnLayoutGenerator.ShowRXView(item);
                    }
                    else
                    {
                        if (CanUpdateMessageTXView(item))
                        {
                            m_BnLayoutGenerator.UpdateTXView(item);
                        }
                        m_BnLayoutGenerator.ShowTXView(item);
                    }
                }
                else
                {
                    // Matrices, gateways and other items are refreshed only when their view both
                    // exists and is visible, and are shown in every case.
                    if (m_BnLayoutGenerator.IsViewAvailable(item) && m_BnLayoutGenerator.IsViewVisible(item))
                    {
                        m_BnLayoutGenerator.UpdateView(item);
                    }
                    m_BnLayoutGenerator.ShowView(item);
                }

                if (!m_OpenLayoutList.Contains(item))
                {
                    m_OpenLayoutList.Add(item);
                }
            }
        }

        private bool CanUpdateMessageRXView(object item)
        {
            // A CAN message's RX view is refreshed when visible; a LIN message's only when it
            // exists and is visible. Other message types return false, so their view is shown
            // without a refresh.
            bool canUpdate = false;
            if (item is IBnMessage)
            {
                if ((item as IBnMessage).MessageType == MessageType.CAN)
                {
                    canUpdate = m_BnLayoutGenerator.IsRXViewVisible(item);
                }
                else if ((item as IBnMessage).MessageType == MessageType.LIN)
                {
                    canUpdate = m_BnLayoutGenerator.IsRXViewAvailable(item) && m_BnLayoutGenerator.IsRXViewVisible(item);
                }
            }
            return canUpdate;
        }

        private bool CanUpdateMessageTXView(object item)
        {
            bool canUpdate = false;
            if (item is IBnMessage)
            {
                // The TX check matches the RX one, except that LINEventTriggered messages are also
                // handled like LIN messages.
                if ((item as IBnMessage).MessageType == MessageType.CAN)
                {
                    canUpdate = m_BnLayoutGenerator.IsTXViewVisible(item);
                }
                else if ((item as IBnMessage).MessageType == MessageType.LIN || (item as IBnMessage).MessageType == MessageType.LINEventTriggered)
                {
                    canUpdate = m_BnLayoutGenerator.IsTXViewAvailable(item) && m_BnLayoutGenerator.IsTXViewVisible(item);
                }
            }
            return canUpdate;
        }

        public IBnBusNavigatorScriptEngine BusNavigatorScriptEngine
        {
            get
            {
                return m_BusNavigatorScriptEngine;
            }
        }

        public IBnLayoutGenerator LayoutGenerator
        {
            get
            {
                return m_BnLayoutGenerator;
            }
        }

        public IBnMonitor AddMonitor(ProtocolType protocolType)
        {
            // Monitors are added through the collection property, which is null after CleanUp.
            return Monitors.Add(protocolType);
        }

        public IBnLogging AddLogging(ProtocolType protocolType)
        {
            // Loggings are added through the collection property, which is null after CleanUp.
            return Loggings.Add(protocolType);
        }

        public IBnMonitoringFilter AddFilter(ProtocolType protocolType)
        {
            // Filters are added through the collection property, which is null after CleanUp.
            return MonitoringFilters.Add(protocolType);
        }

        /// <summary>
        /// Gets or sets the collection of monitors.
        /// </summary>
        public IBnMonitors Monitors
        {
            get
            {
                return m_Monitors;
            }
            set
            {
                // A replacement monitors collection must be non-null and is reparented here;
                // Restore expects it to hold one CAN and one LIN monitor.
                if (value != null)
                {
                    m_Monitors = value;
                    m_Monitors.Parent = this;
                }
                else
                {
                    throw new System.ArgumentNullException();
                }
            }
        }

        public string GetInstrumentDisplayName(string variableName)
        {
            string displayName = null;
            // The method returns null without a tree, without a layout configuration, or when
            // DisplayNames has no entry for the variable name.
            if (m_Root != null && m_Root.LayoutConfiguration != null)
            {
                DisplayName entry = m_Root.LayoutConfiguration.DisplayNames[variableName];
                if (entry != null)
                {
                    displayName = entry.Name;
                }
            }
            return displayName;
        }

        public void SetInstrumentDisplayName(string variableName, string newDisplayName)
        {
            // Only an existing entry is renamed; an unknown variable name is ignored and no new
            // entry is created.
            if (m_Root != null && m_Root.LayoutConfiguration != null)
            {
                DisplayName entry = m_Root.LayoutConfiguration.DisplayNames[variableName];
                if (entry != null)
                {
                    entry.Name = newDisplayName;
                }
            }
        }

        public bool MonitorNameInUse(string newName)
        {
            // The monitoring receiver is called without a null check, so SetBusConfigurationEvents
            // must have supplied one.
            return (m_BusConfigurationEvents as IBnBusConfigurationMonitoringEvents).MonitorNameInUse(newName);
        }

        /// <summary>
        /// Gets or sets the layout configuration file
        /// </summary>
        public string LayoutConfiguration
        {
            get
            {
                return m_LayoutConfileFile;
            }
            set
            {
                // Assigning the current path again does nothing. A different path must name an
                // existing file, or FileNotFoundException is thrown. The file is read only while
                // no layout configuration is loaded, so once one has loaded, a later different
                // path changes neither the loaded data nor the stored path.
                if (value != m_LayoutConfileFile)
                {
                    if (!File.Exists(value))
                    {
                        throw new FileNotFoundException(value);
                    }
                    if (m_LayoutConfiguration == null)
                    {
                        try
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(LayoutConfiguration));
                            using (StreamReader reader = new StreamReader(value))
                            {
                                // The deserialized layout configuration is also handed to the
                                // current tree, and to every tree created later through
                                // CreateRoot.
                                m_LayoutConfiguration = (LayoutConfiguration)serializer.Deserialize(reader);
                                reader.Close();
                            }
                            if (m_Root != null)
                            {
                                m_Root.LayoutConfiguration = m_LayoutConfiguration;
                            }
                            // The path is recorded only after a successful load; on failure the
                            // error is traced, and the next assignment of the same path tries to
                            // load again.
                            m_LayoutConfileFile = value;
                        }
                        catch (Exception ex)
                        {
                            ErrorHandler.SetStackTraceMessage("Unable to load the layout configuration " + value + " - " + ex.Message);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
