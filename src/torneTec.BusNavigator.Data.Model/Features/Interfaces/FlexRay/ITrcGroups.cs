/*
 * Declares how the TRC variables of a FlexRay PDU or signal are grouped, with receive (Rx) and
 * transmit (Tx) variants. A group holds IVariable references, or IVariablePaths for byte arrays.
 * Every type except IPduTrcGtsItemTx derives from ITrcGroup, so each carries a group name. At the
 * top are the entries interfaces: IPduTrcEntriesRx and IPduTrcEntriesTx hold one of each PDU group
 * for their side, and ISignalTrcEntriesTx holds two signal subgroups beside its own variables.
 */
using torneTec.BusNavigator.Data.Model.Base.Interfaces;

namespace torneTec.BusNavigator.Data.Model.Features.Interfaces.FlexRay
{
    /// <summary>
    /// A group of TRC variables of a PDU or signal, named as in the configuration file.
    /// </summary>
    public interface ITrcGroup : IBnNamedObject
    {
        /// <summary>
        /// The entries interfaces also inherit this through ITrcGroup, so an entries object has a
        /// group name of its own besides the names of the groups it holds.
        /// </summary>
        string GroupName { get; set; }
    }

    /// <summary>
    /// One item of the global time synchronization group of a transmitted PDU.
    /// </summary>
    public interface IPduTrcGtsItemTx
    {
        /// <summary>
        /// Unlike the groups, an item has only getters, so this interface offers no way to replace
        /// its variables one by one; IPduTrcGtsGroupTx replaces a whole item through its setters
        /// instead.
        /// </summary>
        IVariable SourceSwitch { get; }

        IVariable Value { get; }

        IVariable DynamicValue { get; }

        IVariable CountDownValue { get; }

        IVariable SentValue { get; }

        /// <summary>
        /// This is declared directly because the item does not derive from ITrcGroup.
        /// </summary>
        string GroupName { get; }
    }

    public interface IPduTrcCrcGroupRx : ITrcGroup
    {
        IVariable CrcEnable { get; set; }

        IVariable SourceSwitch { get; set; }

        /// <summary>
        /// Status exists only on the receive side; apart from it, IPduTrcCrcGroupTx declares the
        /// same six variables.
        /// </summary>
        IVariable Status { get; set; }

        IVariable Type { get; set; }

        IVariable DynamicCrcEnable { get; set; }

        IVariable DynamicType { get; set; }

        IVariable CountdownValue { get; set; }
    }

    public interface IPduTrcCrcGroupTx : ITrcGroup
    {
        IVariable CrcEnable { get; set; }

        IVariable Type { get; set; }

        IVariable SourceSwitch { get; set; }

        IVariable DynamicCrcEnable { get; set; }

        IVariable DynamicType { get; set; }

        IVariable CountdownValue { get; set; }
    }

    public interface IPduTrcEnableGroupTx : ITrcGroup
    {
        IVariable SwEnable { get; set; }

        IVariable TxEnable { get; set; }

        /// <summary>
        /// MultiplexerSwitchCode also appears in IPduTrcTriggerGroupTx and IPduTrcStatusGroupRx.
        /// </summary>
        IVariable MultiplexerSwitchCode { get; set; }

        IVariable SourceSwitch { get; set; }
    }

    public interface IPduTrcGtsGroupRx : ITrcGroup
    {
        /// <summary>
        /// Every member here is a plain variable, including E2EProtectionStatus, Status and
        /// TimeBaseStatus, which the Tx group lacks.
        /// </summary>
        IVariable Crc { get; set; }

        IVariable E2EProtectionStatus { get; set; }

        IVariable E2ESequenceCounter { get; set; }

        IVariable FlexRayCycleCounter { get; set; }

        IVariable Nanoseconds { get; set; }

        IVariable Seconds { get; set; }

        IVariable Status { get; set; }

        IVariable TimeBaseStatus { get; set; }

        IVariable TimeDomainId { get; set; }

        IVariable TimeGatewaySynchronizationStatus { get; set; }

        IVariable TotalTime { get; set; }

        IVariable UserByte0 { get; set; }

        IVariable UserByte1 { get; set; }
    }

    public interface IPduTrcGtsGroupTx : ITrcGroup
    {
        /// <summary>
        /// Six members are IPduTrcGtsItemTx items, each bundling several variables. TimeDomainId,
        /// FlexRayCycleCounter, Nanoseconds and Seconds stay plain variables, as on the Rx side.
        /// </summary>
        IPduTrcGtsItemTx Crc { get; set; }

        IPduTrcGtsItemTx E2ESequenceCounter { get; set; }

        IPduTrcGtsItemTx TimeGatewaySynchronizationStatus { get; set; }

        IPduTrcGtsItemTx TotalTime { get; set; }

        IPduTrcGtsItemTx UserByte0 { get; set; }

        IPduTrcGtsItemTx UserByte1 { get; set; }

        IVariable TimeDomainId { get; set; }

        IVariable FlexRayCycleCounter { get; set; }

        IVariable Nanoseconds { get; set; }

        IVariable Seconds { get; set; }
    }

    public interface IPduTrcMinimumDelayTimeGroupTx : ITrcGroup
    {
        IVariable Time { get; set; }

