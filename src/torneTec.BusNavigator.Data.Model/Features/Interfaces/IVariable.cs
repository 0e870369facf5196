using torneTec.BusNavigator.Data.Model.Base.Interfaces;

namespace torneTec.BusNavigator.Data.Model.Features.Interfaces
{
    /// <summary>
    /// A variable of the real-time application, found by its TRC path.
    /// </summary>
    public interface IVariable : IBnNamedObject
    {
        string DisplayName { get; set; }

        string ShortName { get; set; }

        string TrcPath { get; set; }

        string Type { get; set; }

        List<ICompuMethodCompuInternalToPhysCompuScale> CompuScales { get; set; }
    }

    /// <summary>
    /// The variables of an array, one per element.
    /// </summary>
    public interface IVariablePaths : IBnCollection<IVariable>
    {
    }

    /// <summary>
    /// A scale of the conversion from the internal to the physical value of a variable.
    /// </summary>
    public interface ICompuMethodCompuInternalToPhysCompuScale
    {
    }
}
