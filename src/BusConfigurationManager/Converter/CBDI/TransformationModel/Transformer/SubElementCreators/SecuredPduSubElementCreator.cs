/*
 * Fills a secured PDU's node with the PDU it carries as payload. It hands the payload triggering
 * back to the PDU transformer and attaches the result as a sub PDU of the current node.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators
{
    internal class SecuredPduSubElementCreator : IPduSubElementCreator
    {
        private readonly ISecuredIPDU securedIpdu;

        internal SecuredPduSubElementCreator(ISecuredIPDU securedIpdu)
        {
            this.securedIpdu = securedIpdu;
        }

        public void Create(PduTransformer pduTransformer, Pdu currentPdu)
        {
            if (this.securedIpdu != null)
            {
                var payload = this.securedIpdu.Payload?.IPDU;
                if (payload != null)
                {
                    // The payload is skipped only when the cryptographic flag is both set and
                    // true. An unset flag counts as false, so the payload is transformed.
                    if (!securedIpdu.UseAsCryptographicIPdu_isSet || !securedIpdu.UseAsCryptographicIPdu)
                    {
                        var transformerResult = pduTransformer.TransformPduTriggering(currentPdu, this.securedIpdu.Payload);
                        if (transformerResult.Pdu != null)
                        {
                            currentPdu.SubPdus.Add(transformerResult.Pdu);
                        }
                    }
                }
            }
        }
    }
}
