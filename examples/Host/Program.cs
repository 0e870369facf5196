// The host's part: registers the services, creates the bus configuration with its processor, calls the component
// on the file named on the command line and prints the resulting tree and the logged messages.
//   flexray|can|lin <file> [--sparse] [load|unload ...]
using System.Collections;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationManager;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services.MonitorService;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services.ProgressbarService;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using torneTec.BusNavigator.Services.ErrorService;

if (args.Length < 2)
{
    Console.Error.WriteLine("usage: Host flexray|can|lin <file> [--sparse] [load|unload ...]");
    return 1;
}

BusNavigatorServiceProvider.Register<IErrorMessageService>(new ErrorMessageService { Output = Console.Out });
BusNavigatorServiceProvider.Register<IProgressBarService>(new ProgressBarService());
BusNavigatorServiceProvider.Register<ILoggerMonitorReplayService>(new LoggerMonitorReplayService());

var busConfiguration = new BusConfiguration("BusConfiguration");
Processor processor = busConfiguration.AddProcessor("Processor");
bool sparse = args.Contains("--sparse");
var manager = new BusConfigurationManagerImpl(busConfiguration, null);
switch (args[0])
{
    case "flexray":
        processor.HardwareList.Add(new DelayedFLXHardware(processor, Configuration.FromFile(args[1]), sparse));
        break;
    case "can":
        manager.LoadBaseDBCConfiguration(args[1], sparse);
        break;
    case "lin":
        manager.LoadBaseLINConfiguration(args[1], sparse);
        break;
    default:
        throw new ArgumentException($"unknown command '{args[0]}'");
}

IHardware hardware = processor.Hardwares.FirstOrDefault();
Print(processor, 0, []);

foreach (string action in args.Skip(2).Where(a => a is "load" or "unload"))
{
    Console.WriteLine($"--- {action}");
    if (action == "load")
    {
        ((IDelayLoadable)hardware).Load();
    }
    else
    {
        ((IDelayLoadable)hardware).Unload();
    }

    Print(processor, 0, []);
}

return 0;

// Prints a named object with its identifying values, the TRC paths of its variables and its children.
static void Print(object node, int depth, HashSet<object> seen)
{
    if (node == null || !seen.Add(node))
    {
        return;
    }

    string indent = new(' ', depth * 2);
    if (node is IBnNamedObject named && node is not IVariable)
    {
        var details = new[] { "ID", "Identifier", "Timing", "SlotId", "BaseCycle", "CycleRepetition", "Direction", "MessageType", "Length" }
            .Select(p => (p, v: node.GetType().GetProperty(p)?.GetValue(node)))
            .Where(x => x.v != null && !(x.v is string s && s.Length == 0) && !(x.v is Enum e && Convert.ToInt32(e) == 0))
            .Select(x => $"{x.p}='{x.v}'");
        Console.WriteLine($"{indent}{node.GetType().Name} '{named.Name}' {string.Join(" ", details)}".TrimEnd());
        depth++;
        indent += "  ";
    }

    foreach (var property in node.GetType().GetProperties().Where(p => p.Name != "Parent" && p.GetIndexParameters().Length == 0))
    {
        object value = property.GetValue(node);
        if (value is IVariable variable)
        {
            Console.WriteLine($"{indent}{property.Name}: {variable.TrcPath}");
        }
        else if (value is IEnumerable items and not string)
        {
            foreach (object item in items)
            {
                Print(item, depth, seen);
            }
        }
        else if (value is IBnObject)
        {
            Print(value, depth, seen);
        }
    }
}
