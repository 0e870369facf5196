// The host's part: registers the services, creates the bus configuration with its processor, calls the component
// on the file named on the command line and prints the resulting tree, the user objects and the logged messages.
//   flexray|can|lin|cbdi|fibex <file> [--sparse] [--user-data <file>] [load|unload|save|update <file>|check|close ...]
using System.Collections;
using torneTec.BusNavigator.Accessor;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationManager;
using torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex;
using torneTec.BusNavigator.BusConfigurationManager.Helper;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services.MonitorService;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Services.ProgressbarService;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using torneTec.BusNavigator.Services.ErrorService;
using torneTec.BusNavigator.Services.GlobalSettingsService;

// The command needs a bus kind and a file, so with fewer than two arguments the usage is printed
// and the run ends with exit code 1.
if (args.Length < 2)
{
    Console.Error.WriteLine("usage: Host flexray|can|lin|cbdi|fibex <file> [--sparse] [--user-data <file>] [load|unload|save|update <file>|check|close ...]");
    return 1;
}

// This one error service writes to the console and is used in two ways: it is registered below,
// and it is handed to each ErrorMessageDisplayer for the cbdi load and update.
var errors = new ErrorMessageService { Output = Console.Out };
// The services are registered on the static provider before any configuration is loaded, so the
// loads, actions and prints below can look them up there.
BusNavigatorServiceProvider.Register<IErrorMessageService>(errors);
BusNavigatorServiceProvider.Register<IProgressBarService>(new ProgressBarService());
BusNavigatorServiceProvider.Register<ILoggerMonitorReplayService>(new LoggerMonitorReplayService());
BusNavigatorServiceProvider.Register<IBusAccessManager>(new BusAccessManager());
BusNavigatorServiceProvider.Register<IGlobalSettingsService>(new GlobalSettingsService());

// Every bus kind works on this single processor: flexray and fibex attach hardware to it directly,
// while the other kinds load through the manager.
var busConfiguration = new BusConfiguration("BusConfiguration");
Processor processor = busConfiguration.AddProcessor("Processor");
bool sparse = args.Contains("--sparse");
int userDataIndex = Array.IndexOf(args, "--user-data");
var manager = new BusConfigurationManagerImpl(busConfiguration, userDataIndex > 0 ? args[userDataIndex + 1] : null);
switch (args[0])
{
    case "flexray":
        // FlexRay bypasses the manager: the delayed hardware is built from the file and added to
        // the processor's list directly.
        processor.HardwareList.Add(new DelayedFLXHardware(processor, Configuration.FromFile(args[1]), sparse));
        break;
    case "can":
        manager.LoadBaseDBCConfiguration(args[1], sparse);
        break;
    case "lin":
        manager.LoadBaseLINConfiguration(args[1], sparse);
        break;
    case "cbdi":
        manager.LoadBaseConfiguration(args[1], sparse, new ErrorMessageDisplayer(errors));
        break;
    case "fibex":
        // For fibex, the same file is first registered as the processor's variable description
        // file and the service is published. Then the converter imports hardware from it, and that
        // hardware is added only when the import returns one.
        var variableDescriptions = new VariableDescriptionInfoService();
        variableDescriptions.Register(processor, args[1]);
        BusNavigatorServiceProvider.Register<IFlexRayVariableDescriptionInfoService>(variableDescriptions);
        var imported = new VarDescConverter(Configuration.FromFile(args[1])).ImportHardware(processor);
        if (imported != null)
        {
            processor.HardwareList.Add(imported);
        }

        break;
    default:
        // An unknown bus kind ends the run with an exception, not with exit code 1.
        throw new ArgumentException($"unknown command '{args[0]}'");
}

