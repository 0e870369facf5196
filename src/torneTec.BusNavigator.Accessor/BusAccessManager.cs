/*
 * Builds and resolves accessors, the path strings by which user objects name the tree node they
 * sit on. GetSerializationInfo climbs parents to the nearest processor, hardware, controller or
 * filter and recurses up to the root, appending one kind/name segment per level. GetItem parses
 * the string with a regex and walks down the same kinds by name. For a filter F1 on controller C
 * of hardware H on processor P, the accessor is
 * /Processors/"P"/Hardwares/"H"/Controllers/"C"/Filters/"F1", and GetItem on that string returns
 * the first match at each level.
 */
using System.Text.RegularExpressions;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Extensions;
using torneTec.BusNavigator.Data.Model.UserObjects.Interfaces;

namespace torneTec.BusNavigator.Accessor
{
    /// <summary>
    /// Names the nodes of the tree that user objects sit on by an accessor, the path from the root:
    /// "/" for the root, else /Processors/"name"/Hardwares/"name"/Controllers/"name"/Filters/"name" as deep as the node is.
    /// </summary>
    public interface IBusAccessManager
    {
        string GetSerializationInfo(object item);

        /// <summary>
        /// The node that <paramref name="accessor"/> names in <paramref name="busConfiguration"/>, or null when it is not there.
        /// </summary>
        object GetItem(string accessor, IBusConfiguration busConfiguration);
    }

    public partial class BusAccessManager : IBusAccessManager
    {
        public string GetSerializationInfo(object item)
        {
            if (item is IBusConfiguration)
            {
                return "/";
            }

            // Intermediate parents, such as the collections that own items, are skipped until an
            // owner of one of the listed kinds is reached.
            object owner = ((IBnObject)item).Parent;
            while (owner is not (IBusConfiguration or IProcessor or IHardware or IController or IMonitoringFilter))
            {
                owner = ((IBnObject)owner).Parent;
            }

            // TrimEnd stops the root's "/" from doubling. For processor P, "/" becomes "" and the
            // result is /Processors/"P".
            return $"{GetSerializationInfo(owner).TrimEnd('/')}/{Kind(item)}/\"{((IBnNamedObject)item).Name}\"";
        }

        public object GetItem(string accessor, IBusConfiguration busConfiguration)
        {
            // The root is handled before the regex because the pattern needs at least one segment.
            if (accessor == "/")
            {
                return busConfiguration;
            }

            // A null accessor is matched as empty, fails and throws like any other malformed
            // string.
            Match match = AccessorPattern().Match(accessor ?? string.Empty);
            if (!match.Success)
            {
                throw new ArgumentException($"'{accessor}' is no accessor");
            }

            object node = busConfiguration;
            // Each repeat of the outer group adds one capture to groups 2 and 3, so capture i
            // gives the kind and the name of the i-th segment. The walk stops with null once a
            // name is not found.
            for (int i = 0; i < match.Groups[2].Captures.Count && node != null; i++)
            {
                string name = match.Groups[3].Captures[i].Value;
                // Only named children count, and the first one with exactly that name wins.
                node = Children(node, match.Groups[2].Captures[i].Value).OfType<IBnNamedObject>().FirstOrDefault(n => n.Name == name);
            }

            return node;
        }

        private static string Kind(object item) => item switch
        {
            IProcessor => "Processors",
            IHardware => "Hardwares",
            IController => "Controllers",
            IMonitoringFilter => "Filters",
            _ => throw new ArgumentException($"{item.GetType().Name} holds no user objects"),
        };

        private static IEnumerable<object> Children(object node, string kind) => kind switch
        {
            "Processors" => ((IBusConfiguration)node).Processors,
            "Hardwares" => ((IProcessor)node).Hardwares,
            "Controllers" => ((IHardware)node).Controllers,
            "Filters" => node is IController controller ? controller.Filters : ((IMonitoringFilterSupport)node).Filters,
            _ => throw new ArgumentException($"unknown part '{kind}' of an accessor"),
        };

        /// <summary>
        /// Each segment is a slash, a kind made of word characters, a slash and a name in double
        /// quotes that contains no quote.
        /// </summary>
        [GeneratedRegex("^(/(\\w+)/\"([^\"]*)\")+$")]
        private static partial Regex AccessorPattern();
    }
}
