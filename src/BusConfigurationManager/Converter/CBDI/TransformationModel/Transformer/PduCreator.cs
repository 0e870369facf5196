/*
 * Creates the Pdu model and its PduTriggering for one IPDU triggering. It first asks the
 * PduTransformer's RelevantPortProvider which ECU ports receive it and stops with an empty result
 * if the answer is no. On success it links the PDU and triggering to each other, caches the
 * triggering, attaches one EcuPort per receiving port, then lets the chosen sub-element creator
 * fill the PDU, and finally adds the global time domains that have relevant ports. The
 * PduTransformer supplies the shared cache and port provider for all these steps.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class PduCreator
{
    private readonly MessageType messageType;
    private readonly PduTransformer pduTransformer;
    private readonly ITransformationObject parent;
    private readonly IIPDUTriggering pduTriggering;

    internal PduCreator(ITransformationObject parent, IIPDUTriggering pduTriggering, PduTransformer pduTransformer,
        MessageType messageType)
    {
        this.pduTransformer = pduTransformer;
        this.messageType = messageType;
        this.parent = parent;
        this.pduTriggering = pduTriggering;
    }

    /// <summary>
    /// Returns PduBasedTransformerResult.Empty() without creating or caching anything when no
    /// relevant ports are found.
    /// </summary>
    internal PduBasedTransformerResult CreatePduAndSubElements(IPduSubElementCreator subElementCreator)
    {
        if (pduTransformer.RelevantPortProvider.TryGetEcuPorts(pduTriggering, out var receivingEcuPorts))
        {
            var transformedPdu = new Model.Pdu(parent, pduTriggering.IPDU, messageType);
            // The new PDU is passed twice, once as the triggering's parent and once as the PDU it
            // triggers. The next line closes the link in the other direction.
            var transformedPduTriggering = new Model.PduTriggering(transformedPdu, transformedPdu, pduTriggering);

            transformedPdu.PduTriggering = transformedPduTriggering;

            // Only the triggering is registered in the cache here. The Pdu object is reached
            // through it and through the returned result.
            pduTransformer.TransformerCache.PduTriggerings.AddOrUpdateConfigurableObjectToCache(
                transformedPduTriggering);

            foreach (var port in receivingEcuPorts)
            {
                var ecuPort = new Model.EcuPort(transformedPduTriggering, port);
                transformedPduTriggering.Ports.Add(ecuPort);
            }

            // Runs after the ports are attached, so the sub-element creator sees a PDU whose
            // triggering already holds its ports.
            subElementCreator.Create(pduTransformer, transformedPdu);

            TransformGlobalTimeDomains(transformedPdu);

            return new PduBasedTransformerResult(transformedPdu);
        }

        return PduBasedTransformerResult.Empty();
    }

    /// <summary>
    /// Reads the pduTriggering field from the constructor, so it only fits the triggering this
    /// creator was built for. Each domain gets a fresh GlobalTimeDomainTransformer with the same
    /// cache and port provider.
    /// </summary>
    internal void TransformGlobalTimeDomains(Model.Pdu transformedPdu)
    {
        foreach (var globalTimeDomain in pduTriggering.GlobalTimeDomains)
        {
            var transformer = new GlobalTimeDomainTransformer(pduTransformer.TransformerCache,
                pduTransformer.RelevantPortProvider);
            var globalTimeDomainResult = transformer.DoTransform(transformedPdu, globalTimeDomain);
            // Domains that have no relevant ports come back with a null GlobalTimeDomain and are
            // skipped.
            if (globalTimeDomainResult.GlobalTimeDomain != null)
            {
                transformedPdu.GlobalTimeDomains.Add(globalTimeDomainResult.GlobalTimeDomain);
            }
        }
    }
}
