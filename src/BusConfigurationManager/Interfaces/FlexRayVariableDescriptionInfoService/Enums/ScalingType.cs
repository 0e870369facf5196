namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    /// <summary>
    /// Types of Scaling - a VariableMapping can be defined in two ways:
    ///(MSRP-Admin-Data and Vector-InformationPool). 
    /// When constructing a variable mapping out of the type specification and the rat-func definition,
    ///the rat-func is applied as a "variable description" and the type specification as a
    /// "variable-type-description" and the output limits are copied into the conversion table as "upper- and lower limit"
    /// </summary>
    public enum ScalingType
    {
        /// <summary>
        /// No scaling given
        /// </summary>
        Undefined = -1,

        /// <summary>
        /// LookupValue Mapping
        /// </summary>
        TabIntp,

        /// <summary>
        /// LookupRange Mapping
        /// </summary>
        TabNoIntp,

        /// <summary>
        /// LookupAssignmentValue Mapping
        /// </summary>
        TabVerb,

        /// <summary>
        /// Rational function Mapping
        /// </summary>
        RatFunc,

        /// <summary>
        /// Formula Mapping
        /// </summary>
        Form,

        /// <summary>
        /// Linear Mapping
        /// </summary>
        Linear = 6,

        /// <summary>
        /// LookupAssignmentRange Mapping
        /// </summary>
        TabVerbRange,

        /// <summary>
        /// MultiScaling Mapping
        /// </summary>
        MultiScaling,

        /// <summary>
        /// StatusString Mapping
        /// </summary>
        StatusString,

        /// <summary>
        /// StatusStringRange  Mapping
        /// </summary>
        StatusStringRange
    }
}