PrintAll();
// Actions start after the file. Other words, such as --sparse, --user-data and its path, are
// skipped by the check below, and update consumes its own file argument.
for (int i = 2; i < args.Length; i++)
{
    string action = args[i];
    if (action is not ("load" or "unload" or "save" or "update" or "check" or "close"))
    {
        continue;
    }

    Console.WriteLine($"--- {action}");
    // Only load and unload act in this loop; each applies to every hardware of the processor that
    // supports delayed loading.
    foreach (IDelayLoadable hardware in processor.Hardwares.OfType<IDelayLoadable>())
    {
        if (action == "load")
        {
            hardware.Load();
        }
        else if (action == "unload")
        {
            hardware.Unload();
        }
    }

    if (action == "save")
    {
        Console.WriteLine(manager.SaveBaseConfiguration() ? $"user objects written to {manager.UserDataPath}" : "user objects not written");
    }
    else if (action == "check")
    {
        Console.WriteLine($"user data: {manager.CheckForUserData()}");
    }
    else if (action == "update")
    {
        // The pre-increment takes the next argument as the update file, so the outer loop does not
        // read that argument as an action.
        string file = args[++i];
        // Update exists only for can, lin and cbdi; with flexray or fibex it throws.
        Console.WriteLine("updated: " + args[0] switch
        {
            "can" => manager.UpdateBaseDBCConfiguration(file, sparse),
            "lin" => manager.UpdateBaseLINConfiguration(file, sparse),
            "cbdi" => manager.UpdateBaseConfiguration(file, sparse, new ErrorMessageDisplayer(errors)),
            _ => throw new ArgumentException($"no update for '{args[0]}'"),
        });
        PrintAll();
    }
    else
    {
        // This branch covers load, unload and close. Only close calls the manager, and all three
        // reprint the tree, whereas save and check print just their result.
        if (action == "close")
        {
            manager.CloseBaseConfiguration();
        }

        PrintAll();
    }
}

return 0;

void PrintAll()
{
    // A fresh empty seen-set is passed on each call, so every print walks the whole tree again.
    Print(processor, 0, []);
    var userObjects = SerializationHelper.GetSerialization(busConfiguration);
    // The user objects come from the serialization of the whole bus configuration and are listed
    // in a fixed order: filters, monitors, loggers, then replays.
    foreach (var (kind, items) in new (string, IList)[] { ("Filter", userObjects.Filter), ("Monitor", userObjects.Monitor), ("Logger", userObjects.Logger), ("Replay", userObjects.Replay) })
    {
        foreach (object item in items)
        {
            Console.WriteLine($"{kind} {Describe(item, "Name", "ProtocolType", "Accessor")}");
        }
    }
}

// Prints a named object with its identifying values, the TRC paths of its variables and its children.
static void Print(object node, int depth, HashSet<object> seen)
{
    // The seen-set stops cycles and keeps a node reached by two paths from being printed twice;
    // null values are ignored.
    if (node == null || !seen.Add(node))
    {
        return;
    }

    string indent = new(' ', depth * 2);
    // Only named objects that are not variables print a header line and indent their children.
    // Unnamed containers such as collections are walked without a line, so their items appear at
    // the container's own depth.
    if (node is IBnNamedObject named && node is not IVariable)
    {
        // The DecodingInfo property is found by reflection, so any type that has one gains the
        // start bit, length, unit and scaling on its line.
        string decoding = node.GetType().GetProperty("DecodingInfo")?.GetValue(node) is ISignalDecodingInfo info
            ? " " + Describe(info, "SignalStartBit", "Length", "Unit") + " " + Describe(info.MonitoringScalingInfo, "Factor", "Offset")
            : string.Empty;
        // TrimEnd removes the trailing space left when Describe finds no values.
        Console.WriteLine($"{indent}{node.GetType().Name} '{named.Name}' {Describe(node, "ID", "Identifier", "BmIdentifier", "Timing", "Direction", "MessageType", "Length", "CanMessageFormat", "Semantic", "Value", "TrcPath")}{decoding}".TrimEnd());
        depth++;
        indent += "  ";
    }

    // Parent is skipped so the walk never climbs back up the tree. Indexers are skipped because
    // GetValue would need index arguments.
    foreach (var property in node.GetType().GetProperties().Where(p => p.Name != "Parent" && p.GetIndexParameters().Length == 0))
    {
        object value = property.GetValue(node);
        // A variable is shown only as its TRC path and is not walked further.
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

// The given properties of an object that have a value, as name='value'.
static string Describe(object node, params string[] properties) => string.Join(" ", properties
    .Select(p => (p, v: node?.GetType().GetProperty(p)?.GetValue(node)))
    .Where(x => x.v is string or not (null or IEnumerable or IBnObject) && !(x.v is string s && s.Length == 0) && !(x.v is Enum e && Convert.ToInt32(e) == 0))
    .Select(x => $"{x.p}='{x.v}'"));
