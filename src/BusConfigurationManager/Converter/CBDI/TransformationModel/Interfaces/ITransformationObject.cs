/*
 * Gives transformation objects an Id, a Parent link and TryGetParent, a generic lookup that
 * reports success as a bool and returns its result through an out parameter.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;

internal interface ITransformationObject
{
    ITransformationObject Parent { get; }
    string Id { get; }
    bool TryGetParent<T>(out T context);
}
