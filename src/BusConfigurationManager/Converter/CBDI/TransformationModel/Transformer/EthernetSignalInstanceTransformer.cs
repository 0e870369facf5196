using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer
{
    /// <summary>
    /// Turns the signal instances of one parent into Ethernet data type elements. A plain signal
    /// becomes one element. A signal group becomes a Struct element that holds one inner element
    /// per member signal instance.
    /// </summary>
    internal class EthernetSignalInstanceTransformer
    {
        private readonly ITransformationObject parent;
        private readonly IEnumerable<ISignalInstance> signalInstances;
        private readonly ITransformerCache transformerCache;

        internal EthernetSignalInstanceTransformer(ITransformationObject parent, IEnumerable<ISignalInstance> signalInstances, ITransformerCache transformerCache)
        {
            this.parent = parent;
            this.signalInstances = signalInstances;
            this.transformerCache = transformerCache;
        }

        internal EthernetDataTypeTransformerResult DoTransform()
        {
            // Grouping must run first. Without it, a member signal of a group would also be
            // emitted as its own top-level element next to the Struct.
            var groupedSignalInstances = this.GroupSignalInstancesAccordingToType(this.signalInstances);
            var result = new EthernetDataTypeTransformerResult();

            // Instances whose signal is neither an IISignal nor an IISignalGroup produce no
            // element and are not cached.
            foreach (ISignalInstance signalInstance in groupedSignalInstances)
            {
                if (signalInstance.Signal is IISignal)
                {
                    // Top-level elements get an empty parent event id. Only the inner elements of
                    // a group carry the parent's Id.
                    var ethernetDataTypeElement = new EthernetDataTypeElementComSerialized(this.parent, signalInstance, parentEventId: "", isSignalGroup: false);

                    this.transformerCache.SignalToIPduMappings.AddOrUpdateConfigurableObjectToCache(ethernetDataTypeElement);

                    result.EthernetDataTypeElements.Add(item: ethernetDataTypeElement);
                }
                else if (signalInstance.Signal is IISignalGroup iSignalGroup)
                {
                    var ethernetDataTypeElement = new EthernetDataTypeElementComSerialized(this.parent, signalInstance, parentEventId: "", isSignalGroup: true)
                    {
                        EthernetDataTypeCategory = Data.Model.Bus.Enums.EthernetDataTypeCategory.Struct
                    };

                    this.transformerCache.SignalToIPduMappings.AddOrUpdateConfigurableObjectToCache(ethernetDataTypeElement);

                    foreach (IISignal signalGroupSignal in iSignalGroup.ISignals)
                    {
                        foreach (ISignalInstance iSignalGroupSignalInstance in signalGroupSignal.SignalInstances)
                        {
                            // Only member instances in the same standard IPDU as the group
                            // instance are nested. Instances of the same signal in other IPDUs are
                            // skipped here.
                            if (iSignalGroupSignalInstance.StandardIPDU == signalInstance.StandardIPDU)
                            {
                                // The inner element hangs under the Struct element rather than the
                                // transformer's parent, but its event id is still the parent's Id.
                                var ethernetDataTypeInnerElement = new EthernetDataTypeElementComSerialized(ethernetDataTypeElement, iSignalGroupSignalInstance, this.parent.Id, isSignalGroup: false);
                                this.transformerCache.SignalToIPduMappings.AddOrUpdateConfigurableObjectToCache(ethernetDataTypeInnerElement);

                                ethernetDataTypeElement.EthernetDataTypeElements.Add(item: ethernetDataTypeInnerElement);
                            }
                        }
                    }

                    result.EthernetDataTypeElements.Add(item: ethernetDataTypeElement);
                }
            }

            return result;
        }


        /// <summary>
        /// Signal groups are transformed into a single data type element class for the inner signals. In some cases a 
        /// signal instance of the signal group is referenced by the standard IPDU, but for the splitting of the signal
        /// instances only the signals of the signal group and not the signal group itself are examined. In this case,
        /// the signal group will be duplicated. This method groups the signal instances such that the signal group will not be
        /// double-transformed.
        /// </summary>
        /// <param name="signalInstances"> The signal instances to check. </param>
        /// <returns> The list of all signal instances. </returns>
        private IList<ISignalInstance> GroupSignalInstancesAccordingToType(IEnumerable<ISignalInstance> signalInstances)
        {
            List<ISignalInstance> signalGroupInstances = signalInstances
                .Where(signalInstance => signalInstance.Signal is IISignalGroup)
                .ToList();

            // These are the instances that don't point at a group. The set also drops duplicate
            // instances.
            HashSet<ISignalInstance> signals = [.. signalInstances.Except(signalGroupInstances)];

            foreach (IISignalGroup iSignalGroup in signalGroupInstances.Select(signalInstance => signalInstance.Signal).Cast<IISignalGroup>())
            {
                foreach (IISignal iSignal in iSignalGroup.ISignals)
                {
                    // Matching is on the signal object alone, so an instance of a member signal is
                    // removed whatever IPDU it sits in.
                    signals.RemoveWhere(signalInstance => signalInstance.Signal == iSignal);
                }
            }

            // Groups come first, then the remaining plain signals. Union also removes duplicate
            // group instances.
            return signalGroupInstances.Union(signals).ToList();
        }
    }
}
