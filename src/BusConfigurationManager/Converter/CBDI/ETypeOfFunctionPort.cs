/*
 * Lists the kinds of function port as an enum whose members each carry two System.ComponentModel
 * attributes: a Description that mostly repeats the member name, and a DefaultValue holding a
 * spaced, readable label. Neither attribute changes the enum's integer values, so any code that
 * wants these strings has to read them by reflection. Because UNKNOWN is declared first and no
 * member sets an explicit value, it is 0, and every later member takes the next integer in
 * declaration order.
 */
using System.ComponentModel;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI;

/// <summary>
/// Describes the type of an <see cref="XML.FunctionPort"/> in CBDI.
/// We use an enum here to avoid typos and to generate it dynamically if needed.
/// </summary>
internal enum ETypeOfFunctionPort
{
    /// <summary>
    /// UNKNOWN is 0 and therefore also what default(ETypeOfFunctionPort) yields. Its Description is
    /// "Unknown", which differs from the member name in case, so a case-sensitive match against the
    /// name fails.
    /// </summary>
    [Description("Unknown")]
    [DefaultValue("Unknown")]
    UNKNOWN,

    /// <summary>
    /// Inserting or reordering members shifts the integer value of every member after that point,
    /// which matters wherever the numeric value is stored or compared instead of the name.
    /// </summary>
    [Description("BitRateSwitch")]
    [DefaultValue("Bit Rate Switch")]
    BitRateSwitch,


    [Description("CanFdFrameSupport")]
    [DefaultValue("CAN FD Frame Support")]
    CanFdFrameSupport,


    [Description("CalculatedCRC")]
    [DefaultValue("Calculated CRC")]
    CalculatedCRC,


    [Description("Counter")]
    [DefaultValue("Counter")]
    Counter,


    [Description("CountdownStartValue")]
    [DefaultValue("Countdown Start Value")]
    CountdownStartValue,


    [Description("CounterState")]
    [DefaultValue("Counter State")]
    CounterState,


    [Description("CurrentCountdownValue")]
    [DefaultValue("Current Countdown Value")]
    CurrentCountdownValue,


    [Description("DeltaTime")]
    [DefaultValue("Delta Time")]
    DeltaTime,


    [Description("Enable")]
    [DefaultValue("Enable")]
    Enable,


    [Description("EnableState")]
    [DefaultValue("Enable State")]
    EnableState,


    [Description("ExtendedAddressing")]
    [DefaultValue("Extended Addressing")]
    ExtendedAddressing,


    [Description("EnableVerification")]
    [DefaultValue("Enable Verification")]
    EnableVerification,


    [Description("AuthenticatorValue")]
    [DefaultValue("Authenticator Value")]
    AuthenticatorValue,


    [Description("FreshnessValue")]
    [DefaultValue("Freshness Value")]
    FreshnessValue,


    [Description("CalculatedFreshnessValue")]
    [DefaultValue("Calculated Freshness Value")]
    CalculatedFreshnessValue,


    [Description("FeatureSwitch")]
    [DefaultValue("Feature Switch")]
    FeatureSwitch,


    /// <summary>
    /// The label is just "Direction" and is not derived from the member name, so a search for
    /// "Frame Gateway Direction" finds nothing.
    /// </summary>
    [Description("FrameGatewayDirection")]
    [DefaultValue("Direction")]
    FrameGatewayDirection,


    [Description("FreshnessOverwriteValue")]
    [DefaultValue("Freshness Overwrite Value")]
    FreshnessOverwriteValue,


    [Description("Identifier")]
    [DefaultValue("Identifier")]
    Identifier,


    /// <summary>
    /// Description is "Length" rather than the member name, so a lookup by member name and a lookup
    /// by Description return different strings for this member.
    /// </summary>
    [Description("Length")]
    [DefaultValue("Length")]
    PduLengthInspection,


    [Description("MaximumISignalValue")]
    [DefaultValue("Maximum ISignal Value")]
    MaximumISignalValue,


    [Description("MinimumISignalValue")]
    [DefaultValue("Minimum ISignal Value")]
    MinimumISignalValue,


    [Description("OffsetValue")]
    [DefaultValue("Offset Value")]
    OffsetValue,


    [Description("OverwriteValue")]
    [DefaultValue("Overwrite Value")]
    OverwriteValue,


    [Description("OverwriteArrayValue")]
    [DefaultValue("Overwrite Array Value")]
    OverwriteArrayValue,


    [Description("PartialValidation")]
    [DefaultValue("Partial Validation")]
    PartialValidation,


    /// <summary>
    /// The label drops the "Pdu" prefix and spells RX in capitals.
    /// </summary>
    [Description("PduRxInterruptEnable")]
    [DefaultValue("RX Interrupt Enable")]
    PduRxInterruptEnable,


    /// <summary>
    /// The label is only "Received", so it does not tell this member apart from others without
    /// context.
    /// </summary>
    [Description("PduRxInterruptReceived")]
    [DefaultValue("Received")]
    PduRxInterruptReceived,


    [Description("Period")]
    [DefaultValue("Period")]
    Period,


    [Description("RawData")]
    [DefaultValue("Raw Data")]
    RawData,


    [Description("Result")]
    [DefaultValue("Result")]
    Result,


    [Description("SynchronizedToGateway")]
    [DefaultValue("Synchronized to Gateway")]
    SynchronizedToGateway,


    [Description("ScheduleIndex")]
    [DefaultValue("Schedule Index")]
    ScheduleIndex,


    [Description("SelectedFeature")]
    [DefaultValue("Selected Feature")]
    SelectedFeature,


    [Description("State")]
    [DefaultValue("State")]
    State,


    [Description("Loopback")]
    [DefaultValue("Loopback")]
    Loopback,


    [Description("Status")]
    [DefaultValue("Status")]
    Status,


    [Description("Time")]
    [DefaultValue("Time")]
    Time,


    [Description("TimingControlPeriod")]
    [DefaultValue("Timing Control Period")]
    TimingControlPeriod,


    [Description("TimingControlOffset")]
    [DefaultValue("Timing Control Offset")]
    TimingControlOffset,


    [Description("Trigger")]
    [DefaultValue("Trigger")]
    Trigger,


    [Description("UserBytes")]
    [DefaultValue("User Bytes")]
    UserBytes,


    [Description("UserDataLength")]
    [DefaultValue("User Data Length")]
    UserDataLength,


    [Description("Value")]
    [DefaultValue("Value")]
    Value,


    /// <summary>
    /// Both labels here and on WakeUpState use the hyphenated "Wake-Up", unlike the unhyphenated
    /// member names.
    /// </summary>
    [Description("WakeUp")]
    [DefaultValue("Wake-Up")]
    WakeUp,


    [Description("WakeUpState")]
    [DefaultValue("Wake-Up State")]
    WakeUpState,


    /// <summary>
    /// Adding new members at the end keeps the integer values of all existing members unchanged.
    /// </summary>
    [Description("UserPort")]
    [DefaultValue("User Port")]
    UserPort,
}
