namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    /// <summary>
    /// Add-on used within the with IFxAssignment representing an assignment of a physical (numeric) range to a string in a relevant table.
    /// </summary>
    public interface IFxVerbalTableRangeEntry
    {
        /// <summary>
        /// Max value of the assignment range
        /// </summary>
        double MaxValue { get; }

        /// <summary>
        /// Min value of the assignment range
        /// </summary>
        double MinValue { get; }

        /// <summary>
        /// Textual representation of the given range
        /// </summary>
        string OutValue { get; }
    }
}
