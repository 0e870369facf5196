namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;

/// <summary>
/// Specifies the port direction from the function point of view.
/// </summary>
internal enum PortDirection
{
    /// <summary>
    ///the needed information should be provided to the function
    /// </summary>
    In,

    /// <summary>
    /// Information should be provided by the function to us
    /// </summary>
    Out
}
