namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    using torneTec.BusNavigator.Automation.Internal;

    /// <summary>
    /// Interface for access the variable description information.
    /// </summary>
    public interface IFlexRayVariableDescriptionInfo
    {
        /// <summary>
        /// Reference object to the BCM-Fx-Model.
        /// </summary>
        ISystem System
        {
            get;
        }
    }
}
