using torneTec.BusNavigator.Data.Model.Base.Interfaces;

namespace torneTec.BusNavigator.Data.Model.Features.Interfaces
{
    /// <summary>
    /// The TRC variables of a signal.
    /// </summary>
    public interface IPhysicalSignalVariableInfo : IBnObject
    {
        IVariable Value { get; set; }

        IVariable Constant { get; set; }
    }

    /// <summary>
    /// The TRC variables of a CAN message.
    /// </summary>
    public interface ICanMessageVariableInfo : IBnObject
    {
    }

    /// <summary>
    /// The TRC variables of a LIN message.
    /// </summary>
    public interface ILinMessageVariableInfo : IBnObject
    {
    }

    /// <summary>
    /// The TRC variables of a communication matrix.
    /// </summary>
    public interface ICommunicationMatrixVariableInfo : IBnObject
    {
    }
}
