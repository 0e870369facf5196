using torneTec.BusNavigator.BusNavigatorCommonTypes.Helper;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    /// <summary>
    /// Reads the variable description file (.vdx) that the host named for a processor.
    /// </summary>
    public class VariableDescriptionInfoService : IFlexRayVariableDescriptionInfoService
    {
        private readonly Dictionary<IProcessor, string> files = [];

        /// <summary>
        /// Names <paramref name="path"/> as the variable description file of <paramref name="processor"/>.
        /// </summary>
        public void Register(IProcessor processor, string path)
        {
            files[processor] = path;
        }

        public IFlexRayVariableDescriptionInfo GetFlexRayVariableDescriptionInfo(IProcessor processor)
        {
            string path = files[processor];
            using var stream = File.OpenRead(path);
            var system = (FxSystem)XMLSerializerCache.Instance.GetSerializer(typeof(FxSystem)).Deserialize(stream);
            system.FileName = path;
            system.Clusters.ForEach(cluster => cluster.Link(null));
            return system;
        }
    }
}
