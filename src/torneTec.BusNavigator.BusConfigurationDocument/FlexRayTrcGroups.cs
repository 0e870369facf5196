/*
 * Holders for the TRC variables of FlexRay PDUs and signals, in two levels. A PDU's Rx or Tx entry
 * object points to feature groups such as CRC, raw data, status, update bit and GTS. A signal's Rx
 * or Tx entry object holds its value variables and, for Tx, an alive-counter group and an inspect
 * group. Every class except the GTS Tx item record derives from FlexRayTrcGroup and keeps a
 * parent, a name and a group name. Every slot is a settable reference that stays null until the
 * building code assigns it, so any slot may be missing when read.
 */
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces.FlexRay;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// Base of the FlexRay TRC groups and variable infos.
    /// </summary>
    public abstract class FlexRayTrcGroup(object parent, string name) : ITrcGroup
    {
        /// <summary>
        /// Set from the constructor and replaceable later; nothing in these classes reads it.
        /// </summary>
        public object Parent { get; set; } = parent;

        public string Name { get; set; } = name;

        /// <summary>
        /// Independent of Name and not set by the constructor, so it stays null until assigned.
        /// </summary>
        public string GroupName { get; set; }
    }

    /// <summary>
    /// A positional record: its six values are init-only, and two items with the same variables and
    /// group name compare equal. It does not derive from FlexRayTrcGroup, so it has no Parent or
    /// Name, and GroupName is its only label.
    /// </summary>
    public record FlexRayPduTrcGtsItemTx(IVariable SourceSwitch, IVariable Value, IVariable DynamicValue, IVariable CountDownValue, IVariable SentValue, string GroupName) : IPduTrcGtsItemTx;

    /// <summary>
    /// Unlike the Tx CRC group, the Rx group also has a Status variable; its other six slots match
    /// the Tx group's slots by name.
    /// </summary>
    public class FlexRayPduTrcCrcGroupRx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcCrcGroupRx
    {
        public IVariable CrcEnable { get; set; }

        public IVariable SourceSwitch { get; set; }

        public IVariable Status { get; set; }

        public IVariable Type { get; set; }

        public IVariable DynamicCrcEnable { get; set; }

        public IVariable DynamicType { get; set; }

        public IVariable CountdownValue { get; set; }
    }

    public class FlexRayPduTrcCrcGroupTx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcCrcGroupTx
    {
        public IVariable CrcEnable { get; set; }

        public IVariable Type { get; set; }

        public IVariable SourceSwitch { get; set; }

        public IVariable DynamicCrcEnable { get; set; }

        public IVariable DynamicType { get; set; }

        public IVariable CountdownValue { get; set; }
    }

    /// <summary>
    /// MultiplexerSwitchCode also appears in the Tx trigger group and the Rx status group, and each
    /// group holds its own reference.
    /// </summary>
    public class FlexRayPduTrcEnableGroupTx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcEnableGroupTx
    {
        public IVariable SwEnable { get; set; }

        public IVariable TxEnable { get; set; }

        public IVariable MultiplexerSwitchCode { get; set; }

        public IVariable SourceSwitch { get; set; }
    }

    /// <summary>
    /// All thirteen slots are plain variables, while the Tx GTS group wraps six of its values in
    /// item records.
    /// </summary>
    public class FlexRayPduTrcGtsGroupRx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcGtsGroupRx
    {
        public IVariable Crc { get; set; }

        public IVariable E2EProtectionStatus { get; set; }

        public IVariable E2ESequenceCounter { get; set; }

        public IVariable FlexRayCycleCounter { get; set; }

        public IVariable Nanoseconds { get; set; }

        public IVariable Seconds { get; set; }

        public IVariable Status { get; set; }

        public IVariable TimeBaseStatus { get; set; }

        public IVariable TimeDomainId { get; set; }

        public IVariable TimeGatewaySynchronizationStatus { get; set; }

        public IVariable TotalTime { get; set; }

        public IVariable UserByte0 { get; set; }

        public IVariable UserByte1 { get; set; }
    }

    /// <summary>
    /// Six slots are IPduTrcGtsItemTx items of five variables each, and four are plain variables. A
    /// fully filled Tx GTS group therefore refers to 6 × 5 + 4 = 34 variables.
    /// </summary>
    public class FlexRayPduTrcGtsGroupTx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcGtsGroupTx
    {
        public IPduTrcGtsItemTx Crc { get; set; }

        public IPduTrcGtsItemTx E2ESequenceCounter { get; set; }

        public IPduTrcGtsItemTx TimeGatewaySynchronizationStatus { get; set; }

        public IPduTrcGtsItemTx TotalTime { get; set; }

        public IPduTrcGtsItemTx UserByte0 { get; set; }

        public IPduTrcGtsItemTx UserByte1 { get; set; }

        public IVariable TimeDomainId { get; set; }

        public IVariable FlexRayCycleCounter { get; set; }

        public IVariable Nanoseconds { get; set; }

        public IVariable Seconds { get; set; }
    }

    public class FlexRayPduTrcMinimumDelayTimeGroupTx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcMinimumDelayTimeGroupTx
    {
        public IVariable Time { get; set; }

        public IVariable Enable { get; set; }

        public IVariable State { get; set; }

        public IVariable SourceSwitch { get; set; }
    }

    public class FlexRayPduTrcRawDataGroupRx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcRawDataGroupRx
    {
        /// <summary>
        /// A collection of variables (VariablePaths in FlexRayModel.cs) instead of a single
        /// variable; PayloadLengthValue is kept separately.
        /// </summary>
        public IVariablePaths RxBytes { get; set; }

        public IVariable PayloadLengthValue { get; set; }
    }

    public class FlexRayPduTrcRawDataGroupTx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcRawDataGroupTx
    {
        /// <summary>
        /// The same collection type as RxBytes, here next to the enable and source-switch variables
        /// of the Tx side.
        /// </summary>
        public IVariablePaths TxBytes { get; set; }

        public IVariable RawDataEnable { get; set; }

        public IVariable SourceSwitch { get; set; }
    }

    public class FlexRayPduTrcStatusGroupRx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcStatusGroupRx
    {
        public IVariable Error { get; set; }

        public IVariable DataReceiveCounter { get; set; }

        public IVariable NullFrame { get; set; }

        public IVariable MultiplexerSwitchCode { get; set; }
    }

    public class FlexRayPduTrcTransmissionModeGroupTx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcTransmissionModeGroupTx
    {
        public IVariable Value { get; set; }

        public IVariable SourceSwitch { get; set; }
    }

    public class FlexRayPduTrcTriggerGroupTx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcTriggerGroupTx
    {
        public IVariable TxTrigger { get; set; }

        public IVariable MultiplexerSwitchCode { get; set; }

        public IVariable SourceSwitch { get; set; }
    }

    public class FlexRayPduTrcUpdateBitGroupRx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcUpdateBitGroupRx
    {
        public IVariable Value { get; set; }

        public IVariable IgnoreUpdateBit { get; set; }
    }

    public class FlexRayPduTrcUpdateBitGroupTx(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcUpdateBitGroupTx
    {
        public IVariable Value { get; set; }

        public IVariable UpdateBitEnable { get; set; }

        public IVariable SourceSwitch { get; set; }

        public IVariable DynamicUpdateBitEnable { get; set; }

        public IVariable DynamicValue { get; set; }

        public IVariable CountdownValue { get; set; }
    }

    /// <summary>
    /// Reached from a signal's Tx entries through FlexRaySignalTxVariableInfo.AliveCounterGroup.
    /// </summary>
    public class FlexRaySignalTrcAliveCounterGroupTx(object parent, string name) : FlexRayTrcGroup(parent, name), ISignalTrcAliveCounterGroupTx
    {
        public IVariable Value { get; set; }

        public IVariable Offset { get; set; }

        public IVariable RuntimeBehavior { get; set; }
    }

    /// <summary>
    /// Holds raw and physical variables in pairs, with one pair for the Tx value and one for the
    /// available value.
    /// </summary>
    public class FlexRaySignalTrcTxInspectGroup(object parent, string name) : FlexRayTrcGroup(parent, name), ISignalTrcTxInspectGroup
    {
        public IVariable TxValue { get; set; }

        public IVariable TxPhysicalValue { get; set; }

        public IVariable AvailableSlValue { get; set; }

        public IVariable AvailableSlPhysicalValue { get; set; }
    }

    /// <summary>
    /// The Rx entries of a PDU: five group slots, each typed by an interface that a class above
    /// implements, e.g. CrcGroup by FlexRayPduTrcCrcGroupRx.
    /// </summary>
    public class FlexRayRxMessageVariableInfo(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcEntriesRx
    {
        public IPduTrcCrcGroupRx CrcGroup { get; set; }

        public IPduTrcRawDataGroupRx RawDataGroup { get; set; }

        public IPduTrcStatusGroupRx StatusGroup { get; set; }

        public IPduTrcGtsGroupRx GtsGroup { get; set; }

        public IPduTrcUpdateBitGroupRx UpdateBitGroup { get; set; }
    }

    /// <summary>
    /// Eight group slots on the Tx side. FlexRayMessage keeps this object in
    /// FlexRayTxMessageVariableInfo, next to the Rx one.
    /// </summary>
    public class FlexRayTxMessageVariableInfo(object parent, string name) : FlexRayTrcGroup(parent, name), IPduTrcEntriesTx
    {
        public IPduTrcCrcGroupTx CrcGroup { get; set; }

        public IPduTrcEnableGroupTx EnableGroup { get; set; }

        public IPduTrcRawDataGroupTx RawDataGroup { get; set; }

        public IPduTrcTriggerGroupTx TriggerGroup { get; set; }

        public IPduTrcUpdateBitGroupTx UpdateBitGroup { get; set; }

        public IPduTrcTransmissionModeGroupTx TransmissionModeGroup { get; set; }

        public IPduTrcGtsGroupTx GtsGroup { get; set; }

        public IPduTrcMinimumDelayTimeGroupTx MinimumDelayTimeGroup { get; set; }
    }

    /// <summary>
    /// The signal Rx entries are four plain variables with no sub-groups.
    /// </summary>
    public class FlexRaySignalRxVariableInfo(object parent, string name) : FlexRayTrcGroup(parent, name), ISignalTrcEntriesRx
    {
        public IVariable Value { get; set; }

        public IVariable PhysicalValue { get; set; }

        public IVariable Status { get; set; }

        public IVariable Validity { get; set; }
    }

    /// <summary>
    /// Two group slots plus nine plain variables; the groups are the alive-counter and inspect
    /// group classes above.
    /// </summary>
    public class FlexRaySignalTxVariableInfo(object parent, string name) : FlexRayTrcGroup(parent, name), ISignalTrcEntriesTx
    {
        public ISignalTrcAliveCounterGroupTx AliveCounterGroup { get; set; }

        public ISignalTrcTxInspectGroup TxInspectGroup { get; set; }

        public IVariable Value { get; set; }

        public IVariable CountDownValue { get; set; }

        public IVariable DynamicPhysicalValue { get; set; }

        public IVariable DynamicValidty { get; set; }

        public IVariable DynamicValue { get; set; }

        public IVariable PhysicalValue { get; set; }

        public IVariable SourceSwitch { get; set; }

        public IVariable CodedPhysicalSourceSwitch { get; set; }

        public IVariable Validity { get; set; }
    }
}