        IVariable Enable { get; set; }

        IVariable State { get; set; }

        IVariable SourceSwitch { get; set; }
    }

    public interface IPduTrcRawDataGroupRx : ITrcGroup
    {
        /// <summary>
        /// This is an IVariablePaths collection with one variable per array element, not a single
        /// variable. PayloadLengthValue is a separate variable.
        /// </summary>
        IVariablePaths RxBytes { get; set; }

        IVariable PayloadLengthValue { get; set; }
    }

    public interface IPduTrcRawDataGroupTx : ITrcGroup
    {
        /// <summary>
        /// Like RxBytes, this holds one variable per array element.
        /// </summary>
        IVariablePaths TxBytes { get; set; }

        IVariable RawDataEnable { get; set; }

        IVariable SourceSwitch { get; set; }
    }

    public interface IPduTrcStatusGroupRx : ITrcGroup
    {
        IVariable Error { get; set; }

        IVariable DataReceiveCounter { get; set; }

        IVariable NullFrame { get; set; }

        IVariable MultiplexerSwitchCode { get; set; }
    }

    public interface IPduTrcTransmissionModeGroupTx : ITrcGroup
    {
        IVariable Value { get; set; }

        IVariable SourceSwitch { get; set; }
    }

    public interface IPduTrcTriggerGroupTx : ITrcGroup
    {
        IVariable TxTrigger { get; set; }

        IVariable MultiplexerSwitchCode { get; set; }

        IVariable SourceSwitch { get; set; }
    }

    public interface IPduTrcUpdateBitGroupRx : ITrcGroup
    {
        IVariable Value { get; set; }

        IVariable IgnoreUpdateBit { get; set; }
    }

    public interface IPduTrcUpdateBitGroupTx : ITrcGroup
    {
        IVariable Value { get; set; }

        IVariable UpdateBitEnable { get; set; }

        IVariable SourceSwitch { get; set; }

        IVariable DynamicUpdateBitEnable { get; set; }

        IVariable DynamicValue { get; set; }

        IVariable CountdownValue { get; set; }
    }

    public interface ISignalTrcAliveCounterGroupTx : ITrcGroup
    {
        IVariable Value { get; set; }

        IVariable Offset { get; set; }

        IVariable RuntimeBehavior { get; set; }
    }

    public interface ISignalTrcTxInspectGroup : ITrcGroup
    {
        IVariable TxValue { get; set; }

        IVariable TxPhysicalValue { get; set; }

        IVariable AvailableSlValue { get; set; }

        IVariable AvailableSlPhysicalValue { get; set; }
    }

    public interface IPduTrcEntriesRx : ITrcGroup
    {
        /// <summary>
        /// Holds five groups. The Rx side has no enable, trigger, transmission mode or minimum
        /// delay time group.
        /// </summary>
        IPduTrcCrcGroupRx CrcGroup { get; set; }

        IPduTrcRawDataGroupRx RawDataGroup { get; set; }

        IPduTrcStatusGroupRx StatusGroup { get; set; }

        IPduTrcGtsGroupRx GtsGroup { get; set; }

        IPduTrcUpdateBitGroupRx UpdateBitGroup { get; set; }
    }

    public interface IPduTrcEntriesTx : ITrcGroup
    {
        /// <summary>
        /// Holds eight groups. Of the Rx groups, only the status group has no Tx counterpart.
        /// </summary>
        IPduTrcCrcGroupTx CrcGroup { get; set; }

        IPduTrcEnableGroupTx EnableGroup { get; set; }

        IPduTrcRawDataGroupTx RawDataGroup { get; set; }

        IPduTrcTriggerGroupTx TriggerGroup { get; set; }

        IPduTrcUpdateBitGroupTx UpdateBitGroup { get; set; }

        IPduTrcTransmissionModeGroupTx TransmissionModeGroup { get; set; }

        IPduTrcGtsGroupTx GtsGroup { get; set; }

        IPduTrcMinimumDelayTimeGroupTx MinimumDelayTimeGroup { get; set; }
    }

    public interface ISignalTrcEntriesRx : ITrcGroup
    {
        /// <summary>
        /// Holds four plain variables and no subgroups.
        /// </summary>
        IVariable Value { get; set; }

        IVariable PhysicalValue { get; set; }

        IVariable Status { get; set; }

        IVariable Validity { get; set; }
    }

    public interface ISignalTrcEntriesTx : ITrcGroup
    {
        /// <summary>
        /// Holds two subgroups and nine variables of its own. Only this interface has
        /// CodedPhysicalSourceSwitch next to SourceSwitch.
        /// </summary>
        ISignalTrcAliveCounterGroupTx AliveCounterGroup { get; set; }

        ISignalTrcTxInspectGroup TxInspectGroup { get; set; }

        IVariable Value { get; set; }

        IVariable CountDownValue { get; set; }

        IVariable DynamicPhysicalValue { get; set; }

        IVariable DynamicValidty { get; set; }

        IVariable DynamicValue { get; set; }

        IVariable PhysicalValue { get; set; }

        IVariable SourceSwitch { get; set; }

        IVariable CodedPhysicalSourceSwitch { get; set; }

        IVariable Validity { get; set; }
    }
}
