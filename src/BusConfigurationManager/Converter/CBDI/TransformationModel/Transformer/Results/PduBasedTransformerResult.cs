/*
 * Carries the PDU produced by a PDU triggering transformation, or null when none was made; Empty
 * builds such a null result.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results
{
    internal class PduBasedTransformerResult
    {
        internal PduBasedTransformerResult(Pdu? pdu)
        {
            this.Pdu = pdu;
        }

        internal Pdu? Pdu { get; }

        internal static PduBasedTransformerResult Empty()
        {
            return new PduBasedTransformerResult(null);
        }
    }
}
