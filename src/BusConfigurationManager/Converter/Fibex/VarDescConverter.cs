namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex
{
  using System.Linq;
  using torneTec.BusNavigator.BusConfigurationDocument;
  using torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex.Ethernet;
  using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService;
  using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums;
  using torneTec.BusNavigator.BusNavigatorCommonTypes;
  using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;

  /// <summary>
  /// Converts a FlexRayVariableDescription(.vdx) to a bnConfiguration 
  /// </summary>
  public class VarDescConverter
  {

    private readonly string filePath;

    /// <summary>
    /// Initializes a new instance of the <see cref="VarDescConverter"/> class.
    /// </summary>
    /// <param name="configuration">The configuration.</param>
    public VarDescConverter(Configuration configuration)
    {
      this.filePath = configuration.SourcePath + "//" + configuration.SourceFileName;
    }

    /// <summary>
    /// Imports the hardware.
    /// </summary>
    /// <param name="processor">The processor.</param>
    /// <returns />
    public IHardware ImportHardware(IProcessor processor)
    {
      // The variable description is looked up per processor through the service provider.
      var varDesc = BusNavigatorServiceProvider.GetService<IFlexRayVariableDescriptionInfoService>().GetFlexRayVariableDescriptionInfo(processor);

      return GetHardware(processor, varDesc);
    }



    /// <summary>
    /// Dispatches to the bus-specific converter that matches the cluster type of the variable
    /// description.
    /// </summary>
    private IHardware GetHardware(IProcessor processor, IFlexRayVariableDescriptionInfo variableDescriptionInfo)
    {
      IHardware result = null;

      // Only the first cluster in FxClusters decides which bus converter runs. Any further
      // clusters do not affect that choice, and an empty collection leaves the result null.
      var cluster = variableDescriptionInfo.System.FxClusters.Values.FirstOrDefault();
      if (cluster != null)
      {
        switch (cluster.ClusterType)
        {
          case FxBusClusterTypeConstants.CAN:
            result = CanVarDescConverter.GetHardware(processor, variableDescriptionInfo);
            break;
          case FxBusClusterTypeConstants.LIN:
            result = LinVarDescConverter.GetHardware(processor, variableDescriptionInfo);
            break;
          case FxBusClusterTypeConstants.FlexRay:
            result = FlexRayVarDescConverter.GetHardware(processor, variableDescriptionInfo);
            break;
          case FxBusClusterTypeConstants.Ethernet:
            result = EthVarDescConverter.GetHardware(processor, variableDescriptionInfo);
            break;
        }
      }

      // Null is returned when there is no cluster or its type is none of CAN, LIN, FlexRay or
      // Ethernet, so callers must handle a null hardware.
      return result;
    }
  }
}
