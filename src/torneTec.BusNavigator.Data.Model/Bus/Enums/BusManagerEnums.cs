/*
 * Enumerations and one constant for the Bus Manager parts of the object model: byte layouts, CAN
 * message formats, container and secured PDU headers, and the kinds of Ethernet services,
 * parameters, serialization and time domain roles.
 */
namespace torneTec.BusNavigator.Data.Model.Bus.Enums
{
    /// <summary>
    /// The message type of the PDUs that carry global time domains (general purpose PDUs).
    /// </summary>
    public static class PduTypeValues
    {
        /// <summary>
        /// Aliases the single flag GeneralPurpose_N_USData (1024). A MessageType that also has
        /// other flags set is not == this value; only a mask or HasFlag finds it.
        /// </summary>
        public const MessageType IPDU = MessageType.GeneralPurpose_N_USData;
    }

    public enum MessageEndianess
    {
        INTEL,
        Motorola,
        IntelMsb,
        MotorolaLsb,
    }

    /// <summary>
    /// Crosses base (11-bit) or extended (29-bit) identifiers with classic CAN or CAN FD, and for
    /// FD with or without bit rate switching (Brs).
    /// </summary>
    public enum MessageFormat
    {
        BaseCAN,
        CanExtended,
        FdBaseNoBrs,
        FdBaseBrs,
        CanFdExtendedNoBrs,
        CanFdExtendedBrs,
        Unknown,
    }

    public enum BitCountingPolicy
    {
        UNKNOWN,
        MONOTONE,
        SAWTOOTH,
    }

    public enum ContainerIpduHeaderType
    {
        UNKNOWN,
        None,
        Short,
        Long,
    }

    public enum ContainerIPduHeaderByteOrder
    {
        OPAQUE,
        INTEL,
        MOTOROLA,
    }

    public enum SecuredPduHeader
    {
        OFF,
        SHORT,
        LONG,
        PREVIOUS,
    }

    public enum ServiceInstanceType
    {
        Provided,
        Required,
    }

    public enum ParameterType
    {
        Input,
        Output,
        InOut,
        Request,
        Response,
    }

    public enum EthernetDataTypeCategory
    {
        Value,
        Struct,
        Array,
    }

    public enum EthernetParameterSizeSemantic
    {
        FixedSize,
        VariableSize,
    }

    public enum EthernetSerializationType
    {
        someip,
        someipTp,
    }

    public enum GlobalTimeDomainRole
    {
        Master,
        Slave,
    }
}
