using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators;

/// <summary>
/// Provides the <see cref="MessageType"/> for a given <see cref="IIPDUTriggering"/>
/// </summary>
internal interface IMessageTypeProvider
{
    /// <summary>
    /// Always yields a MessageType; unlike the Try methods, there is no failure result.
    /// </summary>
    MessageType GetMessageTypeByPduTriggering(IIPDUTriggering pduTriggering);
}
