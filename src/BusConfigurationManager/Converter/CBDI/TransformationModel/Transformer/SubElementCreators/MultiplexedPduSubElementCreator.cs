/*
 * Fills a multiplexed PDU with its sub-PDUs and mux signal. The triggerings of the static
 * segment's IPDU are transformed first, then the triggerings of each switched IPDU instance in the
 * dynamic segment. Both go through the caller's PduTransformer with currentPdu as the parent. Each
 * non-null result is appended to currentPdu.SubPdus, so static parts come before dynamic ones in
 * that list. Each sub-PDU's MessageType is overwritten with Multiplexed plus either Static or
 * Dynamic, and dynamic ones also carry their switch code.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.Common.BusData.Model.Interfaces;
using ISwitchedIPDUInstance = torneTec.Common.BusData.Model.Interfaces.ISwitchedIPDUInstance;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators
{
    /// <summary>
    /// Creates subelements in the case of a <see cref="IMultiplexedIPDU" />.
    /// </summary>
    /// <seealso cref="torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators.IPduSubElementCreator" />
    internal class MultiplexedPduSubElementCreator : IPduSubElementCreator
    {
        private readonly IMultiplexedIPDU multiplexedIpdu;

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiplexedPduSubElementCreator"/> class.
        /// </summary>
        /// <param name="multiplexedIpdu">The <see cref="IMultiplexedIPDU"/>.</param>
        internal MultiplexedPduSubElementCreator(IMultiplexedIPDU multiplexedIpdu)
        {
            this.multiplexedIpdu = multiplexedIpdu;
        }

        /// <summary>
        /// Creates the subelements.
        /// </summary>
        /// <param name="pduTransformer">The currently used <see cref="PduTransformer"/>.</param>
        /// <param name="currentPdu">The current <see cref="Pdu"/>.</param>
        public void Create(PduTransformer pduTransformer, Pdu currentPdu)
        {
            this.CreateStaticPart(pduTransformer, currentPdu);
            this.CreateDynamicPart(pduTransformer, currentPdu);
            // The mux signal is built from the IPDU's MuxSwitch after the sub-PDUs are added, and
            // it is created even when neither segment yields any sub-PDU.
            currentPdu.MuxSignal = new MuxSignal(currentPdu, this.multiplexedIpdu.MuxSwitch);
        }

        private void CreateDynamicPart(PduTransformer pduTransformer, Pdu currentPdu)
        {
            // A missing dynamic segment or instance list skips the whole dynamic part.
            var ipduInstances = this.multiplexedIpdu.DynamicDataSegment?.SwitchedIPDUInstances;

            if (ipduInstances != null)
            {
                foreach (ISwitchedIPDUInstance ipduInstance in ipduInstances)
                {
                    // Null instances and instances without an IPDU are skipped. Every triggering
                    // of an instance becomes its own sub-PDU, and all of them share that
                    // instance's switch code.
                    var pduTriggerings = ipduInstance?.IPDU?.IPDUTriggerings;

                    if (pduTriggerings != null)
                    {
                        foreach (var pduTriggering in pduTriggerings)
                        {
                            var result = pduTransformer.TransformPduTriggering(currentPdu, pduTriggering);
                            if (result.Pdu != null)
                            {
                                // -1 marks an unset switch code. For example, SwitchCode_isSet
                                // false gives -1, while a set SwitchCode of 3 gives 3, cast to
                                // long.
                                var switchCode = ipduInstance.SwitchCode_isSet ? (long)ipduInstance.SwitchCode : -1;
                                result.Pdu.SwitchCode = switchCode;
                                // The flags are combined with bitwise OR, so one value carries
                                // both Multiplexed and Dynamic, replacing the type the transformer
                                // assigned.
                                result.Pdu.MessageType = MessageType.Multiplexed | MessageType.Dynamic;
                                currentPdu.SubPdus.Add(result.Pdu);
                            }
                        }
                    }
                }
            }
        }

        private void CreateStaticPart(PduTransformer pduTransformer, Pdu currentPdu)
        {
            // Every link of the chain must be non-null; a missing static segment, instance or IPDU
            // skips the static part without error.
            if (this.multiplexedIpdu.StaticDataSegment?.StaticIPDUInstance?.IPDU?.IPDUTriggerings != null)
            {
                foreach (var pduTriggering in this.multiplexedIpdu.StaticDataSegment.StaticIPDUInstance.IPDU.IPDUTriggerings)
                {
                    var result = pduTransformer.TransformPduTriggering(currentPdu, pduTriggering);
                    if (result.Pdu != null)
                    {
                        result.Pdu.MessageType = MessageType.Multiplexed | MessageType.Static;
                        currentPdu.SubPdus.Add(result.Pdu);
                    }
                }
            }
        }
    }
}
