using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators;

/// <summary>
/// Factory to create a IPduSubElementCreator depending on the IIPDUTriggering object.
/// </summary>
internal interface IPduSubElementCreatorFactory
{
    /// <summary>
    /// The creator returned depends on the triggering passed in; its Create then fills the matching
    /// Pdu.
    /// </summary>
    IPduSubElementCreator CreateSubElementCreatorByPduTriggering(IIPDUTriggering pduTriggering);
}
