/*
 * Sets up, for each test, the services that the bus configuration code looks up and a bus
 * configuration with one processor. Services go into the static BusNavigatorServiceProvider and
 * overwrite the previous test's registrations, which is why the assembly attribute turns off
 * parallel test runs.
 */
using torneTec.BusNavigator.Accessor;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services.MonitorService;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services.ProgressbarService;
using torneTec.BusNavigator.Services.ErrorService;
using torneTec.BusNavigator.Services.GlobalSettingsService;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BusConfigurationManager.Tests;

/// <summary>
/// What the host does before it calls the component: registers the services and creates the bus configuration
/// with its processor.
/// </summary>
internal sealed class TestHost
{
    public TestHost()
    {
        // Property initializers run before this body, so Errors and GlobalSettings already exist
        // when they are registered. Tests later read or change these same instances.
        BusNavigatorServiceProvider.Register<IErrorMessageService>(Errors);
        BusNavigatorServiceProvider.Register<IProgressBarService>(new ProgressBarService());
        BusNavigatorServiceProvider.Register<IBusAccessManager>(new BusAccessManager());
        BusNavigatorServiceProvider.Register<IGlobalSettingsService>(GlobalSettings);
        BusNavigatorServiceProvider.Register<ILoggerMonitorReplayService>(new LoggerMonitorReplayService());
        // The processor is created only after the services are registered.
        Processor = BusConfiguration.AddProcessor("Processor");
    }

    public ErrorMessageService Errors { get; } = new();

    public GlobalSettingsService GlobalSettings { get; } = new();

    public BusConfiguration BusConfiguration { get; } = new("BusConfiguration");

    public Processor Processor { get; }

    /// <summary>
    /// Builds a path relative to the working directory, for example Data("Lin", "LinConfig.xml")
    /// gives Data/Lin/LinConfig.xml.
    /// </summary>
    public static string Data(params string[] parts) => Path.Combine(["Data", .. parts]);
}
