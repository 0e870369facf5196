/*
 * Starting point for turning one IPDU triggering into a Pdu model. It decides the message type,
 * picks a sub-element creator for the triggering, and hands both to a PduCreator. Its constructor
 * binds the shared cache, a RelevantPortProvider built from the ECU connector and port direction,
 * and a SignalInstanceTransformer over both. These are exposed as properties so PduCreator and the
 * sub-element creators work with the same instances.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class PduTransformer
{
    internal PduTransformer(IECUConnector ecuConnector, ITransformerCache transformerCache,
        Model.PortDirection portDirection)
    {
        this.TransformerCache = transformerCache;
        this.RelevantPortProvider = new RelevantPortProvider(ecuConnector, portDirection);
        // TransformerCache and RelevantPortProvider are already set at this point. This ordering
        // is why the SignalInstanceTransformer receives real instances and not nulls.
        this.SignalInstanceTransformer = new SignalInstanceTransformer(TransformerCache, RelevantPortProvider);
    }

    internal RelevantPortProvider RelevantPortProvider { get; }
    internal SignalInstanceTransformer SignalInstanceTransformer { get; }
    internal ITransformerCache TransformerCache { get; }

    /// <summary>
    /// Returns an empty result when the message type is the enum's default value or when the
    /// factory returns no sub-element creator. Only a triggering that passes both checks reaches
    /// PduCreator.
    /// </summary>
    internal PduBasedTransformerResult TransformPduTriggering(ITransformationObject parent,
        IIPDUTriggering pduTriggering)
    {
        IMessageTypeProvider messageTypeProvider = new MessageTypeProvider();
        var messageType = messageTypeProvider.GetMessageTypeByPduTriggering(pduTriggering);

        if (messageType != default)
        {
            IPduSubElementCreatorFactory subElementCreatorFactory = new PduSubElementCreatorFactory();
            var subElementCreator = subElementCreatorFactory.CreateSubElementCreatorByPduTriggering(pduTriggering);

            if (subElementCreator != null)
            {
                var pduCreator = new PduCreator(parent, pduTriggering, this, messageType);
                return pduCreator.CreatePduAndSubElements(subElementCreator);
            }
        }

        return PduBasedTransformerResult.Empty();
    }
}
