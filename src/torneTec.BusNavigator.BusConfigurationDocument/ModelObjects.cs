using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// A variable of the real-time application, found by its TRC path.
    /// </summary>
    public class Variable(string name, object parent) : BnNamedObject(parent, name), IVariable
    {
        public string DisplayName { get; set; }

        public string ShortName { get; set; }

        public string TrcPath { get; set; }

        public string Type { get; set; }

        public List<ICompuMethodCompuInternalToPhysCompuScale> CompuScales { get; set; }
    }

    /// <summary>
    /// The TRC variables of a signal.
    /// </summary>
    public class PhysicalSignalVariableInfo(object parent) : BnNamedObject(parent, string.Empty), IPhysicalSignalVariableInfo
    {
        public IVariable Value { get; set; }

        public IVariable Constant { get; set; }
    }

    public class PhysicalSignal(string name, object parent) : BnNamedObject(parent, name), IPhysicalSignal
    {
        public SignalDecodingInfo DecodingInfo { get; } = new();

        ISignalDecodingInfo IPhysicalSignal.DecodingInfo => DecodingInfo;

        public IPhysicalSignalVariableInfo RxVariableInfo { get; set; }

        public IPhysicalSignalVariableInfo TxVariableInfo { get; set; }

        /// <summary>
        /// A signal of a base configuration: its place and coding from the database, its value variable from the
        /// RTI block (as Rx or Tx variable info, by the message's direction).
        /// </summary>
        public static PhysicalSignal Create(object parent, string name, Direction direction, string trcPath, int startBit, int length, string unit, double factor, double offset, MessageEndianess byteLayout = MessageEndianess.INTEL)
        {
            var signal = new PhysicalSignal(name, parent);
            signal.DecodingInfo.ByteLayout = byteLayout;
            signal.DecodingInfo.SignalStartBit = startBit;
            signal.DecodingInfo.Length = length;
            signal.DecodingInfo.Unit = unit;
            signal.DecodingInfo.MonitoringScalingInfo.Factor = factor;
            signal.DecodingInfo.MonitoringScalingInfo.Offset = offset;
            var variableInfo = new PhysicalSignalVariableInfo(signal);
            variableInfo.Value = new Variable(name, variableInfo) { TrcPath = ConfigurationHelper.AdjustTRCPath(trcPath, signal) };
            if (direction == Direction.Tx)
            {
                signal.TxVariableInfo = variableInfo;
            }
            else
            {
                signal.RxVariableInfo = variableInfo;
            }

            return signal;
        }
    }

    public class Message(string name, object parent) : BnNamedObject(parent, name), IMessage
    {
        public string ID { get; set; }

        public Direction Direction { get; set; }

        public MessageType MessageType { get; set; }

        public int Length { get; set; }

        public IPhysicalSignals PhysicalSignals { get; set; }

        public IMessages SubPDUs { get; set; }
    }

    /// <summary>
    /// A message of a base configuration whose signals come from the file's signal containers, which a sparse load
    /// leaves empty: <see cref="Load"/> builds the signals once the containers are read, <see cref="Unload"/> takes
    /// them away.
    /// </summary>
    public abstract class DelayLoadableMessage : Message, IDelayLoadable
    {
        protected DelayLoadableMessage(string name, object parent)
            : base(name, parent)
        {
            PhysicalSignals = new PhysicalSignals(this);
        }

        public bool Loaded => PhysicalSignals.Count > 0;

        public void Load()
        {
            Unload();
            foreach (PhysicalSignal signal in CreateSignals((PhysicalSignals)PhysicalSignals))
            {
                PhysicalSignals.Add(signal);
            }
        }

        public void Unload()
        {
            ((PhysicalSignals)PhysicalSignals).Clear();
        }

        protected abstract IEnumerable<PhysicalSignal> CreateSignals(PhysicalSignals parent);
    }

    /// <summary>
    /// A communication matrix (one database) with its nodes and messages.
    /// </summary>
    public class CommunicationMatrix(object parent, string name) : BnNamedObject(parent, name), ICommunicationMatrix
    {
        public CommunicationMatrix(string name, object parent)
            : this(parent, name)
        {
        }

        public string SourceDBCFile { get; set; }

        public int DatabaseID { get; set; }

        public CommunicationMatrixSettings CommunicationMatrixSettings { get; set; }

        public ICommunicationMatrixVariableInfo VariableInfo { get; set; }

        public INetworkNodes NetworkNodes { get; set; }

        public IMessages BusMessages { get; set; }
    }

    /// <summary>
    /// The version of the blockset that generated a configuration.
    /// </summary>
    public class BlocksetVersion(string version) : IVersion
    {
        public string Version { get; } = version;

        public override string ToString() => Version;
    }
}
