/*
 * Converts the user objects of a bus configuration (monitoring filters, monitors, loggings and
 * replays) and the loaded state of delay-loadable hardware to and from BNVSerialization entries,
 * and can strip those objects from a live configuration. GetSerialization walks the tree from the
 * root through each processor's hardware down to controllers and filters, and builds flat lists.
 * RestoreSerialization resolves each entry's Accessor back to a parent node through GetItemSafe
 * and attaches a new instance with SilentAdd. Restores run with tree events suppressed and report
 * each changed parent once at the end. CloseUserConfiguredObjects reuses the same tree walks to
 * collect objects before it removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationManager.SerializationV4;
using BusConfigurationManager.Messages;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Extensions;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using torneTec.BusNavigator.Data.Model.UserObjects;
using IReplay = torneTec.BusNavigator.Data.Model.UserObjects.Interfaces.IReplay;
using Monitor = torneTec.BusNavigator.BusConfigurationManager.SerializationV4.Monitor;
using Replay = torneTec.BusNavigator.BusConfigurationManager.SerializationV4.Replay;
using ProtocolType = torneTec.BusNavigator.Data.Model.Bus.Enums.ProtocolType;
using Severity = torneTec.BusNavigator.Services.ErrorService.Severity;
using torneTec.BusNavigator.Business.Enums;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using System.Text.RegularExpressions;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services.MonitorService;
using torneTec.BusNavigator.Services.ErrorService;
using torneTec.BusNavigator.Services.GlobalSettingsService;
using torneTec.Common.MessageHandler;
using torneTec.BusNavigator.Accessor;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Helper
{
    /// <summary>
    /// Every member of this class is static; the only shared state is the three message-source
    /// fields below.
    /// </summary>
    public class SerializationHelper
    {
        /// <summary>
        /// These three values identify the sender when CreateAndSubmitMessage builds its message
        /// handler, and nothing in this class reassigns them.
        /// </summary>
        private static int mainModuleNumber = 71; // BusNavigator
        private static string messageModuleName = "BusNavigator";
        private static int subModuleNumber = 0;
        /// <summary>
        /// Precondition: busConfiguration must also implement IBusConfigurationInternal, or the
        /// cast below throws InvalidCastException. Each Restore call returns the parents it changed
        /// or the hardware it loaded, and the same node may appear several times.
        /// </summary>
        public static bool RestoreSerialization(IBusConfiguration busConfiguration, BNVSerialization serialization)
        {
            IBusConfigurationInternal busConfigurationInternal = (IBusConfigurationInternal)busConfiguration;
            // Tree events are held back while objects are added, so that listeners are not
            // notified once per SilentAdd. The collected parents are announced after the flag is
            // cleared again.
            busConfigurationInternal.ObjectModelEvents.SuppressTreeEvents = true;

            // restore the parent nodes
            List<object> updatedNods = new List<object>();

            // Filters are restored first so that they already sit in their parents when the later
            // monitor, logger and replay entries are resolved, because those accessors may address
            // a filter.
            updatedNods.AddRange(RestoreFilters(busConfiguration, serialization.Filter));

            updatedNods.AddRange(RestoreMonitors(busConfiguration, serialization.Monitor));

            updatedNods.AddRange(RestoreLoggers(busConfiguration, serialization.Logger));

            updatedNods.AddRange(RestoreReplays(busConfiguration, serialization.Replay));

            // Delay-loadable hardware is brought into its recorded loaded state after all user
            // objects are attached.
            updatedNods.AddRange(RestoreLoadableHardwares(busConfiguration, serialization));

            busConfigurationInternal.ObjectModelEvents.SuppressTreeEvents = false;

            // Distinct collapses repeats. For example, two monitors restored on the same
            // controller add that controller twice, but only one ObjectStructureChanged event
            // fires for it.
            foreach (var updatedNode in updatedNods.Distinct())
            {
                busConfigurationInternal.ObjectModelEvents.OnObjectStructureChanged(new ObjectModelEventHandlerArgs(updatedNode));
            }
            // Callers receive false on every path through this method, whatever was restored.
            return false;
        }

        /// <summary>
        /// Chooses which IDelayLoadable hardware to Load according to which of the two recorded
        /// lists are null. loadAbleHardwares starts as every delay-loadable hardware of every
        /// processor and is narrowed down to the hardware that no list mentions. That remaining
        /// hardware is loaded only when the global EnableDelayedLoad setting is off. When
        /// LoadedConfigurationsInternal is null but NotLoadedConfigurations is not, none of the
        /// three branches matches and nothing is loaded.
        /// </summary>
        private static IEnumerable<object> RestoreLoadableHardwares(IBusConfiguration busConfiguration, BNVSerialization serialization)
        {
            List<object> updatedNodes = new List<object>();
            List<IDelayLoadable> loadAbleHardwares = busConfiguration.Processors.SelectMany(processor => processor.Hardwares.OfType<IDelayLoadable>()).ToList();
            // With no recorded lists, the global setting alone decides. If delayed loading is off,
            // every unloaded delay-loadable hardware is loaded; if it is on, nothing changes.
            if (serialization.LoadedConfigurationsInternal == null && serialization.NotLoadedConfigurations == null)
            {
                IGlobalSettingsService globalservice = BusNavigatorServiceProvider.GetService<IGlobalSettingsService>();
                if (!globalservice.EnableDelayedLoad)
                {
                    foreach (IDelayLoadable loadAbleHardware in loadAbleHardwares)
                    {
                        if (!loadAbleHardware.Loaded)
                        {
                            loadAbleHardware.Load();
                            updatedNodes.Add(loadAbleHardware);
                        }
                    }
                }
                return updatedNodes;
            }


            // When only the loaded list exists, the listed hardware is loaded regardless of the
            // global setting, and the rest falls back to that setting.
            if (serialization.LoadedConfigurationsInternal != null && serialization.NotLoadedConfigurations == null)
            {
                List<LoadedConfiguration> missingConfiguration = new List<LoadedConfiguration>();
                foreach (LoadedConfiguration loadedConfiguration in serialization.LoadedConfigurationsInternal)
                {
                    // Entries whose accessor does not resolve, or resolves to something that is
                    // not IDelayLoadable, are skipped.
                    IDelayLoadable loadableHardware = GetItemSafe(loadedConfiguration.Name, loadedConfiguration.Accessor, busConfiguration) as IDelayLoadable;
                    if (loadableHardware != null && !loadableHardware.Loaded)
                    {
                        loadableHardware.Load();
                        missingConfiguration.Add(loadedConfiguration);
                        updatedNodes.Add(loadableHardware);
                    }
                }

                // Only entries that were loaded just now are removed from the candidates. Listed
                // hardware that was already loaded stays in the list, but the Loaded check below
                // skips it.
                foreach (LoadedConfiguration configuration in missingConfiguration)
                {
                    IDelayLoadable loadableHardware = GetItemSafe(configuration.Name, configuration.Accessor, busConfiguration) as IDelayLoadable;
                    if (loadableHardware != null)
                    {
                        loadAbleHardwares.Remove(loadableHardware);
                    }
                }

                if (loadAbleHardwares.Any())
                {
                    IGlobalSettingsService globalservice = BusNavigatorServiceProvider.GetService<IGlobalSettingsService>();
                    if (!globalservice.EnableDelayedLoad)
                    {
                        foreach (IDelayLoadable loadAbleHardware in loadAbleHardwares)
                        {
                            if (!loadAbleHardware.Loaded)
                            {
                                loadAbleHardware.Load();
                                updatedNodes.Add(loadAbleHardware);
                            }
                        }
                    }
                }
            }

            // When both lists exist, hardware named in NotLoadedConfigurations is also removed
            // from the candidates, so it stays unloaded even when delayed loading is off. Example
            // with hardware A, B and C, loaded list [A], not-loaded list [B] and delayed loading
            // off: the first loop loads A, B is excluded, and the fallback loads C.
            if (serialization.LoadedConfigurationsInternal != null && serialization.NotLoadedConfigurations != null)
            {
                List<LoadedConfiguration> inLoadedConfiguration = new List<LoadedConfiguration>();
                foreach (LoadedConfiguration configuration in serialization.LoadedConfigurationsInternal)
                {
                    IDelayLoadable loadableHardware = GetItemSafe(configuration.Name, configuration.Accessor, busConfiguration) as IDelayLoadable;
                    if (loadableHardware != null && !loadableHardware.Loaded)
                    {
                        loadableHardware.Load();
                        inLoadedConfiguration.Add(configuration);
                        updatedNodes.Add(loadableHardware);
                    }
                }

                foreach (LoadedConfiguration configuration in inLoadedConfiguration)
                {
                    IDelayLoadable loadableHardware = GetItemSafe(configuration.Name, configuration.Accessor, busConfiguration) as IDelayLoadable;
                    if (loadableHardware != null)
                    {
                        loadAbleHardwares.Remove(loadableHardware);
                    }
                }

                foreach (LoadedConfiguration configuration in serialization.NotLoadedConfigurations)
                {
                    IDelayLoadable loadableHardware = GetItemSafe(configuration.Name, configuration.Accessor, busConfiguration) as IDelayLoadable;
                    if (loadableHardware != null)
                    {
                        loadAbleHardwares.Remove(loadableHardware);
                    }
                }

                if (loadAbleHardwares.Any())
                {
                    IGlobalSettingsService globalservice = BusNavigatorServiceProvider.GetService<IGlobalSettingsService>();
                    if (!globalservice.EnableDelayedLoad)
                    {
                        foreach (IDelayLoadable loadAbleHardware in loadAbleHardwares)
                        {
                            if (!loadAbleHardware.Loaded)
                            {
                                loadAbleHardware.Load();
                                updatedNodes.Add(loadAbleHardware);
                            }
                        }
                    }
                }
            }
            return updatedNodes;
        }

        /// <summary>
        /// Unlike the other restores, replays are attached without checking the root's hardware bus
        /// type. An entry whose accessor does not lead to an IReplaySupport node is dropped without
        /// any message.
        /// </summary>
        private static IEnumerable<object> RestoreReplays(IBusConfiguration busConfiguration,
            List<Replay> serializationReplay)
        {
            List<object> updatedNodes = new List<object>();
            foreach (Replay replayV3 in serializationReplay)
            {
                IReplaySupport parent = GetItemSafe(replayV3.Name, replayV3.Accessor, busConfiguration) as IReplaySupport;
                if (parent != null)                
                {
                    IReplay replay = replayV3.GetBnInstance(parent);
                    // The parent is collected so that RestoreSerialization can announce the change
                    // once events are enabled again.
                    parent.Replays.SilentAdd(replay);

                    updatedNodes.Add(parent);
                }
            }
            return updatedNodes;
        }

        /// <summary>
        /// Rebuilds loggings from their serialized form. An entry is kept only if its accessor
        /// resolves to an ILoggerSupport node. When that node is the configuration root, the root's
        /// processors must also carry hardware of the logger's bus type; otherwise the user is told
        /// the object was removed.
        /// </summary>
        private static IEnumerable<object> RestoreLoggers(IBusConfiguration busConfiguration,
            List<Logger> loggers)
        {
            List<object> updatedNodes = new List<object>();

            foreach (Logger logger in loggers)
            {
                // get the parent node of the Logger
                object parent = GetItemSafe(logger.Name, logger.Accessor, busConfiguration);

                // if the parent supports loggers then ...
                ILoggerSupport loggerSupport = parent as ILoggerSupport;
                if (loggerSupport != null)
                {
                    // has to check whether base is busconfiguration or filter object with configuration
                    if (parent is IBusConfiguration configuration)
                    {
                        // check whether the base configuration has the necessary hardware
                        ProtocolType hardwareType = logger.ProtocolType.MapEnum<ProtocolType>();
                        // The serialized protocol enum is mapped onto the model's ProtocolType and
                        // then to a bus type for the hardware check.
                        if (configuration.Processors.HasHardwareWithBusType(hardwareType.ToBusType()))
                        {
                            updatedNodes.Add(GetUpdatedLoggerSupport(logger, loggerSupport));
                        }
                        else
                        {
                            // The logger is not restored; a message carrying its name is submitted
                            // instead.
                            CreateAndSubmitMessage(logger.Name);
                        }
                    }
                    else
                    {
                        // Parents below the root, such as hardware, controllers or filters, are
                        // accepted without a bus-type check.
                        updatedNodes.Add(GetUpdatedLoggerSupport(logger, loggerSupport));
                    }
                }

            }

            return updatedNodes;
        }

        /// <summary>
        /// Applies the same resolution and root hardware check as RestoreLoggers to monitors.
        /// GetUpdatedMonitorSupport also restores the saved view settings.
        /// </summary>
        private static IEnumerable<object> RestoreMonitors(IBusConfiguration busConfiguration,
            IList<Monitor> monitors)
        {
            List<object> updatedNodes = new List<object>();

            foreach (Monitor monitor in monitors)
            {
                // get the parent node of the monitor
                object parent = GetItemSafe(monitor.Name, monitor.Accessor, busConfiguration);

                // if the parent supports monitors then ...
                IMonitorSupport monitorSupport = parent as IMonitorSupport;
                if (monitorSupport != null)
                {
                    // has to check whether base is busconfiguration or filter object with configuration
                    if (parent is IBusConfiguration configuration)
                    {
                        // check whether the base configuration has the necessary hardware
                        ProtocolType hardwareType = monitor.ProtocolType.MapEnum<ProtocolType>();
                        if (configuration.Processors.HasHardwareWithBusType(hardwareType.ToBusType()))
                        {
                            updatedNodes.Add(GetUpdatedMonitorSupport(monitor, monitorSupport));
                        }
                        else
                        {
                            CreateAndSubmitMessage(monitor.Name);
                        }
                    }
                    else
                    {
                        updatedNodes.Add(GetUpdatedMonitorSupport(monitor, monitorSupport));
                    }  
                }

            }

            return updatedNodes;
        }



        /// <summary>
        /// Returns the filter-support parents that received a filter. Parents that are not
        /// IMonitoringFilterSupport get nothing, and neither do root parents that lack matching
        /// hardware.
        /// </summary>
        private static IEnumerable<object> RestoreFilters(IBusConfiguration busConfiguration,
            IList<Filter> filters)
        {
            List<object> updatedNodes = new List<object>();

            foreach (Filter filter in filters)
            {
                // get the parent node of the filter
                object parent = GetItemSafe(filter.Name, filter.Accessor, busConfiguration);

                // if the parent supports filters then ...
                IMonitoringFilterSupport filterSupport = parent as IMonitoringFilterSupport;
                if (filterSupport != null)
                {
                    // has to check whether base is busconfiguration or filter object with configuration
                    if (parent is IBusConfiguration configuration)
                    {
                        // check whether the base configuration has the necessary hardware
                        ProtocolType hardwareType = filter.ProtocolType.MapEnum<ProtocolType>();
                        if (configuration.Processors.HasHardwareWithBusType(hardwareType.ToBusType()))
                        {
                            updatedNodes.Add(GetUpdatedFilterSupport(filter, filterSupport));
                        }
                        else
                        {
                            CreateAndSubmitMessage(filter.Name);
                        }
                    }
                    else
                    {
                        updatedNodes.Add(GetUpdatedFilterSupport(filter, filterSupport));
                    }
                }

            }


            return updatedNodes;
        }

        /// <summary>
        /// Builds a new message handler from the static module fields on every call, then submits
        /// IDS_USEROBJECT_REMOVED with the object's name. If the factory returns null, the message
        /// is silently dropped.
        /// </summary>
        private static void CreateAndSubmitMessage(string name)
        {
            IMessageHandler handler = MessageHandlerFactory.CreateMessageHandler(mainModuleNumber,
                                                                        subModuleNumber,
                                                                        messageModuleName);

            handler?.SubmitMessage(new IDS_USEROBJECT_REMOVED(name));
        }

        /// <summary>
        /// Turns bus statistics off on a logging when its feature validator reports the feature as
        /// unavailable, and discards the error detail from that check. This method only ever clears
        /// the flag and never sets it.
        /// </summary>
        private static void DisableBusStatisticsIfFeatureIsNotAvailable(ILogging logging)
        {
            IFeatureValidatorFactory factory = BusNavigatorServiceProvider.GetService<ILoggerMonitorReplayService>().GetFeatureValidatorFactory();
            if (!factory.GetBusStatisticValidator(logging).IsBusStatisticFeatureAvailable(out IErrorMessage _))
            {
                logging.HostLoggingOptions.EnableBusStatistics = false;
            }
        }

        /// <summary>
        /// Creates the monitor instance for its parent and attaches the restored view settings when
        /// some were saved; otherwise MonitorSetting keeps whatever GetBnInstance produced. It then
        /// adds the monitor and returns the parent so the caller can report that parent as changed.
        /// </summary>
        private static object GetUpdatedMonitorSupport(Monitor monitor, IMonitorSupport support)
        {
            IMonitor monitorInstance = monitor.GetBnInstance(support);
            if (monitor.MonitoringViewSettings != null)
            {
                monitorInstance.MonitorSetting = monitor.MonitoringViewSettings.GetBnMonitorSettingInstance(monitorInstance);
            }

            support.Monitors.SilentAdd(monitorInstance);
            return support;
        }

        /// <summary>
        /// Returns the parent rather than the new filter, because RestoreSerialization announces
        /// structure changes on parents.
        /// </summary>
        private static object GetUpdatedFilterSupport(Filter filter, IMonitoringFilterSupport filterSupport)
        {
            IMonitoringFilter filterInstance = filter.GetBnInstance(filterSupport);
            filterSupport.Filters.SilentAdd(filterInstance);
            return filterSupport;
        }

        /// <summary>
        /// Bus statistics are adjusted before the logging joins its parent, so it is added with its
        /// final setting.
        /// </summary>
        private static object GetUpdatedLoggerSupport(Logger logger, ILoggerSupport loggerSupport)
        {
            ILogging loggingInstance = logger.GetBnInstance(loggerSupport);
            DisableBusStatisticsIfFeatureIsNotAvailable(loggingInstance);
            loggerSupport.Loggings.SilentAdd(loggingInstance);
            return loggerSupport;
        }

        /// <summary>
        /// Second lookup used only on eTMC350 systems. The accessor text from /Controllers/ up to
        /// the last /" is rewritten to the LIN-Controller path, and the lookup is retried. Example:
        /// /Controllers/Ctrl 1/"Mon" becomes /Controllers/LIN-Controller/"Mon". Because .* is
        /// greedy, the match runs to the last /" in the string. If the replacement changes nothing,
        /// null is returned.
        /// </summary>
        private static object GetItemSafeCheckForMigrationCondition(string objectName, string accessor, IBusConfiguration busConfiguration)
        {
            if (busConfiguration.SystemType == SystemType.eTMC350)
            {
                string regexPattern = "/Controllers/.*/\"";
                string replacement = "/Controllers/LIN-Controller/\"";
                string migratedAccessor = Regex.Replace(accessor, regexPattern, replacement);
                if (migratedAccessor != accessor)
                {
                    // If the retried lookup also yields null, GetItemSafe comes back here with the
                    // migrated accessor. Replacing it again gives the same string, so the
                    // recursion stops after one extra level.
                    return GetItemSafe(objectName, migratedAccessor, busConfiguration);
                }
            }

            return default;
        }

        

        /// <summary>
        /// Resolves an accessor path to a node through IBusAccessManager, and falls back to the
        /// eTMC350 migration when the direct lookup returns null. Any exception is logged as a
        /// warning with the item name and the outer and inner exception messages joined together.
        /// Null is then returned, so callers simply skip the entry.
        /// </summary>
        private static object GetItemSafe(string itemName, string accessor, IBusConfiguration busConfiguration)
        {
            object node = default(object);

            try
            {
                node = ServiceProviderHelper.GetService<IBusAccessManager>().GetItem(accessor, busConfiguration) ?? GetItemSafeCheckForMigrationCondition(itemName, accessor, busConfiguration);
            }
            catch (Exception e)
            {
                IErrorMessageService errorService = BusNavigatorServiceProvider.GetService<IErrorMessageService>();
                errorService.AddToLogView(2019, Severity.Warning, itemName, e.Message + (e.InnerException != null ? e.InnerException.Message : string.Empty));
            }

            return node;
        }

        /// <summary>
        /// Get the whole serialization tree
        /// </summary>
        public static BNVSerialization GetSerialization(IBusConfiguration busConfiguration)
        {
            // Filters are collected from the root, the hardware and the controllers. The monitor
            // and logging lists also include objects hosted on those collected filters.
            List<IMonitoringFilter> monitoringFilters = new List<IMonitoringFilter>();
            GetMonitoringFilters(busConfiguration, ref monitoringFilters);

            List<IMonitor> monitors = new List<IMonitor>();
            GetMonitors(busConfiguration, ref monitors);

            List<ILogging> loggings = new List<ILogging>();
            GetLoggings(busConfiguration, ref loggings);

            List<IReplay> replays = new List<IReplay>();
            GetReplays(busConfiguration, ref replays);

            // Every list is set to an empty list, so a configuration without user objects
            // serializes empty collections rather than nulls.
            BNVSerialization serialization = new BNVSerialization();
            serialization.Filter = new List<Filter>();
            serialization.Monitor = new List<Monitor>();
            serialization.Logger = new List<Logger>();
            serialization.Replay = new List<Replay>();
            serialization.LoadedConfigurationsInternal = new List<LoadedConfiguration>();
            serialization.NotLoadedConfigurationsInternal = new List<LoadedConfiguration>();

            foreach (IMonitoringFilter filter in monitoringFilters)
            {
                serialization.Filter.Add(new Filter(filter));
            }

            foreach (IMonitor monitor in monitors)
            {
                Monitor monitorV3 = new Monitor(monitor);
                // Serializing changes the live model. A monitor without settings gets a new
                // MonitorSetting, and the settings are resynced from the control before being
                // copied into MonitoringViewSettings.
                if (monitor.MonitorSetting == null)
                {
                    monitor.MonitorSetting = new MonitorSetting(monitor);
                }
                monitor.MonitorSetting.ResyncFromControl(monitor);
                monitorV3.MonitoringViewSettings = new MonitoringViewSettings(monitor.MonitorSetting);

                serialization.Monitor.Add(monitorV3);
            }

            foreach (ILogging logging in loggings)
            {
                serialization.Logger.Add(new Logger(logging));
            }

            foreach (IReplay replay in replays)
            {
                serialization.Replay.Add(new Replay(replay));
            }

            // Only IDelayLoadable hardware appears in either list, and other hardware is recorded
            // in neither. The processor in the anonymous pair is dropped again by Select.
            IEnumerable<IHardware> loadedHardwares = busConfiguration.Processors.SelectMany(processor => processor.Hardwares, (processor, hardware) => new { processor, hardware }).Where(a => a.hardware is IDelayLoadable && ((IDelayLoadable)a.hardware).Loaded).Select(a => a.hardware);
            IEnumerable<IHardware> nonLoadedHardwares = busConfiguration.Processors.SelectMany(processor => processor.Hardwares, (processor, hardware) => new { processor, hardware }).Where(a => a.hardware is IDelayLoadable && !((IDelayLoadable)a.hardware).Loaded).Select(a => a.hardware);
            foreach (IHardware configuration in loadedHardwares)
            {
                serialization.LoadedConfigurationsInternal.Add(new LoadedConfiguration(configuration));
            }
            foreach (IHardware configuration in nonLoadedHardwares)
            {
                serialization.NotLoadedConfigurationsInternal.Add(new LoadedConfiguration(configuration));
            }

            return serialization;
        }


        /// <summary>
        /// The replay walk covers the root, each processor's hardware, each hardware's controllers
        /// and each controller's filters. The overload is picked by static type, so each level
        /// calls the next one down. This walk does not visit filters attached directly to the root
        /// or to hardware.
        /// </summary>
        private static void GetReplays(IBusConfiguration node, ref List<IReplay> list)
        {
            if (node is IReplaySupport replays)
            {
                foreach (IReplay replay in replays.Replays)
                {
                    list.Add(replay);
                }
            }

            foreach (var processor in node.Processors)
            {
                foreach (IHardware hardware in processor.Hardwares)
                {
                    GetReplays(hardware, ref list);
                }
            }
        }

        private static void GetReplays(IHardware node, ref List<IReplay> list)
        {
            if (node is IReplaySupport replays)
            {
                foreach (IReplay replay in replays.Replays)
                {
                    list.Add(replay);
                }
            }

            foreach (IController controller in node.Controllers)
            {
                GetReplays(controller, ref list);
            }
        }

        private static void GetReplays(IController node, ref List<IReplay> list)
        {
            if (node is IReplaySupport replays)
            {
                foreach (IReplay replay in replays.Replays)
                {
                    list.Add(replay);
                }
            }

            foreach (IMonitoringFilter filter in node.Filters)
            {
                GetReplays(filter, ref list);
            }
        }

        private static void GetReplays(IMonitoringFilter node, ref List<IReplay> list)
        {
            if (node is IReplaySupport replays)
            {
                foreach (IReplay replay in replays.Replays)
                {
                    list.Add(replay);
                }
            }
        }

        /// <summary>
        /// Collects loggings from the root, from every hardware and controller, and then from every
        /// filter found by GetMonitoringFilters that supports loggers. Filter loggings are gathered
        /// only here at the root level, because the hardware and controller overloads do not look
        /// at filters.
        /// </summary>
        private static void GetLoggings(IBusConfiguration node, ref List<ILogging> list)
        {
            if (node is ILoggerSupport loggings)
            {
                foreach (ILogging logging in loggings.Loggings)
                {
                    list.Add(logging);
                }
            }

            // get loggings from all hardware
            foreach (IProcessor processor in node.Processors)
            {
                foreach (IHardware hardware in processor.Hardwares)
                {
                    GetLoggings(hardware, ref list);
                }
            }
            
            // A separate filter list is built so that loggings hosted by filters on the root,
            // hardware or controllers are included.
            List<IMonitoringFilter> filters = new List<IMonitoringFilter>();
            GetMonitoringFilters(node, ref filters);

            foreach (IMonitoringFilter filter in filters)
            {
                if (filter is ILoggerSupport)
                {
                    foreach (ILogging logging in ((ILoggerSupport)filter).Loggings)
                    {
                        list.Add(logging);
                    }
                }
            }
        }

        private static void GetLoggings(IHardware node, ref List<ILogging> list)
        {
            if (node is ILoggerSupport loggings)
            {
                foreach (ILogging logging in loggings.Loggings)
                {
                    list.Add(logging);
                }
            }

            // get loggings from all Controllers in the hardware
            foreach (IController controller in node.Controllers)
            {
                GetLoggings(controller, ref list);
            }
        }

        private static void GetLoggings(IController node, ref List<ILogging> list)
        {
            if (node is ILoggerSupport loggings)
            {
                foreach (ILogging logging in loggings.Loggings)
                {
                    list.Add(logging);
                }
            }
        }


        /// <summary>
        /// Mirrors GetLoggings for monitors, including monitors hosted by filters. The list comes
        /// out in this order: root, then hardware and their controllers, then filters.
        /// GetSerialization writes the monitors in the same order.
        /// </summary>
        private static void GetMonitors(IBusConfiguration node, ref List<IMonitor> list)
        {
            if (node is IMonitorSupport monitors)
            {
                foreach (IMonitor monitor in monitors.Monitors)
                {
                    list.Add(monitor);
                }
            }

            // get monitors from all hardware
            foreach (IProcessor processor in node.Processors)
            {
                foreach (IHardware hardware in processor.Hardwares)
                {
                    GetMonitors(hardware, ref list);
                }
            }

            List<IMonitoringFilter> filters = new List<IMonitoringFilter>();
            GetMonitoringFilters(node, ref filters);

            foreach (IMonitoringFilter filter in filters)
            {
                if (filter is IMonitorSupport)
                {
                    foreach (IMonitor monitor in (filter as IMonitorSupport).Monitors)
                    {
                        list.Add(monitor);
                    }
                }
            }
        }

        private static void GetMonitors(IHardware node, ref List<IMonitor> list)
        {
            if (node is IMonitorSupport monitors)
            {
                foreach (IMonitor monitor in monitors.Monitors)
                {
                    list.Add(monitor);
                }
            }

            // get monitors from all Controllers in the hardware
            foreach (IController controller in node.Controllers)
            {
                GetMonitors(controller, ref list);
            }
        }

        private static void GetMonitors(IController node, ref List<IMonitor> list)
        {
            if (node is IMonitorSupport monitors)
            {
                foreach (IMonitor monitor in monitors.Monitors)
                {
                    list.Add(monitor);
                }
            }
        }

        /// <summary>
        /// Gathers filters held directly by the root, by each hardware and by each controller.
        /// Filters are not searched inside other filters.
        /// </summary>
        private static void GetMonitoringFilters(IBusConfiguration node, ref List<IMonitoringFilter> list)
        {
            if (node is IMonitoringFilterSupport monitoringFilters)
            {
                foreach (IMonitoringFilter filter in monitoringFilters.Filters)
                {
                    list.Add(filter);
                }
            }

            foreach (IProcessor processor in node.Processors)
            {
                foreach (IHardware hardware in processor.Hardwares)
                {
                    GetMonitoringFilters(hardware, ref list);
                }
            }
        }

        private static void GetMonitoringFilters(IHardware node, ref List<IMonitoringFilter> list)
        {
            if (node is IMonitoringFilterSupport monitoringFilters)
            {
                foreach (IMonitoringFilter filter in monitoringFilters.Filters)
                {
                    list.Add(filter);
                }
            }

            foreach (IController controller in node.Controllers)
            {
                GetMonitoringFilters(controller, ref list);
            }
        }

        private static void GetMonitoringFilters(IController node, ref List<IMonitoringFilter> list)
        {
            if (node is IMonitoringFilterSupport monitoringFilters)
            {
                foreach (IMonitoringFilter filter in monitoringFilters.Filters)
                {
                    list.Add(filter);
                }
            }
        }

        /// <summary>
        /// Removes all user objects from the configuration. Filters are removed last because
        /// monitors and loggings on filters are found through GetMonitoringFilters, and replays on
        /// filters through each controller's filters. Removing filters first would hide those
        /// objects from the earlier passes.
        /// </summary>
        public static void CloseUserConfiguredObjects(IBusConfiguration node)
        {
            // close monitors
            CloseMonitors(node);

            // close loggers
            CloseLoggers(node);

            // close replays
            CloseReplays(node);

            // close filters
            CloseFilters(node);
        }

        /// <summary>
        /// Monitors are first copied into a list and then removed, so no parent's collection is
        /// changed while it is being enumerated.
        /// </summary>
        private static void CloseMonitors(IBusConfiguration node)
        {
            List<IMonitor> monitors = new List<IMonitor>();
            GetMonitors(node, ref monitors);

            // Each parent's Monitors must be the concrete Monitors collection, otherwise the cast
            // throws before SilentRemove runs.
            foreach (IMonitor monitor in monitors)
            {
                ((Monitors)((IMonitorSupport)monitor.Parent).Monitors).SilentRemove(monitor);
            }
        }

        /// <summary>
        /// Enabled loggings are switched off before removal. Each parent's Loggings collection must
        /// be the concrete Loggings type for the SilentRemove cast to succeed.
        /// </summary>
        private static void CloseLoggers(IBusConfiguration node)
        {
            List<ILogging> loggings = new List<ILogging>();
            GetLoggings(node, ref loggings);
            foreach (ILogging logging in loggings)
            {
                if (logging.Enabled)
                {
                    logging.Enabled = false;
                }

                ((Loggings)((ILoggerSupport)logging.Parent).Loggings).SilentRemove(logging);
            }
        }

        /// <summary>
        /// Active replays are deactivated before they are detached from their IReplaySupport
        /// parent.
        /// </summary>
        private static void CloseReplays(IBusConfiguration node)
        {
            List<IReplay> replays = new List<IReplay>();
            GetReplays(node, ref replays);
            foreach (IReplay replay in replays)
            {
                if (replay.Active)
                {
                    replay.Active = false;
                }

                ((IReplaySupport)replay.Parent).Replays.SilentRemove(replay);
            }
        }

        /// <summary>
        /// Each filter is detached from its own parent, whether that parent is the root, a hardware
        /// or a controller.
        /// </summary>
        private static void CloseFilters(IBusConfiguration node)
        {
            List<IMonitoringFilter> monitoringFilters = new List<IMonitoringFilter>();
            GetMonitoringFilters(node, ref monitoringFilters);

            foreach (IMonitoringFilter monitoringFilter in monitoringFilters)
            {
                ((IMonitoringFilterSupport)monitoringFilter.Parent).Filters.SilentRemove(monitoringFilter);
            }
        }
    }
}
