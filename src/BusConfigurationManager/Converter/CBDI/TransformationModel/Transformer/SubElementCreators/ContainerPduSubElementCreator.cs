using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators
{
    /// <summary>
    /// Creates subelements in the case of a <see cref="IContainerIPDU"/>.
    /// </summary>
    /// <seealso cref="torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators.IPduSubElementCreator" />
    internal class ContainerPduSubElementCreator : IPduSubElementCreator
    {
        private readonly IContainerIPDU containerIpdu;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContainerPduSubElementCreator"/> class.
        /// </summary>
        /// <param name="containerIpdu">The <see cref="IContainerIPDU"/>.</param>
        internal ContainerPduSubElementCreator(IContainerIPDU containerIpdu)
        {
            this.containerIpdu = containerIpdu;
        }

        /// <summary>
        /// Creates the specified subelements.
        /// </summary>
        public void Create(PduTransformer pduTransformer, Pdu currentPdu)
        {
            foreach (var pduTriggering in this.containerIpdu.ContainedPDUTriggerings)
            {
                var result = pduTransformer.TransformPduTriggering(currentPdu, pduTriggering);
                if (result.Pdu != null)
                {
                    currentPdu.SubPdus.Add(result.Pdu);
                }
            }
        }
    }
}
