/*
 * Fills a transformed standard PDU with its signals and signal groups. Create first filters the
 * IPDU's signal instances so that signals already covered by a group in the same PDU are dropped.
 * It then transforms each remaining instance through the PDU transformer's signal instance
 * transformer. Each result is filed under Signals or SignalGroups according to its runtime type.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators
{
    internal class StandardPduSubElementCreator : IPduSubElementCreator
    {
        private readonly IStandardIPDU standardIpdu;

        internal StandardPduSubElementCreator(IStandardIPDU standardIpdu)
        {
            this.standardIpdu = standardIpdu;
        }

        public void Create(PduTransformer pduTransformer, Pdu currentPdu)
        {
            if (this.standardIpdu != null)
            {
                foreach (var signalInstance in this.GetAllSignalsThatAreBindDirectlyToPdu(this.standardIpdu.SignalInstances))
                {
                    SignalInstanceTransformerResult result = pduTransformer.SignalInstanceTransformer.Transform(currentPdu, signalInstance);
                    if (result.SignalsOrSignalGroup != null)
                    {
                        // Null results and results of any other type are discarded without error.
                        switch (result.SignalsOrSignalGroup)
                        {
                            case Signal signal:
                                currentPdu.Signals.Add(signal);
                                break;

                            case SignalGroup signalGroup:
                                currentPdu.SignalGroups.Add(signalGroup);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example: instances A (a group holding signals x and y), B (signal x) and C (signal z)
        /// give A and C. B is removed because x belongs to A's group. Group instances come first in
        /// the result, followed by the remaining plain instances.
        /// </summary>
        private IList<ISignalInstance> GetAllSignalsThatAreBindDirectlyToPdu(IList<ISignalInstance> signalInstances)
        {
            // Holds the instances whose signal is a signal group; all of these are kept.
            var normalSignalInstances = signalInstances
                .Where(signalInstance => signalInstance.Signal is IISignalGroup)
                .ToList();

            // Except and ToHashSet also drop duplicate instances among the remaining ones.
            var signalInstancesThatShouldBeRemoved = signalInstances
                .Except(normalSignalInstances)
                .ToHashSet();

            var iSignalGroups = normalSignalInstances
                .Select(signalInstance => signalInstance.Signal)
                .Cast<IISignalGroup>();
            foreach (IISignalGroup iSignalGroup in iSignalGroups)
            {
                foreach (IISignal iSignal in iSignalGroup.ISignals)
                {
                    // The signals are compared by reference, so an instance is removed only when
                    // the group lists that same signal object.
                    signalInstancesThatShouldBeRemoved.RemoveWhere((ISignalInstance signalInstance) => signalInstance.Signal == iSignal);
                }
            }

            return normalSignalInstances.Union(signalInstancesThatShouldBeRemoved).ToList();
        }
    }
}
