/*
 * Holds the FlexRay hardware of a processor, with its controllers built from a Configuration by
 * FlexCfgConverter in either sparse or full form. The constructor sets defaults and then calls
 * LoadInitialState, which imports in the requested mode. Load and Unload import again in full or
 * sparse mode and replace Controllers. They then reparent every controller, flip the loaded flag,
 * raise a structure-changed event and mark the owning configuration modified. A progress bar wraps
 * each switch and is stopped in a finally block. When an import yields no controllers, the current
 * controllers and the flag stay as they were.
 */
using System;
using torneTec.BusNavigator.Accessor;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.FLEXRAY;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services.ProgressbarService;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Extensions;
using torneTec.BusNavigator.BusConfigurationManager.Converter.FlexRay;
using torneTec.BusNavigator.BusConfigurationManager.Properties;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using torneTec.BusNavigator.Data.Model.UserObjects;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;
using torneTec.BusNavigator.Internal;
using torneTec.BusNavigator.Services.ErrorService;
using Severity = torneTec.BusNavigator.Services.ErrorService.Severity;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    public class DelayedFLXHardware : IHardware, IBnNamedObject, IBnObject, IHardwareInternal, IBnUniqueIdentifier, IMonitorSupport, ILoggerSupport, IMonitoringFilterSupport, IDelayLoadable
    {
        /// <summary>
        /// Kept so Load and Unload can import again from the same source; its SourceFileName also
        /// labels logged import errors.
        /// </summary>
        private readonly Configuration configuration;
        /// <summary>
        /// Used only by the constructor's import; Load and Unload pass their own fixed mode.
        /// </summary>
        private readonly bool sparseLoad;
        /// <summary>
        /// Starts as the inverse of sparseLoad and is changed afterwards only by a successful Load
        /// or Unload.
        /// </summary>
        private bool loaded;

        public DelayedFLXHardware(Processor processor, Configuration configuration, bool sparseLoad)
        {
            this.configuration = configuration;
            this.sparseLoad = sparseLoad;
            Parent = processor;
            Name = "RT-FLEXRAYHW";
            HardwareType = ProtocolType.FlexRay;
            BusType = BusType.FlexRay;
            Controllers = new Controllers(this);
            Filters = new MonitoringFilters(this, new UserObjectRenamer());
            Loggings = new Loggings(this, new UserObjectRenamer());
            Monitors = new Monitors(this, new UserObjectRenamer());
            VariableInfo = new FlexRayHardwareVariableInfo(this);
            UniqueObjectIdentifier = null;
            MonitoringHostServiceId = 0;
            GUID = string.Empty;
            // Must come last, because it reads Parent and configuration and may replace the empty
            // Controllers created above.
            LoadInitialState();
        }

        public IVersion BlocksetVersion { get; private set; }
        public BusType BusType { get; set; }
        public IControllers Controllers { get; set; }
        public IMonitoringFilters Filters { get; set; }
        public IBaseGateways Gateways { get; set; }
        public ILoggings Loggings { get; set; }
        public int MonitoringHostServiceId { get; set; }
        public IMonitors Monitors { get; set; }
        public IHardwareVariableInfo VariableInfo { get; set; }
        public string GUID { get; private set; }
        public ProtocolType HardwareType { get; private set; }

        public void Restore()
        {
        }

        public string UniqueObjectIdentifier { get; set; }

        public object Parent { get; set; }
        public string Name { get; set; }


        private void LoadInitialState()
        {
            // Set before the import, so Loaded reflects the requested mode even if the import
            // fails and the empty Controllers stay in place.
            loaded = !sparseLoad;

            // Without a Processor parent nothing is imported and Controllers stays the empty
            // collection.
            if (Parent is Processor processor) {
                var controllers = GetFlexrayHardwareFromConfiguration(processor, configuration, sparseLoad);
                if (controllers != null) {
                    // Both the collection and each controller point back to this hardware, so
                    // parent lookups from a controller reach this object.
                    controllers.Parent = this;
                    foreach (var controller in controllers) {
                        controller.Parent = this;
                    }

                    Controllers = controllers;
                }
            }
        }

        public bool Loaded { get { return this.loaded; } }

        public void Load()
        {
            var description = string.Format(Properties.Resource.LoadBusConfiguration, "FlexRay");
            // Whatever happens below, including the early return, the finally block stops this
            // progress.
            IProgress progress = BusNavigatorServiceProvider.GetService<IProgressBarService>().Start(100, description);
            progress.Step(5);
            try {
                // When already loaded, the only effect is the progress bar being shown and
                // stopped.
                if (!this.loaded) {
                    if (Parent is Processor processor) {
                        progress.Step(30);
                        // Passing false requests full data regardless of the sparseLoad field.
                        var controllers = GetFlexrayHardwareFromConfiguration(processor, configuration, false);
                        if (controllers != null) {
                            controllers.Parent = this;
                            foreach (var controller in controllers) {
                                controller.Parent = this;
                            }

                            Controllers = controllers;
                        }
                        else {
                            // A null result means the import threw or returned no controllers.
                            // Returning here leaves loaded false and raises no event.
                            return;
                        }
                    }

                    progress.Step(60);
                    // The flag changes before the event fires, so handlers see Loaded as true. If
                    // Parent is not a Processor, the flag is still set without any import.
                    this.loaded = true;
                    this.GetParent<IBusConfigurationInternal>().ObjectModelEvents.OnObjectStructureChanged(new ObjectModelEventHandlerArgs(Parent, null));

                    // Modified is set only when an IBusConfigurationBase ancestor exists.
                    var base_config = this.GetParent<IBusConfigurationBase>();
                    if (base_config != null)
                    {
                        base_config.Modified = true;
                    }
                }
            }
            finally {
                BusNavigatorServiceProvider.GetService<IProgressBarService>().Stop(progress);
            }
        }

        public void Unload()
        {
            var description = string.Format(Properties.Resource.UnloadBusConfiguration, "FlexRay");
            IProgress progress = BusNavigatorServiceProvider.GetService<IProgressBarService>().Start(100, description);
            progress.Step(5);
            try {
                // Mirrors Load with the opposite mode: it acts only when loaded and imports with
                // sparse set to true.
                if (this.loaded) {
                    if (Parent is Processor processor) {
                        progress.Step(30);
                        var controllers = GetFlexrayHardwareFromConfiguration(processor, configuration, true);
                        if (controllers != null) {
                            controllers.Parent = this;
                            foreach (var controller in controllers) {
                                controller.Parent = this;
                            }

                            Controllers = controllers;
                        }
                        else {
                            // A failed sparse import keeps the full controllers and leaves loaded
                            // true.
                            return;
                        }
                    }

                    progress.Step(60);
                    // Cleared before the event so listeners see Loaded as false.
                    this.loaded = false;
                    this.GetParent<IBusConfigurationInternal>().ObjectModelEvents.OnObjectStructureChanged(new ObjectModelEventHandlerArgs(Parent, null));

                    var base_config = this.GetParent<IBusConfigurationBase>();
                    if (base_config != null)
                    {
                        base_config.Modified = true;
                    }
                }
            }
            finally {
                BusNavigatorServiceProvider.GetService<IProgressBarService>().Stop(progress);
            }
        }

        /// <summary>
        /// Builds a new converter on each call and returns the Controllers of its import result.
        /// Any exception is caught and logged as an Error with code 1157 against the source file.
        /// In that case null is returned, so callers never see the exception.
        /// </summary>
        private static IControllers GetFlexrayHardwareFromConfiguration(IProcessor processor, Configuration configuration, bool sparseLoad)
        {
            IControllers controllers = null;
            try {
                var hwReader = new FlexCfgConverter(processor, configuration, sparseLoad);
                controllers = hwReader.Import().Controllers;
            }
            catch (Exception ex) {
                BusNavigatorServiceProvider.GetService<IErrorMessageService>().AddToLogView(
                    1157, Severity.Error, configuration.SourceFileName, ex.Message + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
            }
            return controllers;
        }
    }
}
