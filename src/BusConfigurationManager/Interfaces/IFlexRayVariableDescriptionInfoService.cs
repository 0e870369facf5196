namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces
{
    using torneTec.BusNavigator.Automation.Internal;

    /// <summary>
    /// Service interface for providing variable description information.
    /// </summary>
    public interface IFlexRayVariableDescriptionInfoService
    {
        /// <summary>
        /// Returns the IFlexRayVariableDescriptionInfo of / for the corresponding processor.
        /// </summary>
        /// <param name="processor">
        /// The processor.
        /// </param>
        /// <returns>
        /// Variable description information of / for the corresponding processor.
        /// </returns>
        IFlexRayVariableDescriptionInfo GetFlexRayVariableDescriptionInfo(IBnProcessor processor);

        /// <summary>
        /// This method returns the IFlexRayVariableDescriptionInfo object by Id.
        /// </summary>
        /// <param name="varDescId">
        /// Identifier for variable description information object.
        /// </param>
        /// <returns>
        /// Returns the IFlexRayVariableDescriptionInfo object by Id.
        /// </returns>
        IFlexRayVariableDescriptionInfo GetFlexRayVariableDescriptionInfo(string varDescId);
    }
}
