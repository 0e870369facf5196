using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators;

/// <summary>
/// Provides functionalities which are needed to create the sub elements of a <see cref="Pdu"/>
/// </summary>
internal interface IPduSubElementCreator
{
    /// <summary>
    /// Also receives the transformer, so the creator can use it while filling currentPdu.
    /// </summary>
    void Create(PduTransformer pduTransformer, Pdu currentPdu);
}
