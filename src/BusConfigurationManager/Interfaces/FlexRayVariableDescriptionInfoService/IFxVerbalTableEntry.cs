namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    /// <summary>
    /// Add-on used within the with IFxAssignment representing an assignment of a physical (numeric) value to a string in a relevant table.
    /// </summary>
    public interface IFxVerbalTableEntry
    {
        /// <summary>
        /// Numeric value that is assigned to the out value
        /// </summary>
        double InValue { get; }

        /// <summary>
        /// Textual representation of the in value
        /// </summary>
        string OutValue { get; }
    }
}
