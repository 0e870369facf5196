/*
 * Declares a single lookup that turns a function port name into a type string.
 */
namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI;

internal interface ITypeOfFunctionPortGenerator
{
    string GetTypeOfFunctionPortFromFunctionPortName(string functionPortName);
}
