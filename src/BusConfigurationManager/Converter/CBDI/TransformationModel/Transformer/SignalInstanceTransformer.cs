/*
 * Turns one signal instance into a model Signal or SignalGroup, but only when the relevant port
 * provider finds ECU ports on it for its connector and direction; otherwise the result is empty.
 * Transform is the entry point, and HandleSignalGroup calls it back for each member signal
 * instance in the same standard IPDU. Every Signal or SignalGroup it produces, members included,
 * is added to the cache's signal-to-IPDU mappings.
 */
using System.Collections;
using System.Collections.Generic;

using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

using ISignalInstance = torneTec.Common.BusData.Model.Interfaces.ISignalInstance;
using Signal = torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Signal;
using SignalGroup = torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.SignalGroup;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer
{
    internal class SignalInstanceTransformer
    {
        private readonly ITransformerCache transformerCache;
        private readonly IRelevantPortProvider relevantPortProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalInstanceTransformer"/> class.
        /// </summary>
        /// <param name="transformerCache">The transformer cache.</param>
        /// <param name="relevantPortProvider">The relevant port provider.</param>
        internal SignalInstanceTransformer(ITransformerCache transformerCache, IRelevantPortProvider relevantPortProvider)
        {         
            this.relevantPortProvider = relevantPortProvider;
            this.transformerCache = transformerCache;            
        }

        internal SignalInstanceTransformerResult Transform(ITransformationObject parent, ISignalInstance signalInstance)
        {
            // With no provider, or no in or out port whose ECU connector matches the provider's,
            // nothing is built and the method falls through to the empty result.
            if (this.relevantPortProvider != null && this.relevantPortProvider.TryGetEcuPorts(signalInstance, out var ecuPorts))
            {
                if (signalInstance.Signal is IISignal)
                {
                    // Top-level calls pass -1 as the switch code; HandleSignal hands it unchanged
                    // to the Signal constructor, while HandleSignalGroup does not use it.
                    var signal = this.HandleSignal(parent, signalInstance, ecuPorts, -1);
                    if (signal != null)
                    {
                        // Members of a group reach this line through the recursive call, so they
                        // are cached before their group is cached at the group branch.
                        this.transformerCache.SignalToIPduMappings.AddOrUpdateConfigurableObjectToCache(signal);
                        return new SignalInstanceTransformerResult(signal);
                    }
                }
                else if (signalInstance.Signal is IISignalGroup)
                {
                    var signalGroup = this.HandleSignalGroup(parent, signalInstance, ecuPorts, -1);
                    if (signalGroup != null)
                    {
                        this.transformerCache.SignalToIPduMappings.AddOrUpdateConfigurableObjectToCache(signalGroup);
                        return new SignalInstanceTransformerResult(signalGroup);
                    }
                }
            }

            return SignalInstanceTransformerResult.Empty();
        }

        /// <summary>
        /// Handles the signal group.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="signalInstance">The signal instance.</param>
        /// <param name="ecuPorts">The ecu ports.</param>
        /// <param name="switchCode">The switch code.</param>
        /// <returns>The signal group, or null if the signal instance holds no signal group.</returns>
        private SignalGroup HandleSignalGroup(ITransformationObject parent, ISignalInstance signalInstance, IEnumerable<IECUPort> ecuPorts, long switchCode)
        {
            // The as-check repeats the type test from Transform, so a non-group signal returns
            // null here.
            var signalGroup = signalInstance.Signal as IISignalGroup;
            if (signalGroup != null)
            {
                // An ISignal can have instances in several PDUs; only members whose instance lies
                // in this group's own standard IPDU are taken, compared by reference below.
                var containingPdu = signalInstance.StandardIPDU;
                var result = new SignalGroup(parent, signalInstance);
                // The group gets its own ports, wrapped with the group as owner; member signals
                // get theirs separately through the recursive Transform.
                foreach (var ecuPort in ecuPorts)
                {
                    result.Ports.Add(new EcuPort(result, ecuPort));
                }

                foreach (var isignal in signalGroup.ISignals)
                {
                    foreach (var innSignalInstance in isignal.SignalInstances)
                    {
                        if (innSignalInstance.StandardIPDU == containingPdu)
                        {
                            // The group is passed as parent. A member whose ports do not match
                            // this connector and direction gives an empty result and is left out
                            // of the group.
                            var innerSignalResult = Transform(result, innSignalInstance);
                            if (innerSignalResult.SignalsOrSignalGroup != null)
                            {
                                // A non-null member result is cast to Signal before it is added to
                                // the group.
                                result.Signals.Add((Signal)innerSignalResult.SignalsOrSignalGroup);
                            }
                        }
                    }
                }

                return result;
            }
            return null;
        }

        /// <summary>
        /// Handles the signal.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="signalInstance">The signal instance.</param>
        /// <param name="ecuPorts">The ecu ports.</param>
        /// <param name="switchCode">The switch code.</param>
        private Signal HandleSignal(ITransformationObject parent, ISignalInstance signalInstance, IEnumerable<IECUPort> ecuPorts, long switchCode)
        {
            // Each provider-matched port is wrapped in an EcuPort owned by the new signal.
            var result = new Signal(parent, signalInstance, switchCode);

            foreach (var ecuPort in ecuPorts)
            {
                result.Ports.Add(new EcuPort(result, ecuPort));
            }
            return result;
        }
    }
}
